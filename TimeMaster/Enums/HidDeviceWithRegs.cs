using HidLibrary;

namespace TimeMaster.Enums
{
    /// <summary>
    /// The board found by OpenDevice, with its reply to the id request.
    /// </summary>
    public class HidDeviceWithRegs
    {
        public HidDevice device;
        public HidDeviceData regs;
    }
}
