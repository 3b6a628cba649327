// Stand-in for the PC's Bluetooth LE radio: it sees each stand-in meter (stubs/Meter) whose meter file says it offers BLE.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs.Meter;

namespace Windows.Devices.Bluetooth
{
    internal static class Radio
    {
        internal const ulong AdapterAddress = 0x001A7DDA7101;
        internal static readonly Guid MeterService = new Guid("00001523-1212-efde-1523-785feabcd123");
        internal static readonly Guid MeterCharacteristic = new Guid("00001524-1212-efde-1523-785feabcd123");

        /// <summary>The meters on the air, in the order of their files.</summary>
        internal static List<MeterDevice> Meters()
        {
            return MeterDevice.LoadAll().Where(m => m.OffersBle).ToList();
        }

        /// <summary>The meter with this 12-hex MAC when it is on the air.</summary>
        internal static MeterDevice Meter(string mac)
        {
            return Meters().FirstOrDefault(m => string.Equals(m.Mac, mac, StringComparison.OrdinalIgnoreCase));
        }

        internal static string Colon(ulong address)
        {
            return Colon(address.ToString("x12"));
        }

        internal static string Colon(string mac12)
        {
            string s = mac12.ToLower();
            for (int i = 10; i > 0; i -= 2)
                s = s.Insert(i, ":");
            return s;
        }

        internal static ulong Address(string mac12)
        {
            return Convert.ToUInt64(mac12, 16);
        }

        /// <summary>"BluetoothLE#BluetoothLE&lt;adapter&gt;-&lt;meter&gt;", the form Windows gives a BLE device.</summary>
        internal static string DeviceId(string mac12)
        {
            return "BluetoothLE#BluetoothLE" + Colon(AdapterAddress) + "-" + Colon(mac12);
        }

        /// <summary>The id of the meter's GATT service interface, as device enumeration reports it.</summary>
        internal static string ServiceId(string mac12)
        {
            return @"\\?\BTHLEDevice#{" + MeterService + "}_Dev_VID&01000d_PID&0000_REV&0000_" + mac12.ToLower() + "#8&1a2b3c4d&0&0001#{6e3bb679-4372-40c8-9eaa-4509df260cd8}";
        }
    }
}
