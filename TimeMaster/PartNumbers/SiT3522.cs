/*
 * Holds the fixed choices for the SiT3522 part family: its name, the bounds of its allowed range
 * as strings, and static lists of pull ranges, supply voltages and signaling types that can be
 * bound to selection controls.
 */
using System.Collections.ObjectModel;

namespace TimeMaster.PartNumbers
{
    public class SiT3522
    {
        public const string Family = "SiT3522";
        /// <summary>
        /// Kept as strings, so any caller comparing them against input must convert first.
        /// </summary>
        public const string Min = "340.000001";
        public const string Max = "725";

        public static ObservableCollection<string> PullRangeList = new ObservableCollection<string>()
        {
            "±25 ppm",
            "±50 ppm",
            "±80 ppm",
            "±100 ppm",
            "±125 ppm",
            "±150 ppm",
            "±200 ppm",
            "±400 ppm",
            "±600 ppm",
            "±800 ppm",
            "±1200 ppm",
            "±1600 ppm",
            "±3200 ppm"
        };

        public static ObservableCollection<string> VoltageList = new ObservableCollection<string>()
        {
            "2.5V",
            "3.3V"
        };

        public static ObservableCollection<string> SignalingList = new ObservableCollection<string>()
        {
            "LVPECL",
            "LVDS",
            "HCSL"
        };
    }
}
