/*
 * Reports whether Bluetooth looks available by scanning the machine's network interfaces for one
 * whose description names Bluetooth.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace TeldaLor.BLE_PcLink.Connection
{
    public class BLEPublicFunction
    {
        public bool BluetoothIsOpen()
        {
            NetworkInterface[] interfaces = null;
            interfaces = NetworkInterface.GetAllNetworkInterfaces();
            for (int i = 0; i < interfaces.Length; ++i)
            {
                // Lowercasing first makes the match case-insensitive, and the first matching
                // interface ends the scan with true.
                if (interfaces[i].Description.ToLower().Contains("bluetooth"))
                    return true;              
            }

            return false;
        }
    }
}
