using System;

namespace TimeMaster.Enums
{
    /// <summary>
    /// The chip's seven registers. WriteDataToDevice finds the fields by name and
    /// GetDataSourceTypes lists them in this order.
    /// </summary>
    public class DeviceRegisters
    {
        public UInt16 Reg_0;
        public UInt16 Reg_1;
        public UInt16 Reg_2;
        public UInt16 Reg_3;
        public UInt16 Reg_4;
        public UInt16 Reg_5;
        public UInt16 Reg_6;
    }
}
