/*
 * Holds the fixed display text that the application's choices are built from: interface and I2C
 * addressing modes, I2C addresses as hex strings, output-enable control modes, signaling types,
 * supply voltages, pull ranges, drive strengths and output frequency bands. It also holds
 * StatusState, which carries a device status result. Every value is a string rather than a number.
 * The part number classes repeat many of these strings in their own lists, so the spelling there
 * must stay identical to the spelling here.
 */
namespace TimeMaster.Enums
{
    public class ViewConstantsList
    {
        #region Interface
        public const string Interface_SPI = "SPI";
        public const string Interface_I2C = "I2C";
        #endregion
        #region I2C_Type
        public const string I2C_Type_Factory = "Factory";
        public const string I2C_Type_Pin = "Pin";
        #endregion
        #region I2C_Address:Factory
        /// <summary>
        /// Sixteen addresses from 0x60 through 0x6F, with the constant's suffix matching the last
        /// hex digit of the address.
        /// </summary>
        public const string Factory_0 = "0x60";
        public const string Factory_1 = "0x61";
        public const string Factory_2 = "0x62";
        public const string Factory_3 = "0x63";
        public const string Factory_4 = "0x64";
        public const string Factory_5 = "0x65";
        public const string Factory_6 = "0x66";
        public const string Factory_7 = "0x67";
        public const string Factory_8 = "0x68";
        public const string Factory_9 = "0x69";
        public const string Factory_A = "0x6A";
        public const string Factory_B = "0x6B";
        public const string Factory_C = "0x6C";
        public const string Factory_D = "0x6D";
        public const string Factory_E = "0x6E";
        public const string Factory_F = "0x6F";
        #endregion
        #region I2C_Address:Pin
        /// <summary>
        /// Pin mode offers only four addresses. Each one equals the Factory constant with the same
        /// suffix; for example, Pin_A and Factory_A are both 0x6A.
        /// </summary>
        public const string Pin_0 = "0x60";
        public const string Pin_2 = "0x62";
        public const string Pin_8 = "0x68";
        public const string Pin_A = "0x6A";
        #endregion
        #region RadioButtons:OE
        public const string OE_Control_Pin = "Pin";
        public const string OE_Control_Software = "Software";
        #endregion
        #region Signaling
        public const string LVDS_SignalingType = "LVDS";
        public const string LVPECL_SignalingType = "LVPECL";
        public const string HCSL_SignalingType = "HCSL";
        public const string LVCMOS_SignalingType = "LVCMOS";
        /// <summary>
        /// The display text contains a space, unlike the other signaling names, so it cannot be
        /// derived from the constant's name.
        /// </summary>
        public const string CLIPPS_SignalingType = "Clipped Sine";
        #endregion
        #region Voltage
        public const string vdd2p5 = "2.5V";
        public const string vdd2p8 = "2.8V";
        public const string vdd3p0 = "3.0V";
        public const string vdd3p3 = "3.3V";
        #endregion
        #region Pull Range
        public const string PullRange_6p25ppm = "±6.25 ppm";
        public const string PullRange_10ppm = "±10 ppm";
        public const string PullRange_12p5ppm = "±12.5 ppm";
        public const string PullRange_25ppm = "±25 ppm";
        public const string PullRange_50ppm = "±50 ppm";
        public const string PullRange_80ppm = "±80 ppm";
        public const string PullRange_100ppm = "±100 ppm";
        public const string PullRange_125ppm = "±125 ppm";
        public const string PullRange_150ppm = "±150 ppm";
        public const string PullRange_200ppm = "±200 ppm";
        public const string PullRange_400ppm = "±400 ppm";
        public const string PullRange_600ppm = "±600 ppm";
        public const string PullRange_800ppm = "±800 ppm";
        public const string PullRange_1200ppm = "±1200 ppm";
        public const string PullRange_1600ppm = "±1600 ppm";
        public const string PullRange_3200ppm = "±3200 ppm";
        #endregion
        #region Drive strength
        /// <summary>
        /// The first option's text carries the default marker, so anything that matches it must use
        /// the full string and not just 5x.
        /// </summary>
        public const string DriveStrength_5x = "5x (Default)";
        public const string DriveStrength_6x = "6x";
        public const string DriveStrength_7x = "7x";
        public const string DriveStrength_8x = "8x";
        public const string DriveStrength_9x = "9x";
        public const string DriveStrength_10x = "10x";
        public const string DriveStrength_11x = "11x";
        public const string DriveStrength_12x = "12x";
        public const string DriveStrength_13x = "13x";
        public const string DriveStrength_14x = "14x";
        public const string DriveStrength_15x = "15x";
        public const string DriveStrength_16x = "16x";
        public const string DriveStrength_17x = "17x";
        public const string DriveStrength_18x = "18x";
        public const string DriveStrength_19x = "19x";
        public const string DriveStrength_20x = "20x";
        #endregion
        #region Output Frequency
        /// <summary>
        /// Each band after the first starts 0.000001 above the top of the one before, so a boundary
        /// belongs to one band only: 250 falls in the first band and 250.000001 in the second.
        /// Together the bands cover 1 to 725.
        /// </summary>
        public const string OutputFreq_1_to_250 = "1 - 250(MHz)";
        public const string OutputFreq_250_to_340 = "250.000001 - 340(MHz)";
        public const string OutputFreq_340_to_600 = "340.000001 - 600(MHz)";
        public const string OutputFreq_600_to_725 = "600.000001 - 725(MHz)";

        #endregion

    }

    /// <summary>
    /// The instance fields describe one result: the init flag, the error text and a value. The
    /// static fields are shared by every instance for the whole process.
    /// </summary>
    public class StatusState
    {
        public bool ifDeviceInited;
        public string errorMessage = string.Empty;
        public string value = string.Empty;
        public static string warningMessage = string.Empty;

        /// <summary>
        /// Both start at 0. Because they are static, they keep the last value set, whichever
        /// StatusState object is in use.
        /// </summary>
        public static int DCXOenabled = 0;
        public static int AnyFreqEnabled = 0;

    }

}
