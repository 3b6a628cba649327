// Stand-in for Windows.Devices.Bluetooth.GenericAttributeProfile: the meter's one service and its one write/notify characteristic; a written frame goes to the stand-in meter and its answer comes back as a notification.
using System;
using System.Collections.Generic;
using Windows.Devices.Bluetooth;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Security.Cryptography;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus { Success = 0, Unreachable = 1, ProtocolError = 2, AccessDenied = 3 }

    public enum GattProtectionLevel { Plain = 0, AuthenticationRequired = 1, EncryptionRequired = 2, EncryptionAndAuthenticationRequired = 3 }

    public enum GattWriteOption { WriteWithResponse = 0, WriteWithoutResponse = 1 }

    public enum GattClientCharacteristicConfigurationDescriptorValue { None = 0, Notify = 1, Indicate = 2 }

    public sealed class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(IReadOnlyList<GattDeviceService> services) { Services = services; }
        public IReadOnlyList<GattDeviceService> Services { get; }
        /// <summary>
        /// Always Success in this stub, whereas Windows can report Unreachable and other failures
        /// here.
        /// </summary>
        public GattCommunicationStatus Status { get { return GattCommunicationStatus.Success; } }
    }

    public sealed class GattCharacteristicsResult
    {
        internal GattCharacteristicsResult(IReadOnlyList<GattCharacteristic> characteristics) { Characteristics = characteristics; }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; }
        public GattCommunicationStatus Status { get { return GattCommunicationStatus.Success; } }
    }

    public sealed class GattReadResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public IBuffer Value { get; internal set; }
    }

    public sealed class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; internal set; }
    }

    public sealed class GattDeviceService : IDisposable
    {
        private readonly GattCharacteristic characteristic;

        internal GattDeviceService(string mac) { characteristic = new GattCharacteristic(mac); }

        public Guid Uuid { get { return Radio.MeterService; } }

        public static string GetDeviceSelectorFromUuid(Guid serviceUuid)
        {
            return "System.Devices.InterfaceClassGuid:=\"{" + serviceUuid + "}\" AND System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True";
        }

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid)
        {
            return new DoneOperation<GattCharacteristicsResult>(new GattCharacteristicsResult(
                characteristicUuid == characteristic.Uuid ? new[] { characteristic } : new GattCharacteristic[0]));
        }

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsAsync(BluetoothCacheMode cacheMode)
        {
            return new DoneOperation<GattCharacteristicsResult>(new GattCharacteristicsResult(new[] { characteristic }));
        }

        public IAsyncOperation<DeviceAccessStatus> RequestAccessAsync()
        {
            // Always Allowed here, without the user or system check Windows may make.
            return new DoneOperation<DeviceAccessStatus>(DeviceAccessStatus.Allowed);
        }

        public void Dispose() { }
    }

    public sealed class GattCharacteristic
    {
        private readonly string mac;
        private bool notify;

        internal GattCharacteristic(string mac) { this.mac = mac; }

        public Guid Uuid { get { return Radio.MeterCharacteristic; } }
        public string UserDescription { get { return ""; } }
        public GattProtectionLevel ProtectionLevel { get; set; }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue value)
        {
            if (Radio.Meter(mac) == null)
                return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Unreachable);
            // Any value other than Notify, Indicate included, turns notifications off here; in
            // Windows, Indicate also delivers ValueChanged.
            notify = value == GattClientCharacteristicConfigurationDescriptorValue.Notify;
            return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Success);
        }

        /// <summary>Hands the frame to the meter; its answer (if any) is notified before this returns.</summary>
        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value, GattWriteOption writeOption)
        {
            Stubs.Meter.MeterDevice m = Radio.Meter(mac);
            if (m == null)
                return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Unreachable);
            byte[] frame;
            CryptographicBuffer.CopyToByteArray(value, out frame);
            // The reply is raised through ValueChanged at once, before the write returns, and
            // writeOption is ignored; Windows delivers notifications whenever the device sends
            // them.
            byte[] reply = m.Answer(frame);
            if (reply != null && notify)
                ValueChanged?.Invoke(this, new GattValueChangedEventArgs() { CharacteristicValue = CryptographicBuffer.CreateFromByteArray(reply) });
            return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Success);
        }

        public IAsyncOperation<GattReadResult> ReadValueAsync()
        {
            // Always an empty value here, not the characteristic's contents.
            return new DoneOperation<GattReadResult>(new GattReadResult() { Status = GattCommunicationStatus.Success, Value = CryptographicBuffer.CreateFromByteArray(new byte[0]) });
        }
    }
}
