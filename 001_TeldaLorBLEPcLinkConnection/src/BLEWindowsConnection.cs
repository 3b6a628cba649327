/*
 * Connects a Windows PC to a meter over Bluetooth LE, sends it commands and collects its replies.
 * ConnectMeter formats the MAC, then blocks while a chain of WinRT completion callbacks finds the
 * adapter, the device, the GATT service and its characteristics. Enabling notifications is the
 * last step, and it sets the status that the connect wait polls. Notifications arrive in
 * Characteristic_ValueChanged, which cuts them into frames of up to eight bytes and either raises
 * one of three internal events or queues the frame in RX_data. Send clears that queue and writes a
 * command, and Receive then takes a fixed number of bytes from it, waiting until they arrive or a
 * timeout passes. The setup callbacks and the disconnect handler share the asyncLock flag.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Enumeration;
using Windows.Storage.Streams;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Security.Cryptography;
using TeldaLor.BLE_PcLink.Exceptions;
using System.Threading;

using System.Net.NetworkInformation;
#endregion

namespace TeldaLor.BLE_PcLink.Connection
{
    
    public class BLEWindowsConnection : AbstractConnection
    {
        /// <summary>
        /// Milliseconds the connect wait in SelectDeviceFromIdAsync allows before it throws; it is
        /// read and written through ConnectMeterTimeoutInMS.
        /// </summary>
        int ConnectMeterTimeout = 3000;
        /// <summary>
        /// Milliseconds Send sleeps after starting a write; with the default of 0 the sleep only
        /// yields the thread.
        /// </summary>
        int txCommandDelayInMs = 0;
        /// <summary>
        /// Wait limit in milliseconds used by the one-argument Receive overload.
        /// </summary>
        int rxTimeoutInMS = 1000;

        /// <summary>
        /// Colon-separated form of the MAC given to ConnectMeter; it becomes part of the device Id,
        /// and while it is null the disconnect handler does nothing.
        /// </summary>
        string CurrentDeviceMAC;
        BluetoothLEDevice CurrentDevice;
        /// <summary>
        /// The setup callbacks fill in the service and characteristic handles; DisConnect and the
        /// disconnect handler clear them together.
        /// </summary>
        GattDeviceService CurrentService = null;
        GattCharacteristic CurrentWriteCharacteristic = null;
        GattCharacteristic CurrentNotifyCharacteristic = null;

        /// <summary>
        /// The service constant selects the GATT service; both characteristic constants hold the
        /// same UUID, so the write and notify lookups query the same characteristic UUID.
        /// </summary>
        const string ServiceGuid = "00001523-1212-efde-1523-785feabcd123";
        const string WriteCharacteristicGuid = "00001524-1212-efde-1523-785feabcd123";
        const string NotifyCharacteristicGuid = "00001524-1212-efde-1523-785feabcd123";
        const int CHARACTERISTIC_INDEX = 0;

        #region event
        /// <summary>
        /// Handlers receive one frame of up to eight bytes and run on the thread that delivers the
        /// notification to Characteristic_ValueChanged.
        /// </summary>
        internal delegate void returnEvent(Byte[] tmp);
        internal event returnEvent MonitoringValueEvent;
        internal event returnEvent rtEvent_IRWave;
        internal event returnEvent rtEvent_RWave;
        #endregion

        public BLEWindowsConnection()
        {
            
        }
            
        public override int RxTimeoutInMs
        {
            get { return rxTimeoutInMS; }
            set { rxTimeoutInMS = value; }
        }

        public override int TxCommandDelayInMs
        {
            get { return txCommandDelayInMs; }
            set { txCommandDelayInMs = value; }
        }

        public int ConnectMeterTimeoutInMS
        {
            get { return ConnectMeterTimeout; }
            set { ConnectMeterTimeout = value; }
        }

        public override bool ConnectMeter(string MAC)
        {
            // When no Bluetooth interface is found, this returns false and leaves the current
            // connection alone.
            if (CheckBLEIsOPEN() == false)
                return false;

            // Any earlier link is torn down before the new MAC is stored, since DisConnect sets
            // CurrentDeviceMAC to null.
            DisConnect();

            string newMAC = MAC;
            // Turns a bare hex MAC into colon-separated pairs: for 12 characters the loop runs 5
            // times and inserts at positions 2, 5, 8, 11 and 14, because each insert shifts the
            // next pair one place right.
            for (int i = 0; i < MAC.Length / 2 - 1; ++i)
            {
                newMAC = newMAC.Insert((3 * i) + 2, ":");
            }

            CurrentDeviceMAC = newMAC;

            var Task = SelectDeviceFromIdAsync();
            // Result blocks this thread. The called method contains no await, so its polling loop
            // runs right here, and a timeout reaches the caller as an AggregateException wrapping
            // ConnectToMeterException.
            bool tmp = Task.Result;
            
            return tmp;
        }

        /// <summary>
        /// 藍芽是否開啟
        /// </summary>
        /// <returns></returns>
        public bool CheckBLEIsOPEN()
        {
            // The result comes only from NetworkInterface descriptions: true as soon as any
            // description contains "bluetooth" in any letter case.
            bool _IsOpen = false;
            NetworkInterface[] interfaces = null;
            interfaces = NetworkInterface.GetAllNetworkInterfaces();
            for (int i = 0; i < interfaces.Length; ++i)
            {
                if (interfaces[i].Description.ToLower().Contains("bluetooth"))
                {
                    _IsOpen = true;
                    break;
                }
            }

            return _IsOpen;
        }

        #region Find & Select & Connect
        /// <summary>
        /// No_result is set at the start of each connect attempt, and only EnableNotifications
        /// writes Success or Failure.
        /// </summary>
        private enum ConnectStatus
        {
            No_result = 0,
            Success = 1,
            Failure = 2
        }

        /// <summary>
        /// Callback threads write this field, and the polling loop in SelectDeviceFromIdAsync reads
        /// it.
        /// </summary>
        private ConnectStatus _ConnectStatus = ConnectStatus.No_result;

        private async Task<bool> SelectDeviceFromIdAsync()
        {
            // The reset keeps an outcome from an earlier attempt from ending this wait early.
            _ConnectStatus = ConnectStatus.No_result;
            if (CurrentDevice != null)
            {
                CurrentDevice.Dispose();
                CurrentDevice = null;

            }

            // Only the completion handler carries the chain on; the method itself goes straight on
            // to the polling loop below.
            var task = Windows.Devices.Bluetooth.BluetoothAdapter.GetDefaultAsync();
            task.Completed += new Windows.Foundation.AsyncOperationCompletedHandler<Windows.Devices.Bluetooth.BluetoothAdapter>
                (async (asyncInfo, asyncStatus) =>
                {
                    if (asyncStatus == Windows.Foundation.AsyncStatus.Completed)
                    {
                        // Blutooth Adapter
                        Windows.Devices.Bluetooth.BluetoothAdapter mBluetoothAdapter = asyncInfo.GetResults();
                        // BluetoothAddress is a 64-bit number, and on a little-endian machine
                        // GetBytes gives its 8 bytes low byte first. After the reverse, the 6
                        // bytes from index 2 are the address in normal order; they are then joined
                        // with colons and lowercased.
                        byte[] _Bytes1 = BitConverter.GetBytes(mBluetoothAdapter.BluetoothAddress);
                        Array.Reverse(_Bytes1);
                        string macAddress = BitConverter.ToString(_Bytes1, 2, 6).Replace('-', ':').ToLower();
                        // The device Id puts the local adapter's address and the meter's address,
                        // joined by a hyphen, behind the fixed prefix.
                        string Id = "BluetoothLE#BluetoothLE" + macAddress + "-" + CurrentDeviceMAC;

                        await Matching(Id);
                    }
                }
                );

            // Polls every millisecond until EnableNotifications reports Success or Failure. After
            // ConnectMeterTimeout ms without either, it throws instead of returning false.
            bool isConnected = false;
            DateTime beginTime = DateTime.Now;
            while (true)
            {
                if (_ConnectStatus == ConnectStatus.Failure){isConnected = false;break;}
                if (_ConnectStatus == ConnectStatus.Success) { isConnected = true; break; }
                if ((DateTime.Now - beginTime).TotalMilliseconds > ConnectMeterTimeout)
                 {
                    
                     ConnectToMeterException Exception = new ConnectToMeterException("Time Out");
                     throw Exception;
                 }
                System.Threading.Thread.Sleep(1);
            }



            return isConnected;
        }

        private async Task Matching(string Id)
        {
            // Disposes any device left from before, then requests the device by Id, and the rest
            // of the chain runs in the completion handler. Exceptions there are swallowed, so a
            // failure before EnableNotifications leaves _ConnectStatus at No_result and the
            // connect wait ends by its timeout.
            try
            {
                if (CurrentDevice != null)
                {
                    CurrentDevice.Dispose();
                    CurrentDevice = null;
                }

                var currentDeviceTask = BluetoothLEDevice.FromIdAsync(Id);
                currentDeviceTask.Completed += new Windows.Foundation.AsyncOperationCompletedHandler
                <Windows.Devices.Bluetooth.BluetoothLEDevice>(async (asyncInfo, asyncStatus) =>
                {
                    try
                    {
                        if (asyncStatus == Windows.Foundation.AsyncStatus.Completed)
                        {
                            CurrentDevice = asyncInfo.GetResults();
                            // FromIdAsync can complete with a null device. Returning here stops
                            // the chain, so the connect wait times out.
                            if (CurrentDevice == null)
                                return;

                            // From here on, a dropped link reaches
                            // CurrentDevice_ConnectionStatusChanged, whose work is gated by
                            // asyncLock.
                            CurrentDevice.ConnectionStatusChanged += CurrentDevice_ConnectionStatusChanged;

                            await SelectDeviceService().ConfigureAwait(false);
                            // The service lookup is not awaited to completion, so the write
                            // characteristic is usually still null at this point. That starts
                            // another lookup.
                            if (CurrentWriteCharacteristic == null)
                            {
                                await GetCurrentWriteCharacteristic().ConfigureAwait(false);

                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Ignore!
                    }
                });
            }

            catch (Exception)
            {

            }

        }

        private void CurrentDevice_ConnectionStatusChanged(BluetoothLEDevice sender, object args)
        {
            // Tears down the device, service and characteristic handles when the link drops. It
            // acts only while a meter MAC is set and asyncLock is false, and it then sets
            // asyncLock, so repeated Disconnected events are ignored until EnableNotifications
            // clears the flag. CurrentDeviceMAC and _ConnectStatus stay as they are.
            if (CurrentDevice != null)
            {
                if (CurrentDevice.ConnectionStatus == BluetoothConnectionStatus.Disconnected
                    && CurrentDeviceMAC != null)
                {
                    if ( !asyncLock )                    
                    {
                        asyncLock = true;

                        CurrentDevice.Dispose();
                        CurrentDevice = null;

                        CurrentService?.Dispose();
                        CurrentService = null;

                        CurrentWriteCharacteristic = null;
                        CurrentNotifyCharacteristic = null;
                    }
                }                
            }
        }

        public override void DisconnectMeter()
        {
            DisConnect();
        }

        private void DisConnect()
        {
            // Exceptions from the disposals are swallowed, so a disconnect does not throw to the
            // caller.
            try
            {
                // The disconnect handler needs a non-null MAC, so clearing it first means a
                // Disconnected event raised by the disposals below leaves the handles alone.
                CurrentDeviceMAC = null;

                if (CurrentService != null)
                    CurrentService?.Dispose();
                if (CurrentDevice != null)
                    CurrentDevice?.Dispose();
                CurrentDevice = null;
                
                CurrentService = null;

                CurrentWriteCharacteristic = null;
                CurrentNotifyCharacteristic = null;
            }
            catch (Exception)
            {

            }
        }

        private async Task SelectDeviceService()
        {
            // Requests the service by UUID and returns once the request has started; the
            // completion handler takes the result.
            var serviceUuid = new System.Guid(ServiceGuid);
            var Task = CurrentDevice.GetGattServicesForUuidAsync(serviceUuid);

            Task.Completed += new Windows.Foundation.AsyncOperationCompletedHandler<GattDeviceServicesResult>
                ((asyncInfo, asyncStatus) =>
                {
                    if (asyncStatus == Windows.Foundation.AsyncStatus.Completed)
                    {
                        try
                        {
                            var result = asyncInfo.GetResults();
                            string msg = "Device Services=" + CurrentDevice.ConnectionStatus;

                            if (result.Services.Count > 0)
                            {
                                // Only the first of any matching services is used, and no lookup
                                // follows when none is found.
                                CurrentService = result.Services[0];

                                if (CurrentService != null)
                                {
                                    // asyncLock goes up here and stays up until
                                    // EnableNotifications completes, so the disconnect handler
                                    // does not clear the handles while the characteristics are
                                    // being set up.
                                    asyncLock = true;
                                    // Both lookups start without waiting for each other; only the
                                    // notify path ends the connect wait, through
                                    // EnableNotifications.
                                    GetCurrentNotifyCharacteristic();
                                    GetCurrentWriteCharacteristic();
                                }
                            }
                            else
                            {
                                msg = "No Service, Reconnecting...";
                            }
                        }
                        catch (Exception)
                        {
                            // Ignore!
                        }
                    }
                }
                );
        }

        private async Task GetCurrentWriteCharacteristic()
        {
            string msg = "";
            // Takes the first characteristic matching the UUID, and when none is found the handler
            // issues the same lookup again.
            var characteristicUuid = new System.Guid(WriteCharacteristicGuid);
            var Task = CurrentService.GetCharacteristicsForUuidAsync(characteristicUuid);

            Task.Completed += new Windows.Foundation.AsyncOperationCompletedHandler<GattCharacteristicsResult>
                (async (asyncInfo, asyncStatus) =>
                {
                    if (asyncStatus == Windows.Foundation.AsyncStatus.Completed)
                    {
                        var result = asyncInfo.GetResults();
                        msg = "Write Characteristic=" + CurrentDevice.ConnectionStatus;
                        if (result.Characteristics.Count > 0)
                        {
                            CurrentWriteCharacteristic = result.Characteristics[0];
                        }
                        else
                        {
                            msg = "No Characteristic Service, Reconnecting...";
                            await GetCurrentWriteCharacteristic();
                        }
                    }
                }
                );
        }

        private async Task EnableNotifications(GattCharacteristic characteristic)
        {
            // BT_Code: Must write the CCCD in order for server to send notifications.
            // We receive them in the ValueChanged event args.
            string msg = "Notification=" + CurrentDevice.ConnectionStatus;
            var Task = characteristic.WriteClientCharacteristicConfigurationDescriptorAsync(
                        GattClientCharacteristicConfigurationDescriptorValue.Notify);

            Task.Completed += new Windows.Foundation.AsyncOperationCompletedHandler<GattCommunicationStatus>
                (async (asyncInfo, asyncStatus) =>
                 {
                     if (asyncStatus == Windows.Foundation.AsyncStatus.Completed)
                     {
                         var status = asyncInfo.GetResults();
                         // After Unreachable, a new CCCD write is tried only when asyncLock is
                         // already false; during first setup SelectDeviceService has raised it, so
                         // no retry happens then.
                         if (status == GattCommunicationStatus.Unreachable)
                         {
                             msg = "Device Cannot Use";
                             if (CurrentNotifyCharacteristic != null &&                                 
                                 asyncLock == false)
                             {
                                 await EnableNotifications(CurrentNotifyCharacteristic);
                             }
                         }
                         // Every completion clears asyncLock and settles the connect wait: Success
                         // only when the CCCD write returned Success and Failure otherwise, so
                         // Unreachable gives Failure.
                         asyncLock = false;
                         msg = "Device Connect Status " + status;
                         if (msg.Contains("Device Connect Status Success") )
                             _ConnectStatus = ConnectStatus.Success;
                         else
                             _ConnectStatus = ConnectStatus.Failure;
                     }
                 });
        }

        private async Task GetCurrentNotifyCharacteristic()
        {
            string msg = "";
            var characteristicUuid = new System.Guid(NotifyCharacteristicGuid);
            var Task = CurrentService.GetCharacteristicsForUuidAsync(characteristicUuid);

            Task.Completed += new Windows.Foundation.AsyncOperationCompletedHandler<GattCharacteristicsResult>
                (async (asyncInfo, asyncStatus) =>
                {
                    if (asyncStatus == Windows.Foundation.AsyncStatus.Completed)
                    {
                        var result = asyncInfo.GetResults();
                        msg = "Notify Characteristic Service =" + CurrentDevice.ConnectionStatus;

                        if (result.Characteristics.Count > 0)
                        {
                            CurrentNotifyCharacteristic = result.Characteristics[0];

                            CurrentNotifyCharacteristic.ProtectionLevel = GattProtectionLevel.Plain;

                            var characteristic = CurrentNotifyCharacteristic;
                            // ValueChanged is hooked before notifications are enabled, so the
                            // handler already covers the first notification after the CCCD write.
                            characteristic.ValueChanged += Characteristic_ValueChanged;

                            await EnableNotifications(CurrentNotifyCharacteristic);

                        }
                        else
                        {
                            msg = "No Characteristic Service, Reconnecting...";
                            await GetCurrentNotifyCharacteristic();
                        }
                    }
                }
                );
        }

        #endregion


        #region Send
        /// <summary>
        /// SelectDeviceService sets this flag and EnableNotifications clears it; the disconnect
        /// handler acts only while it is false and then sets it.
        /// </summary>
        private bool asyncLock = false;

        private async Task Write(Byte[] data)
        {
            
            // Writes with response only once the write characteristic has been found; before that
            // the data is dropped without an error.
            if (CurrentWriteCharacteristic != null)
            {
                var Task = CurrentWriteCharacteristic.WriteValueAsync(CryptographicBuffer.CreateFromByteArray(data),
                           GattWriteOption.WriteWithResponse);
                await Task;
            }
        }

        #endregion
        #region Receive        
        /// <summary>
        /// Holds, in arrival order, the frame bytes that no event claimed. The notification handler
        /// fills it, Send clears it and Receive takes from it, each under a lock on the list
        /// itself.
        /// </summary>
        private List<byte> RX_data = new List<byte>();

        private void Characteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {

            try
            {
                byte[] data;
                CryptographicBuffer.CopyToByteArray(args.CharacteristicValue, out data);
                // The payload is also decoded as ASCII, and a notification whose text is exactly
                // "01-00" is dropped.
                var ttt = System.Text.Encoding.ASCII.GetString(data);
                if (ttt == "01-00")
                    return;
                List<byte> tmpList = new List<byte>(data);
                // Cuts the payload into consecutive frames of 8 bytes with a shorter last one; a
                // 20-byte notification gives frames of 8, 8 and 4 bytes.
                while ( tmpList.Count > 0 )
                {
                    byte[] tmpArr = null;
                    if (tmpList.Count >= 8 )
                        tmpArr = new byte[8];
                    else
                        tmpArr = new byte[tmpList.Count];

                    for (int i = 0; i < tmpArr.Length; ++i)
                    {
                        tmpArr[i] = tmpList[0];
                        tmpList.RemoveAt(0);
                    }

                    // A frame is kept only if its first byte is 0x51 and its second-to-last byte
                    // is 0xA5. Its second byte then picks the event, and frames with any other
                    // second byte go to RX_data for Receive.
                    if (tmpArr[0] != 0x51 || tmpArr[tmpArr.Length - 2] != 0xA5)
                        continue;
                    else if (tmpArr[1] == 0x61)
                    {
                        if (MonitoringValueEvent != null)
                        {
                            MonitoringValueEvent(tmpArr);
                        }
                    }
                    else if (tmpArr[1] == 0x60)
                    {
                        if (rtEvent_IRWave != null)
                        {
                            rtEvent_IRWave(tmpArr);
                        }
                    }
                    else if (tmpArr[1] == 0x64)
                    {
                        if (rtEvent_RWave != null)
                        {
                            rtEvent_RWave(tmpArr);
                        }
                    }
                    else
                    {
                        // Each unrouted frame is appended as a whole under the lock, so the locked
                        // removal in Receive never runs in the middle of one append.
                        lock (RX_data)
                        for (int i = 0; i < tmpArr.Length; ++i)
                        {
                            RX_data.Add(tmpArr[i]);                           
                        }
                    }
                    
                }
            }
            catch (Exception)
            {

            }
        }        

        public override void Send(byte[] txCmd)
        {
            // Clears stale replies before writing, so only bytes that arrive after this call count
            // toward the reply. RX_data is shared with the notification thread under a lock on
            // itself.
            lock (RX_data)
                RX_data.Clear();
            
            // Send goes on without waiting for the GATT write to finish, so it returns after the
            // sleep whether or not the write has completed.
            Write(txCmd);
            
            Thread.Sleep(TxCommandDelayInMs);
        }

        public override byte[] Receive(int rxCmdLength)
        {
            // The RxTimeoutInMs property supplies the wait limit.
            return Receive(rxCmdLength, RxTimeoutInMs);
        }

        public override byte[] Receive(int rxCmdLength, int rxTimeoutInMS)
        {            
            // An rxCmdLength of 0 returns an empty array at once. Bytes beyond rxCmdLength stay
            // queued for the next Receive unless Send clears them first.
            Byte[] bytes = new Byte[rxCmdLength];
            DateTime Timeout = System.DateTime.Now;
            while (true)
            {
                // Polls every millisecond. Once enough bytes are queued, the oldest rxCmdLength
                // are taken in arrival order, so a reply spread over several frames is joined: two
                // 8-byte frames meet a 12-byte request and leave 4 bytes queued.
                if (RX_data.Count >= rxCmdLength)
                {
                    lock (RX_data)
                    for (int i = 0; i < rxCmdLength; ++i)
                    {
                        bytes[i] = RX_data[0];
                        RX_data.RemoveAt(0);
                    }

                    break;
                }
                else if ((DateTime.Now - Timeout).TotalMilliseconds > rxTimeoutInMS)
                {
                   // A timeout throws instead of returning partial data; the message gives the
                   // elapsed milliseconds, and the queued bytes stay in RX_data.
                   throw new TimeoutException("timeout happen / process time(millisec) : " + (DateTime.Now - Timeout).TotalMilliseconds);                      
                }
                else
                {
                    Thread.Sleep(1);
                }
            }

            return bytes;
        }
        #endregion

    }
}
