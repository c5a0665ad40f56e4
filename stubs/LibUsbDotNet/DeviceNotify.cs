/*
 * Stand-in for LibUsbDotNet's device notifier. It stands in for the USB bus: it watches the
 * simulated board's folder (the environment variable KSOC_EVK) and raises DeviceArrival when
 * board.ini appears and DeviceRemoveComplete when it goes, with the board's IDs: 0x0416/0xDC02
 * on VCP0, 0x04B4/0x000A on SPI. With KSOC_EVK unset it raises nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace LibUsbDotNet.DeviceNotify
{
    public enum EventType
    {
        DeviceArrival,
        DeviceRemoveComplete,
    }

    public class UsbDeviceNotifyInfo
    {
        public UsbDeviceNotifyInfo(int idVendor, int idProduct)
        {
            IdVendor = idVendor;
            IdProduct = idProduct;
        }

        public int IdVendor { get; }

        public int IdProduct { get; }
    }

    public class DeviceNotifyEventArgs : EventArgs
    {
        public DeviceNotifyEventArgs(EventType eventType, UsbDeviceNotifyInfo device)
        {
            EventType = eventType;
            Device = device;
        }

        public EventType EventType { get; }

        public UsbDeviceNotifyInfo Device { get; }
    }

    public interface IDeviceNotifier
    {
        event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;
    }

    public static class DeviceNotifier
    {
        public static IDeviceNotifier OpenDeviceNotifier()
        {
            return new BoardFolderNotifier(Environment.GetEnvironmentVariable("KSOC_EVK"));
        }
    }

    internal class BoardFolderNotifier : IDeviceNotifier
    {
        public event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;

        private readonly string boardIni;
        private UsbDeviceNotifyInfo device; /* the board while it is plugged in, else null */

        public BoardFolderNotifier(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }

            boardIni = Path.Combine(folder, "board.ini");
            device = PluggedDevice();
            Thread watcher = new Thread(Watch);
            watcher.IsBackground = true;
            watcher.Start();
        }

        private UsbDeviceNotifyInfo PluggedDevice()
        {
            try
            {
                bool spi = File.ReadAllLines(boardIni).Any(line => line.Replace(" ", "") == "Port=SPI");
                return spi ? new UsbDeviceNotifyInfo(0x04B4, 0x000A) : new UsbDeviceNotifyInfo(0x0416, 0xDC02);
            }
            catch (IOException)
            {
                return null;
            }
        }

        private void Watch()
        {
            while (true)
            {
                Thread.Sleep(200);

                UsbDeviceNotifyInfo plugged = PluggedDevice();
                if ((plugged == null) != (device == null))
                {
                    DeviceNotifyEventArgs args = new DeviceNotifyEventArgs(
                        plugged != null ? EventType.DeviceArrival : EventType.DeviceRemoveComplete, plugged ?? device);
                    device = plugged;
                    OnDeviceNotify?.Invoke(this, args);
                }
            }
        }
    }
}
