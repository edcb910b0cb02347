/*
 * Choices that the SiT5356 part allows, as text lists: drive strengths, pull ranges, supply
 * voltages and signaling types. Min and Max are kept as strings. A Max of 60 sits inside the first
 * output frequency band. These lists are static and observable, so any change to them is seen by
 * every user of the class.
 */
using System.Collections.ObjectModel;

namespace TimeMaster.PartNumbers
{
    public class SiT5356
    {
        public const string Family = "SiT5356";
        public const string Min = "1";
        public const string Max = "60";

        #region Drive strength
        /// <summary>
        /// All sixteen drive strength options in order, from 5x to 20x. The first keeps the default
        /// marker so that it equals DriveStrength_5x.
        /// </summary>
        public static ObservableCollection<string> DriveStrengthList = new ObservableCollection<string>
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
        #endregion

        #region Pull Range

        /// <summary>
        /// All sixteen pull range constants, from ±6.25 ppm to ±3200 ppm, in ascending order.
        /// </summary>
        public static ObservableCollection<string> PullRangeList = new ObservableCollection<string>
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

        #endregion

        #region Voltage
        /// <summary>
        /// All four supply voltage constants are offered.
        /// </summary>
        public static ObservableCollection<string> VoltageList = new ObservableCollection<string>
        {
            "2.5V", "2.8V", "3.0V", "3.3V"
        };
        #endregion
        #region Signaling
        /// <summary>
        /// Offers the two signaling types that SiT3521 does not use. Clipped Sine must keep its
        /// space to equal CLIPPS_SignalingType.
        /// </summary>
        public static ObservableCollection<string> SignalingList = new ObservableCollection<string>
        {
            "LVCMOS", "Clipped Sine"
        };
#endregion
    }
}
