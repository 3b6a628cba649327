/*
 * Pairs a Windows Bluetooth LE device by its ID and reads text fields from the device's GATT
 * Device Information service. PairDeviceAsync_PassKey retries BluetoothLEDevice.FromIdAsync until
 * a device is returned, its wait runs out, or the shared
 * BLEMainPage.UXAppVar_MyBleListener.mSetCnntDeviceflag turns false. It then pairs with automatic
 * acceptance and rejects some units based on address bytes and the device name. GetDeviceInfoAsync
 * fills _serviceCollection with uncached services, finds the one named "DeviceInformation",
 * fetches its characteristics and reads three of them through Utilities. BluetoothAttribute turns
 * 16-bit SIG UUIDs into enum member names, and every lookup in the file matches on those names as
 * text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Security.Cryptography;

namespace TeldaLor.BLE_PcLink.Connection
{
    /// <summary>
    /// The only instance state is _serviceCollection; pairing uses no instance state and instead
    /// reads and writes the listener flags on BLEMainPage.
    /// </summary>
    class BLE_Passkey
    {
        /// <summary>
        /// Filled by GetDeviceServicesAsync and cleared by GetDeviceInfoAsync before each load.
        /// Lookups take the first match.
        /// </summary>
        List<BluetoothAttribute> _serviceCollection = new List<BluetoothAttribute>();     

        /// <summary>
        /// Result of GetDeviceInfoAsync. When no DeviceInformation service is found, all four
        /// properties stay null, and DeviceId is set only when the service is found.
        /// </summary>
        internal class DeviceInfo
        {
            internal string DeviceId { get; set; }
            internal string Name { get; set; }
            internal string Firmware { get; set; }
            internal string Software { get; set; }
        }

        /// <summary>
        /// Makes the pairing request with desired pin
        /// </summary>
        /// <param name="deviceId">Selected device to make pairing with</param>
        /// <returns>Returns if device was successfully paired</returns>
        internal async Task<bool> PairDeviceAsync_PassKey(String deviceId, Int32 iWaiting_input)
        {
            // A null ID fails at once without reading or changing the listener flag.
            if (deviceId == null) { return false; }

            // Create a BluetoothLeDevice from its ID, matching the user selection.
            BluetoothLEDevice selectedDevice = null;

            // selectedDevice is always null at this point, so the first lookup and the retry loop
            // always run.
            if (selectedDevice == null)
            {
                DateTime lastTryingTime = DateTime.Now;
                Debug.WriteLine("[BLE Pairing_PassKey] BluetoothLeDevice.FromIdAsync(deviceId=" + deviceId + ") starting...");
                // Only a null result sends control into the retry loop; exceptions from the lookup
                // are not caught and reach the caller.
                selectedDevice = await BluetoothLEDevice.FromIdAsync(deviceId);
                Debug.WriteLine("[BLE Pairing_PassKey] BluetoothLeDevice.FromIdAsync(deviceId=" + deviceId + ") ended OK 1.");
                //for user_count...(0.5sec/time)
                for (int user_count = 0; selectedDevice == null && user_count < ((iWaiting_input << 5) * 2); user_count++) 
                {
                    // The loop allows up to iWaiting_input * 64 passes of at least 500 ms each;
                    // for iWaiting_input = 1 that is 64 passes, about 32 s of delay plus lookup
                    // time. Clearing mSetCnntDeviceflag elsewhere ends the wait on the next pass
                    // with false.
                    if (BLEMainPage.UXAppVar_MyBleListener.mSetCnntDeviceflag == false)
                        return false;
                    // Lookups are retried only on even passes, roughly once per second. The delay
                    // still runs on every pass, including the one right after a lookup succeeds.
                    if (user_count % (2) == 0)
                    {
                        Debug.WriteLine("[BLE Pairing_PassKey] BluetoothLeDevice.FromIdAsync(deviceId=" + deviceId + ") ended fail 1...[" + (DateTime.Now - lastTryingTime) + "]");
                        lastTryingTime = DateTime.Now;
                        selectedDevice = await BluetoothLEDevice.FromIdAsync(deviceId);
                        Debug.WriteLine("[BLE Pairing_PassKey] BluetoothLeDevice.FromIdAsync(deviceId=" + deviceId + ") ended OK 2.");
                    }
                    await Task.Delay(500);
                }
            }

            // Checked again because the flag may have been cleared during the last await; a cancel
            // wins over a device that was found.
            if (BLEMainPage.UXAppVar_MyBleListener.mSetCnntDeviceflag == false)
                return false;
            if (selectedDevice == null) 
            {
                Debug.WriteLine("[BLE Pairing_PassKey] Failed to connect to device. selectedDevice == null");
                return false;
            }

            if (BLEMainPage.UXAppVar_MyBleListener.mSetCnntDeviceflag == false)
                return false;

            var customPairing = selectedDevice.DeviceInformation.Pairing.Custom;
            // The handler is attached only around PairAsync and detached right after, so handlers
            // do not pile up on the pairing object across calls.
            customPairing.PairingRequested += Custom_PairingRequested;

            // Ensure we are authenticated to access to privileged (control) service 
            DevicePairingResult result = await customPairing.PairAsync(DevicePairingKinds.ConfirmOnly, DevicePairingProtectionLevel.Default);
            customPairing.PairingRequested -= Custom_PairingRequested;

            // Only Paired counts as success; AlreadyPaired and every other status take the failure
            // branch.
            if (result.Status == DevicePairingResultStatus.Paired)
            {
                Debug.WriteLine("[BLE Pairing_PassKey] PairDeviceAsync_PassKey Successful return PASSKEY: " + result.Status.ToString() );
                
                
                byte[] PassWordOutput_Arr;
                int unitTypeId;
                int unitVerId;
                // The device's Bluetooth address is copied into a byte array. Only its first four
                // bytes are used, read as two little-endian 16-bit values.
                CryptographicBuffer.CopyToByteArray(selectedDevice.BluetoothAddress.ToBuffer(), out PassWordOutput_Arr);
                //LE7(UnitTypeId=15;UnitVer=998) First 4 hex-code is "07 00 0F 00"
                unitTypeId = (int)(PassWordOutput_Arr[1] << 8) + (int)(PassWordOutput_Arr[0]);
                // Example: array bytes 0F 00 E6 03 give unitTypeId = 0x000F = 15 and unitVerId =
                // 0x03E6 = 998, which skips the name check below and returns true.
                unitVerId = (int)(PassWordOutput_Arr[3] << 8) + (int)(PassWordOutput_Arr[2]);
                // Units with type 15 and version 998 or higher are accepted outright. All other
                // units are accepted only if their name does not carry one of the listed codes.
                if ((unitTypeId != 15) || (unitVerId < 998)) //Support  26A_32
                {
                    string devName;
                    string devWindowName;

                    devName = BLEMainPage.UXAppVar_MyBleListener.mSetCnntDeviceName;

                    // Takes the characters at indexes 15 and 16 of the name stored on the
                    // listener. The name must be at least 17 characters long, or Substring throws
                    // ArgumentOutOfRangeException. For example, if those characters are '0' and
                    // '7', devWindowName is "07" and the unit is rejected.
                    devWindowName = devName.Substring(15, 1) + devName.Substring(16, 1);

                    // Codes 04 through 11, 13 and 14 reject the unit; 12 and any other value fall
                    // through to success.
                    if (devWindowName.Equals("04")
                     || devWindowName.Equals("05")
                     || devWindowName.Equals("06")
                     || devWindowName.Equals("07")
                     || devWindowName.Equals("08")
                     || devWindowName.Equals("09")
                     || devWindowName.Equals("10")
                     || devWindowName.Equals("11")
                     || devWindowName.Equals("13")
                     || devWindowName.Equals("14")
                       )
                    {
                        // Clearing the shared flag also ends any loop elsewhere that polls it. The
                        // state callback fires only when a listener is registered. The device this
                        // method just paired is not unpaired here.
                        BLEMainPage.UXAppVar_MyBleListener.mSetCnntDeviceflag = false;
                        if (BLEMainPage.UXAppVar_MyBleListener.mOnPCLinkConnectionStateChange != null)
                            BLEMainPage.UXAppVar_MyBleListener.mOnPCLinkConnectionStateChange(TeldaLorBlePCLinkConnectionState.BLE_UPGRADE_STATE_FAIL);
                        return false;
                    }
                }

                return true;
            }
            else 
            {
                Debug.WriteLine("[BLE Pairing_PassKey] Failed to connect to device. return False ,Status:" + result.Status.ToString());
                return false;
            }
        }
        
        /// <summary>
        /// Subscribe for custom pairing event that will be fired in case of DevicePairingKinds.DisplayPin
        /// </summary>
        static void Custom_PairingRequested(DeviceInformationCustomPairing sender, DevicePairingRequestedEventArgs args)
        {
            // Accepting without a PIN completes the ConfirmOnly pairing requested above. The
            // handler is static and uses no state, so one delegate serves every call.
            args.Accept();
        }

        /// <summary>
        /// return to load services into collection
        /// </summary>
        async private Task<bool> GetDeviceServicesAsync(BluetoothLEDevice device)
        {
            // Uncached queries the device itself rather than the system cache, at the cost of a
            // round trip.
            var result = await device.GetGattServicesAsync(BluetoothCacheMode.Uncached);

            if (result.Status == GattCommunicationStatus.Success)
            {
                // Appends to the list. On a failed status nothing is added, and the list keeps
                // whatever it already held.
                _serviceCollection.AddRange(result.Services.Select(a => new BluetoothAttribute(a)));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Queries the information on the device
        /// </summary>
        /// <param name="deviceId">The id of the device to query</param>
        async internal Task<DeviceInfo> GetDeviceInfoAsync(String deviceId)
        {
            BluetoothLEDevice device = null;
            
            try
            {
                // Any exception from the lookup is swallowed and treated like a null result, so
                // the caller gets null in both cases.
                device = await BluetoothLEDevice.FromIdAsync(deviceId);
            }
            catch
            {
            }

            if (device == null)
                return null;

            DeviceInfo info = new DeviceInfo();

            _serviceCollection.Clear();
            // The bool result is ignored; a failed service query shows up only as an empty list.
            await GetDeviceServicesAsync(device);

            // Depends on _serviceCollection having been loaded just above. If it is empty, an info
            // object with all fields null is returned.
            var deviceSerivce = _serviceCollection.FirstOrDefault(a => a.Name == "DeviceInformation");

            if (deviceSerivce != null)
            {
                // Each read below finds a characteristic by its Name. For SIG characteristics that
                // is the GattNativeCharacteristicUuid member name; for example, 0x2A26 (10790)
                // becomes "FirmwareRevisionString".
                var characteristics = await GetServiceCharacteristicsAsync(deviceSerivce);

                info.DeviceId = deviceId;
                // A characteristic missing from this service yields "0", and a failed read yields
                // a "Read failed:" message, so these strings are not always text from the device.
                info.Name = await Utilities.ReadCharacteristicValueAsync(characteristics, "DeviceName");
                info.Firmware = await Utilities.ReadCharacteristicValueAsync(characteristics, "FirmwareRevisionString");
                info.Software = await Utilities.ReadCharacteristicValueAsync(characteristics, "SoftwareRevisionString");
                return info;
            }
            else
            {
                // Here DeviceId stays null along with the other three fields.
                return info;
            }
        }

        /// <summary>
        /// Entry point for getting the list of service characteristics
        /// </summary>
        /// <param name="service">Service characteristic belongs to</param>
        /// <returns>List of characteristics in the service</returns>
        async private Task<List<BluetoothAttribute>> GetServiceCharacteristicsAsync(BluetoothAttribute service)
        {
            IReadOnlyList<GattCharacteristic> characteristicList;

            try
            {
                // Access must be Allowed before characteristics are listed. Denial, a failed
                // status and any exception all end in an empty list, so callers cannot tell these
                // cases apart.
                if (await service.service.RequestAccessAsync() == DeviceAccessStatus.Allowed)
                {
                    var result = await service.service.GetCharacteristicsAsync(BluetoothCacheMode.Uncached);

                    if (result.Status == GattCommunicationStatus.Success)
                        characteristicList = result.Characteristics;
                    else
                        characteristicList = new List<GattCharacteristic>();
                }
                else
                {
                    characteristicList = new List<GattCharacteristic>();
                }
            }
            catch (Exception ex)
            {
                characteristicList = new List<GattCharacteristic>();
            }

            List<BluetoothAttribute> characteristicCollection = new List<BluetoothAttribute>();

            // Wrapping each characteristic lets ReadCharacteristicValueAsync match it by Name.
            characteristicCollection.AddRange(
                from a in characteristicList
                select new BluetoothAttribute(a));

            return characteristicCollection;
        }

        /// <summary>
        /// Wraps either a service or a characteristic. The constructor used decides
        /// AttributeDisplayType, and only the matching field is set while the other stays null.
        /// </summary>
        internal class BluetoothAttribute
        {
            internal BluetoothAttribute(GattDeviceService service)
            {
                this.AttributeDisplayType = BluetoothAttributeType.Service;
                this.service = service;
            }

            internal BluetoothAttribute(GattCharacteristic characteristic)
            {
                this.AttributeDisplayType = BluetoothAttributeType.Characteristic;
                this.characteristic = characteristic;
            }

            /// <summary>
            /// Example: service UUID 0000180A-0000-1000-8000-00805F9B34FB is SIG-based, its short
            /// id is 0x180A = 6154, and Name returns "DeviceInformation".
            /// </summary>
            internal string Name
            {
                get
                {
                    switch (AttributeDisplayType)
                    {
                        case BluetoothAttributeType.Service:
                            if (IsSigDefinedUuid(service.Uuid))
                            {
                                // Enum.TryParse accepts any numeric string, even one with no
                                // defined member, so an unlisted short id such as 0x1234 comes
                                // back as its decimal digits "4660".
                                var tryConvert = Enum.TryParse(Utilities.ConvertUuidToShortId(service.Uuid).ToString(), out GattNativeServiceUuid foundUuid);

                                if (tryConvert == true)
                                {
                                    return foundUuid.ToString();
                                }
                            }
                            else
                            {
                                return "Custom Service: " + service.Uuid;
                            }
                            break;

                        case BluetoothAttributeType.Characteristic:
                            if (IsSigDefinedUuid(characteristic.Uuid))
                            {
                                var tryConvert = Enum.TryParse(Utilities.ConvertUuidToShortId(characteristic.Uuid).ToString(), out GattNativeCharacteristicUuid foundUuid);

                                if (tryConvert == true)
                                {
                                    return foundUuid.ToString();
                                }
                            }
                            else
                            {
                                // Non-SIG characteristics use the description supplied by the
                                // device when there is one, and otherwise the UUID text.
                                return string.IsNullOrEmpty(characteristic.UserDescription)
                                    ? "Custom Characteristic: " + characteristic.Uuid
                                    : characteristic.UserDescription;
                            }
                            break;
                    }

                    // Reached for Descriptor, which no constructor sets and no case handles, or
                    // when TryParse fails. Debug.Assert runs only in debug builds; release builds
                    // just return "Invalid".
                    Debug.Assert(false, $"Invalid BluetoothAttribute: {AttributeDisplayType.ToString()}");
                    return "Invalid";
                }
            }

            internal GattCharacteristic characteristic;
            internal enum BluetoothAttributeType
            {
                Service,
                Characteristic,
                Descriptor,
            };
            internal BluetoothAttributeType AttributeDisplayType { get; }
            internal GattDeviceService service;

            internal static bool IsSigDefinedUuid(Guid uuid)
            {
                var bluetoothBaseUuid = new Guid("00000000-0000-1000-8000-00805F9B34FB");

                var byteArray = uuid.ToByteArray();

                // Guid.ToByteArray stores the first group little-endian, so bytes 0 and 1 hold its
                // low 16 bits. Zeroing them and comparing with the base UUID accepts exactly the
                // 16-bit forms 0000xxxx-0000-1000-8000-00805F9B34FB. A UUID such as
                // 1234180A-0000-1000-8000-00805F9B34FB fails, because bytes 2 and 3 are left as
                // they are.
                byteArray[0] = 0;
                byteArray[1] = 0;

                var base_uuid = new Guid(byteArray);

                return base_uuid == bluetoothBaseUuid;
            }

            /// <summary>
            /// Values are 16-bit assigned numbers written in decimal, for example 6154 = 0x180A.
            /// Member names are compared as text, so renaming DeviceInformation breaks
            /// GetDeviceInfoAsync.
            /// </summary>
            internal enum GattNativeServiceUuid : ushort
            {
                None = 0,
                AlertNotification = 6161,
                Battery = 6159,
                BloodPressure = 6160,
                CurrentTimeService = 6149,
                CyclingSpeedandCadence = 6166,
                DeviceInformation = 6154,
                GenericAccess = 6144,
                GenericAttribute = 6145,
                Glucose = 6152,
                HealthThermometer = 6153,
                HeartRate = 6157,
                HumanInterfaceDevice = 6162,
                ImmediateAlert = 6146,
                LinkLoss = 6147,
                NextDSTChange = 6151,
                PhoneAlertStatus = 6158,
                ReferenceTimeUpdateService = 6150,
                RunningSpeedandCadence = 6164,
                ScanParameters = 6163,
                TxPower = 6148,
                SimpleKeyService = 65504
            };
        }

        /// <summary>
        /// This enum sits in BLE_Passkey, not in BluetoothAttribute. DeviceName (10752 = 0x2A00),
        /// FirmwareRevisionString (10790 = 0x2A26) and SoftwareRevisionString (10792 = 0x2A28) must
        /// keep their names, because GetDeviceInfoAsync looks them up by those strings.
        /// </summary>
        internal enum GattNativeCharacteristicUuid : ushort
        {
            None = 0,
            AlertCategoryID = 10819,
            AlertCategoryIDBitMask = 10818,
            AlertLevel = 10758,
            AlertNotificationControlPoint = 10820,
            AlertStatus = 10815,
            Appearance = 10753,
            BatteryLevel = 10777,
            BloodPressureFeature = 10825,
            BloodPressureMeasurement = 10805,
            BodySensorLocation = 10808,
            BootKeyboardInputReport = 10786,
            BootKeyboardOutputReport = 10802,
            BootMouseInputReport = 10803,
            CSCFeature = 10844,
            CSCMeasurement = 10843,
            CurrentTime = 10795,
            DateTime = 10760,
            DayDateTime = 10762,
            DayofWeek = 10761,
            DeviceName = 10752,
            DSTOffset = 10765,
            ExactTime256 = 10764,
            FirmwareRevisionString = 10790,
            GlucoseFeature = 10833,
            GlucoseMeasurement = 10776,
            GlucoseMeasurementContext = 10804,
            HardwareRevisionString = 10791,
            HeartRateControlPoint = 10809,
            HeartRateMeasurement = 10807,
            HIDControlPoint = 10828,
            HIDInformation = 10826,
            IEEE11073_20601RegulatoryCertificationDataList = 10794,
            IntermediateCuffPressure = 10806,
            IntermediateTemperature = 10782,
            LocalTimeInformation = 10767,
            ManufacturerNameString = 10793,
            MeasurementInterval = 10785,
            ModelNumberString = 10788,
            NewAlert = 10822,
            PeripheralPreferredConnectionParameters = 10756,
            PeripheralPrivacyFlag = 10754,
            PnPID = 10832,
            ProtocolMode = 10830,
            ReconnectionAddress = 10755,
            RecordAccessControlPoint = 10834,
            ReferenceTimeInformation = 10772,
            Report = 10829,
            ReportMap = 10827,
            RingerControlPoint = 10816,
            RingerSetting = 10817,
            RSCFeature = 10836,
            RSCMeasurement = 10835,
            SCControlPoint = 10837,
            ScanIntervalWindow = 10831,
            ScanRefresh = 10801,
            SensorLocation = 10845,
            SerialNumberString = 10789,
            ServiceChanged = 10757,
            SoftwareRevisionString = 10792,
            SupportedNewAlertCategory = 10823,
            SupportedUnreadAlertCategory = 10824,
            SystemID = 10787,
            TemperatureMeasurement = 10780,
            TemperatureType = 10781,
            TimeAccuracy = 10770,
            TimeSource = 10771,
            TimeUpdateControlPoint = 10774,
            TimeUpdateState = 10775,
            TimewithDST = 10769,
            TimeZone = 10766,
            TxPowerLevel = 10759,
            UnreadAlertStatus = 10821,
            AggregateInput = 10842,
            AnalogInput = 10840,
            AnalogOutput = 10841,
            CyclingPowerControlPoint = 10854,
            CyclingPowerFeature = 10853,
            CyclingPowerMeasurement = 10851,
            CyclingPowerVector = 10852,
            DigitalInput = 10838,
            DigitalOutput = 10839,
            ExactTime100 = 10763,
            LNControlPoint = 10859,
            LNFeature = 10858,
            LocationandSpeed = 10855,
            Navigation = 10856,
            NetworkAvailability = 10814,
            PositionQuality = 10857,
            ScientificTemperatureinCelsius = 10812,
            SecondaryTimeZone = 10768,
            String = 10813,
            TemperatureinCelsius = 10783,
            TemperatureinFahrenheit = 10784,
            TimeBroadcast = 10773,
            BatteryLevelState = 10779,
            BatteryPowerState = 10778,
            PulseOximetryContinuousMeasurement = 10847,
            PulseOximetryControlPoint = 10850,
            PulseOximetryFeatures = 10849,
            PulseOximetryPulsatileEvent = 10848,
            SimpleKeyState = 65505
        };

        internal static class Utilities
        {
            /// <summary>
            /// Reads the value of a need bluetooth characteristic from an collection of them
            /// </summary>
            /// <param name="characteristics">List of characteristics to look through</param>
            /// <param name="characteristicName">Characteristic to read</param>
            async public static Task<String> ReadCharacteristicValueAsync(List<BluetoothAttribute> characteristics, string characteristicName)
            {
                // Takes the first attribute whose Name matches. A match that wraps a service has
                // no characteristic, so it also gives null.
                var characteristic = characteristics.FirstOrDefault(a => a.Name == characteristicName)?.characteristic;

                // "0" marks a characteristic that was not found, which callers can tell apart from
                // the read-failure text below.
                if (characteristic == null)
                    return "0";

                // Exceptions from the read are not caught here and pass up through
                // GetDeviceInfoAsync.
                var result = await characteristic.ReadValueAsync();

                if (result.Status == GattCommunicationStatus.Success)
                {
                    CryptographicBuffer.CopyToByteArray(result.Value, out byte[] byteArray);

                    // The bytes are decoded as UTF-8 as they are, so a trailing zero byte sent by
                    // the device stays in the string.
                    string data = System.Text.Encoding.UTF8.GetString(byteArray);

                    return data;
                }
                else
                {
                    string data = $"Read failed: {result.Status}";

                    return data;
                }
            }

            internal static UInt16 ConvertUuidToShortId(System.Guid uuid)
            {
                var byteArray = uuid.ToByteArray();

                // Reads the low 16 bits of the first UUID group; for 0000180A-... the bytes are 0A
                // 18, giving 0x180A = 6154. Bytes 2 and 3 are ignored, so the result stands for
                // the full UUID only when IsSigDefinedUuid has returned true.
                var shortId = (UInt16)(byteArray[0] | (byteArray[1] << 8));

                return shortId;
            }
        }
    }
}
