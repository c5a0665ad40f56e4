/*
 * Stand-in for LibUsbDotNet: the device and finder types that the EVK FW Update Tool names.
 * The board is found through KSOC_Lib; these only hold what the tool gives them.
 */
namespace LibUsbDotNet
{
    public class UsbDevice
    {
    }
}

namespace LibUsbDotNet.Main
{
    public class UsbDeviceFinder
    {
        public UsbDeviceFinder(int vid, int pid)
        {
            Vid = vid;
            Pid = pid;
        }

        public int Vid { get; }

        public int Pid { get; }
    }
}
