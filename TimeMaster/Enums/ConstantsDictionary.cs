/*
 * Holds lookup tables that turn the text of a UI choice, keyed by a ViewConstantsList constant,
 * into the number that goes to the board. The tables cover the interface, the I2C address mode and
 * address, output enable control, supply voltage, pull range, and the signaling register codes for
 * each output frequency band. Each table is an instance field built when a ConstantsDictionary is
 * constructed, so every instance carries its own copies. Keys must differ within a table, because
 * the collection initializer calls Add and a repeated key throws ArgumentException at
 * construction.
 */
using System.Collections.Generic;

namespace TimeMaster.Enums
{
    /// <summary>
    /// Low-bit codes of Reg_5 and Reg_6 for one signaling type in one output frequency band.
    /// </summary>
    public class SignalingRegisterValues
    {
        public int valueReg5;
        /// <summary>
        /// In every signaling table here valueReg6 is 0; only valueReg5 changes between bands and
        /// signaling types.
        /// </summary>
        public int valueReg6;

        /// <summary>
        /// A plain holder for two codes. The tables create one instance per band, so the 1–250 and
        /// 250–340 MHz LVDS entries are equal (0, 0) but are separate objects.
        /// </summary>
        public SignalingRegisterValues(int valueReg5, int valueReg6)
        {
            this.valueReg5 = valueReg5;
            this.valueReg6 = valueReg6;
        }
    }

    /// <summary>
    /// The codes behind the wizard's and the main screen's choices, keyed by the
    /// ViewConstantsList constants.
    /// </summary>
    public class ConstantsDictionary
    {
        /// <summary>
        /// Only these two keys exist, I2C coded 0 and SPI coded 1; reading any other text through
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, int> InterfaceKeyValue = new Dictionary<string, int>
        {
            { ViewConstantsList.Interface_I2C, 0 },
            { ViewConstantsList.Interface_SPI, 1 }
        };

        /// <summary>
        /// Two address modes, coded 0 and 1.
        /// </summary>
        public Dictionary<string, int> I2CAddressTypeKeyValue = new Dictionary<string, int>
        {
            { ViewConstantsList.I2C_Type_Pin, 0 },
            { ViewConstantsList.I2C_Type_Factory, 1 }
        };

        /// <summary>
        /// Output enable is either pin-driven, coded 0, or software-driven, coded 1.
        /// </summary>
        public Dictionary<string, int> OutputControlKeyValue = new Dictionary<string, int>
        {
            { ViewConstantsList.OE_Control_Pin, 0 },
            { ViewConstantsList.OE_Control_Software, 1 }
        };

        /// <summary>
        /// The supply code sent in byte 41, in tenths of a volt.
        /// </summary>
        public Dictionary<string, int> VoltageOptionsKeyValue = new Dictionary<string, int>
        {
            { ViewConstantsList.vdd2p5, 25 },
            { ViewConstantsList.vdd2p8, 28 },
            { ViewConstantsList.vdd3p0, 30 },
            { ViewConstantsList.vdd3p3, 33 }
        };

        /// <summary>
        /// The sixteen factory addresses run from 0x60 to 0x6F, and the last character of each
        /// key's name matches the address's low hex digit. For example, Factory_A maps to 0x6A.
        /// </summary>
        public Dictionary<string, int> I2CFactoryKeyValue = new Dictionary<string, int>
        {
            { ViewConstantsList.Factory_0, 0x60 },
            { ViewConstantsList.Factory_1, 0x61 },
            { ViewConstantsList.Factory_2, 0x62 },
            { ViewConstantsList.Factory_3, 0x63 },
            { ViewConstantsList.Factory_4, 0x64 },
            { ViewConstantsList.Factory_5, 0x65 },
            { ViewConstantsList.Factory_6, 0x66 },
            { ViewConstantsList.Factory_7, 0x67 },
            { ViewConstantsList.Factory_8, 0x68 },
            { ViewConstantsList.Factory_9, 0x69 },
            { ViewConstantsList.Factory_A, 0x6A },
            { ViewConstantsList.Factory_B, 0x6B },
            { ViewConstantsList.Factory_C, 0x6C },
            { ViewConstantsList.Factory_D, 0x6D },
            { ViewConstantsList.Factory_E, 0x6E },
            { ViewConstantsList.Factory_F, 0x6F }
        };

        /// <summary>
        /// Only four pin-selected addresses exist, and all lie inside the factory range: 0x60,
        /// 0x62, 0x68 and 0x6A, matching the factory entries with the same final digit.
        /// </summary>
        public Dictionary<string, int> I2CPinKeyValue = new Dictionary<string, int>
        {
            { ViewConstantsList.Pin_0, 0x60 },
            { ViewConstantsList.Pin_2, 0x62 },
            { ViewConstantsList.Pin_8, 0x68 },
            { ViewConstantsList.Pin_A, 0x6A }
        };

        /// <summary>
        /// The range codes that Pull_Specify, PullRange_Specify and DecodeDevicePullRange share.
        /// </summary>
        public Dictionary<string, int> PullRangeOptionsKeyValue = new Dictionary<string, int>
        {
            { ViewConstantsList.PullRange_6p25ppm, 0 },
            { ViewConstantsList.PullRange_10ppm, 1 },
            { ViewConstantsList.PullRange_12p5ppm, 2 },
            { ViewConstantsList.PullRange_25ppm, 3 },
            { ViewConstantsList.PullRange_50ppm, 4 },
            { ViewConstantsList.PullRange_80ppm, 5 },
            { ViewConstantsList.PullRange_100ppm, 6 },
            { ViewConstantsList.PullRange_125ppm, 7 },
            { ViewConstantsList.PullRange_150ppm, 8 },
            { ViewConstantsList.PullRange_200ppm, 9 },
            { ViewConstantsList.PullRange_400ppm, 10 },
            { ViewConstantsList.PullRange_600ppm, 11 },
            { ViewConstantsList.PullRange_800ppm, 12 },
            { ViewConstantsList.PullRange_1200ppm, 13 },
            { ViewConstantsList.PullRange_1600ppm, 14 },
            { ViewConstantsList.PullRange_3200ppm, 15 }
        };

        /// <summary>
        /// Reg_5 codes 0 and 1 read back as LVDS in DecodeDeviceSignalingType.
        /// </summary>
        public Dictionary<string, SignalingRegisterValues> LVDSOptionsKeyValueValue = new Dictionary<string, SignalingRegisterValues>
        {
            { ViewConstantsList.OutputFreq_1_to_250, new SignalingRegisterValues(0, 0) },
            { ViewConstantsList.OutputFreq_250_to_340, new SignalingRegisterValues(0, 0) },
            { ViewConstantsList.OutputFreq_340_to_600, new SignalingRegisterValues(1, 0) },
            { ViewConstantsList.OutputFreq_600_to_725, new SignalingRegisterValues(1, 0) }
        };

        /// <summary>
        /// Reg_5 codes 5 and 6 read back as LVPECL.
        /// </summary>
        public Dictionary<string, SignalingRegisterValues> LVPECLOptionsKeyValueValue = new Dictionary<string, SignalingRegisterValues>
        {
            { ViewConstantsList.OutputFreq_1_to_250, new SignalingRegisterValues(5, 0) },
            { ViewConstantsList.OutputFreq_250_to_340, new SignalingRegisterValues(5, 0) },
            { ViewConstantsList.OutputFreq_340_to_600, new SignalingRegisterValues(6, 0) },
            { ViewConstantsList.OutputFreq_600_to_725, new SignalingRegisterValues(6, 0) }
        };

        /// <summary>
        /// HCSL takes Reg_5 codes among 2, 3, 4 and 7, which neither of the other two uses.
        /// </summary>
        public Dictionary<string, SignalingRegisterValues> HCSLOptionsKeyValueValue = new Dictionary<string, SignalingRegisterValues>
        {
            { ViewConstantsList.OutputFreq_1_to_250, new SignalingRegisterValues(2, 0) },
            { ViewConstantsList.OutputFreq_250_to_340, new SignalingRegisterValues(2, 0) },
            { ViewConstantsList.OutputFreq_340_to_600, new SignalingRegisterValues(3, 0) },
            { ViewConstantsList.OutputFreq_600_to_725, new SignalingRegisterValues(3, 0) }
        };
    }
}
