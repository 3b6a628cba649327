/*
 * Pairs or unpairs a Bluetooth LE device through the Windows pairing API. Both methods turn the
 * local adapter address and the MAC from Meter.MeterCmdUtil.MAC2MAC into a device id, then look
 * the device up by that id. PairDeviceAsync hooks an auto-accept handler onto custom pairing only
 * while PairAsync runs.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Devices.Bluetooth;

namespace TeldaLor.BLE_PcLink.Connection
{
    public static class BLEWindowsPairing
    {
        private static int _PassKeyInputWaitTime = 20000;
        private static int _retTry = 2;

        public static int PassKeyInputWaitTime
        {
            get
            {
                return _PassKeyInputWaitTime;
            }
            set
            {
                _PassKeyInputWaitTime = value;
            }
        }

        public static bool bNeedKey;

        public delegate void eventRun(bool bPasskey);


        public static event eventRun ValueChanged;

        /// <summary>
        /// UnPair a Paired bluetooth device
        /// </summary>
        /// <param name="MAC">12 chars mac text</param>
        /// <returns>unpair device ok return true</returns>
        public static async Task<bool> UnpairDeviceAsync(string MAC)
        {
            MAC = Meter.MeterCmdUtil.MAC2MAC(MAC);

            BluetoothAdapter adapter = await BluetoothAdapter.GetDefaultAsync();
            // BluetoothAddress is a 64-bit value, so GetBytes yields 8 bytes. On a little-endian
            // machine, reversing them puts the most significant byte first. Skipping the first 2
            // bytes keeps the 6 address bytes: 0x0000AABBCCDDEEFF becomes "aa:bb:cc:dd:ee:ff".
            byte[] address = BitConverter.GetBytes(adapter.BluetoothAddress); // macaddress has 6 bytes
            Array.Reverse(address);
            string uuid = BitConverter.ToString(address, 2, 6).Replace('-', ':').ToLower();
            // The id joins the local adapter address and the remote MAC. If no device matches it,
            // FromIdAsync yields null and the method returns false.
            string id = "BluetoothLE#BluetoothLE" + uuid + "-" + MAC;

            BluetoothLEDevice device = await BluetoothLEDevice.FromIdAsync(id);
            if (device != null)
            {

                DeviceUnpairingResult unpairResult = await device.DeviceInformation.Pairing.UnpairAsync();
                
                device.Dispose();
                device = null;
                // The status enum is compared by its name, so an unpair that finds the device
                // already unpaired also counts as success.
                return ((unpairResult.Status.ToString() == "Unpaired") || (unpairResult.Status.ToString() == "AlreadyUnpaired"));
            }

            return false;
        }

        /// <summary>
        /// Pair a bluetooth device (the device id is built as in UnpairDeviceAsync)
        /// </summary>
        /// <param name="MAC">12 chars mac text</param>
        /// <returns>device paired (or already paired) return true</returns>
        public static async Task<bool> PairDeviceAsync(string MAC)
        {
            MAC = Meter.MeterCmdUtil.MAC2MAC(MAC);

            BluetoothAdapter adapter = await BluetoothAdapter.GetDefaultAsync();
            byte[] address = BitConverter.GetBytes(adapter.BluetoothAddress);
            Array.Reverse(address);
            string uuid = BitConverter.ToString(address, 2, 6).Replace('-', ':').ToLower();
            string id = "BluetoothLE#BluetoothLE" + uuid + "-" + MAC;

            BluetoothLEDevice device = await BluetoothLEDevice.FromIdAsync(id);
            if (device == null)
                return false;
            DeviceInformationCustomPairing customPairing = device.DeviceInformation.Pairing.Custom;
            customPairing.PairingRequested += Custom_PairingRequested;
            // The handler must be attached before PairAsync, since ConfirmOnly pairing raises
            // PairingRequested and waits for Accept.
            DevicePairingResult result = await customPairing.PairAsync(DevicePairingKinds.ConfirmOnly, DevicePairingProtectionLevel.Default);
            // Detaching keeps this static handler from being added again on every call.
            customPairing.PairingRequested -= Custom_PairingRequested;
            device.Dispose();
            return result.Status == DevicePairingResultStatus.Paired || result.Status == DevicePairingResultStatus.AlreadyPaired;
        }

        // Handler for DeviceInformationCustomPairing.PairingRequested
        private static void Custom_PairingRequested(DeviceInformationCustomPairing sender, DevicePairingRequestedEventArgs args)
        {
            // Accepts every request without asking the user or checking a PIN.
            args.Accept();
        }

    }
}
