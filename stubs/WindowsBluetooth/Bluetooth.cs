// Stand-in for Windows.Devices.Bluetooth (adapter and LE devices) over the stand-in meters.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothConnectionStatus { Disconnected = 0, Connected = 1 }

    public enum BluetoothCacheMode { Cached = 0, Uncached = 1 }

    public sealed class BluetoothAdapter
    {
        public ulong BluetoothAddress { get { return Radio.AdapterAddress; } }

        public static IAsyncOperation<BluetoothAdapter> GetDefaultAsync()
        {
            return new DoneOperation<BluetoothAdapter>(new BluetoothAdapter());
        }
    }

    public sealed class BluetoothLEDevice : IDisposable
    {
        private readonly string mac;
        private readonly GattDeviceService service;

        private BluetoothLEDevice(Stubs.Meter.MeterDevice meter)
        {
            mac = meter.Mac;
            Name = meter.BleName;
            BluetoothAddress = Radio.Address(mac);
            DeviceInformation = new DeviceInformation(Radio.DeviceId(mac), meter.BleName, new DeviceInformationPairing(mac, meter.Paired));
            service = new GattDeviceService(mac);
        }

        public string Name { get; }
        public ulong BluetoothAddress { get; }
        public DeviceInformation DeviceInformation { get; }

        /// <summary>Connected while the meter is on the air.</summary>
        public BluetoothConnectionStatus ConnectionStatus
        {
            get { return Radio.Meter(mac) != null ? BluetoothConnectionStatus.Connected : BluetoothConnectionStatus.Disconnected; }
        }

        /// <summary>
        /// Never raised in this stub; Windows raises it when the device connects or disconnects.
        /// </summary>
        public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged;

        /// <summary>Accepts the "BluetoothLE#BluetoothLE..." id (any case) or the GATT service interface id.</summary>
        public static IAsyncOperation<BluetoothLEDevice> FromIdAsync(string deviceId)
        {
            Stubs.Meter.MeterDevice m = Radio.Meters().FirstOrDefault(d => string.Equals(deviceId, Radio.DeviceId(d.Mac), StringComparison.OrdinalIgnoreCase)
                || string.Equals(deviceId, Radio.ServiceId(d.Mac), StringComparison.OrdinalIgnoreCase));
            return new DoneOperation<BluetoothLEDevice>(m != null ? new BluetoothLEDevice(m) : null);
        }

        public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            Stubs.Meter.MeterDevice m = Radio.Meters().FirstOrDefault(d => Radio.Address(d.Mac) == bluetoothAddress);
            return new DoneOperation<BluetoothLEDevice>(m != null ? new BluetoothLEDevice(m) : null);
        }

        public static string GetDeviceSelectorFromPairingState(bool pairingState)
        {
            return "System.Devices.Aep.ProtocolId:=\"{bb7bb05e-5972-42b5-94fc-76eaa7084d49}\" AND System.Devices.Aep.IsPaired:=System.StructuredQueryType.Boolean#" + (pairingState ? "True" : "False");
        }

        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid)
        {
            return new DoneOperation<GattDeviceServicesResult>(new GattDeviceServicesResult(serviceUuid == service.Uuid ? new[] { service } : new GattDeviceService[0]));
        }

        /// <summary>
        /// cacheMode is ignored here; with Uncached, Windows reads the services from the device
        /// instead of its cache.
        /// </summary>
        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesAsync(BluetoothCacheMode cacheMode)
        {
            return new DoneOperation<GattDeviceServicesResult>(new GattDeviceServicesResult(new[] { service }));
        }

        /// <summary>
        /// Empty here; the Windows object releases the device connection when disposed.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class BluetoothSignalStrengthFilter
    {
        public short? InRangeThresholdInDBm { get; set; }
        public short? OutOfRangeThresholdInDBm { get; set; }
    }
}
