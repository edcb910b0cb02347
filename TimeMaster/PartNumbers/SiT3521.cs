/*
 * Choices that the SiT3521 part allows, as text lists: pull ranges, supply voltages and signaling
 * types. Its Min and Max are kept as strings, and a Max of 340 is the top of the 250 to 340 output
 * frequency band.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace TimeMaster.PartNumbers
{
    public class SiT3521
    {
        public const string Family = "SiT3521";
        public const string Min = "1";
        public const string Max = "340";

        #region Pull Range
        /// <summary>
        /// The list starts at ±25 ppm and omits the three narrowest ranges that SiT5356 offers. The
        /// text matches the PullRange constants exactly.
        /// </summary>
        public static ObservableCollection<String> PullRangeList = new ObservableCollection<String>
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
        #endregion
        #region Voltage
        /// <summary>
        /// Only two of the four supply voltage constants are offered.
        /// </summary>
        public static ObservableCollection<String> VoltageList = new ObservableCollection<String>
        {
            "2.5V", "3.3V"
        };
        #endregion
        #region Signaling
        public static ObservableCollection<String> SignalingList = new ObservableCollection<String>
        {
            "LVPECL", "LVDS", "HCSL"
        };
#endregion
    }
}
