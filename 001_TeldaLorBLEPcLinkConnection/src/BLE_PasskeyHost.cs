using System;
using Windows.Security.Cryptography;
using Windows.Storage.Streams;

namespace TeldaLor.BLE_PcLink.Connection
{
    /// <summary>What BLE_Passkey reads from the host app: the connect flag, the chosen device's name and a state callback.</summary>
    internal static class BLEMainPage
    {
        internal static BleListener UXAppVar_MyBleListener = new BleListener();
    }

    internal class BleListener
    {
        internal bool mSetCnntDeviceflag { get; set; }
        internal string mSetCnntDeviceName { get; set; }
        internal Action<TeldaLorBlePCLinkConnectionState> mOnPCLinkConnectionStateChange;
    }

    internal enum TeldaLorBlePCLinkConnectionState
    {
        BLE_UPGRADE_STATE_FAIL
    }

    internal static class BufferExtensions
    {
        /// <summary>The 8 little-endian bytes of the value.</summary>
        internal static IBuffer ToBuffer(this ulong value)
        {
            return CryptographicBuffer.CreateFromByteArray(BitConverter.GetBytes(value));
        }
    }
}
