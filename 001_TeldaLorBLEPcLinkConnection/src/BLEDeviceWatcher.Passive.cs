/*
 * Tears down the watcher held in P_Watcher: it unhooks the Added, Removed and Updated handlers
 * before stopping it, then nulls the field, so a second call returns at once.
 */
using Windows.Devices.Enumeration;

namespace TeldaLor.BLE_PcLink.Connection
{
    public partial class BLEDeviceWatcher
    {
        /// <summary>Stops the enumeration watcher and detaches its handlers.</summary>
        private void Stop_P_Watcher()
        {
            if (P_Watcher == null) return;
            P_Watcher.Added -= Unpair_Added;
            P_Watcher.Removed -= Unpair_Removed;
            P_Watcher.Updated -= _deviceWatcher_Updated;
            P_Watcher.Stop();
            P_Watcher = null;
        }
    }
}
