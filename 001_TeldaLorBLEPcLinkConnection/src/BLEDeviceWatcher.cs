/*
 * Discovers nearby Bluetooth LE devices through two Windows mechanisms, chosen by the constructor:
 * an active advertisement watcher and a DeviceInformation association-endpoint watcher. The
 * endpoint watcher keeps a locked list of unpaired devices that pass the name filter and raises
 * add and remove events for them. The advertisement handler records devices into two collection
 * lists, but only while a timed window is open. getOnLinePairedTeldalorDevice and getUnPairDevice
 * each open their own window, block until a timer closes it, and then compare the deduplicated,
 * name-filtered results by MAC against the devices returned by a GATT service-UUID query. Name
 * filtering is a case-insensitive prefix match against FilterDeviceName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using TeldaLor.BLE_PcLink.Meter;

using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;


using System.Timers;

namespace TeldaLor.BLE_PcLink.Connection
{
    public partial class BLEDeviceWatcher
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance; it guards _UnPairDeviceList.
        /// </summary>
        private static object lock_Unpair = new object();
        private List<TeldalorDevice> _UnPairDeviceList = new List<TeldalorDevice>();

        /// <summary>
        /// Chooses which watchers the constructor starts. Both starts the advertisement watcher
        /// first and then the endpoint watcher.
        /// </summary>
        public enum eWatchMode
        {
            Initiative = 0,
            Passive = 1,
            Both = 2
        }



        private enum DeviceSelector
        {
            All = 0,
            PairedOnly = 1,
            UnpairedOnly = 2
        }

        private DeviceWatcher P_Watcher = null;
        private BluetoothLEAdvertisementWatcher I_Watcher = null;


        /// <summary>
        /// The getter returns null until a value is assigned, and a null or empty filter list lets
        /// every name pass. The setter copies only the non-null, non-empty entries into a new list,
        /// so blank prefixes never reach the matching code.
        /// </summary>
        public List<string> FilterDeviceName
        {
            get { return _filters; }
            set
            {
                List<string> filter = new List<string>();
                foreach (string item in value)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        filter.Add(item);
                    }
                }

                _filters = filter;
            }
        }
#region UnPaired Device
        
        /// <summary>
        /// Each event is initialised with an empty delegate, so raising it with no subscribers does
        /// not throw.
        /// </summary>
        public event EventHandler<TeldalorDevice> UnpairDeviceAdded = delegate { };
        internal virtual void OnDeviceAdded(TeldalorDevice e)
        {
            UnpairDeviceAdded(this, e);
        }

        public event EventHandler<TeldalorDevice> UnpairDeviceRemoved = delegate { };

        internal virtual void OnDeviceRemoved(TeldalorDevice e)
        {
            UnpairDeviceRemoved(this, e);
        }

        #region INITCIATIVE
        /// <summary>
        /// The service UUID that getPairedTeldalorDevice passes to
        /// GattDeviceService.GetDeviceSelectorFromUuid.
        /// </summary>
        private Guid Teldalor_device_UUID = new Guid("00001523-1212-efde-1523-785feabcd123");

        public class TeldalorDevice
        {
            internal string Id;
            public string Devicename { get; set; }

            /// <summary>
            /// bID_from selects which MeterCmdUtil helper turns Id into a MAC. It is true for ids
            /// from the GATT service query and false for ids from the endpoint or advertisement
            /// watchers, because the two sources produce ids in different forms.
            /// </summary>
            public string MAC
            {
                get
                {
                    if (bID_from)
                        return MeterCmdUtil.find_MAC_Address_for_Pair(Id);
                    else
                        return MeterCmdUtil.find_MAC_Address_for_Unpair(Id);
                }
            }

            internal bool bID_from = false;
        }
        #endregion
        #region PASSIVE
        List<string> _OnLineDeviceList = new List<string>();
        private List<string> _filters = null;
        #endregion
        #endregion

        public int OnLineDeivceTimeOut
        {
            get { return iWaitReplyMS; }
            set { iWaitReplyMS = value; }
        }
        private int iWaitReplyMS = 1000;
        /// <summary>
        /// The watchers start inside the constructor, so events can begin arriving before the
        /// caller has subscribed to UnpairDeviceAdded or UnpairDeviceRemoved.
        /// </summary>
        public BLEDeviceWatcher(eWatchMode _eWatchMode)
        {
            switch (_eWatchMode)
            {
                case eWatchMode.Initiative:
                    InitiativeWatcher();
                    break;
                case eWatchMode.Passive:
                    PassiveWatcher();
                    break;
                case eWatchMode.Both:
                    InitiativeWatcher();
                    PassiveWatcher();
                    break;
            }
        }


        ~BLEDeviceWatcher()
        {
            Stop();
        }

        /// <summary>
        /// Only stops the watchers. Their event handlers stay attached and the fields keep their
        /// references.
        /// </summary>
        public void Stop()
        {
            Stop_I_Watcher();
            Stop_P_Watcher();
        }

        private void Stop_I_Watcher()
        {
            if (I_Watcher == null) return;
            {
                I_Watcher.Stop();
            }
        }
        /// <summary>
        /// The previous advertisement watcher is stopped first, so that replacing I_Watcher does
        /// not leave an older scan running.
        /// </summary>
        private void InitiativeWatcher()
        {
            Stop_I_Watcher();

            I_Watcher = new BluetoothLEAdvertisementWatcher();

            I_Watcher.ScanningMode = BluetoothLEScanningMode.Active;
            // These thresholds form a hysteresis band: a device counts as in range at -70 dBm or
            // stronger and as out of range only below -75 dBm, so a signal wavering between the
            // two does not flip its state.
            I_Watcher.SignalStrengthFilter.InRangeThresholdInDBm = -70;
            I_Watcher.SignalStrengthFilter.OutOfRangeThresholdInDBm = -75;
                
            // DeviceFound feeds the pair and unpair collection windows; without this subscription
            // both collection methods would return nothing from the advertisements.
            I_Watcher.Received += DeviceFound;


            I_Watcher.Start();
        }

        private void PassiveWatcher()
        {
            Stop_P_Watcher();
            string[] requestedProperties = { "System.Devices.Aep.CanPair", "System.Devices.Aep.IsConnected", "System.Devices.Aep.IsPresent", "System.Devices.Aep.IsPaired", "System.Devices.Aep.SignalStrength" };

            // An association-endpoint watcher using the selector from GetSelector(All), which
            // reports paired and unpaired endpoints alike. Unpair_Added filters out the paired
            // ones.
            P_Watcher = DeviceInformation.CreateWatcher(
                    GetSelector(DeviceSelector.All),
                    requestedProperties,
                    DeviceInformationKind.AssociationEndpoint);

            P_Watcher.Added += Unpair_Added;
            P_Watcher.Removed += Unpair_Removed;
            P_Watcher.Updated += _deviceWatcher_Updated;

            // The list is cleared under the lock before Start, so it holds only devices reported
            // by this watcher instance.
            lock (lock_Unpair)
            {
                _UnPairDeviceList.Clear();
            }
            P_Watcher.Start();
        }


        private string GetSelector(DeviceSelector deviceSelector)
        {
            switch (deviceSelector)
            {
                case DeviceSelector.PairedOnly:
                    return BluetoothLEDevice.GetDeviceSelectorFromPairingState(true);

                case DeviceSelector.UnpairedOnly:
                    return BluetoothLEDevice.GetDeviceSelectorFromPairingState(false);

                default:
                    // A fixed AQS ProtocolId filter, used for DeviceSelector.All and for any other
                    // value not matched above.
                    return "(System.Devices.Aep.ProtocolId:=\"{bb7bb05e-5972-42b5-94fc-76eaa7084d49}\")";

            }

        }


        /// <summary>
        /// For each added endpoint with a non-empty name, the handler opens the device to read its
        /// name and applies the name filter. It requires the sender to be the current P_Watcher,
        /// which ignores events from a watcher that has been replaced. Only endpoints that are not
        /// yet paired are stored and announced. The device object is disposed whether or not it
        /// matched.
        /// </summary>
        private async void Unpair_Added(DeviceWatcher sender, DeviceInformation deviceInformation)
        {
            if (deviceInformation.Name != string.Empty)
            {
                //Handle uncorrect Device Information case;
                BluetoothLEDevice device = await BluetoothLEDevice.FromIdAsync(deviceInformation.Id);

                if (device != null)
                {
                    if (IsDeviceCompatible(device.Name))
                    {
                        if (sender == P_Watcher)
                        {
                            TeldalorDevice Device = new TeldalorDevice() { bID_from = false, Id = deviceInformation.Id, Devicename = device.Name };
                            if (deviceInformation.Pairing.IsPaired == false)
                            {
                                addUnpair(Device);
                                // OnDeviceAdded is raised even when addUnpair skipped a duplicate
                                // Id, so subscribers can see the same device more than once.
                                OnDeviceAdded(Device);
                            }
                        }
                    }
                    device.Dispose();
                    device = null;
                }
            }
        }


        /// <summary>
        /// A removal carries only the Id, so the device passed to the event has an empty name. The
        /// event is raised whether or not that Id was in the list.
        /// </summary>
        private async void Unpair_Removed(DeviceWatcher sender, DeviceInformationUpdate deviceInformationUpdate)
        {
            if (sender == P_Watcher)
            {
                TeldalorDevice Device = new TeldalorDevice()
                {
                    bID_from = false,
                    Id = deviceInformationUpdate.Id,
                    Devicename = ""
                };
                removeUnpair(Device.Id);

                OnDeviceRemoved(Device);
            }
        }

        /// <summary>
        /// Devices without a name are ignored. Otherwise the device is added only if no entry with
        /// the same Id exists, checked under the lock, so the list holds at most one entry per Id.
        /// </summary>
        private void addUnpair(TeldalorDevice device)
        {
            if (device.Devicename == null || device.Devicename == String.Empty) 
                return;

            lock (lock_Unpair)
            {
                Boolean DeviceFound = false;
                foreach (TeldalorDevice _device in _UnPairDeviceList)
                {
                    if (_device.Id == device.Id)
                    {
                        DeviceFound = true;
                        break;
                    }
                }
                if (!DeviceFound)
                {
                    _UnPairDeviceList.Add(device);
                }          
            }
        }

        /// <summary>
        /// Stops at the first match; since addUnpair prevents duplicate Ids, that is the only
        /// match.
        /// </summary>
        private void removeUnpair(string id)
        {
            lock (lock_Unpair)
            {
                for (int i = 0; i < _UnPairDeviceList.Count; i++)
                {
                    if (_UnPairDeviceList[i].Id == id)
                    {
                        _UnPairDeviceList.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        private void _deviceWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate deviceInformationUpdate)
        {
            _OnLineDeviceList.Add(MeterCmdUtil.find_MAC_Address_for_Unpair(deviceInformationUpdate.Id));
        }
        /// <summary>
        /// Returns true when there are no filters, or when the upper-cased name starts with any
        /// upper-cased prefix. For example, filters {"ab"} and the name "Abc-1" give
        /// "ABC-1".StartsWith("AB"), which is true. A null name throws inside the try block, and
        /// the catch turns that into false.
        /// </summary>
        private bool IsDeviceCompatible(string deviceName)
        {
            bool Valid = true;
            try
            {
                if (_filters != null)
                {
                    if (_filters.Count >= 1)
                    {
                        Valid = false;
                        foreach (string name in _filters)
                        {//比較沒有大小寫"
                            Valid = deviceName.ToUpper().StartsWith(name.ToUpper());
                            if (Valid)
                                break;
                        } //foreach
                    }
                }
            }
            catch
            {
                Valid = false;
            }
            return Valid;
        }

        #region GET DEVICE
        /// <summary>
        /// Finds devices that expose the service with Teldalor_device_UUID. They are then filtered
        /// by case-insensitive name prefix, in the same way as IsDeviceCompatible.
        /// </summary>
        public async Task<List<TeldalorDevice>> getPairedTeldalorDevice()
        {
            // Asks Windows for the devices that expose the UUID service. Their ids come from this
            // query, which is why bID_from is true for each of them.
            DeviceInformationCollection devices = await DeviceInformation.FindAllAsync(GattDeviceService.GetDeviceSelectorFromUuid(Teldalor_device_UUID), null);

            List<TeldalorDevice> PairedBluetooth = new List<TeldalorDevice>();

            for (int i = 0; i < devices.Count; i++)
            {
                TeldalorDevice TmpDevice = new TeldalorDevice() { bID_from = true, Devicename = devices[i].Name, Id = devices[i].Id };

                // The same case-insensitive prefix rule as IsDeviceCompatible, written inline; an
                // empty or null filter list keeps every device.
                if (this._filters != null && this._filters.Count >= 1)
                {
                    foreach (string name in this._filters)
                    {//比較沒有大小寫"
                        bool DeviceValid = TmpDevice.Devicename.ToUpper().StartsWith(name.ToUpper());
                        if (DeviceValid)
                        {
                            PairedBluetooth.Add(TmpDevice);
                            break;
                        }
                    } //foreach
                }
                else
                {
                    PairedBluetooth.Add(TmpDevice);
                }
            }

            return PairedBluetooth;
        }
        
        /// <summary>
        /// When b_BradcastDeviceList_forPair is true the pair window is closed and AddDeviceForPair
        /// discards advertisements. A collection call sets it to false and the timer's Elapsed
        /// handler sets it back to true.
        /// </summary>
        private System.Timers.Timer _timerforPair = new System.Timers.Timer();
        private bool b_BradcastDeviceList_forPair = true;
        private List<TeldalorDevice> _BradcastDeviceList_forPair = new List<TeldalorDevice>();
        private object lock_forPair = new object();
        /// <summary>
        /// The length of the collection window in milliseconds. For example, 1500 means each call
        /// to getOnLinePairedTeldalorDevice or getUnPairDevice blocks for at least 1.5 s.
        /// </summary>
        private double _Interval = 1500;
        public double Waitingdatatime
        {
            get { return _Interval; }
            set { _Interval = value; }
        }
        /// <summary>
        /// Stopping the timer here makes each window fire once.
        /// </summary>
        private void _timerforPair_Elapsed(object sender, ElapsedEventArgs e)
        {
            b_BradcastDeviceList_forPair = true;
            _timerforPair.Stop();
        }

        /// <summary>
        /// Clears the pair list and opens a window of _Interval milliseconds, blocking the caller
        /// while advertisements accumulate. It then runs the service-UUID query and returns the
        /// window devices whose MAC matches a queried device.
        /// </summary>
        public List<TeldalorDevice> getOnLinePairedTeldalorDevice()
        {
            lock (lock_forPair)
            {
                _BradcastDeviceList_forPair.Clear();
            }

            _timerforPair.Interval = _Interval;
            // Removing the handler before adding it keeps exactly one subscription, even when this
            // method is called repeatedly on the same timer.
            _timerforPair.Elapsed -= new ElapsedEventHandler(_timerforPair_Elapsed);
            _timerforPair.Elapsed += new ElapsedEventHandler(_timerforPair_Elapsed);
            _timerforPair.Start();
            b_BradcastDeviceList_forPair = false;
            while (!b_BradcastDeviceList_forPair) Thread.Sleep(10);

            List<TeldalorDevice> tmp = null;


            bool bWait = true;

            // The async query runs on the thread pool while this thread polls bWait every 10 ms,
            // which keeps the method synchronous for its callers.
            var t = Task.Run(async () =>
            {
                tmp = await getPairedTeldalorDevice();
                bWait = false;
            });

            while (bWait)
            {
                Thread.Sleep(10);
            }


            List<TeldalorDevice> _out = new List<TeldalorDevice>();
            List<TeldalorDevice> tmpNoDuplicate;
            lock (lock_forPair)
            {
                tmpNoDuplicate = Distinct_TeldalorList(_BradcastDeviceList_forPair);
            }

            // Intersection by MAC. Suppose the query returns A and B and the window saw A and C:
            // the result is only A, as the window's entry, whose bID_from is false. If the query
            // returns nothing, the result is empty.
            if (tmp != null && tmp.Count != 0)
            {
                foreach (TeldalorDevice _local in tmp)
                {
                    foreach (TeldalorDevice _global in tmpNoDuplicate)
                    {
                        if (_global.MAC == _local.MAC)
                        {
                            _out.Add(_global);
                        }
                    }
                }
            }
            return _out;
        }
        System.Timers.Timer _timerforUnPair = new System.Timers.Timer();
        private bool b_BradcastDeviceList_forUnPair = true;
        private List<TeldalorDevice> _BradcastDeviceList_forUnPair = new List<TeldalorDevice>();
        private object lock_forUnPair = new object();

        private void _timerforUnPair_Elapsed(object sender, ElapsedEventArgs e)
        {
            b_BradcastDeviceList_forUnPair = true;
            _timerforUnPair.Stop();
        }

        /// <summary>
        /// Returns the window devices whose MAC matches no queried device. For example, if the
        /// query returns A and the window saw A and C, the result is C. If the query returns
        /// nothing, every window device that passed deduplication and the name filter is returned.
        /// </summary>
        public List<TeldalorDevice> getUnPairDevice()
        {
            // This works like getOnLinePairedTeldalorDevice, but with a separate timer, flag and
            // list, so that both collections can be used without sharing state.
            lock (lock_forUnPair)
            {
                _BradcastDeviceList_forUnPair.Clear();
            }

            _timerforUnPair.Interval = _Interval;
            _timerforUnPair.Elapsed -= new ElapsedEventHandler(_timerforUnPair_Elapsed);
            _timerforUnPair.Elapsed += new ElapsedEventHandler(_timerforUnPair_Elapsed);
            _timerforUnPair.Start();
            b_BradcastDeviceList_forUnPair = false;
            while (!b_BradcastDeviceList_forUnPair) Thread.Sleep(10);

            List<TeldalorDevice> tmp = null;


            bool bWait = true;

            var t = Task.Run(async () =>
            {
                tmp = await getPairedTeldalorDevice();
                bWait = false;
            });

            while (bWait)
            {
                Thread.Sleep(10);
            }

            List<TeldalorDevice> _out = new List<TeldalorDevice>();
            List<TeldalorDevice> tmpNoDuplicate;
            lock (lock_forUnPair)
            {
                tmpNoDuplicate = Distinct_TeldalorList(_BradcastDeviceList_forUnPair);
            }
            if (tmp != null && tmp.Count != 0)
            {
                foreach (var item in tmpNoDuplicate)
                {
                    Boolean _Pair = false;
                    foreach (TeldalorDevice _local in tmp)
                    {
                        if (item.MAC == _local.MAC)
                        {
                            _Pair = true;
                            break;
                        }
                    }
                    if (!_Pair)
                        _out.Add(item);
                }
            }
            else
            {
                _out.AddRange(tmpNoDuplicate);
            }
            return _out;
        }
        #endregion

        private void Add2tmp(BluetoothLEDevice device)
        {
            TeldalorDevice Device = new TeldalorDevice() { bID_from = false, Id = device.DeviceInformation.Id, Devicename = device.Name };
        }

        /// <summary>
        /// Advertisements without a local name are skipped. Otherwise the device is resolved from
        /// its Bluetooth address and offered to both windows, and each window keeps it only while
        /// open. The device is disposed afterwards, including when it has no DeviceInformation.
        /// </summary>
        private async void DeviceFound(BluetoothLEAdvertisementWatcher watcher, BluetoothLEAdvertisementReceivedEventArgs btAdv)
        {

            //Handle uncorrect Device info issue;
            if (!String.IsNullOrEmpty(btAdv.Advertisement.LocalName))
            {
                BluetoothLEDevice device = await BluetoothLEDevice.FromBluetoothAddressAsync(btAdv.BluetoothAddress);
                
                if (device != null && device.DeviceInformation != null)
                {
                    AddDeviceForPair(device);
                    AddDeviceForUnPair(device);
                }
                device?.Dispose();
            }
        }
        /// <summary>
        /// No deduplication happens here: every advertisement received during the window adds an
        /// entry, and Distinct_TeldalorList removes the repeats later.
        /// </summary>
        private void AddDeviceForPair(BluetoothLEDevice device)
        {
            if (b_BradcastDeviceList_forPair)
                return;
            TeldalorDevice Device = new TeldalorDevice() { bID_from = false, Id = device.DeviceInformation.Id, Devicename = device.Name };
            lock (lock_forPair)
            {
                _BradcastDeviceList_forPair.Add(Device);
            }
        }

        private void AddDeviceForUnPair(BluetoothLEDevice device)
        {
            if (b_BradcastDeviceList_forUnPair)
                return;
            TeldalorDevice Device = new TeldalorDevice() { bID_from = false, Id = device.DeviceInformation.Id, Devicename = device.Name };
            lock (lock_forUnPair)
            {
                _BradcastDeviceList_forUnPair.Add(Device);
            }
        }

        /// <summary>
        /// Keeps the first entry seen for each Id, then drops names that fail the filter. For
        /// example, [X(id1), X(id1), Y(id2)] becomes [X, Y], and Y is removed if its name fails
        /// IsDeviceCompatible.
        /// </summary>
        private List<TeldalorDevice> Distinct_TeldalorList(List<TeldalorDevice> _Source)
        {
            List<TeldalorDevice> tmp = new List<TeldalorDevice>();
            List<TeldalorDevice> _Out = new List<TeldalorDevice>();
            tmp = _Source.GroupBy(x => x.Id)
            .Select(y => y.First())
            .ToList();

            foreach (TeldalorDevice source_unpair in tmp)
            {
                if (IsDeviceCompatible(source_unpair.Devicename))
                {
                    _Out.Add(source_unpair);
                }
            }

            return _Out;
        }
    }
}
