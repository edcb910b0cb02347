// Stand-in for the HidLibrary package's device class: one USB HID device, driven through
// HidSharp. The stand-in board (StandInBoard.cs) derives from it.
using System;
using System.Linq;
using HidSharp;

namespace HidLibrary
{
    public class HidDevice
    {
        private readonly HidSharp.HidDevice device;
        private HidStream stream;
        private bool monitorDeviceEvents;
        private bool connected;

        /// <summary>
        /// Raised when the device joins the device list, and at once when monitoring starts on a
        /// connected device.
        /// </summary>
        public event Action Inserted;

        /// <summary>
        /// Raised when the device leaves the device list while it is monitored.
        /// </summary>
        public event Action Removed;

        internal HidDevice(HidSharp.HidDevice device)
        {
            this.device = device;
        }

        protected HidDevice()
        {
        }

        public virtual bool IsConnected
        {
            get
            {
                return DeviceList.Local.GetHidDevices(device.VendorID, device.ProductID)
                    .Any(listed => listed.DevicePath == device.DevicePath);
            }
        }

        public bool MonitorDeviceEvents
        {
            get { return monitorDeviceEvents; }
            set
            {
                if (value == monitorDeviceEvents)
                {
                    return;
                }
                monitorDeviceEvents = value;
                if (value)
                {
                    connected = false;
                    DeviceList.Local.Changed += DeviceListChanged;
                    DeviceListChanged(this, EventArgs.Empty);
                }
                else
                {
                    DeviceList.Local.Changed -= DeviceListChanged;
                }
            }
        }

        public virtual void OpenDevice()
        {
            stream = device.Open();
        }

        /// <summary>
        /// Sends one output report; byte 0 is the report id.
        /// </summary>
        public virtual bool Write(byte[] data)
        {
            stream.Write(data);
            return true;
        }

        /// <summary>
        /// Waits for one input report; byte 0 of Data is the report id.
        /// </summary>
        public virtual HidDeviceData Read()
        {
            return new HidDeviceData(stream.Read());
        }

        private void DeviceListChanged(object sender, EventArgs e)
        {
            bool nowConnected = IsConnected;
            if (nowConnected == connected)
            {
                return;
            }
            connected = nowConnected;
            Action handler = nowConnected ? Inserted : Removed;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
