/*
 * Holds the fixed choices for the SiT5357 part family: its name, range bounds as strings, and
 * static lists of drive strengths, pull ranges, supply voltages and signaling types for binding to
 * selection controls.
 */
using System.Collections.ObjectModel;

namespace TimeMaster.PartNumbers
{
    public class SiT5357
    {
        public const string Family = "SiT5357";
        public const string Min = "60.000001";
        public const string Max = "725";

        /// <summary>
        /// The default drive strength is the first entry, marked in its text, so selecting index 0
        /// selects the default.
        /// </summary>
        public static ObservableCollection<string> DriveStrengthList = new ObservableCollection<string>()
        {
            "5x (Default)",
            "6x",
            "7x",
            "8x",
            "9x",
            "10x",
            "11x",
            "12x",
            "13x",
            "14x",
            "15x",
            "16x",
            "17x",
            "18x",
            "19x",
            "20x"
        };

        /// <summary>
        /// Starts at ±6.25 ppm, below the smallest choice SiT3522 offers.
        /// </summary>
        public static ObservableCollection<string> PullRangeList = new ObservableCollection<string>()
        {
            "±6.25 ppm",
            "±10 ppm",
            "±12.5 ppm",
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
            "2.8V",
            "3.0V",
            "3.3V"
        };

        /// <summary>
        /// A single entry, so this family offers only one signaling choice.
        /// </summary>
        public static ObservableCollection<string> SignalingList = new ObservableCollection<string>()
        {
            "Clipped Sine"
        };
    }
}
