// Stand-in for the HidLibrary package's report class: the bytes of one input report.
namespace HidLibrary
{
    public class HidDeviceData
    {
        public HidDeviceData(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }
}
