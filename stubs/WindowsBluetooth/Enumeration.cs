// Stand-in for Windows.Devices.Enumeration: finds each stand-in meter's service when it is paired, and pairs/unpairs a meter by writing its file.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Foundation;

namespace Windows.Devices.Enumeration
{
    public enum DeviceInformationKind { Unknown = 0, DeviceInterface = 1, DeviceContainer = 2, Device = 3, DeviceInterfaceClass = 4, AssociationEndpoint = 5 }

    public enum DeviceAccessStatus { Unspecified = 0, Allowed = 1, DeniedByUser = 2, DeniedBySystem = 3 }

    public enum DevicePairingKinds { None = 0, ConfirmOnly = 1, DisplayPin = 2, ProvidePin = 4, ConfirmPinMatch = 8 }

    public enum DevicePairingProtectionLevel { Default = 0, None = 1, Encryption = 2, EncryptionAndAuthentication = 3 }

    public enum DevicePairingResultStatus { Paired = 0, NotReadyToPair = 1, AlreadyPaired = 3, Failed = 19 }

    public enum DeviceUnpairingResultStatus { Unpaired = 0, AlreadyUnpaired = 1, OperationAlreadyInProgress = 2, AccessDenied = 3, Failed = 4 }

    public sealed class DeviceInformation
    {
        internal DeviceInformation(string id, string name, DeviceInformationPairing pairing)
        {
            Id = id;
            Name = name;
            Pairing = pairing;
        }

        public string Id { get; }
        public string Name { get; }
        public DeviceInformationPairing Pairing { get; }

        public static DeviceWatcher CreateWatcher(string aqsFilter, IEnumerable<string> additionalProperties, DeviceInformationKind kind)
        {
            // The filter, properties and kind are ignored here, while Windows reports only what
            // matches them; this watcher reports every meter on the air, paired or not.
            return new DeviceWatcher();
        }

        /// <summary>For a GATT service selector: the service interface of each meter that offers BLE and is paired.</summary>
        public static IAsyncOperation<DeviceInformationCollection> FindAllAsync(string aqsFilter, IEnumerable<string> additionalProperties)
        {
            List<DeviceInformation> found = new List<DeviceInformation>();
            foreach (Stubs.Meter.MeterDevice m in Radio.Meters())
                if (m.Paired && aqsFilter.IndexOf(Radio.MeterService.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                    found.Add(new DeviceInformation(Radio.ServiceId(m.Mac), m.BleName, new DeviceInformationPairing(m.Mac, true)));
            return new DoneOperation<DeviceInformationCollection>(new DeviceInformationCollection(found));
        }
    }

    public sealed class DeviceInformationCollection : ReadOnlyCollection<DeviceInformation>
    {
        internal DeviceInformationCollection(IList<DeviceInformation> list) : base(list) { }
    }

    public sealed class DeviceInformationUpdate
    {
        public string Id { get; internal set; }
    }

    /// <summary>Association-endpoint watcher: reports each meter that offers BLE once after Start.</summary>
    public sealed class DeviceWatcher
    {
        public event TypedEventHandler<DeviceWatcher, DeviceInformation> Added;
        /// <summary>
        /// Removed and Updated are never raised in this stub; Windows keeps reporting changes after
        /// its first enumeration.
        /// </summary>
        public event TypedEventHandler<DeviceWatcher, DeviceInformationUpdate> Removed;
        public event TypedEventHandler<DeviceWatcher, DeviceInformationUpdate> Updated;

        public void Start()
        {
            Task.Run(() =>
            {
                foreach (Stubs.Meter.MeterDevice m in Radio.Meters())
                    Added?.Invoke(this, new DeviceInformation(Radio.DeviceId(m.Mac), m.BleName, new DeviceInformationPairing(m.Mac, m.Paired)));
            });
        }

        /// <summary>
        /// Empty here; the Windows watcher stops and raises its Stopped event.
        /// </summary>
        public void Stop() { }
    }

    public sealed class DeviceInformationPairing
    {
        private readonly string mac;

        internal DeviceInformationPairing(string mac, bool isPaired)
        {
            this.mac = mac;
            IsPaired = isPaired;
            Custom = new DeviceInformationCustomPairing(mac);
        }

        public bool IsPaired { get; }
        public DeviceInformationCustomPairing Custom { get; }

        /// <summary>Marks the meter unpaired in its file.</summary>
        public IAsyncOperation<DeviceUnpairingResult> UnpairAsync()
        {
            Stubs.Meter.MeterDevice m = Radio.Meter(mac);
            DeviceUnpairingResultStatus status = m == null ? DeviceUnpairingResultStatus.Failed
                : m.Paired ? DeviceUnpairingResultStatus.Unpaired : DeviceUnpairingResultStatus.AlreadyUnpaired;
            if (status == DeviceUnpairingResultStatus.Unpaired)
                m.Paired = false;
            return new DoneOperation<DeviceUnpairingResult>(new DeviceUnpairingResult() { Status = status });
        }
    }

    public sealed class DeviceUnpairingResult
    {
        public DeviceUnpairingResultStatus Status { get; internal set; }
    }

    public sealed class DevicePairingResult
    {
        public DevicePairingResultStatus Status { get; internal set; }
    }

    public sealed class DevicePairingRequestedEventArgs
    {
        internal bool Accepted;
        public void Accept() { Accepted = true; }
    }

    public sealed class DeviceInformationCustomPairing
    {
        private readonly string mac;

        internal DeviceInformationCustomPairing(string mac) { this.mac = mac; }

        public event TypedEventHandler<DeviceInformationCustomPairing, DevicePairingRequestedEventArgs> PairingRequested;

        /// <summary>Asks the handler to confirm; when it accepts, the meter is marked paired in its file.</summary>
        public IAsyncOperation<DevicePairingResult> PairAsync(DevicePairingKinds pairingKindsSupported, DevicePairingProtectionLevel minProtectionLevel)
        {
            Stubs.Meter.MeterDevice m = Radio.Meter(mac);
            DevicePairingRequestedEventArgs args = new DevicePairingRequestedEventArgs();
            if (m != null && !m.Paired)
                PairingRequested?.Invoke(this, args);
            DevicePairingResultStatus status = m == null ? DevicePairingResultStatus.NotReadyToPair
                : m.Paired ? DevicePairingResultStatus.AlreadyPaired
                : args.Accepted ? DevicePairingResultStatus.Paired : DevicePairingResultStatus.Failed;
            if (status == DevicePairingResultStatus.Paired)
                m.Paired = true;
            return new DoneOperation<DevicePairingResult>(new DevicePairingResult() { Status = status });
        }
    }
}
