// Stand-in for the evaluation board on USB, used instead of the USB devices when
// TIMEMASTER_STANDIN_BOARD holds a board id (0 for SiT6701DM, 1 for SiT6702DM). It answers the
// board protocol that TimeMasterHelper speaks and keeps seven chip registers; it is no model of
// the chip itself. TIMEMASTER_STANDIN_CHIP names the chip's features: pull, frequency, none, or
// both when unset or anything else.
using System;
using System.Collections.Generic;

namespace HidLibrary
{
    internal class StandInBoard : HidDevice
    {
        public const int VendorId = 0x484;
        public const int ProductId = 0x5750;
        private const int ReportLength = 65;
        private static readonly uint SerialNumber = 123456;
        private const byte FirmwareVersion = 100;

        private readonly ushort boardId;
        private readonly bool hasPull;
        private readonly Queue<byte[]> replies = new Queue<byte[]>();
        private byte pins;
        private byte supply;

        /// <summary>
        /// A chip with both features: pull range code 3 (±25 ppm) in Reg_2, and in Reg_3 to Reg_6
        /// dividers that decode to 31 × 94 × 2 / 2 / 10 = 291.4 MHz.
        /// </summary>
        private readonly ushort[] registers = { 0x0000, 0x0000, 0x0003, 0x8800, 0x0000, 0x0088, 0x0000 };

        /// <summary>
        /// Without the pull feature Reg_2 starts at 0 and keeps no write; without the
        /// any-frequency feature Reg_3 to Reg_6 start at 0.
        /// </summary>
        public StandInBoard(ushort boardId, string chip)
        {
            this.boardId = boardId;
            hasPull = chip != "frequency" && chip != "none";
            if (!hasPull)
            {
                registers[2] = 0;
            }
            if (chip == "pull" || chip == "none")
            {
                Array.Clear(registers, 3, 4);
            }
        }

        public override bool IsConnected
        {
            get { return true; }
        }

        public override void OpenDevice()
        {
        }

        /// <summary>
        /// Answers the request at once and queues the reply for the next Read.
        /// </summary>
        public override bool Write(byte[] data)
        {
            byte[] reply = new byte[ReportLength];
            reply[0] = data[0];
            reply[1] = data[1];
            reply[2] = 0;
            if (data[1] == 0x01 && data[2] == 0x00)
            {
                reply[3] = (byte)(boardId >> 8);
                reply[4] = (byte)boardId;
                reply[7] = (byte)(SerialNumber >> 24);
                reply[8] = (byte)(SerialNumber >> 16);
                reply[9] = (byte)(SerialNumber >> 8);
                reply[10] = (byte)SerialNumber;
                reply[11] = FirmwareVersion;
            }
            else if (data[1] == 0x00 && data[2] == 0x01)
            {
                AccessRegisters(data, reply);
            }
            else if (data[1] == 0x00 && data[2] == 0x02 && data[3] == 0x00)
            {
                pins = data[40];
            }
            else if (data[1] == 0x00 && data[2] == 0x00)
            {
                supply = data[41];
            }
            else
            {
                reply[2] = 1;
            }
            replies.Enqueue(reply);
            return true;
        }

        public override HidDeviceData Read()
        {
            return new HidDeviceData(replies.Dequeue());
        }

        /// <summary>
        /// Byte 5 is 0 for a read and 1 for a write, byte 6 the first register and byte 7 the
        /// count. Register n travels big-endian: at reply bytes 3 + 2n and 4 + 2n when read, at
        /// request bytes 8 + 2n and 9 + 2n when written.
        /// </summary>
        private void AccessRegisters(byte[] data, byte[] reply)
        {
            int first = data[6];
            int count = data[7];
            if (data[5] > 1 || first + count > registers.Length)
            {
                reply[2] = 1;
                return;
            }
            for (int n = first; n < first + count; n++)
            {
                if (data[5] == 1 && (n != 2 || hasPull))
                {
                    registers[n] = (ushort)((data[8 + 2 * n] << 8) | data[9 + 2 * n]);
                }
                reply[3 + 2 * n] = (byte)(registers[n] >> 8);
                reply[4 + 2 * n] = (byte)registers[n];
            }
        }
    }
}
