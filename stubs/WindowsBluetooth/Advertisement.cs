// Stand-in for Windows.Devices.Bluetooth.Advertisement: the watcher hears each stand-in meter that offers BLE advertise every 200 ms.
using System.Threading;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public enum BluetoothLEScanningMode { Passive = 0, Active = 1 }

    public sealed class BluetoothLEAdvertisement
    {
        public string LocalName { get; internal set; }
    }

    public sealed class BluetoothLEAdvertisementReceivedEventArgs
    {
        public BluetoothLEAdvertisement Advertisement { get; internal set; }
        public ulong BluetoothAddress { get; internal set; }
    }

    public sealed class BluetoothLEAdvertisementWatcher
    {
        private Timer timer;

        public BluetoothLEScanningMode ScanningMode { get; set; }
        public BluetoothSignalStrengthFilter SignalStrengthFilter { get; set; } = new BluetoothSignalStrengthFilter();

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        public void Start()
        {
            timer = new Timer(_ => Hear(), null, 0, 200);
        }

        public void Stop()
        {
            timer?.Dispose();
        }

        private void Hear()
        {
            // ScanningMode and SignalStrengthFilter are ignored here, though the Windows watcher
            // applies them; every meter on the air is reported again on each 200 ms tick.
            foreach (Stubs.Meter.MeterDevice m in Radio.Meters())
                Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs()
                {
                    Advertisement = new BluetoothLEAdvertisement() { LocalName = m.BleName },
                    BluetoothAddress = Radio.Address(m.Mac)
                });
        }
    }
}
