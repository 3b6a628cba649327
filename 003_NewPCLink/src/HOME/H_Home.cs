// Placeholder of the Home/download page; its body belongs to a later issue.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TeldaLor.BLE_PcLink.Connection;

namespace NewPCLink.HOME
{
    public class H_Home : UserControl
    {
        public enum DownloadProgressType { showProgress, Go2StartingPage, getBLE_DeviceList, Msg_MeterNoSupport, ConnectFail, Msg_DB_Save_fail, Msg_NoSupport_del_record, Msg_NoData, showTarget, showTarget_Setup_OK, Fail, SN_Fail }

        public delegate void LoadMsgRead_Event();
        public delegate void Go2StartingPage_Event();
        public event LoadMsgRead_Event LoadMsgRead;
        public event Go2StartingPage_Event event_Go2StartingPage;

        internal void UC_Home_init(List<stMRecords> ManualRecords, int iManualUserNo) { throw new NotImplementedException(); }
        public void reloadSize() { throw new NotImplementedException(); }
        public void event_BLE_Pair() { throw new NotImplementedException(); }
        public void event_Watch_stop() { throw new NotImplementedException(); }
        internal void event_Disconnected(Meter_Connect.Connect_status _Connect_status) { throw new NotImplementedException(); }
        internal void event_Import(Meter_Connect.Connect_status _Connect_status, Meter_Connect.stHID_info V_P_ID_OR_BLE_MAC) { throw new NotImplementedException(); }
        internal List<Meter_Connect.stHID_info> event_OnLineHID() { throw new NotImplementedException(); }
        public bool event_ConnectMeter_BLE(string MAC, ref string Project, ref string Submodel) { throw new NotImplementedException(); }
        public List<BLEDeviceWatcher.TeldalorDevice> event_OnLinePairDevice() { throw new NotImplementedException(); }
        internal bool event_keepConnected(Meter_Connect.Connect_status _Connect_status) { throw new NotImplementedException(); }
        internal bool event_ConnectMeter_HID(Meter_Connect.stHID_info VID_PID, ref string Project, ref string Submodel) { throw new NotImplementedException(); }
    }
}
