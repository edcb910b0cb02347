/*
 * Drives a USB HID evaluation board: it opens the board, reads the oscillator's seven 16-bit
 * registers, turns them into displayable settings, and packs user settings back into those
 * registers. Every command goes through one shared static 65-byte buffer, bufferWrite, and one
 * shared handle, _device. Each command rewrites only the bytes it needs, so bytes set by earlier
 * commands (such as bytes 34, 40 and 41) stay in place. InitializeEvalBoard calls OpenDevice, then
 * Recognize_Device, then the Decode methods, which read the regStateInit snapshot that
 * Recognize_Device fills. The *_Specify and DivCalc methods only edit a DeviceRegisters value;
 * WriteDataToDevice is what sends registers to the chip.
 */
namespace TimeMaster.Helpers
{
    using System;
    using System.Linq;
    using System.Windows;
    using HidLibrary;
    using TimeMaster.Enums;
    using TimeMaster.ViewModel;

    public class TimeMasterHelper : TimeMasterViewModel
    {
        public const ushort VID = 0x484;
        public const ushort PID = 0x5750;
        /// <summary>
        /// Shared outgoing report buffer for every command. Byte 0 is always set to 0x01, bytes 1
        /// to 3 and 4 to 7 carry the command header, and bytes 8 onward carry register payload at
        /// offset 8 + 2 × register address. Byte 34 holds the target address, and bytes 40 and 41
        /// hold pin and voltage settings.
        /// </summary>
        public static byte[] bufferWrite = new byte[65];
        /// <summary>
        /// Integer part, fraction and sum of the feed-forward ratio that DecodeDeviceFrequency
        /// recovers from Reg_3 and Reg_4.
        /// </summary>
        public static double Initial_pfmInt = 0;
        public static double Initial_pfmFraq = 0;
        public static double Initial_pfm = 0;
        /// <summary>
        /// Register snapshot that Recognize_Device fills from the chip. The Decode methods and the
        /// DCXO probe read and change this one shared instance.
        /// </summary>
        public static DeviceRegisters regStateInit = new DeviceRegisters();
        public static double deviceTemp = 0;
        public static double decodedDeviceOutFreq = 0;
        public static string decodedDevicePullRange;
        public static string decodedDeviceDriveStrength;
        public static string decodedDeviceSignalingType;
        /// <summary>
        /// Updated only by the Inserted and Removed handlers that OpenDevice attaches. BoardStatus
        /// reports it, and it stays false until one of those events arrives.
        /// </summary>
        public static bool _attached = false;
        /// <summary>
        /// Set to true only around the DCXO probe write in Recognize_Device, so that
        /// WriteDataToDevice counts any reply status as success during that write.
        /// </summary>
        public static bool deviceRecognitionFlag = false;
        /// <summary>
        /// Replaced on every call to OpenDevice or InitializeEvalBoard. All other methods use this
        /// handle and expect it to be non-null.
        /// </summary>
        public static HidDevice _device = null;
        /// <summary>
        /// Last reply read by most commands. BufferToLogs dumps it, so it must have been set by an
        /// earlier read.
        /// </summary>
        public static HidDeviceData InData;
        public static HidDeviceData InData_Device_ID;

        /// <summary>
        /// Opens the first HID device that matches VID and PID, hooks its attach and remove events,
        /// and sends the 0x01,0x01,0x00 command whose reply is kept as InData_Device_ID. The same
        /// command is used by GetSerialNumber and GetVersion. Both return paths build the same
        /// object. When no device is found, device is null and regs keeps whatever InData_Device_ID
        /// held from an earlier call, which is null on the first call.
        /// </summary>
        public static Enums.HidDeviceWithRegs OpenDevice()
        {
            _device = HidDevices.Enumerate(VID, PID).FirstOrDefault();

            if (_device != null)
            {
                _device.OpenDevice();
                _device.Inserted += DeviceAttachedHandler;
                _device.Removed += DeviceRemovedHandler;
                _device.MonitorDeviceEvents = true;

                // Bytes 1 and 2 of this command are the same as in GetSerialNumber and GetVersion,
                // so this reply carries the serial number and version bytes too.
                bufferWrite[0] = 0x01;
                bufferWrite[1] = 0x01;
                bufferWrite[2] = 0x00;
                _device.Write(bufferWrite);

                InData_Device_ID = _device.Read();

                // This runs only when interface and type selections are both 0. It sends command
                // 0x01,0x00,0x02,0x00 twice, and byte 40 differs between the two writes. The pair
                // of values depends on the selected address, and for 0x62 also on the family. Any
                // address not listed gets the same 0x05 then 0x07 pair as 0x60.
                if ((NavigationWindowViewModel.DeviceInterface_SelectedValue == 0) && (NavigationWindowViewModel.DeviceType_SelectedValue == 0))
                {
                    bufferWrite[0] = 0x01;
                    bufferWrite[1] = 0x00;
                    bufferWrite[2] = 0x02;
                    bufferWrite[3] = 0x00;

                    if (NavigationWindowViewModel.DeviceAddress_SelectedValue == 0x60)
                    {
                        bufferWrite[40] = 0x05;
                        _device.Write(bufferWrite);
                        bufferWrite[40] = 0x07;
                        _device.Write(bufferWrite);
                    }
                    else if (NavigationWindowViewModel.DeviceAddress_SelectedValue == 0x68)
                    {
                        bufferWrite[40] = 0x05;
                        _device.Write(bufferWrite);
                        bufferWrite[40] = 0x06;
                        _device.Write(bufferWrite);
                    }
                    else if (NavigationWindowViewModel.DeviceAddress_SelectedValue == 0x6a)
                    {
                        bufferWrite[40] = 0x04;
                        _device.Write(bufferWrite);
                        bufferWrite[40] = 0x06;
                        _device.Write(bufferWrite);
                    }
                    else if ((NavigationWindowViewModel.DeviceAddress_SelectedValue == 0x62)
                        && ((NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT3521") || (NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT3522")))
                    {
                        bufferWrite[40] = 0x04;
                        _device.Write(bufferWrite);
                        bufferWrite[40] = 0x07;
                        _device.Write(bufferWrite);
                    }
                    else
                    {
                        bufferWrite[40] = 0x05;
                        _device.Write(bufferWrite);
                        bufferWrite[40] = 0x07;
                        _device.Write(bufferWrite);
                    }
                    // One reply is read for each of the two writes above, so no unread reply is
                    // left for the next command.
                    _device.Read();
                    _device.Read();
                }

                return new HidDeviceWithRegs
                {
                    device = _device,
                    regs = InData_Device_ID
                };
            }

            return new HidDeviceWithRegs
            {
                device = _device,
                regs = InData_Device_ID
            };
        }


        #region Recognition

        /// <summary>
        /// Reads registers 0 through 6 into regStateInit and sets the DCXOenabled and
        /// AnyFreqEnabled flags from them. When hardwareID is neither 0 nor 1, it clears
        /// RightBoardConnected and returns null, and later InitializeEvalBoard calls then report
        /// not initialised. In every other case it returns ifDeviceInited = true, even when the
        /// readback failed.
        /// </summary>
        public StatusState Recognize_Device()
        {
            bufferWrite[0] = 0x01;
            bufferWrite[1] = 0x00;
            bufferWrite[2] = 0x01;
            // For hardware 1, byte 3 packs the interface selection into bit 5 and up, the type
            // into bit 4, and 0x02 below. The selected address goes to byte 34. For example,
            // interface 1, type 0 gives (1<<5)|0x02 = 0x22. Hardware 0 always uses 0x02 and
            // address 0x6A.
            if (App.hardwareID == 1)
            {
                bufferWrite[3] = (byte)((NavigationWindowViewModel.DeviceInterface_SelectedValue << 5) | (NavigationWindowViewModel.DeviceType_SelectedValue << 4) | 0x02);
                bufferWrite[34] = (byte)(NavigationWindowViewModel.DeviceAddress_SelectedValue);
            }
            else
            if (App.hardwareID == 0)
            {
                bufferWrite[3] = 0x02;
                bufferWrite[34] = 0x6A;
            }
            else
            {
                RightBoardConnected = false;
                return null;
            }
            // Bytes 5 to 7 mean read (0), start at register 0, count 7. WriteDataToDevice uses the
            // same slots with byte 5 = 1 for a write.
            bufferWrite[4] = 0x00;
            bufferWrite[5] = 0x00;
            bufferWrite[6] = 0x00;
            bufferWrite[7] = 0x07;

            _device.Write(bufferWrite);

            InData = _device.Read();

            #region Reading registers

            // Byte 2 of the reply is the status, and 0 means success. Register n arrives
            // big-endian at Data[3 + 2n] and Data[4 + 2n]. For example, bytes 0x12,0x34 at
            // Data[3..4] give Reg_0 = 0x1234.
            if (InData.Data[2] == 0)
            {
                BufferToLogs("Readback ok");
                regStateInit.Reg_0 = (ushort)((InData.Data[3] << 8) | InData.Data[4]);
                regStateInit.Reg_1 = (ushort)((InData.Data[5] << 8) | InData.Data[6]);
                regStateInit.Reg_2 = (ushort)((InData.Data[7] << 8) | InData.Data[8]);
                regStateInit.Reg_3 = (ushort)((InData.Data[9] << 8) | InData.Data[10]);
                regStateInit.Reg_4 = (ushort)((InData.Data[11] << 8) | InData.Data[12]);
                regStateInit.Reg_5 = (ushort)((InData.Data[13] << 8) | InData.Data[14]);
                regStateInit.Reg_6 = (ushort)((InData.Data[15] << 8) | InData.Data[16]);
                // A non-zero Reg_2 is taken as proof that a DCXO is present. A zero Reg_2 is
                // probed below by writing 1 and reading it back.
                if (regStateInit.Reg_2 != 0x00)
                {
                    StatusState.DCXOenabled = 1;
                    PriteDexDeviceStatus = true;
                }
                else
                if (regStateInit.Reg_2 == 0x00)
                {
                    // The probe writes Reg_2 = 1 with deviceRecognitionFlag set. WriteDataToDevice
                    // leaves bytes 5 to 7 as 1,2,1, so bytes 5 to 7 are then switched to a
                    // one-register read of address 2.
                    regStateInit.Reg_2 = 0x01;
                    deviceRecognitionFlag = true;
                    WriteDataToDevice(regStateInit, 0x02, 0x01);
                    deviceRecognitionFlag = false;

                    bufferWrite[5] = 0x00;
                    bufferWrite[6] = 0x02;
                    bufferWrite[7] = 0x01;

                    _device.Write(bufferWrite);

                    InData = _device.Read();
                    // The reply places register 2 at the same offset as in the full read,
                    // Data[7..8]. If it reads back 1, a DCXO is present and Reg_2 is written back
                    // to 0. Otherwise the read value stays in regStateInit.
                    regStateInit.Reg_2 = (ushort)((InData.Data[7] << 8) | InData.Data[8]);
                    if (regStateInit.Reg_2 == 0x01)
                    {
                        StatusState.DCXOenabled = 1;
                        LogWriter.LogMessageToFile("DCXO detected");
                        regStateInit.Reg_2 = 0x00;
                        WriteDataToDevice(regStateInit, 0x02, 0x01);
                    }
                    else
                    {
                        StatusState.DCXOenabled = 0;
                        LogWriter.LogMessageToFile("No DCXO detected");
                    }
                }

                // Reg_3 and Reg_4 hold the feed-forward divider, so either being non-zero marks
                // the any-frequency feature as present. When the readback fails, neither flag is
                // changed.
                if ((regStateInit.Reg_3 != 0x00) || (regStateInit.Reg_4 != 0x00))
                {
                    StatusState.AnyFreqEnabled = 1;
                    LogWriter.LogMessageToFile("Any frequency detected");
                }
                else
                {
                    StatusState.AnyFreqEnabled = 0;
                    LogWriter.LogMessageToFile("No any frequency detected");
                }
            }
            else
            {
                BufferToLogs("Readback fail");
            }
            #endregion

            return new StatusState
            {
                ifDeviceInited = true,
            };
        }

        /// <summary>
        /// Logs the status, then one line per byte of bufferWrite and of InData.Data, in decimal.
        /// InData must already hold a reply, or the Select call throws.
        /// </summary>
        public static void BufferToLogs(string status)
        {
            LogWriter.LogMessageToFile(status);
            var bufferWriteList = bufferWrite.Select(byteValue => byteValue.ToString()).ToArray();
            var bufferReadList = InData.Data.Select(byteValue => byteValue.ToString()).ToArray();

            int counter = 0;
            LogWriter.LogMessageToFile("Buffer Write");
            foreach (var reg in bufferWriteList)
            {
                LogWriter.LogMessageToFile("bufferWrite[" + counter + "] - " + reg);
                counter++;
            }

            counter = 0;

            LogWriter.LogMessageToFile("Buffer Read");
            foreach (var reg in bufferReadList)
            {
                LogWriter.LogMessageToFile("bufferRead[" + counter + "] - " + reg);
                counter++;
            }
        }

        /// <summary>
        /// Sends the same identify command as OpenDevice and reads Data[7..10] as a big-endian
        /// 32-bit number in decimal. For example, bytes 0,0,1,0 give "256". Any exception,
        /// including a null _device, yields an empty string.
        /// </summary>
        public static string GetSerialNumber()
        {
            string serialNumber = "";

            try
            {
                bufferWrite[0] = 0x01;
                bufferWrite[1] = 0x01;
                bufferWrite[2] = 0x00;

                _device.Write(bufferWrite);

                InData = _device.Read();

                serialNumber = ((UInt32)((InData.Data[7] << 24) | (InData.Data[8] << 16) | (InData.Data[9] << 8) | (InData.Data[10]))).ToString();
            }
            catch (Exception)
            {
            }
            return serialNumber;
        }

        /// <summary>
        /// Reads byte 11 of the identify reply and divides it by 100. For example, 123 gives
        /// "1.23", and the decimal separator follows the current culture. Any exception yields an
        /// empty string.
        /// </summary>
        public static string GetVersion()
        {
            string version = "";

            try
            {
                bufferWrite[0] = 0x01;
                bufferWrite[1] = 0x01;
                bufferWrite[2] = 0x00;

                _device.Write(bufferWrite);

                InData = _device.Read();

                version = ((float)InData.Data[11] / 100).ToString();
            }
            catch (Exception)
            {
            }
            return version;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Rebuilds the output frequency from regStateInit. Reg_3 bits 11 and up hold the integer
        /// ratio XORed with 14. Reg_3 bits 0 to 10 plus Reg_4 form a 27-bit fraction. Reg_5 bits 3
        /// and up hold the post divider XORed with 27. Reg_6 bit 3 selects a divisor of 1 when set
        /// and 2 when clear. Example: Reg_3 = 0xF000, Reg_4 = 0, Reg_5 = 120 and Reg_6 bit 3 clear
        /// give ratio 30^14 = 16 and divider 15^27 = 20, so 16 × 94 × 2 / 2 / 20 = 75.2.
        /// </summary>
        public static void DecodeDeviceFrequency()
        {
            Initial_pfmInt = (regStateInit.Reg_3 >> 11) ^ 14;
            // The 11 low bits of Reg_3 are the top of the fraction and Reg_4 the bottom 16 bits,
            // so dividing by 2^27 yields a value in [0, 1).
            Initial_pfmFraq = (((regStateInit.Reg_3 & 2047) << 16) | regStateInit.Reg_4) / (Math.Pow(2, 27));
            Initial_pfm = Initial_pfmInt + Initial_pfmFraq;

            int outputDivider = (regStateInit.Reg_5 >> 3) ^ 27;
            int mDriver = (regStateInit.Reg_6 & 0x0008) >> 3;
            if (mDriver == 0)
            {
                mDriver = 2;
            }
            else
            {
                mDriver = 1;
            }

            // The same XOR constants and bit positions are used by DivCalc_DE when it writes these
            // registers, so a value it computes decodes back to the requested frequency.
            decodedDeviceOutFreq = (Initial_pfm * 94 * 2) / mDriver / outputDivider;
        }

        /// <summary>
        /// Maps the whole Reg_2 value, codes 0 to 15, to the ppm text that matches the table in
        /// Pull_Specify. Any other value leaves decodedDevicePullRange as it was.
        /// </summary>
        public static void DecodeDevicePullRange()
        {
            switch (regStateInit.Reg_2)
            {
                case 0:
                    decodedDevicePullRange = "±6.25 ppm";
                    break;
                case 1:
                    decodedDevicePullRange = "±10 ppm";
                    break;
                case 2:
                    decodedDevicePullRange = "±12.5 ppm";
                    break;
                case 3:
                    decodedDevicePullRange = "±25 ppm";
                    break;
                case 4:
                    decodedDevicePullRange = "±50 ppm";
                    break;
                case 5:
                    decodedDevicePullRange = "±80 ppm";
                    break;
                case 6:
                    decodedDevicePullRange = "±100 ppm";
                    break;
                case 7:
                    decodedDevicePullRange = "±125 ppm";
                    break;
                case 8:
                    decodedDevicePullRange = "±150 ppm";
                    break;
                case 9:
                    decodedDevicePullRange = "±200 ppm";
                    break;
                case 10:
                    decodedDevicePullRange = "±400 ppm";
                    break;
                case 11:
                    decodedDevicePullRange = "±600 ppm";
                    break;
                case 12:
                    decodedDevicePullRange = "±800 ppm";
                    break;
                case 13:
                    decodedDevicePullRange = "±1200 ppm";
                    break;
                case 14:
                    decodedDevicePullRange = "±1600 ppm";
                    break;
                case 15:
                    decodedDevicePullRange = "±3200 ppm";
                    break;
            }
        }

        public static void DecodeDeviceDriveStrength()
        {
            // Code n is shown as (n + 5)x. It is read from Reg_5 bits 0 to 2, the bits that the
            // setters clear with 0xfff8; bit 3 and up hold the post divider.
            switch (regStateInit.Reg_5 & 0x0007)
            {
                case 0:
                    decodedDeviceDriveStrength = "5x (Default)";
                    break;
                case 1:
                    decodedDeviceDriveStrength = "6x";
                    break;
                case 2:
                    decodedDeviceDriveStrength = "7x";
                    break;
                case 3:
                    decodedDeviceDriveStrength = "8x";
                    break;
                case 4:
                    decodedDeviceDriveStrength = "9x";
                    break;
                case 5:
                    decodedDeviceDriveStrength = "10x";
                    break;
                case 6:
                    decodedDeviceDriveStrength = "11x";
                    break;
                case 7:
                    decodedDeviceDriveStrength = "12x";
                    break;
                case 8:
                    decodedDeviceDriveStrength = "13x";
                    break;
                case 9:
                    decodedDeviceDriveStrength = "14x";
                    break;
                case 10:
                    decodedDeviceDriveStrength = "15x";
                    break;
                case 11:
                    decodedDeviceDriveStrength = "16x";
                    break;
                case 12:
                    decodedDeviceDriveStrength = "17x";
                    break;
                case 13:
                    decodedDeviceDriveStrength = "18x";
                    break;
                case 14:
                    decodedDeviceDriveStrength = "19x";
                    break;
                case 15:
                    decodedDeviceDriveStrength = "20x";
                    break;
            }
        }

        /// <summary>
        /// Reads the same three Reg_5 bits as the drive-strength decode. Codes 0 and 1 mean LVDS
        /// and 5 and 6 mean LVPECL. Any other code leaves the previous string unchanged.
        /// </summary>
        public static void DecodeDeviceSignalingType()
        {
            switch (regStateInit.Reg_5 & 0x0007)
            {
                case 0:
                case 1:
                    decodedDeviceSignalingType = "LVDS";
                    break;
                case 5:
                case 6:
                    decodedDeviceSignalingType = "LVPECL";
                    break;
            }
        }

        #endregion

        #region Main

        /// <summary>
        /// Full start-up sequence. The device must be present and RightBoardConnected must be true;
        /// otherwise the method returns ifDeviceInited = false. Defaults are copied into the view
        /// model only when OnBoardMessage is empty. Register rows are hidden to match the detected
        /// features, and the part-number limits are chosen. Any exception returns a status that has
        /// only the error message set.
        /// </summary>
        public StatusState InitializeEvalBoard(TimeMasterViewModel Instance)
        {
            try
            {
                _device = HidDevices.Enumerate(VID, PID).FirstOrDefault();

                if ((_device != null) && RightBoardConnected)
                {
                    // The order matters: OpenDevice sets _device, Recognize_Device fills
                    // regStateInit, and the Decode methods read that snapshot. Recognize_Device's
                    // null return for an unknown hardware ID is not checked here.
                    OpenDevice();
                    Recognize_Device();
                    DecodeDeviceFrequency();
                    DecodeDevicePullRange();
                    DecodeDeviceDriveStrength();
                    DecodeDeviceSignalingType();

                    if (PriteDexDeviceStatus || (StatusState.DCXOenabled == 1) || (StatusState.AnyFreqEnabled == 1))
                    {
                        if (Instance.OnBoardMessage == "")
                        {
                            Instance.PullRangeValueSelected = decodedDevicePullRange;
                            Instance.DriveStrengthValue = decodedDeviceDriveStrength;
                            Instance.DefaultOutputFrequency = decodedDeviceOutFreq.ToString("F6");
                            Instance.DefaultSignalingType = NavigationWindowViewModel.DeviceSignalingType_SelectedKey;
                            Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                        }
                    }

                    //if pfm manager is applied
                    if ((StatusState.DCXOenabled == 1) && (StatusState.AnyFreqEnabled == 0))
                    {
                        Instance.Reg3_Visibility = Visibility.Collapsed;
                        Instance.Reg4_Visibility = Visibility.Collapsed;
                        Instance.Reg5_Visibility = Visibility.Collapsed;
                        Instance.Reg6_Visibility = Visibility.Collapsed;
                    }

                    //if int manager is applied
                    if ((StatusState.DCXOenabled == 0) && (StatusState.AnyFreqEnabled == 1))
                    {
                        Instance.Reg0_Visibility = Visibility.Collapsed;
                        Instance.Reg2_Visibility = Visibility.Collapsed;
                    }

                    //if any freq demo is applied for mixed board
                    if (App.hardwareID == 0)
                    {
                        // The mixed board picks the part from the decoded frequency. Exactly 340
                        // goes to SiT3521 because that branch is tested first. A value above 725
                        // leaves the view model's part settings unchanged.
                        if ((decodedDeviceOutFreq >= 0) && (decodedDeviceOutFreq <= 340))
                        {
                            Instance.BasePartNumber = "SiT3521";
                            Instance.MinFrequencyValue = PartNumbers.SiT3521.Min;
                            Instance.MaxFrequencyValue = PartNumbers.SiT3521.Max;
                            Instance.FrequencyBox_Value = decodedDeviceOutFreq.ToString("F6");
                            Instance.DefaultSignalingType = NavigationWindowViewModel.DeviceSignalingType_SelectedKey;
                            Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                            Instance.VoltageCollection = PartNumbers.SiT3521.VoltageList;
                            Instance.SignalingTypeCollection = PartNumbers.SiT3521.SignalingList;
                            Instance.PullRangeCollection = PartNumbers.SiT3521.PullRangeList;
                        }
                        else
                        if ((decodedDeviceOutFreq >= 340) && (decodedDeviceOutFreq <= 725))
                        {
                            Instance.BasePartNumber = "SiT3522";
                            Instance.MinFrequencyValue = PartNumbers.SiT3522.Min;
                            Instance.MaxFrequencyValue = PartNumbers.SiT3522.Max;
                            Instance.FrequencyBox_Value = decodedDeviceOutFreq.ToString("F6");
                            Instance.DefaultSignalingType = NavigationWindowViewModel.DeviceSignalingType_SelectedKey;
                            Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                            Instance.VoltageCollection = PartNumbers.SiT3522.VoltageList;
                            Instance.SignalingTypeCollection = PartNumbers.SiT3522.SignalingList;
                            Instance.PullRangeCollection = PartNumbers.SiT3522.PullRangeList;
                        }
                    }
                    else
                    if (App.hardwareID == 1)
                    {
                        Instance.BasePartNumber = NavigationWindowViewModel.DeviceFamily_SelectedKey;
                        if ((NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT3521"))
                        {
                            // SiT3521 only checks the upper limit. SiT3522 below needs the
                            // frequency strictly above its Min and at or below its Max. Outside
                            // these limits an error message is stored in TimeMasterState and
                            // PriteDexDeviceStatus is cleared.
                            if (decodedDeviceOutFreq <= Convert.ToDouble(PartNumbers.SiT3521.Max))
                            {
                                Instance.MinFrequencyValue = PartNumbers.SiT3521.Min;
                                Instance.MaxFrequencyValue = PartNumbers.SiT3521.Max;
                                Instance.FrequencyBox_Value = decodedDeviceOutFreq.ToString("F6");
                                Instance.DefaultSignalingType = NavigationWindowViewModel.DeviceSignalingType_SelectedKey;
                                Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                                Instance.VoltageCollection = PartNumbers.SiT3521.VoltageList;
                                Instance.SignalingTypeCollection = PartNumbers.SiT3521.SignalingList;
                                Instance.PullRangeCollection = PartNumbers.SiT3521.PullRangeList;
                            }
                            else
                            {
                                TimeMasterState.errorMessage = "Please setup correct device. Frequency is out of range.";
                                PriteDexDeviceStatus = false;
                            }
                        }
                        else
                        if ((NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT3522"))
                        {
                            if ((decodedDeviceOutFreq > Convert.ToDouble(PartNumbers.SiT3522.Min)) && (decodedDeviceOutFreq <= Convert.ToDouble(PartNumbers.SiT3522.Max)))
                            {
                                Instance.MinFrequencyValue = PartNumbers.SiT3522.Min;
                                Instance.MaxFrequencyValue = PartNumbers.SiT3522.Max;
                                Instance.FrequencyBox_Value = decodedDeviceOutFreq.ToString("F6");
                                Instance.DefaultSignalingType = NavigationWindowViewModel.DeviceSignalingType_SelectedKey;
                                Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                                Instance.VoltageCollection = PartNumbers.SiT3522.VoltageList;
                                Instance.SignalingTypeCollection = PartNumbers.SiT3522.SignalingList;
                                Instance.PullRangeCollection = PartNumbers.SiT3522.PullRangeList;
                            }
                            else
                            {
                                TimeMasterState.errorMessage = "Please setup correct device. Frequency is out of range.";
                                PriteDexDeviceStatus = false;
                            }
                        }
                        else
                        if ((NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT5155")
                            || (NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT5156")
                            || (NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT5356"))
                        {
                            // These families take their default frequency from the navigation
                            // selection instead of the decoded register value. SiT5155 and SiT5156
                            // share the SiT5356 lists and limits.
                            Instance.DefaultOutputFrequency = NavigationWindowViewModel.DeviceFrequency_SelectedValue;
                            Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                            Instance.PullRangeCollection = PartNumbers.SiT5356.PullRangeList;
                            Instance.VoltageCollection = PartNumbers.SiT5356.VoltageList;
                            Instance.DriveStrengthCollection = PartNumbers.SiT5356.DriveStrengthList;
                            Instance.SignalingTypeCollection = PartNumbers.SiT5356.SignalingList;
                            Instance.DefaultSignalingType = NavigationWindowViewModel.DeviceSignalingType_SelectedKey;
                            Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                            Instance.MinFrequencyValue = PartNumbers.SiT5356.Min;
                            Instance.MaxFrequencyValue = PartNumbers.SiT5356.Max;
                        }
                        else
                        if ((NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT5157")
                            || (NavigationWindowViewModel.DeviceFamily_SelectedKey == "SiT5357"))
                        {
                            Instance.DefaultOutputFrequency = NavigationWindowViewModel.DeviceFrequency_SelectedValue;
                            Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                            Instance.PullRangeCollection = PartNumbers.SiT5357.PullRangeList;
                            Instance.VoltageCollection = PartNumbers.SiT5357.VoltageList;
                            Instance.DriveStrengthCollection = PartNumbers.SiT5357.DriveStrengthList;
                            Instance.SignalingTypeCollection = PartNumbers.SiT5357.SignalingList;
                            Instance.DefaultSignalingType = NavigationWindowViewModel.DeviceSignalingType_SelectedKey;
                            Instance.DefaultVoltageControl = NavigationWindowViewModel.DeviceVoltageControl_SelectedKey;
                            Instance.MinFrequencyValue = PartNumbers.SiT5357.Min;
                            // The upper limit here is the fixed text "220" rather than a value
                            // from PartNumbers.
                            Instance.MaxFrequencyValue = "220";
                        }
                    }

                    LogWriter.LogMessageToFile("InitEliteDemo - Finish");

                    return new StatusState
                    {
                        ifDeviceInited = true,
                    };
                }
                return new StatusState
                {
                    ifDeviceInited = false,
                };
            }
            catch (Exception)
            {
                return new StatusState
                {
                    errorMessage = "None of supported device features is decected!",
                };
            }
        }

        public static void DeviceAttachedHandler()
        {
            _attached = true;
        }

        public static void DeviceRemovedHandler()
        {
            _attached = false;
        }

        /// <summary>
        /// Reports the attach state most recently recorded by the event handlers, without touching
        /// the device. It calls the matching Append method on the view model and returns a status
        /// with ifDeviceInited set to match.
        /// </summary>
        public StatusState BoardStatus(TimeMasterViewModel viewModel_Instance)
        {
            try
            {
                if (_attached == true)
                {
                    viewModel_Instance.AppendStatusConnected();
                    return new StatusState
                    {
                        ifDeviceInited = true,
                        value = string.Empty,
                    };
                }
                else
                {
                    viewModel_Instance.AppendStatusDisconnected();
                    return new StatusState
                    {
                        ifDeviceInited = false,
                        errorMessage = "Device disconnected",
                    };
                }
            }
            catch (Exception)
            {
                return new StatusState
                {
                    errorMessage = "error",
                };
            }
        }

        /// <summary>
        /// Copies registers startAddress to startAddress + regCount - 1 into the payload,
        /// big-endian at byte 8 + 2 × address, then sends a write command and reads the status. For
        /// example, startAddress 2 and count 1 fill bytes 12 and 13. Each address must name an
        /// existing Reg_n field; otherwise GetField returns null and the next line throws.
        /// </summary>
        public void WriteDataToDevice(DeviceRegisters reg, byte startAddress, byte regCount)
        {
            byte initialByte = (byte)(0x08 + (startAddress * 2));
            for (byte loopCounter = startAddress; loopCounter < startAddress + regCount; loopCounter++)
            {
                var fieldInfo = typeof(DeviceRegisters).GetField(string.Format("Reg_{0}", loopCounter.ToString()));

                bufferWrite[initialByte] = (byte)(((UInt16)fieldInfo.GetValue(reg)) >> 8);
                bufferWrite[initialByte + 1] = (byte)((UInt16)fieldInfo.GetValue(reg));

                initialByte += 2;
            }

            // When the device is not connected, the payload bytes are still left in bufferWrite,
            // but nothing is sent and PriteDexDeviceStatus is not changed.
            if (_device.IsConnected)
            {
                bufferWrite[0] = 0x01;
                bufferWrite[1] = 0x00;
                bufferWrite[2] = 0x01;

                if (App.hardwareID == 1)
                {
                    bufferWrite[3] = (byte)((NavigationWindowViewModel.DeviceInterface_SelectedValue << 5) | (NavigationWindowViewModel.DeviceType_SelectedValue << 4) | 0x02);
                    bufferWrite[34] = (byte)(NavigationWindowViewModel.DeviceAddress_SelectedValue);
                }
                else
                {
                    bufferWrite[3] = 0x02;
                    bufferWrite[34] = 0x6A;
                }

                bufferWrite[4] = 0x00;
                bufferWrite[5] = 0x01;
                bufferWrite[6] = startAddress;
                bufferWrite[7] = regCount;

                _device.Write(bufferWrite);
                // The 10 ms pause comes before the read, so the board has time to finish the
                // register write before the status is fetched.
                System.Threading.Thread.Sleep(10);

                InData = _device.Read();

                // Status byte 0 means success. During the DCXO probe (deviceRecognitionFlag set),
                // any status counts as success. PriteDexDeviceStatus and the shown status follow
                // the result.
                if (InData.Data[2] == 0)
                {
                    PriteDexDeviceStatus = true;
                    AppendDeviceStatus(PriteDexDeviceStatus);
                }
                else
                if ((InData.Data[2] != 0) && (deviceRecognitionFlag == true))
                {
                    PriteDexDeviceStatus = true;
                    AppendDeviceStatus(PriteDexDeviceStatus);
                }
                else
                {
                    PriteDexDeviceStatus = false;
                    AppendDeviceStatus(PriteDexDeviceStatus);
                }
            }
        }

        #endregion

        #region Calculations

        /// <summary>
        /// Searches feedback divider 2 then 3, and post divider 2 to 4095, for the first product f
        /// × fb × 2 × pd in [2.4e9, 3.0e9]. It encodes that result into Reg_3, Reg_4 and Reg_5 and
        /// sets status 0. When the product first reaches 3.0e9, it stops that inner loop. It
        /// returns status 1 with the registers unchanged when no combination fits.
        /// </summary>
        public DeviceRegisters DivCalc_SE(DeviceRegisters registers, uint OutputFrequency, ref byte status)
        {
            ushort feedBackDivider, postDivider, feedForwardDivider;
            float Output, PFM;
            float dcxo = 2400000000;
            float dcxoTop = 3000000000;
            float Fraq_Div = (float)(Math.Pow(2, 27));

            for (feedBackDivider = 2; feedBackDivider <= 3; feedBackDivider++)
            {
                for (postDivider = 2; postDivider <= 4095; postDivider++)
                {
                    // Example: f = 100,000,000 with fb = 2 gives 4e8 × pd, so pd = 6 gives 2.4e9,
                    // the first value in range. The ratio is then 2.4e9 / (2 × 94e6) ≈ 12.766.
                    PFM = (float)(OutputFrequency * feedBackDivider * 2 * postDivider);
                    if ((PFM <= dcxoTop) && (PFM >= dcxo))
                    {
                        Output = (float)(PFM / (feedBackDivider * 94d * 1000000));
                        feedForwardDivider = (ushort)Output;
                        float FF_Frac = Output - feedForwardDivider;

                        UInt32 FF_fracNumber = (UInt32)(FF_Frac * Fraq_Div);
                        registers.Reg_4 = (UInt16)(FF_fracNumber);

                        // The integer part is XORed with 14 and placed at Reg_3 bit 11 and up. The
                        // top bits of the 27-bit fraction fill the low 11 bits. For the example
                        // above, 12^14 = 2.
                        feedForwardDivider = (ushort)(feedForwardDivider ^ 14);
                        registers.Reg_3 = (UInt16)((feedForwardDivider << 11) | (UInt16)(FF_fracNumber >> 16));
                        if (feedBackDivider == 2)
                        {
                            feedBackDivider = 0;
                        }
                        else
                        {
                            feedBackDivider = 1;
                        }
                        // Here the post divider is XORed with 13 and shifted by 4, with the
                        // feedback choice (0 for 2, 1 for 3) in bit 3. For pd = 6 this gives
                        // (11<<4)|0 = 176.
                        postDivider = (ushort)(postDivider ^ 13);
                        registers.Reg_5 = (UInt16)((postDivider << 4) | (UInt16)(feedBackDivider << 3));
                        status = 0;

                        return registers;
                    }
                    if (PFM >= dcxoTop)
                    {
                        status = 1;
                        break;
                    }
                }
            }
            status = 1;
            return registers;
        }

        /// <summary>
        /// Tries two divider modes for output frequency f. Mode 2 uses any post divider 2 to 8191
        /// with product f × 2 × d. Mode 1 uses odd dividers 3, 5 and 7 with product f × d. Each
        /// mode keeps its first product in [2.46e9, 3.006e9]. When both modes fit, the one with the
        /// smaller ratio wins. When neither fits, CalculationOutput.status is 1 and the registers
        /// are returned unchanged.
        /// </summary>
        public DeviceRegisters DivCalc_DE(DeviceRegisters registers, uint OutputFrequency, ref CalcOutput CalculationOutput)
        {
            ushort feedBackDivider = 2;
            uint modeOneDiv = 0;
            uint modeTwoDiv = 0;
            byte OneRes = 1;
            byte TwoRes = 1;
            byte modeDriver;
            ushort feedForwardDivider;
            float modeOneRatio = 0, modeTwoRatio = 0, FF_Frac;
            ulong product;
            uint dcxo = 2460000000;
            uint dcxoTop = 3006000000;
            float feedForwardRatio = 0, Fraq_Div = (float)(Math.Pow(2, 27));
            modeDriver = 2;
            for (modeOneDiv = 2; modeOneDiv <= 8191; modeOneDiv++)
            {
                // Example: f = 100,000,000 gives 2.4e9 at d = 12, which is too low, and 2.6e9 at d
                // = 13, so modeOneRatio = 2.6e9 / (2 × 94e6) ≈ 13.83. Mode 1 products of 3e8, 5e8
                // and 7e8 never reach the window, so mode 2 is chosen with post divider 13.
                product = OutputFrequency * modeDriver * modeOneDiv;
                if ((product <= dcxoTop) && (product >= dcxo))
                {
                    modeOneRatio = (float)(product / (feedBackDivider * 94d * 1000000));
                    OneRes = 0;
                    break;
                }
                if (product >= dcxoTop)
                {
                    OneRes = 1;
                    break;
                }
            }
            modeDriver = 1;
            for (modeTwoDiv = 3; modeTwoDiv <= 7; modeTwoDiv = modeTwoDiv + 2)
            {
                product = OutputFrequency * modeDriver * modeTwoDiv;
                if ((product <= dcxoTop) && (product >= dcxo))
                {
                    modeTwoRatio = (float)(product / (feedBackDivider * 94d * 1000000));
                    TwoRes = 0;
                    break;
                }
                if (product >= dcxoTop)
                {
                    TwoRes = 1;
                    break;
                }
            }
            CalculationOutput.status = 0;
            if ((OneRes == 0) && (TwoRes == 0))
            {
                if (modeOneRatio > modeTwoRatio)
                {
                    modeDriver = 1;
                    feedForwardRatio = modeTwoRatio;
                    // modeOneDiv is reused to carry the divider of whichever mode was chosen, so
                    // the encoding below handles both modes alike.
                    modeOneDiv = modeTwoDiv;
                }
                else
                {
                    modeDriver = 2;
                    feedForwardRatio = modeOneRatio;
                }
            }
            else
            if ((OneRes == 0) && (TwoRes == 1))
            {
                modeDriver = 2;
                feedForwardRatio = modeOneRatio;
            }
            else
            if ((OneRes == 1) && (TwoRes == 0))
            {
                modeDriver = 1;
                feedForwardRatio = modeTwoRatio;
                modeOneDiv = modeTwoDiv;
            }
            else
            {
                CalculationOutput.status = 1;
            }
            if ((CalculationOutput.status == 0))
            {
                // FeedBackDiv receives the feed-forward ratio rounded to three places, for example
                // 13.83. PostDiv and mDriver record the chosen divider and mode.
                CalculationOutput.FeedBackDiv = (float)Math.Round(feedForwardRatio, 3);
                CalculationOutput.PostDiv = modeOneDiv;
                CalculationOutput.mDriver = modeDriver;

                feedForwardDivider = (ushort)feedForwardRatio;
                FF_Frac = feedForwardRatio - feedForwardDivider;
                UInt32 FF_fracNumber = (UInt32)(FF_Frac * Fraq_Div);
                registers.Reg_4 = (UInt16)(FF_fracNumber);

                // Same encoding that DecodeDeviceFrequency reads back. For the example, the
                // integer part 13 becomes 13^14 = 3 at bit 11 and up, and the post divider becomes
                // 13^27 = 22 at bit 3 and up. The low three Reg_5 bits, used for drive strength
                // and signaling, are kept.
                feedForwardDivider = (ushort)(feedForwardDivider ^ 14);
                registers.Reg_3 = (UInt16)((feedForwardDivider << 11) | (UInt16)(FF_fracNumber >> 16));

                modeOneDiv = (ushort)(modeOneDiv ^ 27);
                registers.Reg_5 = (UInt16)((modeOneDiv << 3) | (UInt16)(registers.Reg_5 & 0x0007));

                // Bit 3 of Reg_6 is first cleared. Mode 2 leaves it clear and mode 1 sets it,
                // which matches DecodeDeviceFrequency dividing by 2 when the bit is clear and by 1
                // when it is set.
                registers.Reg_6 = (UInt16)(registers.Reg_6 & 0xfff7);

                if (modeDriver == 2)
                {
                    registers.Reg_6 = (UInt16)(registers.Reg_6 & 0xffff);
                }
                else
                {
                    registers.Reg_6 = (UInt16)(registers.Reg_6 | 0x0008);
                }
            }
            return registers;
        }

        /// <summary>
        /// In "Pin" control mode it sends command 0x01,0x00,0x02,0x00 right away, with byte 40 = 1
        /// for OE_Control 0 and 0 for 1, and leaves the registers untouched. Other OE_Control
        /// values keep byte 40 as it was. In register mode it sets Reg_1 bit 10, and only 0 and 1
        /// keep the change within that bit.
        /// </summary>
        public DeviceRegisters OutputEnable_Specify(DeviceRegisters registers, ushort OE_Control)
        {
            if (NavigationWindowViewModel.DeviceControl_SelectedKey == "Pin")
            {
                bufferWrite[0] = 0x01;
                bufferWrite[1] = 0x00;
                bufferWrite[2] = 0x02;
                bufferWrite[3] = 0x00;
                if (OE_Control == 0)
                {
                    bufferWrite[40] = 0x01;
                }
                else
                if (OE_Control == 1)
                {
                    bufferWrite[40] = 0x00;
                }
                _device.Write(bufferWrite);
                _device.Read();
            }
            else
            {
                registers.Reg_1 = (UInt16)(registers.Reg_1 & 0xfbff);
                registers.Reg_1 = (UInt16)(registers.Reg_1 | (OE_Control << 10));
            }

            return registers;
        }

        /// <summary>
        /// Sends command 0x01,0x00,0x00 with the low byte of Voltage in byte 41 and reads one
        /// reply. The registers are returned unchanged.
        /// </summary>
        public DeviceRegisters VoltageEnable_Specify(DeviceRegisters registers, ushort Voltage)
        {
            bufferWrite[0] = 0x01;
            bufferWrite[1] = 0x00;
            bufferWrite[2] = 0x00;
            bufferWrite[41] = (byte)Voltage;

            _device.Write(bufferWrite);
            _device.Read();

            return registers;
        }

        /// <summary>
        /// Converts a pull-range code (0 to 15, the same table as DecodeDevicePullRange) to ppm,
        /// and encodes DesiredPull as a 26-bit fraction of that range. A code outside 0 to 15 is
        /// used directly as the ppm value. The value is split into 16 bits in Reg_0 and 10 bits in
        /// Reg_1, and Reg_1 bit 10 and up (including output enable) are kept.
        /// </summary>
        public DeviceRegisters Pull_Specify(DeviceRegisters registers, float PullRange, float DesiredPull)
        {
            double ppmSelected;
            uint Fraq_Div = 33554431 + 1;
            uint mul_I;
            if (PullRange == 0)
            {
                PullRange = 6.25f;
            }
            else
            if (PullRange == 1)
            {
                PullRange = 10;
            }
            else
            if (PullRange == 2)
            {
                PullRange = 12.5f;
            }
            else
            if (PullRange == 3)
            {
                PullRange = 25;
            }
            else
            if (PullRange == 4)
            {
                PullRange = 50;
            }
            else
            if (PullRange == 5)
            {
                PullRange = 80;
            }
            else
            if (PullRange == 6)
            {
                PullRange = 100;
            }
            else
            if (PullRange == 7)
            {
                PullRange = 125;
            }
            else
            if (PullRange == 8)
            {
                PullRange = 150;
            }
            else
            if (PullRange == 9)
            {
                PullRange = 200;
            }
            else
            if (PullRange == 10)
            {
                PullRange = 400;
            }
            else
            if (PullRange == 11)
            {
                PullRange = 600;
            }
            else
            if (PullRange == 12)
            {
                PullRange = 800;
            }
            else
            if (PullRange == 13)
            {
                PullRange = 1200;
            }
            else
            if (PullRange == 14)
            {
                PullRange = 1600;
            }
            else
            if (PullRange == 15)
            {
                PullRange = 3200;
            }
            // Example: code 1 (10 ppm) and DesiredPull 5 give ratio 0.5. Math.Round(33554431 ×
            // 0.5) rounds half to even, giving 16777216 = 0x1000000, so Reg_0 = 0 and Reg_1 gets
            // 0x100.
            ppmSelected = ((Math.Abs(DesiredPull)) / PullRange);
            mul_I = (uint)Math.Round((((Fraq_Div - 1)) * (ppmSelected)));
            registers.Reg_1 = (UInt16)(registers.Reg_1 & 0xfc00);
            if (DesiredPull >= 0)
            {
                registers.Reg_0 = (UInt16)mul_I;
                registers.Reg_1 = (UInt16)(registers.Reg_1 | (mul_I >> 16));
            }
            else
            {
                // Negative pulls use the one's complement within 26 bits, plus one when the
                // request equals the full range. For −5 ppm of 10 this gives 0x2FFFFFF, so Reg_0 =
                // 0xFFFF and Reg_1 gets 0x2FF.
                mul_I = ~mul_I & 0x03FFFFFF;
                if ((Math.Abs(DesiredPull) == PullRange) || !(DesiredPull < 0))
                {
                    mul_I = mul_I + 1;
                }
                registers.Reg_0 = (UInt16)mul_I;
                registers.Reg_1 = (UInt16)(registers.Reg_1 | (mul_I >> 16));
            }

            return registers;
        }

        /// <summary>
        /// Replaces the low four bits of Reg_2 with the code. Values above 15 would also set higher
        /// bits.
        /// </summary>
        public DeviceRegisters PullRange_Specify(DeviceRegisters registers, ushort PullRange)
        {
            registers.Reg_2 = (UInt16)(registers.Reg_2 & 0xfff0);
            registers.Reg_2 = (UInt16)(registers.Reg_2 | PullRange);

            return registers;
        }

        /// <summary>
        /// Writes the two codes into the low three bits of Reg_5 and Reg_6. Values must stay within
        /// 0 to 7, because Reg_5 bit 3 starts the post divider and Reg_6 bit 3 is the divider mode
        /// that DecodeDeviceFrequency reads.
        /// </summary>
        public DeviceRegisters Signaling_Type_Specify(DeviceRegisters registers, ushort Reg5DSvalue, ushort Reg6DSvalue)
        {
            registers.Reg_5 = (UInt16)(registers.Reg_5 & 0xfff8);
            registers.Reg_5 = (UInt16)(registers.Reg_5 | Reg5DSvalue);

            registers.Reg_6 = (UInt16)(registers.Reg_6 & 0xfff8);
            registers.Reg_6 = (UInt16)(registers.Reg_6 | Reg6DSvalue);

            return registers;
        }

        /// <summary>
        /// Puts the same code into the low three bits of both Reg_5 and Reg_6, so it overwrites
        /// what Signaling_Type_Specify set there. The 0 to 7 range applies for the same reason.
        /// </summary>
        public DeviceRegisters Drive_Strength_Specify(DeviceRegisters registers, ushort DriveStrength)
        {
            registers.Reg_5 = (UInt16)(registers.Reg_5 & 0xfff8);
            registers.Reg_5 = (UInt16)(registers.Reg_5 | DriveStrength);

            registers.Reg_6 = (UInt16)(registers.Reg_6 & 0xfff8);
            registers.Reg_6 = (UInt16)(registers.Reg_6 | DriveStrength);

            return registers;
        }

        public DeviceRegisters LVPECLSwingRiseFall_Specify(DeviceRegisters registers, ushort SwingRiseFall)
        {
            registers.Reg_5 = (UInt16)(registers.Reg_5 & 0xfff8);
            registers.Reg_5 = (UInt16)(registers.Reg_5 | SwingRiseFall);

            return registers;
        }

        /// <summary>
        /// Sets Reg_6 bit 2 only, so SwingIncrease should be 0 or 1. This bit is also part of the
        /// three bits that the Reg_6 setters above overwrite.
        /// </summary>
        public DeviceRegisters LVPECLSwingIncrease_Specify(DeviceRegisters registers, ushort SwingIncrease)
        {
            registers.Reg_6 = (UInt16)(registers.Reg_6 & 0xfffb);
            registers.Reg_6 = (UInt16)(registers.Reg_6 | SwingIncrease << 2);

            return registers;
        }

        /// <summary>
        /// Replaces the low two bits of Reg_6, so SwingControl should be 0 to 3.
        /// </summary>
        public DeviceRegisters LVPECLSwingControl_Specify(DeviceRegisters registers, ushort SwingControl)
        {
            registers.Reg_6 = (UInt16)(registers.Reg_6 & 0xfffc);
            registers.Reg_6 = (UInt16)(registers.Reg_6 | SwingControl);

            return registers;
        }

        /// <summary>
        /// Replaces the low three bits of Reg_6, so a value above 7 would reach bit 3, the divider
        /// mode used in the frequency decode.
        /// </summary>
        public DeviceRegisters LVDSCommonModeVoltageControl_Specify(DeviceRegisters registers, ushort CommonModeVoltage)
        {
            registers.Reg_6 = (UInt16)(registers.Reg_6 & 0xfff8);
            registers.Reg_6 = (UInt16)(registers.Reg_6 | CommonModeVoltage);

            return registers;
        }

        /// <summary>
        /// Replaces the low three bits of Reg_5, the same bits DecodeDeviceDriveStrength and
        /// DecodeDeviceSignalingType read. Values above 7 would change the post divider.
        /// </summary>
        public DeviceRegisters LVDSOutputCurrentControl_Specify(DeviceRegisters registers, ushort OutputCurrent)
        {
            registers.Reg_5 = (UInt16)(registers.Reg_5 & 0xfff8);
            registers.Reg_5 = (UInt16)(registers.Reg_5 | OutputCurrent);

            return registers;
        }

        /// <summary>
        /// Writes the same Reg_5 bits as the LVDS current setter, so whichever runs last decides
        /// the value.
        /// </summary>
        public DeviceRegisters HCSLOutputCurrentControl_Specify(DeviceRegisters registers, ushort CurrentControl)
        {
            registers.Reg_5 = (UInt16)(registers.Reg_5 & 0xfff8);
            registers.Reg_5 = (UInt16)(registers.Reg_5 | CurrentControl);

            return registers;
        }

        #endregion
    }

}
