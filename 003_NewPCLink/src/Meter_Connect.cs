/*
 * Connects to a blood-parameter meter over BLE, HID or RS232, imports its records, and keeps its
 * unit, date/time format and target ranges in step with the database and the UI. Callers queue
 * connection steps in lConnect_Step. TryConnectMeter pops them until a meter connects and passes
 * checkSupport, and Import_process then runs the meter commands in a fixed order and stores the
 * results. The steps share the connecting_Meter_info session, the ProjectNo and SubModel fields,
 * and one of two meter objects chosen by the session's ConWay. Results leave only through events,
 * which are invoked without null checks, so handlers and setSupportMeter must be in place first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NewPCLink.General;
using static NewPCLink.General.DataBase;
using TeldaLor.BLE_PcLink;
using TeldaLor.PcLink;
using NewPCLink.HOME;
using TeldaLor.PcLink.Connection;
using System.Text.RegularExpressions;
using TeldaLor.PcLink.Meter.Record;
using System.Configuration;
using BLE_PcLink = TeldaLor.BLE_PcLink;
using PcLink = TeldaLor.PcLink;

namespace NewPCLink
{
    /// <summary>
    /// Each instance runs one meter session at a time. connectBaudRateType and myConn_BLE are
    /// static, so a baud rate that worked and the last BLE connection are shared across all
    /// instances.
    /// </summary>
    class Meter_Connect
    {
        /// <summary>
        /// Raised by TryConnectMeter when a Get_BT_DeviceList step runs with Bluetooth on. The list
        /// holds paired devices whose names contain a BLEPrefix entry, and the run then waits until
        /// SelectConnectBT is called with the chosen MAC.
        /// </summary>
        internal delegate void ExistBTEvent(List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice> Exist_BT);
        internal event ExistBTEvent ExistBT_Reset2UI;

        internal delegate void ConnectFailEvent();
        internal event ConnectFailEvent ConnectFailed;

        /// <summary>
        /// Raised once per successful download in Import_process with the filtered record list. The
        /// list is empty when the meter had no new records or every record was filtered out.
        /// </summary>
        internal delegate void Meter_RecordEvent(List<stMRecords> Meter_Records);
        internal event Meter_RecordEvent showMeter_Record;

        /// <summary>
        /// Arguments arrive high before low for the Gen, AC and PC ranges read by Read_TargetRange.
        /// Import_process raises it only after disconnecting, so the user's answer must come back
        /// through the Update_Targetrange overload of checkTargetRangerMatchUser.
        /// </summary>
        internal delegate void MeterTargetRange2UserEvent(int Gen_Hi, int Gen_Lo, int AC_Hi, int AC_Lo, int PC_Hi, int PC_Lo);
        internal event MeterTargetRange2UserEvent MeterTargetRange2User;

        /// <summary>
        /// The handler must return the stored mapping for a serial number and user, or null when
        /// none exists. Read_MeterMapping copies only lastRawByte and the three support flags from
        /// it.
        /// </summary>
        internal delegate stMeterMapping read_DB_MeterMappingEvent(string sMeterSN, int sUserNo);
        internal event  read_DB_MeterMappingEvent read_DB_MeterMapping;

        /// <summary>
        /// The int is a percentage for showProgress: 0 to 100 in steps of 10 while downloading, and
        /// 101 once an import finishes with shown records. It is 0 for most other types, and 999
        /// accompanies showTarget_Setup_OK.
        /// </summary>
        internal delegate void DownloadProgressEvent(H_Home.DownloadProgressType type, int iProgress);
        internal event DownloadProgressEvent DownloadProgress;

        /// <summary>
        /// Raised when a meter connects but checkSupport rejects its project and submodel.
        /// TryConnectMeter then returns false and no import runs.
        /// </summary>
        internal delegate void MeterIsNoSupportEvent();
        internal event MeterIsNoSupportEvent MeterIsNoSupport;

        /// <summary>
        /// Import_process uses it for the no-data notice, passing the H_NoData resource text.
        /// </summary>
        internal delegate void showTickMSG_Event(string sMSG, bool bType, int Line);
        internal event showTickMSG_Event showTickMSG;

        /// <summary>
        /// Import_process treats CMD_Fail and SN_Fail as stop signals for the remaining meter
        /// commands, while No_Support lets the next command run.
        /// </summary>
        internal enum CMD_status
        {
            CMD_Fail = 0,
            Support,
            No_Support,
            SN_Fail,
        }
        /// <summary>
        /// Values are queued in lConnect_Step and tried front first. The one that succeeds is kept
        /// in Connecting_Meter_info.CS, so a later reconnect uses the same transport.
        /// </summary>
        internal enum Connect_status
        {
            Get_BT_DeviceList,
            Connect_BT,
            Connect_HID,
            Connect_RS232,
        }
        /// <summary>
        /// Download_Fail covers both a failed meter read and a failed record conversion.
        /// OneRec_Fail comes only from getRecord, when the pairing count is neither 1 nor 2.
        /// </summary>
        private enum getRecord_status
        {
            Download_OK,
            Download_Fail,
            OneRec_Fail,
        }
        /// <summary>
        /// The user's answer to a target-range mismatch. By_Meter keeps the meter's ranges and only
        /// reconnects to power it off; By_Software writes the profile's ranges to the meter.
        /// </summary>
        internal enum Update_Targetrange
        {
            By_Software,
            By_Meter,
        }
        /// <summary>
        /// The record downloads in this class set only MP.
        /// </summary>
        public enum ParasType
        {
            MP,
            BP,
            IRT,
            Is2in1
        }
        private enum waitUserSelect_BT
        {
            BT,
            HID,
        }
        /// <summary>
        /// One HID candidate. iNumber is the device's index among devices with the same IDs.
        /// VID_PID is the upper-case hex pair joined by a comma, as Detect_HID builds it; for
        /// MeterVID and MeterPID that is "10C4,EA80". ConnectMeter_HID dispatches on this string.
        /// </summary>
        internal struct stHID_info
        {
            internal int iNumber;
            internal string VID_PID;
        }
        /// <summary>
        /// Per-session state, filled in stages. Profile and connection come from the caller, the
        /// mapping from init_MeterMapping and the database, and CS from TryConnectMeter. Unit,
        /// date/time expressions and the three target ranges come from the Read_ methods.
        /// meterUserNo is passed to every record count, read and clear call.
        /// </summary>
        internal struct Connecting_Meter_info
        {
            internal stUserProfile _stUserProfile;
            internal stUserConnect _stUserConnect;
            internal stMeterMapping _stMeterMapping;
            internal Connect_status CS;
            internal TeldaLor.BLE_PcLink.Meter.GenBgmMeter.UnitStruct unit;
            internal TeldaLor.BLE_PcLink.Meter.Record.DateExpressionEnum mDateExp;
            internal TeldaLor.BLE_PcLink.Meter.Record.TimeExpressionEnum mTimeExp;
            internal stTargetRange TargetRamge_Gen;
            internal stTargetRange TargetRamge_AC;
            internal stTargetRange TargetRamge_PC;
            internal TeldaLor.BLE_PcLink.Meter.Record.MeterUserNo meterUserNo;
        }
        /// <summary>
        /// lowValue and HighValue are filled by reference from ReadBGTargetRange and compared with
        /// the user profile in checkTargetRangerMatchUser.
        /// </summary>
        internal struct stTargetRange
        {
            public TeldaLor.BLE_PcLink.Meter.Record.BloodParameter1 BloodParameterType;
            public int lowValue;
            public int HighValue;
        }
        /// <summary>
        /// Intermediate form of one downloaded reading. sDate is year, two-digit month and
        /// two-digit day joined by dots, and sTime is "HH:mm:00" with seconds forced to zero.
        /// SlotType and MeasuredStatus later become the numeric MeterTag and ValueRange strings of
        /// stMRecords.
        /// </summary>
        private struct stRecord //載入資料結構
        {
            internal string sDate;
            internal string sTime;
            internal ParasType parasType;
            internal TeldaLor.BLE_PcLink.Meter.Record.BloodParameter2 BloodParameter;
            internal TeldaLor.BLE_PcLink.Meter.Record.BloodMeasuredStatus MeasuredStatus;
            internal string sValue;
            internal TeldaLor.BLE_PcLink.Meter.Record.BloodParameter1 SlotType;
        }
        
        /// <summary>
        /// Session state shared by all steps. CreateConnectionOrder replaces it wholesale, while
        /// the event_ entry points and SelectConnectBT only overwrite its profile and connection.
        /// </summary>
        private Connecting_Meter_info connecting_Meter_info;
        /// <summary>
        /// Supported meter IDs read by checkSupport. They must be set through setSupportMeter
        /// before any connection attempt, because checkSupport iterates this list without a null
        /// check.
        /// </summary>
        private List<stSupportMeter> _supportMeter;
        /// <summary>
        /// Queue of pending connection attempts. TryConnectMeter removes the head before trying it,
        /// so a failed step is not retried unless it is queued again.
        /// </summary>
        private List<Connect_status> lConnect_Step = new List<Connect_status>();
        /// <summary>
        /// HID candidates gathered from the saved connection and from Detect_HID. Duplicates are
        /// removed before use.
        /// </summary>
        private List<stHID_info> HID_List = new List<stHID_info>();
        /// <summary>
        /// RS232 candidates stored as bare port numbers; connectRS232 adds the "COM" prefix.
        /// </summary>
        private List<string> RS232_List = new List<string>();
        private waitUserSelect_BT waitUser;
        /// <summary>
        /// Meter object for BLE sessions. Each successful ConnectMeter_BT replaces it, and every
        /// meter command uses it when ConWay is BLE.
        /// </summary>
        private BLE_PcLink.Meter.AbstractMeter myMeter_BLE = null;
        /// <summary>
        /// Baud rate remembered across calls and instances once an RS232 connect succeeds.
        /// BAUDRATE_0 means none is known, which makes connectRS232 try 19200 and then 9600.
        /// </summary>
        private static TeldaLor.PcLink.Connection.BaudRateType connectBaudRateType = BaudRateType.BAUDRATE_0;
        /// <summary>
        /// Last BLE connection opened by ConnectMeter_BT. event_ConnectMeter_BLE disconnects it
        /// before opening a new one.
        /// </summary>
        private static TeldaLor.BLE_PcLink.Connection.AbstractConnection myConn_BLE = null;
        /// <summary>
        /// Meter object for HID and RS232 sessions.
        /// </summary>
        private TeldaLor.PcLink.Meter.AbstractMeter myMeter = null;
        private TeldaLor.PcLink.Connection.RS232Connection myRSConn = null;
        /// <summary>
        /// Project number and submodel of the connected meter. They are cleared before each queued
        /// step and filled by the connect methods. Later steps compare ProjectNo with fixed project
        /// codes to decide which commands to skip.
        /// </summary>
        private string ProjectNo = string.Empty;
        private string SubModel = string.Empty;
        /// <summary>
        /// Identify the two HID connection kinds. The first pair is opened through the SiliconLab
        /// HID connection with a device index, the second through ST_HIDConnection.
        /// </summary>
        private const UInt16 MeterVID = 0x10C4;												// Vendor ID
        private const UInt16 MeterPID = 0xEA80;												// Product ID
        private const UInt16 MeterVID_ST = 0x255A;												// Vendor ID
        private const UInt16 MeterPID_ST = 0x4FFF;
        private BLE_PcLink.Connection.BLEPublicFunction _BLE_Function=new BLE_PcLink.Connection.BLEPublicFunction();
        private BLE_PcLink.Connection.BLEDeviceWatcher _BLE_Watch;
        /// <summary>
        /// reTryCommand becomes the BLE connection's RetryTimes and BLE_RxTimeout its receive
        /// timeout in milliseconds. HID_RxTimeout is the RS232 receive timeout and also the pause
        /// inside the BLE pass-Para2 download.
        /// </summary>
        private const int reTryCommand = 2;
        private const int BLE_RxTimeout = 450;
        private const int HID_RxTimeout = 100;
        /// <summary>
        /// reTryConnect bounds the attempts in ConnectMeter_BT. The two watch timeouts set the
        /// watcher's wait time: the longer one for listing devices, the shorter one for keeping the
        /// watcher ready.
        /// </summary>
        private const int reTryConnect = 2;
        private const int WatchTimeout_ForUnPair = 5000;
        private const int WatchTimeout_ForPair = 1000;
        /// <summary>
        /// Limits the Go2StartingPage notice to one per connection run. CreateConnectionOrder
        /// resets it; SelectConnectBT does not.
        /// </summary>
        private bool showBLEMSG = false;

        /// <summary>
        /// Must run before CreateConnectionOrder or SelectConnectBT. The list reference is stored
        /// as given.
        /// </summary>
        internal void setSupportMeter(List<stSupportMeter> supportMeter)
        {
            _supportMeter = supportMeter;
        }
        /// <summary>
        /// Starts the device watcher with the short wait time, if Bluetooth is on.
        /// </summary>
        public Meter_Connect()
        {
            start_Watch(WatchTimeout_ForPair);//保持隨時可配對
        }
        /// <summary>
        /// Returns whether Bluetooth is on. With Bluetooth on, it creates the watcher once,
        /// filtered by the ';'-separated BLEPrefix names ("A;B" becomes ["A", "B"]), and sets its
        /// wait time on every call, so the last caller's timeout applies. With Bluetooth off, it
        /// stops and drops the watcher so a later call builds a fresh one.
        /// </summary>
        private  bool start_Watch(int Waitingdatatime)
        {
            if (_BLE_Function.BluetoothIsOpen())
            {
                if (_BLE_Watch == null)
                {
                    // The watch mode is the enum's default value.
                    _BLE_Watch = new BLE_PcLink.Connection.BLEDeviceWatcher(default(BLE_PcLink.Connection.BLEDeviceWatcher.eWatchMode));
                    _BLE_Watch.FilterDeviceName = MainForm._sysDefine.BLEPrefix.Split(';').ToList();
                }
                _BLE_Watch.Waitingdatatime = (double)Waitingdatatime;
                return true;
            }
            else
            {
                if (_BLE_Watch != null)
                {
                    _BLE_Watch.Stop();
                    _BLE_Watch = null;
                }
                return false;
            }

        }
        /// <summary>
        /// Stops and releases the watcher; the next start_Watch call recreates it if Bluetooth is
        /// on.
        /// </summary>
        public void stop_Watch()
        {
           
            if (_BLE_Watch != null)
            {
                _BLE_Watch.Stop();
                _BLE_Watch = null;
            }
        }
        /// <summary>
        /// Resets the mapping so all three support flags read Unread, which makes the Read_ methods
        /// query the meter unless Read_MeterMapping loads stored flags. lastRawByte starts as an
        /// 8-byte array. It is replaced by the stored marker, or by a download that finds records.
        /// </summary>
        private void init_MeterMapping()
        {
            connecting_Meter_info._stMeterMapping = new stMeterMapping();
            connecting_Meter_info._stMeterMapping.isSupportMPUnit = Support_Status.Unread;
            connecting_Meter_info._stMeterMapping.isSupportDTExpression = Support_Status.Unread;
            connecting_Meter_info._stMeterMapping.isSupportTargetRange = Support_Status.Unread;
            connecting_Meter_info._stMeterMapping.lastRawByte = new byte[8];
        }
        /// <summary>
        /// Starts an import. It resets the candidate lists and the session, queues the user's saved
        /// connection first, optionally appends the system order, then connects and imports.
        /// Because it is async void, it returns to the caller at the first await and reports only
        /// through events.
        /// </summary>
        internal async void CreateConnectionOrder(stUserProfile UserProfile, stUserConnect UserConnect, bool AddConnectionOrder)
        {
            // Everything is cleared first, so entries from an earlier run are not tried again.
            HID_List.Clear(); RS232_List.Clear(); lConnect_Step.Clear(); connecting_Meter_info = new Connecting_Meter_info();
            connecting_Meter_info._stUserProfile = UserProfile;
            connecting_Meter_info._stUserConnect = UserConnect;
            // A null UserConnect means there is no saved connection. A blank one is created below
            // so later code can set ConWay and ConNote on it.
            if (connecting_Meter_info._stUserConnect != null)
            {
                // ConNote holds the MAC for BLE, the "VID,PID" string for HID and the port number
                // for RS232.
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    lConnect_Step.Add(Connect_status.Connect_BT);
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID)
                {
                    // The saved HID entry uses device index 0.
                    stHID_info temp = new stHID_info();
                    temp.iNumber = 0;
                    temp.VID_PID = connecting_Meter_info._stUserConnect.ConNote.ToUpper();
                    HID_List.Add(temp);
                    lConnect_Step.Add(Connect_status.Connect_HID);
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232)
                {
                    // Saved RS232 ports are stored without the "COM" prefix, the same form
                    // AddConnectionOrderbySystem adds.
                    RS232_List.Add(connecting_Meter_info._stUserConnect.ConNote.ToUpper());
                    lConnect_Step.Add(Connect_status.Connect_RS232);
                }
            }
            else {
                connecting_Meter_info._stUserConnect = new stUserConnect();
                connecting_Meter_info._stUserConnect.UserNo = connecting_Meter_info._stUserProfile.UserNo;
            }
            // System-detected steps go after the saved connection, so the saved one is tried
            // first.
            if (AddConnectionOrder)
                AddConnectionOrderbySystem();
            // Lets the Bluetooth-off notice show again for this run.
            showBLEMSG = false;
            // Import_process runs only after a supported meter connected. A Get_BT_DeviceList step
            // makes this false, and the run resumes through SelectConnectBT.
            if (await TryConnectMeter(bShowSchedule: true))
                Import_process();
        }
        
        /// <summary>
        /// Appends steps from the system ConnectOrder string, one character at a time. '0' queues a
        /// BLE device listing, '1' queues an HID step if Detect_HID finds a device, and '2' queues
        /// an RS232 step if a port is detected; other characters are ignored. For "102" with an HID
        /// meter attached and no RS232 port, the queue gains Connect_HID and then
        /// Get_BT_DeviceList.
        /// </summary>
        private void AddConnectionOrderbySystem()
        {
            char[] all = MainForm._sysDefine.ConnectOrder.ToCharArray();
            foreach (char ch in all)
            {
                if (ch == '0')
                    lConnect_Step.Add(Connect_status.Get_BT_DeviceList);
                else if (ch == '1')
                {
                    //搜尋HID
                    bool bfind = Detect_HID(ref HID_List);
                    // Connect_HID is added at most once, since one step tries every entry in
                    // HID_List, including one queued from the saved connection.
                    if (bfind)
                    {
                        bool badd = true;
                        foreach (Connect_status Cs in lConnect_Step)
                        {
                            if (Cs == Connect_status.Connect_HID)
                            {
                                badd = false;
                                break;
                            }
                        }
                        if (badd)
                            lConnect_Step.Add(Connect_status.Connect_HID);
                    }
                }
                else if (ch == '2')
                {
                    //搜尋 RS232
                    bool bfind = false;
                    int port = 0;
                    List<string> List_com = new List<string>();
                    // The port detection yields at most one port name.
                    List_com = getTeldalor_COM_Port_List();
                    foreach (string com in List_com)
                    {
                        // The port number is the name's digits: "COM7" gives 7. A name without
                        // digits fails to parse, which sets port to 0, so it is skipped.
                        string number = Regex.Replace(com, "[^0-9]", "");
                        int.TryParse(number, out port);
                        if (port > 0)
                        {
                            RS232_List.Add(port.ToString());
                            bfind = true;                            
                        }
                    }
                    // As with HID, one RS232 step tries every port in RS232_List, so it is queued
                    // at most once.
                    if (bfind) {
                        bool badd = true;
                        foreach (Connect_status Cs in lConnect_Step)
                        {
                            if (Cs == Connect_status.Connect_RS232)
                            {
                                badd = false;
                                break;
                            }
                        }
                        if (badd)
                            lConnect_Step.Add(Connect_status.Connect_RS232);
                    }


                }
            }
        }
        /// <summary>
        /// Counts attached devices for each of the two VID/PID pairs and appends one entry per
        /// device index, returning true if either pair has a device. Two devices of the first kind
        /// give (0, "10C4,EA80") and (1, "10C4,EA80"). Distinct compares struct fields, so repeated
        /// entries collapse. Because the list is passed by ref, the caller's variable ends up
        /// holding the new deduplicated list.
        /// </summary>
        private bool Detect_HID(ref List<stHID_info> _HID_List)
        {
            bool bOK = false;
            #region  偵測是否有HID 裝置
            // This connection only counts devices; it is disconnected before the next pair is
            // queried.
            TeldaLor.PcLink.Connection.SiliconLabHIDConnection tmp = new SiliconLabHIDConnection(MeterVID, MeterPID);
            int amount = tmp.QueryDeviceAmount();
            if (amount > 0)
            {

                for (int i = 0; i < amount; i++)
                {
                    stHID_info hid = new stHID_info();
                    hid.iNumber = i;
                    hid.VID_PID = MeterVID.ToString("X").ToUpper() + "," + MeterPID.ToString("X").ToUpper();
                    _HID_List.Add(hid);
                }
                bOK = true;
            }
            tmp.DisconnectMeter();
            tmp = new TeldaLor.PcLink.Connection.SiliconLabHIDConnection(MeterVID_ST, MeterPID_ST);
            amount = tmp.QueryDeviceAmount();
            if (amount > 0)
            {

                for (int i = 0; i < amount; i++)
                {
                    stHID_info hid = new stHID_info();
                    hid.iNumber = i;
                    hid.VID_PID = MeterVID_ST.ToString("X").ToUpper() + "," + MeterPID_ST.ToString("X").ToUpper();
                    _HID_List.Add(hid);
                }
                bOK = true;
            }
            tmp.DisconnectMeter();
            _HID_List = _HID_List.Distinct().ToList<stHID_info>();
            #endregion
            return bOK;
        }
        /// <summary>
        /// Lists paired devices for the pairing view; same result as getBLE_Device.
        /// </summary>
        internal async Task<List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice>> event_BLE_Pair()
        {
            return await getBLE_Device();
        }
        /// <summary>
        /// Returns the currently attached HID devices, or null when none is found. HID_List is
        /// emptied, but the detected entries go into a new list.
        /// </summary>
        internal List<stHID_info> event_OnLineHID()
        {
            HID_List.Clear();
            List<stHID_info> findHID = new List<stHID_info>();
            if (!Detect_HID(ref findHID))
                findHID = null;
            return findHID;
        }
        /// <summary>
        /// Connects directly to a MAC chosen in the UI, for the current user, after closing any
        /// earlier BLE connection. Unlike TryConnectMeter it runs neither checkSupport nor an
        /// import; it returns only ConnectMeter_BT's result and the meter's project and submodel.
        /// </summary>
        internal bool event_ConnectMeter_BLE(string MAC, ref string project, ref string submodel)
        {
            if (myConn_BLE != null)
                myConn_BLE.DisconnectMeter();
            connecting_Meter_info._stUserProfile = MainForm._User_Profile;
            connecting_Meter_info._stUserConnect = new stUserConnect();
            connecting_Meter_info._stUserConnect.ConNote = MAC;
            connecting_Meter_info._stUserConnect.UserNo = connecting_Meter_info._stUserProfile.UserNo;
            return ConnectMeter_BT(ref project, ref submodel);
        }
        /// <summary>
        /// Only Connect_BT and Connect_HID close a meter; the device-list and RS232 cases do
        /// nothing.
        /// </summary>
        internal void event_Disconnected(Connect_status _Connect_status)
        {
            switch (_Connect_status)
            {
                case Connect_status.Get_BT_DeviceList://掃描BT 裝置
                    break;
                case Connect_status.Connect_BT://am 330
                    if (myMeter_BLE != null)
                        myMeter_BLE.Disconnect();
                    break;
                case Connect_status.Connect_HID:
                    if (myMeter != null)
                        myMeter.Disconnect();
                    break;
                case Connect_status.Connect_RS232:

                    break;
            }
        }
        /// <summary>
        /// Returns the watcher's online paired devices, or null when Bluetooth is off.
        /// </summary>
        internal List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice> event_OnLinePairDevice()
        {
            if (start_Watch(WatchTimeout_ForPair))
                return _BLE_Watch.getOnLinePairedTeldalorDevice();
            else
                return null;
        }
        /// <summary>
        /// Probes a connection by requesting meter info. A null reply gives false, as does any
        /// exception, including a missing meter object, and any transport other than BT or HID.
        /// </summary>
        internal bool event_keepConnected(Connect_status _Connect_status)//檢查是否連線
        {
            try
            {
                if (_Connect_status == Connect_status.Connect_BT)
                {
                    if (myMeter_BLE.GetMeterInfo() != null)
                        return true;
                    else
                        return false;
                }
                else if (_Connect_status == Connect_status.Connect_HID)
                {
                    if (myMeter.GetMeterInfo() != null)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Connects to one chosen HID entry for the current user. Like event_ConnectMeter_BLE, it
        /// skips checkSupport and the import.
        /// </summary>
        internal bool event_ConnectMeter_HID(stHID_info VID_PID, ref string project, ref string submodel)
        {
            connecting_Meter_info._stUserConnect = new stUserConnect();
            connecting_Meter_info._stUserProfile = MainForm._User_Profile;
            connecting_Meter_info._stUserConnect.UserNo = connecting_Meter_info._stUserProfile.UserNo;
            return ConnectMeter_HID(VID_PID, ref project, ref submodel);
        }
        /// <summary>
        /// Asks the library to detect a port and returns a list with that port name. The list is
        /// empty if detection throws or finds nothing. The detected baud rate is not kept, so
        /// connectRS232 negotiates its own.
        /// </summary>
        private List<string> getTeldalor_COM_Port_List()
        {
            List<string> lCOM_list = new List<string>();
            string COM_port_number = string.Empty;
            BaudRateType _BaudRateType = BaudRateType.BAUDRATE_0;
            try
            {
            TeldaLor.PcLink.Connection.ConnectionParamUtil.DetectStollmannBTParam(ref COM_port_number, ref _BaudRateType);
            }
            catch { }
            if (COM_port_number != string.Empty)
                lCOM_list.Add(COM_port_number);

            return lCOM_list;
        }
        /// <summary>
        /// Resumes a connection run after the UI picks a BLE device. Connect_BT for that MAC goes
        /// to the front of the remaining queue, so steps left from the earlier run stay as
        /// fallbacks. An empty MAC adds nothing and just continues the remaining queue.
        /// </summary>
        internal async void SelectConnectBT(string sMAC)
        {
            {
                if (sMAC != string.Empty)
                {
                    if (connecting_Meter_info._stUserConnect == null)
                    {
                        connecting_Meter_info._stUserConnect = new stUserConnect();
                    }
                    connecting_Meter_info._stUserConnect.ConWay = ConWay_Status.BLE;
                    connecting_Meter_info._stUserConnect.ConNote = sMAC;
                    connecting_Meter_info._stUserProfile = MainForm._User_Profile;
                    connecting_Meter_info._stUserConnect.UserNo = connecting_Meter_info._stUserProfile.UserNo;
                    lConnect_Step.Insert(0, Connect_status.Connect_BT);
                }
                if (await TryConnectMeter(bShowSchedule: true))
                    Import_process();
            }
        }
        /// <summary>
        /// Returns the paired BLE devices filtered by name prefix; see GetBTDevice.
        /// </summary>
        internal async Task<List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice>> getBLE_Device()
        {
            return await GetBTDevice();
        }
        /// <summary>
        /// Returns unpaired devices seen by the watcher, or null when Bluetooth is off. The
        /// watcher's wait time is set to the longer timeout first.
        /// </summary>
        internal List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice> getUnPairDevice()
        {
            if (start_Watch(WatchTimeout_ForUnPair))
            {
                return _BLE_Watch.getUnPairDevice();
            }
            else
                return null;
        }
        /// <summary>
        /// Consumes lConnect_Step front first until a step yields a supported meter. A failed
        /// connect falls through to the next step. A supported meter clears the queue, records the
        /// transport in CS and returns true; an unsupported one raises MeterIsNoSupport and returns
        /// false at once. A Get_BT_DeviceList step with Bluetooth on sends the device list to the
        /// UI and returns false, leaving the rest queued. With Bluetooth off, BLE steps are skipped
        /// after a one-time notice. When the queue runs out, ConnectFail is reported.
        /// </summary>
        private async Task<bool> TryConnectMeter(bool bShowSchedule) 
        {
            // Each attempt starts with a fresh mapping; stored flags are reloaded by
            // Import_process once the serial number is known.
            init_MeterMapping();
            connecting_Meter_info._stMeterMapping.UserNo = connecting_Meter_info._stUserProfile.UserNo;
            while (lConnect_Step.Count >= 1)
            {
                // Cleared so values from a failed attempt cannot reach checkSupport.
                ProjectNo = string.Empty;
                SubModel = string.Empty;
                Connect_status tmp = lConnect_Step[0];
                lConnect_Step.RemoveAt(0);
                if (tmp == Connect_status.Get_BT_DeviceList)
                {                    
                    if (!_BLE_Function.BluetoothIsOpen())
                    {
                        if (!showBLEMSG)
                        {
                            DownloadProgress(H_Home.DownloadProgressType.Go2StartingPage, 0);
                            showBLEMSG = true;
                        }
                    }
                    else
                    {
                        List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice> ToUI = await GetBTDevice();
                        // The UI gets the filtered device list, which may be empty.
                        ExistBT_Reset2UI(ToUI);
                        DownloadProgress(H_Home.DownloadProgressType.getBLE_DeviceList, 0);
                        // Returning false ends this run; SelectConnectBT continues it with the
                        // remaining queue.
                        return false;
                    }
                }
                else if (tmp == Connect_status.Connect_BT)
                {
                    if (!_BLE_Function.BluetoothIsOpen())
                    {
                        if (!showBLEMSG)
                        {
                            DownloadProgress(H_Home.DownloadProgressType.Go2StartingPage, 0);
                            showBLEMSG = true;
                        }
                    }
                    else
                    {
                    // With bShowSchedule false, as in the target-range reconnect, no progress
                    // screen is shown.
                    if (bShowSchedule)
                        DownloadProgress(H_Home.DownloadProgressType.showProgress, 0);
                    if (ConnectMeter_BT(ref ProjectNo, ref SubModel))
                    {
                        if (checkSupport(ProjectNo, SubModel))
                        {
                            lConnect_Step.Clear();
                            connecting_Meter_info.CS = Connect_status.Connect_BT;
                            return true;
                        }
                        else
                        {
                            if (bShowSchedule)
                                DownloadProgress(H_Home.DownloadProgressType.Msg_MeterNoSupport, 0);
                            MeterIsNoSupport();
                            Disconnection();
                            return false;
                        }
                    }
                    }
                }
                else if (tmp == Connect_status.Connect_HID)
                {
                    if (bShowSchedule)
                        DownloadProgress(H_Home.DownloadProgressType.showProgress, 0);
                    // Duplicate HID entries are removed, then each is tried in order. The first
                    // that connects decides between success and MeterIsNoSupport; the rest are not
                    // tried.
                    List<stHID_info> lTMP = HID_List.Distinct().ToList<stHID_info>();
                    HID_List = lTMP;
                    foreach (stHID_info VID_PID in HID_List)
                    {
                        if (ConnectMeter_HID(VID_PID, ref ProjectNo, ref SubModel))
                        {
                            if (checkSupport(ProjectNo, SubModel))
                            {
                                lConnect_Step.Clear();
                                connecting_Meter_info.CS = Connect_status.Connect_HID;
                                return true;
                            }
                            else
                            {
                                if (bShowSchedule)
                                    DownloadProgress(H_Home.DownloadProgressType.Msg_MeterNoSupport, 0);
                                MeterIsNoSupport();
                                return false;
                            }
                        }
                    }
                }
                else if (tmp == Connect_status.Connect_RS232)
                {
                    if (bShowSchedule)
                        DownloadProgress(H_Home.DownloadProgressType.showProgress, 0);
                    // connectRS232 tries every queued port and writes the result into the
                    // ProjectNo and SubModel fields.
                    if (connectRS232(ref ProjectNo, ref SubModel))
                    {
                        if (checkSupport(ProjectNo, SubModel))
                        {
                            lConnect_Step.Clear();
                            connecting_Meter_info.CS = Connect_status.Connect_RS232;
                            return true;
                        }
                        else
                        {
                            if (bShowSchedule)
                                DownloadProgress(H_Home.DownloadProgressType.Msg_MeterNoSupport, 0);
                            MeterIsNoSupport();
                            return false;
                        }
                    }
                }
            }
            // Reached only after every queued step has failed or been skipped.
            DownloadProgress(H_Home.DownloadProgressType.ConnectFail, 0);
            return false;
        }
        /// <summary>
        /// Runs the import on a connected, supported meter in a fixed order: spec ranges to the
        /// library, clock to the meter, serial number, stored mapping, units, date/time format and
        /// target ranges. Then come record download and storage, optional record deletion, and a
        /// target-range check that either asks the user or powers the meter off. Each meter step
        /// runs only while cmdStatus is neither CMD_Fail nor SN_Fail. The final status picks the
        /// closing progress type, and the meter is disconnected at the end.
        /// </summary>
        private void Import_process()
        {
            string SN = string.Empty;
            DownloadProgress(H_Home.DownloadProgressType.showProgress, 0);
            // Spec ranges reach the library before any record is read.
            set_SpecRange2DLL();
            CMD_status cmdStatus = SetMeterDateTime();
            // A No_Support from the clock step still lets the serial number be read.
            if (cmdStatus != CMD_status.CMD_Fail)
                cmdStatus = GetMeterSN(ref SN);
            // The mapping lookup is keyed by serial number, so it must follow GetMeterSN. It
            // replaces the Unread flags with stored ones before the Read_ steps consult them.
            if (cmdStatus != CMD_status.CMD_Fail && cmdStatus != CMD_status.SN_Fail)
                Read_MeterMapping();
            if (cmdStatus != CMD_status.CMD_Fail && cmdStatus != CMD_status.SN_Fail)
                cmdStatus = Read_BloodUnit();
            if (cmdStatus != CMD_status.CMD_Fail && cmdStatus != CMD_status.SN_Fail)
                cmdStatus = Read_TimeExp();
            if (cmdStatus != CMD_status.CMD_Fail && cmdStatus != CMD_status.SN_Fail)
                cmdStatus = Read_TargetRange();
            //更新單位與日時格式到資料庫

            if (connecting_Meter_info._stMeterMapping.isSupportMPUnit == Support_Status.Support)
            {
                // Only values this session marked Support are saved: the unit to the user profile,
                // the date/time format to the software settings.
                MainForm._DBObj.UpdateUserProfile_(connecting_Meter_info._stMeterMapping.UserNo, connecting_Meter_info.unit);
            }
            if (connecting_Meter_info._stMeterMapping.isSupportDTExpression == Support_Status.Support)
            {
                MainForm._DBObj.Set_SoftwareSetting(connecting_Meter_info.mDateExp, connecting_Meter_info.mTimeExp);
            }
            bool bNoRecs = false;
            int iCount = 0;
            if (cmdStatus != CMD_status.CMD_Fail && cmdStatus != CMD_status.SN_Fail)
            {
                iCount = 0;
                List<stMRecords> _stMRecords = new List<stMRecords>();
                // This is the pass-Para2 variant, which gives one stMRecords per meter record.
                switch (getRecord_pass_Para2(ref _stMRecords))
                {
                    case getRecord_status.Download_OK:
                        List<stMRecords> _stMRecords2 = new List<stMRecords>();
                        _stMRecords2.Clear();
                        iCount = _stMRecords.Count;
                        if (_stMRecords.Count == 0)
                        {
                            bNoRecs = true;
                        }
                        else
                        {                            
                            // stMRecords is a class, so setting SN through the indexer changes the
                            // stored objects.
                            for (int i = 0; i < _stMRecords.Count; i++) { _stMRecords[i].SN = SN; }
                            foreach (stMRecords tmp in _stMRecords)
                            {
                                // MeterTag "3" records are shown only with the ActiveQC setting
                                // on, and Public_Function.isShow filters by parameter type. The
                                // unfiltered list still goes to MRecords_Insert.
                                if(tmp.MeterTag=="3")
                                {
                                    if (!Properties.Settings.Default.ActiveQC)
                                        continue;
                                }
                                if (General.Public_Function.isShow(tmp.iPara1Type))
                                    _stMRecords2.Add(tmp);
                            }
                            // If every record was filtered out, the import counts as no data,
                            // though the records are still stored.
                            if (_stMRecords2.Count == 0)
                            {
                                bNoRecs = true;
                            }
                            // The && chain stops at the first failed write. The mapping, which
                            // carries the new lastRawByte marker, and the message count are saved
                            // only after the records were inserted.
                            bool bSucc = MainForm._DBObj.MRecords_Insert(_stMRecords, false) &&
                             MainForm._DBObj.MeterMapping_insert_upDate(connecting_Meter_info._stMeterMapping) &&
                             MsgRecords2DB(MainForm._User_Profile.UserNo, ProjectNo, _stMRecords2);

                            if (!bSucc)
                            {
                                DownloadProgress(H_Home.DownloadProgressType.Msg_DB_Save_fail, 0);
                            }
                        }
                        // The connection that worked is saved for the next run, even when no
                        // records were found.
                        MainForm._DBObj.setUserConnect(connecting_Meter_info._stUserConnect);
                        MainForm._UserConnect = connecting_Meter_info._stUserConnect;
                        // The UI receives the filtered list, which is empty when there was nothing
                        // to show.
                        showMeter_Record(_stMRecords2);
                        // Records are never deleted for project 4261; a user who asked for
                        // clearing gets Msg_NoSupport_del_record instead. Otherwise DeleteRecord
                        // runs and its status replaces cmdStatus, so a failed clear ends the
                        // import with Fail.
                        if(ProjectNo=="4261")
                        {
                            if (connecting_Meter_info._stUserProfile.IsClearRecord)
                            {
                                DownloadProgress(H_Home.DownloadProgressType.Msg_NoSupport_del_record, 0);
                            }
                        }
                        else cmdStatus = DeleteRecord();
                          
                        // Both the progress message and the tick message announce that nothing was
                        // imported.
                        if (bNoRecs)
                        {
                            DownloadProgress(H_Home.DownloadProgressType.Msg_NoData, 0);
                            showTickMSG(MainForm.rm.GetString("H_NoData"), false, 1);
                        }

                        break;
                    // A failed download ends the import with Fail; the meter is still disconnected
                    // below.
                    case getRecord_status.Download_Fail:
                    case getRecord_status.OneRec_Fail:
                        cmdStatus = CMD_status.CMD_Fail;
                        break;
                }

            }


            // Set when the user is asked about target ranges, which suppresses the final 101
            // progress.
            bool bSetTargetRange = false;
            if (cmdStatus != CMD_status.CMD_Fail && cmdStatus != CMD_status.SN_Fail)
            {
                // The call returns true when the meter's ranges differ from the profile. A match,
                // or a meter without target-range support, leads to PowerOff instead.
                if (!checkTargetRangerMatchUser())
                {
                    if (cmdStatus != CMD_status.CMD_Fail)
                    {
                        // PowerOff does nothing unless the profile's IsPowerOff is set.
                        PowerOff();
                    }
                }
                else
                {   //檔案不吻合，彈出，並連線後填寫檔案
                    bSetTargetRange = true;
                    DownloadProgress(H_Home.DownloadProgressType.showTarget, 0);
                    // The meter is released before asking, because the user's answer reconnects
                    // through the Update_Targetrange overload using the remembered CS.
                    Disconnection();
                    MeterTargetRange2User(connecting_Meter_info.TargetRamge_Gen.HighValue, connecting_Meter_info.TargetRamge_Gen.lowValue,
                        connecting_Meter_info.TargetRamge_AC.HighValue, connecting_Meter_info.TargetRamge_AC.lowValue,
                        connecting_Meter_info.TargetRamge_PC.HighValue, connecting_Meter_info.TargetRamge_PC.lowValue);
                }
            }
            // Runs on every path, so the target-range path disconnects twice; Disconnection
            // ignores errors.
            Disconnection();
            if (cmdStatus == CMD_status.CMD_Fail)
            {
                DownloadProgress(H_Home.DownloadProgressType.Fail, 0);
            }
            else if (cmdStatus == CMD_status.SN_Fail)
            {
                DownloadProgress(H_Home.DownloadProgressType.SN_Fail, 0);
            }
            else
            {
                // 101 marks a finished import only when records were downloaded, at least one was
                // shown and no target-range question is pending. For example, 12 records with none
                // passing the filter set bNoRecs and skip it.
                if (iCount != 0 && !bSetTargetRange && !bNoRecs)
                {
                    DownloadProgress(H_Home.DownloadProgressType.showProgress, 101);
                }
            }
        }
        /// <summary>
        /// Counts readings above 240 among records with parameter type 0, ValueRange "0" and a
        /// MeterTag other than "3", and stores one message with that count and the span of record
        /// dates. Only project numbers starting with "41" or "42" are handled; others return true
        /// without writing. Values 250, 180 and 300 give a count of 2. ProjectNo must have at least
        /// two characters, and each counted Para1Value must parse as an integer.
        /// </summary>
        private bool MsgRecords2DB(int UserNo, string ProjectNo, List<stMRecords> _stMRecord)
        {
            string _type = ProjectNo.Substring(0, 2);
            if (_type != "41" && _type != "42")
                return true;
            DateTime dtBegin, dtEnd;
            dtBegin = System.DateTime.Now;
            dtEnd = System.DateTime.Now;
            // Sorts the caller's list in place, newest first, so item 0 gives the end date and the
            // last item the begin date. Import_process later passes this same list to
            // showMeter_Record.
            _stMRecord.Sort((x, y) => -x.datetime.CompareTo(y.datetime));
            if (_stMRecord.Count > 0)
            {
                dtEnd = _stMRecord[0].datetime;
                dtBegin = _stMRecord[_stMRecord.Count - 1].datetime;
            }
            int iCount = 0;
            foreach (stMRecords tmp in _stMRecord)
            {
                if (tmp.iPara1Type == 0 && tmp.ValueRange == "0" && tmp.MeterTag != "3")
                    if (Convert.ToInt32(tmp.Para1Value) > 240)
                        iCount++;
            }
            // Without matching readings nothing is inserted and the result is true.
            if (iCount > 0)
            {
                string _begin, _end;
                // Dates are written as four-digit year, two-digit month and two-digit day joined
                // by dots.
                _begin = dtBegin.Year.ToString("0000") + "." + dtBegin.Month.ToString("00") + "." + dtBegin.Day.ToString("00");
                _end = dtEnd.Year.ToString("0000") + "." + dtEnd.Month.ToString("00") + "." + dtEnd.Day.ToString("00");
                return MainForm._DBObj.MsgRecords_Insert(UserNo, iCount, _begin, _end);
            }
            
            return true;
        }

        /// <summary>
        /// Writes the PC's current time to the meter. Project 4209 over HID or RS232 is skipped
        /// with No_Support, which Import_process treats as non-fatal. Any exception gives CMD_Fail,
        /// and a ConWay other than the three transports returns Support without sending anything.
        /// </summary>
        private CMD_status SetMeterDateTime()
        {
            //設定血糖機日期時間
            try
            {
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    myMeter_BLE.SetDateTime(DateTime.Now);
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID ||
                    connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232
                    )
                {
                    if (ProjectNo == "4209")
                    {
                        return CMD_status.No_Support;
                    }
                    myMeter.SetDateTime(DateTime.Now);
                }
            }
            catch
            {
                return CMD_status.CMD_Fail;
            }

            return CMD_status.Support;
        }
        /// <summary>
        /// Reads the serial number into the mapping and into SN. It then returns SN_Fail for serial
        /// numbers made only of '0' characters, or only of 'F' characters in either case.
        /// Exceptions, including a null serial number, give CMD_Fail.
        /// </summary>
        private CMD_status GetMeterSN(ref string SN)
        {
            //讀取血糖機 SN
            try
            {
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    connecting_Meter_info._stMeterMapping.meterSN = myMeter_BLE.GetSerialNumber();
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID ||
                    connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232
                    )
                {
                    connecting_Meter_info._stMeterMapping.meterSN = myMeter.GetSerialNumber();
                }
                SN = connecting_Meter_info._stMeterMapping.meterSN;
                // Splitting on the character and joining the distinct parts leaves nothing only
                // when no other character occurs. "0000" splits into five empty parts that
                // collapse to one, so the join is empty. "0120" keeps "12" and passes.
                if (string.Join("0", connecting_Meter_info._stMeterMapping.meterSN.Split('0').Distinct().ToArray()) == "" ||
                    string.Join("F", connecting_Meter_info._stMeterMapping.meterSN.ToUpper().Split('F').Distinct().ToArray()) == "")
                {
                    return CMD_status.SN_Fail;
                }
            }
            catch
            {
                return CMD_status.CMD_Fail;
            }

            return CMD_status.Support;
        }
        /// <summary>
        /// Loads the stored mapping for this serial number and user and copies its last-record
        /// marker and support flags over the session defaults. Without a stored mapping the Unread
        /// flags stay, so each Read_ step queries the meter.
        /// </summary>
        private void Read_MeterMapping()
        {
            stMeterMapping tmp = read_DB_MeterMapping(connecting_Meter_info._stMeterMapping.meterSN, connecting_Meter_info._stMeterMapping.UserNo);
            if (tmp != null)
            {
                connecting_Meter_info._stMeterMapping.lastRawByte = tmp.lastRawByte;
                // The flags go through int, so stored values map to Support_Status by number.
                connecting_Meter_info._stMeterMapping.isSupportMPUnit = (Support_Status)Convert.ToInt32(tmp.isSupportMPUnit);
                connecting_Meter_info._stMeterMapping.isSupportDTExpression = (Support_Status)Convert.ToInt32(tmp.isSupportDTExpression);
                connecting_Meter_info._stMeterMapping.isSupportTargetRange = (Support_Status)Convert.ToInt32(tmp.isSupportTargetRange);
            }
        }
        /// <summary>
        /// Reads measurement units for each parameter the system shows. It is skipped with
        /// No_Support when the stored flag says No_Support or the project is 4261. Otherwise the
        /// flag becomes Support if at least one readMPUnit call returned true, and No_Support if
        /// none did. This step never returns CMD_Fail.
        /// </summary>
        private CMD_status Read_BloodUnit()
        {
            if (connecting_Meter_info._stMeterMapping.isSupportMPUnit == Support_Status.No_Support)
                return CMD_status.No_Support;
            else if (ProjectNo == "4261")
            {
                // Project 4261 is recorded as unsupported, so the database keeps that answer.
                connecting_Meter_info._stMeterMapping.isSupportMPUnit = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            else
            {
                BLE_PcLink.Meter.GenBgmMeter.UnitStruct UnitStruct_BLE = new BLE_PcLink.Meter.GenBgmMeter.UnitStruct();
                PcLink.Meter.GenBgmMeter.UnitStruct UnitStruct = new PcLink.Meter.GenBgmMeter.UnitStruct();
                bool bSupport = false;
                // Indexes 0 to 8 pair a ShowParas flag with a parameter. For 6, 7 and 8 only the
                // flag is set, so the request uses the parameter enum's default value.
                for (int i = 0; i < 9; i++)
                {
                    bool Check = false;
                    BLE_PcLink.Meter.Record.BloodParameter2 _BloodParameter2 = new BLE_PcLink.Meter.Record.BloodParameter2();
                    switch (i)
                    {
                        case 0:
                            Check = MainForm._sysDefine.ShowParas.IsSHowBG;
                            _BloodParameter2 = BLE_PcLink.Meter.Record.BloodParameter2.Glucose;
                            break;
                        case 1:
                            Check = MainForm._sysDefine.ShowParas.IsShowKET;
                            _BloodParameter2 = BLE_PcLink.Meter.Record.BloodParameter2.KET;
                            break;
                        case 2:
                            Check = MainForm._sysDefine.ShowParas.IsShowCHOL;
                            _BloodParameter2 = BLE_PcLink.Meter.Record.BloodParameter2.CHOL;
                            break;
                        case 3:
                            Check = MainForm._sysDefine.ShowParas.IsShowTG;
                            _BloodParameter2 = BLE_PcLink.Meter.Record.BloodParameter2.TG;
                            break;
                        case 4:
                            Check = MainForm._sysDefine.ShowParas.IsShowUA;
                            _BloodParameter2 = BLE_PcLink.Meter.Record.BloodParameter2.UA;
                            break;
                        case 5:
                            Check = MainForm._sysDefine.ShowParas.IsShowLAC;
                            _BloodParameter2 = BLE_PcLink.Meter.Record.BloodParameter2.Lactate;
                            break;
                        case 6:
                            Check = MainForm._sysDefine.ShowParas.IsHbA1c;
                            break;
                        case 7:
                            Check = MainForm._sysDefine.ShowParas.IsShowHDL;
                            break;
                        case 8:
                            Check = MainForm._sysDefine.ShowParas.IsShowLDL;
                            break;
                        default:
                            break;
                    }

                    if (!Check)
                        continue;
                    else
                    {
                        try
                        {
                            // On BLE the whole UnitStruct is copied after each success, so the
                            // last successful parameter read supplies every unit field.
                            if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                            {
                                if (((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).readMPUnit(_BloodParameter2, ref UnitStruct_BLE))
                                {
                                    connecting_Meter_info.unit = UnitStruct_BLE;
                                    bSupport = true;
                                }
                            }
                            else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID ||
                                connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232
                                )
                            {
                                // The two libraries' parameter enums are converted by numeric
                                // value, which requires matching values.
                                PcLink.Meter.Record.BloodParameter2 data = (PcLink.Meter.Record.BloodParameter2)_BloodParameter2;

                                if (((PcLink.Meter.GenBgmMeter)myMeter).readMPUnit(data, ref UnitStruct))
                                {
                                    bSupport = true;
                                    // On HID and RS232 only the field for the requested parameter
                                    // is copied, converted by byte value. Ketone and lactate units
                                    // are set to mmol_per_L rather than taken from the reply.
                                    if (data == PcLink.Meter.Record.BloodParameter2.Glucose)
                                        connecting_Meter_info.unit.bgUnit = (BLE_PcLink.Meter.Record.GlucoseUnitEnum)(byte)UnitStruct.bgUnit;
                                    else if (data == PcLink.Meter.Record.BloodParameter2.KET)
                                        connecting_Meter_info.unit.ktUnit = BLE_PcLink.Meter.Record.KetoneUnitEnum.mmol_per_L;
                                    else if (data == PcLink.Meter.Record.BloodParameter2.CHOL)
                                        connecting_Meter_info.unit.cholUnit = (BLE_PcLink.Meter.Record.CHOLUnitEnum)(byte)UnitStruct.cholUnit;
                                    else if (data == PcLink.Meter.Record.BloodParameter2.UA)
                                        connecting_Meter_info.unit.uaUnit = (BLE_PcLink.Meter.Record.UAUnitEnum)(byte)UnitStruct.uaUnit;
                                    else if (data == PcLink.Meter.Record.BloodParameter2.Lactate)
                                        connecting_Meter_info.unit.lacUnit = BLE_PcLink.Meter.Record.LACUnitEnum.mmol_per_L;
                                    else if (data == PcLink.Meter.Record.BloodParameter2.HbA1c)
                                        connecting_Meter_info.unit.hbUnit = (BLE_PcLink.Meter.Record.HbCUnitEnum)(byte)UnitStruct.hbUnit;
                                    else if (data == PcLink.Meter.Record.BloodParameter2.Hct)
                                        connecting_Meter_info.unit.hctUnit = (BLE_PcLink.Meter.Record.HCTUnitEnum)(byte)UnitStruct.hctUnit;
                                    else if (data == PcLink.Meter.Record.BloodParameter2.TG)
                                        connecting_Meter_info.unit.tgUnit = (BLE_PcLink.Meter.Record.TGUnitEnum)(byte)UnitStruct.tgUnit;
                                }
                            }
                            // bSupport is set only when readMPUnit returns true, and every
                            // exception type is swallowed here.
                        }
                        catch (BLE_PcLink.Exceptions.NotSupportCommand)
                        {
                        }
                        catch (BLE_PcLink.Exceptions.MeterCommandException)
                        {
                        }
                        catch (PcLink.Exceptions.NotSupportCommand)
                        {
                        }
                        catch (PcLink.Exceptions.MeterCommandException)
                        {
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                if (!bSupport)
                {
                    connecting_Meter_info._stMeterMapping.isSupportMPUnit = Support_Status.No_Support;
                    return CMD_status.No_Support;
                }
                else
                {
                    connecting_Meter_info._stMeterMapping.isSupportMPUnit = Support_Status.Support;
                    return CMD_status.Support;
                }
            }
        }
        /// <summary>
        /// Reads the meter's date and time display format. It is skipped with No_Support for a
        /// stored No_Support or for project 4261. A false reply returns No_Support without changing
        /// the flag. The libraries' NotSupportCommand and MeterCommandException mark the flag
        /// No_Support. Any other exception gives CMD_Fail, which stops the import before target
        /// ranges and records.
        /// </summary>
        private CMD_status Read_TimeExp()
        {
            try
            {
                if (connecting_Meter_info._stMeterMapping.isSupportDTExpression == Support_Status.No_Support)
                    return CMD_status.No_Support;
                else if (ProjectNo == "4261")
                {
                    connecting_Meter_info._stMeterMapping.isSupportDTExpression = Support_Status.No_Support;
                    return CMD_status.No_Support;
                }
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    if (!((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).readDateTimeExpression(out connecting_Meter_info.mDateExp, out connecting_Meter_info.mTimeExp))
                        return CMD_status.No_Support;
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID || connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232)
                {
                    PcLink.Meter.Record.DateExpressionEnum mDateExp;
                    PcLink.Meter.Record.TimeExpressionEnum mTimeExp;
                    if (!((PcLink.Meter.GenBgmMeter)myMeter).readDateTimeExpression(out mDateExp, out mTimeExp))
                        return CMD_status.No_Support;
                    // PcLink values are converted to the BLE enums by byte value, so the session
                    // holds one type for both transports.
                    connecting_Meter_info.mDateExp = (BLE_PcLink.Meter.Record.DateExpressionEnum)(byte)mDateExp;
                    connecting_Meter_info.mTimeExp = (BLE_PcLink.Meter.Record.TimeExpressionEnum)(byte)mTimeExp;
                }
                // Reached after a successful read, or when ConWay is none of the transports.
                connecting_Meter_info._stMeterMapping.isSupportDTExpression = Support_Status.Support;
            }
            catch (BLE_PcLink.Exceptions.NotSupportCommand)
            {
                connecting_Meter_info._stMeterMapping.isSupportDTExpression = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            catch (BLE_PcLink.Exceptions.MeterCommandException)
            {
                connecting_Meter_info._stMeterMapping.isSupportDTExpression = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            catch (PcLink.Exceptions.NotSupportCommand)
            {
                connecting_Meter_info._stMeterMapping.isSupportDTExpression = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            catch (PcLink.Exceptions.MeterCommandException)
            {
                connecting_Meter_info._stMeterMapping.isSupportDTExpression = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            catch (Exception)
            {
                return CMD_status.CMD_Fail;
            }
            return CMD_status.Support;
        }
        /// <summary>
        /// Reads the Gen, PC and AC ranges, in that order, into the session. It is skipped with
        /// No_Support for a stored No_Support or for project 4261. The libraries'
        /// unsupported-command and command exceptions mark the flag No_Support; other exceptions
        /// give CMD_Fail.
        /// </summary>
        private CMD_status Read_TargetRange()
        {
            try
            {
                if (connecting_Meter_info._stMeterMapping.isSupportTargetRange == Support_Status.No_Support)
                {
                    return CMD_status.No_Support;
                }
                else if (ProjectNo == "4261")
                {
                    connecting_Meter_info._stMeterMapping.isSupportTargetRange = Support_Status.No_Support;
                    return CMD_status.No_Support;
                }
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    // Each read fills the session's ranges by reference; && skips the remaining
                    // reads after a false.
                    if (((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).ReadBGTargetRange(BLE_PcLink.Meter.Record.BloodParameter1.Gen, ref connecting_Meter_info.TargetRamge_Gen.lowValue, ref connecting_Meter_info.TargetRamge_Gen.HighValue) &&
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).ReadBGTargetRange(BLE_PcLink.Meter.Record.BloodParameter1.PC, ref connecting_Meter_info.TargetRamge_PC.lowValue, ref connecting_Meter_info.TargetRamge_PC.HighValue) &&
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).ReadBGTargetRange(BLE_PcLink.Meter.Record.BloodParameter1.AC, ref connecting_Meter_info.TargetRamge_AC.lowValue, ref connecting_Meter_info.TargetRamge_AC.HighValue)
                        )
                    {
                        connecting_Meter_info._stMeterMapping.isSupportTargetRange = Support_Status.Support;
                        return CMD_status.Support;
                    }
                    else
                    {
                        // A false from any range read counts as a command failure and stops the
                        // import.
                        return CMD_status.CMD_Fail;
                    }
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID || connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232)
                {
                    if (((PcLink.Meter.GenBgmMeter)myMeter).ReadBGTargetRange(PcLink.Meter.Record.BloodParameter1.Gen, ref connecting_Meter_info.TargetRamge_Gen.lowValue, ref connecting_Meter_info.TargetRamge_Gen.HighValue) &&
                        ((PcLink.Meter.GenBgmMeter)myMeter).ReadBGTargetRange(PcLink.Meter.Record.BloodParameter1.PC, ref connecting_Meter_info.TargetRamge_PC.lowValue, ref connecting_Meter_info.TargetRamge_PC.HighValue) &&
                        ((PcLink.Meter.GenBgmMeter)myMeter).ReadBGTargetRange(PcLink.Meter.Record.BloodParameter1.AC, ref connecting_Meter_info.TargetRamge_AC.lowValue, ref connecting_Meter_info.TargetRamge_AC.HighValue)
                        )
                    {
                        connecting_Meter_info._stMeterMapping.isSupportTargetRange = Support_Status.Support;
                        return CMD_status.Support;
                    }
                    else
                    {
                        return CMD_status.CMD_Fail;
                    }
                }
            }
            catch (BLE_PcLink.Exceptions.NotSupportCommand)
            {
                connecting_Meter_info._stMeterMapping.isSupportTargetRange = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            catch (BLE_PcLink.Exceptions.MeterCommandException)
            {
                connecting_Meter_info._stMeterMapping.isSupportTargetRange = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            catch (PcLink.Exceptions.NotSupportCommand)
            {
                connecting_Meter_info._stMeterMapping.isSupportTargetRange = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            catch (PcLink.Exceptions.MeterCommandException)
            {
                connecting_Meter_info._stMeterMapping.isSupportTargetRange = Support_Status.No_Support;
                return CMD_status.No_Support;
            }
            catch (Exception)
            {
                return CMD_status.CMD_Fail;
            }
            // Reached only when ConWay matches none of the transports.
            return CMD_status.No_Support;
        }
        /// <summary>
        /// Returns true when the ranges differ, which makes Import_process ask the user. Returns
        /// false when all six values match or the meter has no target-range support.
        /// </summary>
        private bool checkTargetRangerMatchUser()
        {
            
            if (connecting_Meter_info._stMeterMapping.isSupportTargetRange == Support_Status.No_Support)
            {
                return false; ;
            }
            else
            {
                if (checkTGValue(connecting_Meter_info._stUserProfile.TG_BGGen_Hi, connecting_Meter_info.TargetRamge_Gen.HighValue) &&
                    checkTGValue(connecting_Meter_info._stUserProfile.TG_BGGen_Lo, connecting_Meter_info.TargetRamge_Gen.lowValue) &&
                    checkTGValue(connecting_Meter_info._stUserProfile.TG_BGAC_Hi, connecting_Meter_info.TargetRamge_AC.HighValue) &&
                    checkTGValue(connecting_Meter_info._stUserProfile.TG_BGAC_Lo, connecting_Meter_info.TargetRamge_AC.lowValue) &&
                    checkTGValue(connecting_Meter_info._stUserProfile.TG_BGPC_Hi, connecting_Meter_info.TargetRamge_PC.HighValue) &&
                    checkTGValue(connecting_Meter_info._stUserProfile.TG_BGPC_Lo, connecting_Meter_info.TargetRamge_PC.lowValue)
                   )
                    return false;
                else
                    return true;
            }
        }
        /// <summary>
        /// Equal values match, and a meter value of 250 also matches any profile value of 250 or
        /// more. Profile 260 with meter 250 matches; profile 240 with meter 250 does not.
        /// </summary>
        private bool checkTGValue(int softwareValue, int meterValue)
        {
            bool bEquals = meterValue == softwareValue ? true : false;
            if (!bEquals)
            {
                if (meterValue == 250 && softwareValue >= 250)
                    bEquals = true;
            }
            return bEquals;
        }
        /// <summary>
        /// Carries out the user's answer to a range mismatch by requeuing the transport stored in
        /// CS and reconnecting. By_Meter reconnects quietly and powers off, leaving the meter's
        /// ranges. By_Software writes Gen, AC and PC from the profile, stopping at the first failed
        /// write, and powers off either way; showTarget_Setup_OK is reported only when all three
        /// were written. The meter is disconnected at the end.
        /// </summary>
        internal async void checkTargetRangerMatchUser(Update_Targetrange UserSele)
        {
            // Reconnection reuses the session's ConNote and candidate lists from the import that
            // found the mismatch.
            lConnect_Step.Add(connecting_Meter_info.CS);
            if (UserSele == Update_Targetrange.By_Meter)
            {
                if (await TryConnectMeter(false))
                    PowerOff();
            }
            else
            {
                bool bOk = false;
                if (await TryConnectMeter(true))
                {
                    // SetTargetRange takes high before low, matching the profile's Hi and Lo
                    // fields.
                    if (SetTargetRange(eMeterTag.Gen, connecting_Meter_info._stUserProfile.TG_BGGen_Hi, connecting_Meter_info._stUserProfile.TG_BGGen_Lo))
                        if (SetTargetRange(eMeterTag.AC, connecting_Meter_info._stUserProfile.TG_BGAC_Hi, connecting_Meter_info._stUserProfile.TG_BGAC_Lo))
                            if (SetTargetRange(eMeterTag.PC, connecting_Meter_info._stUserProfile.TG_BGPC_Hi, connecting_Meter_info._stUserProfile.TG_BGPC_Lo))
                                bOk = true;
                    // PowerOff runs whether or not the writes succeeded.
                    PowerOff();
                }
                if (bOk)
                    DownloadProgress(H_Home.DownloadProgressType.showTarget_Setup_OK, 999);
            }
            Disconnection();
        }
        /// <summary>
        /// Turns each downloaded stRecord into one stMRecords without a second parameter, consuming
        /// the source from the front. An empty download returns Download_OK and leaves refReocrds
        /// as passed in. A conversion error, such as a bad date, gives Download_Fail.
        /// </summary>
        private getRecord_status getRecord_pass_Para2(ref List<stMRecords> refReocrds)
        {

            List<stRecord> source = new List<stRecord>();
            if (!DownloadAllRecord_pass_Para2(out source))
            {
                return getRecord_status.Download_Fail;
            }
            if (source.Count == 0)
            {
                return getRecord_status.Download_OK;
            }
            refReocrds.Clear();
            try
            {
                while (source.Count > 0)
                {
                    stMRecords tmp = new stMRecords();
                    tmp.UserNo = connecting_Meter_info._stMeterMapping.UserNo;
                    tmp.mDate = source[0].sDate;
                    tmp.mTime = source[0].sTime;
                    tmp.iPara1Type = (int)source[0].BloodParameter;
                    tmp.Para1Value = source[0].sValue;
                    // -1 and an empty value mark the absent second parameter.
                    tmp.iPara2Type = -1;
                    tmp.Para2Value = "";
                    // MeterTag and ValueRange hold the numeric values of the slot type and
                    // measured status as strings.
                    tmp.MeterTag = ((int)source[0].SlotType).ToString();
                    tmp.OmitTag = "0";
                    tmp.InsulinAmount = "0";
                    tmp.DataFrom = "0";
                    tmp.ValueRange = ((int)source[0].MeasuredStatus).ToString();
                    tmp.LastImport = eLastImport.Last_Import;
                    // datetime is built from the date and time strings and later drives the sort
                    // in MsgRecords2DB.
                    tmp.datetime = General.Public_Function.Convert2DT(tmp.mDate, tmp.mTime);
                    refReocrds.Add(tmp);
                    source.RemoveAt(0);
                }
                return getRecord_status.Download_OK;
            }
            catch
            {
                return getRecord_status.Download_Fail;
            }
        }
        /// <summary>
        /// Converts records according to the mapping's oneRec count. A count of 1 gives one
        /// stMRecords per record, and 2 merges each pair, taking parameter 2 from the second
        /// record. Any other count returns OneRec_Fail. A count of 0 is resolved first by
        /// getRecord_Combination. With oneRec 2 and an odd record count, the last lone record
        /// raises an index error that becomes Download_Fail.
        /// </summary>
        private getRecord_status getRecord(ref List<stMRecords> refReocrds)
        {
            
            List<stRecord> source = new List<stRecord>();
            if (!DownloadAllRecord(out source))
            {
                return getRecord_status.Download_Fail;
            }
            if (source.Count == 0)
            {
                return getRecord_status.Download_OK;
            }
            if (connecting_Meter_info._stMeterMapping.oneRec == 0)
            {
                getRecord_Combination(source);
            }

            refReocrds.Clear();
            try
            {
                while (source.Count > 0)
                {
                    stMRecords tmp = new stMRecords();
                    if (connecting_Meter_info._stMeterMapping.oneRec == 1)
                    {
                        tmp.UserNo = connecting_Meter_info._stMeterMapping.UserNo;
                        tmp.mDate = source[0].sDate;
                        tmp.mTime = source[0].sTime;
                        tmp.iPara1Type = (int)source[0].BloodParameter;
                        tmp.Para1Value = source[0].sValue;
                        tmp.iPara2Type = -1;
                        tmp.Para2Value = "";
                        tmp.MeterTag = ((int)source[0].SlotType).ToString();
                        tmp.OmitTag = "0";
                        tmp.InsulinAmount = "0";
                        tmp.DataFrom = "0";
                        tmp.ValueRange = ((int)source[0].MeasuredStatus).ToString();
                        tmp.LastImport = eLastImport.Last_Import;
                        tmp.datetime = General.Public_Function.Convert2DT(tmp.mDate, tmp.mTime);
                        refReocrds.Add(tmp);
                        source.RemoveAt(0);

                    }
                    else if (connecting_Meter_info._stMeterMapping.oneRec == 2)
                    {
                        // Date, time, slot and status of the merged record come from the first
                        // record of the pair.
                        tmp.UserNo = connecting_Meter_info._stMeterMapping.UserNo;
                        tmp.mDate = source[0].sDate;
                        tmp.mTime = source[0].sTime;
                        tmp.iPara1Type = (int)source[0].BloodParameter;
                        tmp.Para1Value = source[0].sValue;
                        tmp.iPara2Type = (int)source[1].BloodParameter;
                        tmp.Para2Value = source[1].sValue;
                        tmp.MeterTag = ((int)source[0].SlotType).ToString();
                        tmp.OmitTag = "0";
                        tmp.InsulinAmount = "0";
                        tmp.DataFrom = "0";
                        tmp.ValueRange = ((int)source[0].MeasuredStatus).ToString();
                        tmp.LastImport = eLastImport.Last_Import;
                        tmp.datetime = General.Public_Function.Convert2DT(tmp.mDate, tmp.mTime);
                        refReocrds.Add(tmp);
                        // Index 1 is removed before index 0, so the second removal still targets
                        // the first record.
                        source.RemoveAt(1);
                        source.RemoveAt(0);

                    }
                    else {
                        return getRecord_status.OneRec_Fail;
                    }
                    
                }
                return getRecord_status.Download_OK;
            }
            catch
            {
                return getRecord_status.Download_Fail;
            }
        }
        /// <summary>
        /// Sets oneRec to 1 plus the number of records right after the first that share its date
        /// and time and carry Hct in the Carb slot. Counting stops at the first record that does
        /// not. For [10:00 glucose, 10:00 Hct in Carb, 09:00 glucose], oneRec becomes 2. An empty
        /// list leaves oneRec unchanged.
        /// </summary>
        private void getRecord_Combination(List<stRecord> result)
        {
            if (result.Count == 1)
            {
                connecting_Meter_info._stMeterMapping.oneRec = 1;
            }
            else if (result.Count >= 2)
            {
                connecting_Meter_info._stMeterMapping.oneRec = 1;
                for (int i = 1; i < result.Count; i++)
                {
                    if (result[0].sDate == result[i].sDate && result[0].sTime == result[i].sTime
                        && result[i].BloodParameter == BLE_PcLink.Meter.Record.BloodParameter2.Hct && result[i].SlotType == BLE_PcLink.Meter.Record.BloodParameter1.Carb)
                    {
                        connecting_Meter_info._stMeterMapping.oneRec++;
                    }
                    else {
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Picks the download routine by transport. Any exception makes it return false with an
        /// empty result, and an unknown transport returns true with an empty result.
        /// </summary>
        private bool DownloadAllRecord_pass_Para2(out List<stRecord> result)
        {
            result = new List<stRecord>();            
            try
            {
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                    result = DownloadAllRecord_BLE_pass_Para2();
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID ||
                    connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232
                    )
                    result = DownloadAllRecord_HID_pass_Para2();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
           
        }
        /// <summary>
        /// Same dispatch as DownloadAllRecord_pass_Para2, for the routines without pair skipping.
        /// </summary>
        private bool DownloadAllRecord(out List<stRecord> result)
        {
            result = new List<stRecord>();
            
            try
            {
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                    result = DownloadAllRecord_BLE();
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID ||
                    connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232
                    )
                    result = DownloadAllRecord_HID();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads records by index from 0 and stops early at the record whose raw bytes equal the
        /// stored marker, so only records read before it are returned; the first record read
        /// becomes the new marker. Progress rises by 10 every step records, where step is the count
        /// divided by 10, rounded up. For 25 records step is 3, giving 80% after 24 records; the
        /// closing loop then adds 90 and 100, pausing 500 ms before each. With oneRec 2, the second
        /// record of each pair is skipped.
        /// </summary>
        private List<stRecord> DownloadAllRecord_HID_pass_Para2()
        {            
            List<stRecord> result = new List<stRecord>();
            int totalRecordCnt = 0;
            totalRecordCnt = myMeter.GetRecordAmount(connecting_Meter_info.meterUserNo);
            if (totalRecordCnt == 0)
                return result;
            byte[] lastRawByte = null;
            int iCount = 0;
            int step = 0;
            int icontinue = 0;
            int ioneRec = 0;
            step = totalRecordCnt / 10;
            if (totalRecordCnt % 10 > 0)
                step += 1;
            // A known pair layout skips one index after each stored record.
            if (connecting_Meter_info._stMeterMapping.oneRec == 2)
                ioneRec = 1;
            for (int i = 0; i < totalRecordCnt; i++)
            {
                stRecord sRec = new stRecord();
                PcLink.Meter.Record.AbstractRecord record = myMeter.GetRecord(i, connecting_Meter_info.meterUserNo);
                // Type names are matched by substring, and only the BloodGlucose branch fills
                // sRec.
                if (record.GetType().ToString().Contains("BloodGlucose"))//血糖機
                {
                    PcLink.Meter.Record.BloodGlucose data = (PcLink.Meter.Record.BloodGlucose)record;
                    DateTime dt = data.MeasureDateTime;
                    sRec.sDate = dt.Year + "." + dt.Month.ToString("00") + "." + dt.Day.ToString("00");
                    sRec.sTime = dt.Hour.ToString("00") + ":" + dt.Minute.ToString("00") + ":00";
                    sRec.parasType = ParasType.MP;
                    sRec.BloodParameter = data.BloodPara2;
                    // Status and slot come from PcLink enums and are converted to the BLE enums by
                    // byte value.
                    sRec.MeasuredStatus = (BLE_PcLink.Meter.Record.BloodMeasuredStatus)(byte)data.MeasuredStatus;
                    sRec.sValue = data.Value.ToString();
                    sRec.SlotType = (BLE_PcLink.Meter.Record.BloodParameter1)(byte)data.BloodPara1;
                }
                else if (record.GetType().ToString().Contains("BloodGlucose2in1"))//一滴二驗
                {
                }
                else if (record.GetType().ToString().Contains("BloodPressure"))//血壓機
                {
                }
                else if (record.GetType().ToString().Contains("Temperature"))//耳溫槍
                {
                }
                icontinue++;
                if (icontinue >= step)
                {
                    iCount++;
                    DownloadProgress(H_Home.DownloadProgressType.showProgress, (iCount * 10));
                    icontinue = 0;
                }

                // The marker is taken from index 0 before the comparison, so it is refreshed even
                // when the first record already matches the old marker.
                if (lastRawByte == null)
                    lastRawByte = record.RecordRawBytes;
                // Byte arrays are compared through their hex-string forms, so equal contents
                // match.
                if (connecting_Meter_info._stMeterMapping.lastRawByte != null && 
                    BitConverter.ToString(connecting_Meter_info._stMeterMapping.lastRawByte) == BitConverter.ToString(record.RecordRawBytes))
                {
                    break;
                }

                result.Add(sRec);
                // Skipped indexes also count toward progress.
                i += ioneRec;
                icontinue += ioneRec;
                // With an unknown layout, the pairing is checked once the first two records are
                // read. If they form a pair, the second is dropped and each later pair is skipped
                // by oneRec - 1 indexes.
                if (connecting_Meter_info._stMeterMapping.oneRec == 0 && i == 1)
                {
                    getRecord_Combination(result);
                    if (connecting_Meter_info._stMeterMapping.oneRec > 1)
                    {
                        result.RemoveAt(result.Count - 1);
                        ioneRec = connecting_Meter_info._stMeterMapping.oneRec-1;
                    }
                }
            }
            connecting_Meter_info._stMeterMapping.lastRawByte = lastRawByte;
            // Pads progress to 100, so the bar finishes even after an early stop.
            while (iCount < 10)
            {
                iCount++;
                System.Threading.Thread.Sleep(500);
                DownloadProgress(H_Home.DownloadProgressType.showProgress, (iCount * 10));
                
            }
            return result;
        }
        /// <summary>
        /// Same as the HID pass-Para2 download but without pair skipping; its padding loop pauses
        /// only between reports, not after the last.
        /// </summary>
        private List<stRecord> DownloadAllRecord_HID()
        {
            int totalRecordCnt = 0;
            List<stRecord> result = new List<stRecord>();
            totalRecordCnt = myMeter.GetRecordAmount(connecting_Meter_info.meterUserNo);
            if (totalRecordCnt == 0)
                return result;
            byte[] lastRawByte = null;
            int iCount = 0;
            int step = 0;
            int icontinue = 0;
            step = totalRecordCnt / 10;
            if (totalRecordCnt % 10 > 0)
                step += 1;

            for (int i = 0; i < totalRecordCnt; i++)
            {
                stRecord sRec = new stRecord();
                PcLink.Meter.Record.AbstractRecord record = myMeter.GetRecord(i, connecting_Meter_info.meterUserNo);
                if (record.GetType().ToString().Contains("BloodGlucose"))//血糖機
                {
                    PcLink.Meter.Record.BloodGlucose data = (PcLink.Meter.Record.BloodGlucose)record;
                    DateTime dt = data.MeasureDateTime;
                    sRec.sDate = dt.Year + "." + dt.Month.ToString("00") + "." + dt.Day.ToString("00");
                    sRec.sTime = dt.Hour.ToString("00") + ":" + dt.Minute.ToString("00") + ":00";
                    sRec.parasType = ParasType.MP;
                    sRec.BloodParameter = data.BloodPara2;
                    sRec.MeasuredStatus = (BLE_PcLink.Meter.Record.BloodMeasuredStatus)(byte)data.MeasuredStatus;
                    sRec.sValue = data.Value.ToString();
                    sRec.SlotType = (BLE_PcLink.Meter.Record.BloodParameter1)(byte)data.BloodPara1;
                }
                else if (record.GetType().ToString().Contains("BloodGlucose2in1"))//一滴二驗
                {
                }
                else if (record.GetType().ToString().Contains("BloodPressure"))//血壓機
                {
                }
                else if (record.GetType().ToString().Contains("Temperature"))//耳溫槍
                {
                }
                icontinue++;
                if (icontinue >= step)
                {
                    iCount++;
                    DownloadProgress(H_Home.DownloadProgressType.showProgress, (iCount * 10));
                    icontinue = 0;
                }

                if (lastRawByte == null)
                    lastRawByte = record.RecordRawBytes;
                if (connecting_Meter_info._stMeterMapping.lastRawByte != null &&
                    BitConverter.ToString(connecting_Meter_info._stMeterMapping.lastRawByte) == BitConverter.ToString(record.RecordRawBytes))
                {
                    break;
                }
                result.Add(sRec);
            }
            connecting_Meter_info._stMeterMapping.lastRawByte = lastRawByte;
            while (iCount < 10)
            {
                iCount++;
                DownloadProgress(H_Home.DownloadProgressType.showProgress, (iCount * 10));
                if(iCount!=10)
                    System.Threading.Thread.Sleep(500);
            }
            return result;
        }
        /// <summary>
        /// BLE version of the pass-Para2 download. When step is 1, which happens for 10 records or
        /// fewer, each progress report is followed by a pause of HID_RxTimeout ms. So 7 records
        /// give seven 10% reports with 100 ms pauses, then the padding loop adds 80, 90 and 100,
        /// each followed by 500 ms.
        /// </summary>
        private List<stRecord> DownloadAllRecord_BLE_pass_Para2()
        {            
            List<stRecord> result = new List<stRecord>();
            int totalRecordCnt = 0;
            totalRecordCnt = ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).GetRecordAmount(connecting_Meter_info.meterUserNo);
            if (totalRecordCnt == 0)
                return result;
            byte[] lastRawByte = null;
            int iCount = 0;
            int step = 0;
            int icontinue = 0;
            int ioneRec = 0;
            step = totalRecordCnt / 10;
            if (totalRecordCnt % 10 > 0)
                step += 1;
            if (connecting_Meter_info._stMeterMapping.oneRec == 2)
                ioneRec = 1;
            for (int i = 0; i < totalRecordCnt; i++)
            {
                stRecord sRec = new stRecord();
                BLE_PcLink.Meter.Record.AbstractRecord record = myMeter_BLE.GetRecord(i, connecting_Meter_info.meterUserNo);
                if (record.GetType().ToString().Contains("BloodGlucose"))//血糖機
                {
                    BLE_PcLink.Meter.Record.BloodGlucose data = (BLE_PcLink.Meter.Record.BloodGlucose)record;
                    DateTime dt = data.MeasureDateTime;
                    sRec.sDate = dt.Year + "." + dt.Month.ToString("00") + "." + dt.Day.ToString("00");
                    sRec.sTime = dt.Hour.ToString("00") + ":" + dt.Minute.ToString("00") + ":00";
                    sRec.parasType = ParasType.MP;
                    sRec.BloodParameter = data.BloodPara2;
                    sRec.MeasuredStatus = data.MeasuredStatus;
                    sRec.sValue = data.Value.ToString();
                    sRec.SlotType = data.BloodPara1;
                }
                else if (record.GetType().ToString().Contains("BloodGlucose2in1"))//一滴二驗
                {
                }
                else if (record.GetType().ToString().Contains("BloodPressure"))//血壓機
                {
                }
                else if (record.GetType().ToString().Contains("Temperature"))//耳溫槍
                {
                }
                icontinue++;
                if (icontinue >= step)
                {
                    iCount++;
                    DownloadProgress(H_Home.DownloadProgressType.showProgress, (iCount * 10));
                    if (step <= 1)
                        System.Threading.Thread.Sleep(HID_RxTimeout);
                    icontinue = 0;
                }

                if (lastRawByte == null)
                    lastRawByte = record.RecordRawBytes;
                if (connecting_Meter_info._stMeterMapping.lastRawByte != null && 
                    BitConverter.ToString(connecting_Meter_info._stMeterMapping.lastRawByte) == BitConverter.ToString(record.RecordRawBytes))
                {
                    break;
                }

                result.Add(sRec);
                i += ioneRec;
                icontinue += ioneRec;
                if (connecting_Meter_info._stMeterMapping.oneRec == 0 && i == 1)
                {
                    getRecord_Combination(result);
                    if (connecting_Meter_info._stMeterMapping.oneRec > 1)
                    {
                        result.RemoveAt(result.Count - 1);
                        ioneRec = connecting_Meter_info._stMeterMapping.oneRec - 1;
                    }
                }
            }
            connecting_Meter_info._stMeterMapping.lastRawByte = lastRawByte;
            while (iCount < 10)
            {
                iCount++;
                DownloadProgress(H_Home.DownloadProgressType.showProgress, (iCount * 10));
                System.Threading.Thread.Sleep(500);
            }
            return result;
        }
        /// <summary>
        /// BLE download without pair skipping. Here step is the count divided by 10 plus 1, even
        /// when the count divides evenly, so 20 records give step 3 and 60% before the padding
        /// loop. That loop pauses only between reports.
        /// </summary>
        private List<stRecord> DownloadAllRecord_BLE()
        {
            List<stRecord> result = new List<stRecord>();
            int totalRecordCnt = 0;
            totalRecordCnt = ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).GetRecordAmount(connecting_Meter_info.meterUserNo);
            if (totalRecordCnt == 0)
                return result;
            byte[] lastRawByte = null;
            int iCount = 0;
            int step = 0;
            int icontinue = 0;
            step = totalRecordCnt / 10;
            step += 1;

            for (int i = 0; i < totalRecordCnt; i++)
            {
                stRecord sRec = new stRecord();
                BLE_PcLink.Meter.Record.AbstractRecord record = myMeter_BLE.GetRecord(i, connecting_Meter_info.meterUserNo);
                if (record.GetType().ToString().Contains("BloodGlucose"))//血糖機
                {
                    BLE_PcLink.Meter.Record.BloodGlucose data = (BLE_PcLink.Meter.Record.BloodGlucose)record;
                    DateTime dt = data.MeasureDateTime;
                    sRec.sDate = dt.Year + "." + dt.Month.ToString("00") + "." + dt.Day.ToString("00");
                    sRec.sTime = dt.Hour.ToString("00") + ":" + dt.Minute.ToString("00") + ":00";
                    sRec.parasType = ParasType.MP;
                    sRec.BloodParameter = data.BloodPara2;
                    sRec.MeasuredStatus = data.MeasuredStatus;
                    sRec.sValue = data.Value.ToString();
                    sRec.SlotType = data.BloodPara1;
                }
                else if (record.GetType().ToString().Contains("BloodGlucose2in1"))//一滴二驗
                {
                }
                else if (record.GetType().ToString().Contains("BloodPressure"))//血壓機
                {
                }
                else if (record.GetType().ToString().Contains("Temperature"))//耳溫槍
                {
                }
                icontinue++;
                if (icontinue >= step)
                {
                    iCount++;
                    DownloadProgress(H_Home.DownloadProgressType.showProgress, (iCount * 10));
                    icontinue = 0;
                }
                if (lastRawByte == null)
                    lastRawByte = record.RecordRawBytes;
                if (connecting_Meter_info._stMeterMapping.lastRawByte != null &&
                    BitConverter.ToString(connecting_Meter_info._stMeterMapping.lastRawByte) == BitConverter.ToString(record.RecordRawBytes))
                {
                    break;
                }

                result.Add(sRec);
            }
            connecting_Meter_info._stMeterMapping.lastRawByte = lastRawByte;
            
            while (iCount < 10)
            {
                iCount++;
                DownloadProgress(H_Home.DownloadProgressType.showProgress, (iCount * 10));
                if (iCount != 10)
                    System.Threading.Thread.Sleep(500);
            }
            return result;
        }
        /// <summary>
        /// Clears the meter's records only when the profile's IsClearRecord is set; otherwise it
        /// returns Support. Exceptions give CMD_Fail.
        /// </summary>
        private CMD_status DeleteRecord()
        {
            if (!connecting_Meter_info._stUserProfile.IsClearRecord)
                return CMD_status.Support;


            try
            {
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    BLE_PcLink.Meter.Record.MeterUserNo tmp = connecting_Meter_info.meterUserNo;
                    myMeter_BLE.ClearAllRecords(connecting_Meter_info.meterUserNo);
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID ||
                    connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232
                    )
                {
                    myMeter.ClearAllRecords(connecting_Meter_info.meterUserNo);
                }

                return CMD_status.Support;
            }
            catch
            {
                return CMD_status.CMD_Fail;
            }
        }
        /// <summary>
        /// Writes one high/low range to the meter for the Gen, AC or PC slot; the library call
        /// takes low before high. Other tags keep the Gen slot value. Returns false for a refused
        /// write, an unknown transport or any exception.
        /// </summary>
        private bool SetTargetRange(eMeterTag eMeterTag, int iHi, int iLo)
        {

            try
            {
                BLE_PcLink.Meter.Record.BloodParameter1 eMeterParaTagType = BLE_PcLink.Meter.Record.BloodParameter1.Gen;
                PcLink.Meter.Record.BloodParameter1 MeterParaTagType = PcLink.Meter.Record.BloodParameter1.Gen;
                switch (eMeterTag)
                {
                    case eMeterTag.Gen:
                        eMeterParaTagType = BLE_PcLink.Meter.Record.BloodParameter1.Gen;
                        MeterParaTagType = PcLink.Meter.Record.BloodParameter1.Gen;
                        break;
                    case eMeterTag.AC:
                        eMeterParaTagType = BLE_PcLink.Meter.Record.BloodParameter1.AC;
                        MeterParaTagType = PcLink.Meter.Record.BloodParameter1.AC;
                        break;
                    case eMeterTag.PC:
                        eMeterParaTagType = BLE_PcLink.Meter.Record.BloodParameter1.PC;
                        MeterParaTagType = PcLink.Meter.Record.BloodParameter1.PC; ;
                        break;
                    case eMeterTag.QC:
                        break;
                    case eMeterTag.Exercise:
                        break;
                    case eMeterTag.BedTime:
                        break;
                    case eMeterTag.Fasting:
                        break;
                    default:
                        break;
                }
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    if (((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).WriteBGTargetRange(eMeterParaTagType, iLo, iHi))
                        return true;
                    else
                        return false;
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID || connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232)
                {
                    if (((PcLink.Meter.GenBgmMeter)myMeter).WriteBGTargetRange(MeterParaTagType, iLo, iHi))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        
        /// <summary>
        /// Closes whichever meter the session's transport uses. Any exception, including from a
        /// missing meter object, is ignored, so it can be called more than once.
        /// </summary>
        private void Disconnection()
        {
            try
            {
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    myMeter_BLE.Disconnect();
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID ||
                    connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232
                    )
                {
                    myMeter.Disconnect();
                }
            }
            catch { }
        }
        /// <summary>
        /// Turns the meter off only when the profile's IsPowerOff is set; otherwise it returns
        /// Support. Exceptions give CMD_Fail.
        /// </summary>
        private CMD_status PowerOff()
        {
            if (!connecting_Meter_info._stUserProfile.IsPowerOff)
                return CMD_status.Support;

            
            try
            {
                if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
                {
                    myMeter_BLE.PowerOff();
                }
                else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID ||
                    connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232
                    )
                {
                    myMeter.PowerOff();
                }
                return CMD_status.Support;
            }
            catch
            {
                return CMD_status.CMD_Fail;
            }
        }

        /// <summary>
        /// Connects to the MAC in the session's ConNote, wraps the connection in a meter object,
        /// sets the retry count, receive timeout and TX/RX checking, then reads project and
        /// submodel. Up to reTryConnect attempts are made, but only an exception leads to another
        /// attempt.
        /// </summary>
        private bool ConnectMeter_BT(ref string ProjectNo, ref string SubModel)
        {
            int retryConnect = reTryConnect;
            BLE_PcLink.Connection.BLEWindowsConnection Conn;
       
            while (retryConnect > 0)
            {
                Conn = new BLE_PcLink.Connection.BLEWindowsConnection();
                try
                {
                    if (Conn.ConnectMeter(connecting_Meter_info._stUserConnect.ConNote))
                    {
                        // The meter object is created as MeterType.AM33 for any BLE device.
                        myMeter_BLE = BLE_PcLink.Meter.MeterManager.GetConnectedMeter(Conn, BLE_PcLink.Meter.MeterType.AM33, connecting_Meter_info._stUserConnect.ConNote);
                        Conn.RetryTimes = Meter_Connect.reTryCommand;
                        Conn.RxTimeoutInMs = BLE_RxTimeout;
                        myConn_BLE = Conn;
                        myConn_BLE.CheckTxRxCMD = true;
                        // Project and submodel are read from the connection, not from the meter
                        // object.
                        BLE_PcLink.Meter.Record.MeterInfo tmp = myConn_BLE.GetMeterInfo();
                        ProjectNo = tmp.ProjectNo;
                        SubModel = tmp.SubModel;
                        connecting_Meter_info._stUserConnect.ConWay = ConWay_Status.BLE;
                        return true;
                    }
                    else
                    {
                        // A refused connection is closed and reported at once, without another
                        // attempt.
                        Conn.DisconnectMeter();
                        return false;
                    }
                 
                }
                catch (Exception ex)
                {
                    Conn.DisconnectMeter();
                    Console.WriteLine("Exception--> ConnectMeter_BT Ex:" + ex.Message.ToString());
                    // Each failed attempt closes its connection before the next one is built.
                    retryConnect--;
                    continue;
                }
            }
            return false;
        }
        /// <summary>
        /// Tries each distinct port in turn, with "COM" prepended; the inner call writes the
        /// ProjectNo and SubModel fields directly. The first port that connects is saved in ConNote
        /// without the prefix.
        /// </summary>
        private bool connectRS232(ref string projectNo, ref string subModel)
        {
            List<string> temp = RS232_List.Distinct().ToList<string>();
            RS232_List = temp;
            foreach (string port in RS232_List)
            {
                if (connectRS232("COM" + port, ref ProjectNo, ref SubModel))
                {
                    connecting_Meter_info._stUserConnect.ConNote = port;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Opens an RS232 connection on one port, negotiates the baud rate, wraps the connection in
        /// a meter object and reads project and submodel into the ProjectNo and SubModel fields.
        /// With no remembered rate, 19200 is tried before 9600 and the first that connects is
        /// remembered. With a remembered rate only that rate is tried, and a failure forgets it so
        /// the next call searches again.
        /// </summary>
        private bool connectRS232(string COM_port, ref string projectNo, ref string subModel)
        {

            bool bOK = false;
            try
            {
                if (connectBaudRateType == BaudRateType.BAUDRATE_0)
                {
                    BaudRateType baudRate = BaudRateType.BAUDRATE_0;
                    int startidx = 0, endidx = 1;
                    try
                    {
                        for (int i = startidx; i <= endidx; i++)
                        {
                            if (i == 0)
                                baudRate = BaudRateType.BAUDRATE_19200;
                            else if (i == 1)
                                baudRate = BaudRateType.BAUDRATE_9600;
                            myRSConn = ConnectionManager.CreateRS232Connection(COM_port, baudRate);
                            if (myRSConn == null)
                            {
                                bOK = false;
                            }
                            else
                            {
                                bOK = myRSConn.ConnectMeter();
                                if (bOK)
                                {
                                    connectBaudRateType = baudRate;
                                    break;
                                }
                            }
                        }

                    }
                    catch
                    {
                        if (myRSConn != null)
                            myRSConn.DisconnectMeter();
                        myRSConn = null;
                    }


                }
                else
                {

                    System.Diagnostics.Debug.WriteLine("** ConnectMeter_RS232 有抓到機器 **");
                    myRSConn = ConnectionManager.CreateRS232Connection(COM_port, connectBaudRateType);
                    if (myRSConn == null)
                    {
                        bOK = false;
                    }
                    else
                    {
                        bOK = myRSConn.ConnectMeter();
                        if (!bOK)
                        {
                            connectBaudRateType = BaudRateType.BAUDRATE_0;
                        }
                    }
                }
            }
            catch (Exception)
            {
                bOK = false;
                if (myRSConn != null)
                    myRSConn.DisconnectMeter();
                myRSConn = null;
            }



            // After negotiation the meter is connected again and identified. Projects 4222 and
            // 4227 use the NexusII meter type; others use the GetConnectedMeter overload without a
            // type.
            if (myRSConn != null && bOK)
            {
                try
                {
                    if (!myRSConn.ConnectMeter())
                    {
                        return false;
                    }
                    PcLink.Meter.Record.MeterInfo tmp = myRSConn.GetMeterInfo();
                    if (tmp.ProjectNo == "4222" || tmp.ProjectNo == "4227")
                        myMeter = PcLink.Meter.MeterManager.GetConnectedMeter(myRSConn, PcLink.Meter.MeterType.NexusII);
                    else
                        myMeter = PcLink.Meter.MeterManager.GetConnectedMeter(myRSConn);
                    // Command delays are set to zero, with 2 retries and a receive timeout of
                    // HID_RxTimeout, after the meter object is created.
                    myRSConn.TxCommandDelayInMs = 0;
                    myRSConn.TxOneByteDelayInMs = 0;
                    myRSConn.RetryTimes = 2;
                    myRSConn.RxTimeoutInMs = HID_RxTimeout;
                    ProjectNo = tmp.ProjectNo;
                    SubModel = tmp.SubModel;
                    connecting_Meter_info._stUserConnect.ConWay = ConWay_Status.RS232;
                    return true;
                }
                catch (Exception)
                {
                    myRSConn.DisconnectMeter();
                    myRSConn = null;
                }
            }
            return false;
        }
        /// <summary>
        /// Dispatches on the entry's VID_PID, compared case-insensitively with the two known pairs.
        /// The first kind opens the device at iNumber; the second ignores the index. On success
        /// ConNote stores the upper-case pair for the next run. An unknown pair returns false.
        /// </summary>
        private bool ConnectMeter_HID(stHID_info _stHID_info, ref string ProjectNo, ref string SubModel)
        {
            int Numbe = 0;
            Numbe = _stHID_info.iNumber;
            if (_stHID_info.VID_PID.ToUpper() == MeterVID.ToString("X").ToUpper() + "," + MeterPID.ToString("X").ToUpper())
            {
                if (ConnectMeter_HID_SiliconLab(Numbe, ref ProjectNo, ref SubModel))
                {                    
                    connecting_Meter_info._stUserConnect.ConNote = _stHID_info.VID_PID.ToUpper();
                    return true;
                }
            }
            if (_stHID_info.VID_PID.ToUpper() == MeterVID_ST.ToString("X").ToUpper() + "," + MeterPID_ST.ToString("X").ToUpper())
            {
                if (ConnectMeter_HID_ST(ref ProjectNo, ref SubModel))
                {
                    connecting_Meter_info._stUserConnect.ConNote = _stHID_info.VID_PID.ToUpper();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sends a fixed command and builds a four-digit project string from reply byte 4 (low) and
        /// byte 5 (high): bytes 2 and 1 give 1 × 256 + 2 = 258, formatted "0258". The reply is read
        /// with a checksum first and, only if that fails, without one. Both reads failing leaves
        /// the string empty. The connection stays open when ConnectMeter succeeds; DisconnectMeter
        /// runs only when connecting fails or throws.
        /// </summary>
        private string test_CMD22_getProject(TeldaLor.PcLink.Connection.SiliconLabHIDConnection myConn1, int retryTimes)
        {
            string _Project = string.Empty;
            try
            {
                if (myConn1.ConnectMeter())
                {
                    try
                    {
                        byte[] bRecord = myConn1.SendAndReceive(new byte[] { 0x51, 0x22, 0x88, 0, 0, 0, 0xa3 }, 6 + 2, retryTimes);
                        _Project = string.Format("{0:d4}", (bRecord[5] * 256 + bRecord[4]));
                    }
                    catch { }
                    try
                    {
                        if (_Project == string.Empty)
                        {
                            byte[] bRecord = myConn1.SendAndReceiveNoChecksum(new byte[] { 0x51, 0x22, 0x88, 0, 0, 0, 0xa3 }, 6 + 1, retryTimes);
                            _Project = string.Format("{0:d4}", (bRecord[5] * 256 + bRecord[4]));
                        }
                    }
                    catch { }
                    return _Project;
                }
            }
            catch (Exception)
            {
              
            }
            myConn1.DisconnectMeter();
            return _Project;
        }
        /// <summary>
        /// Opens the first-kind HID device at the given index, identifies it and wraps it in a
        /// meter object, using NexusII for projects 4222 and 4227. Any exception returns false.
        /// </summary>
        private bool ConnectMeter_HID_SiliconLab(int Numbe, ref string ProjectNo, ref string SubModel)
        {
            try
            {
                TeldaLor.PcLink.Connection.SiliconLabHIDConnection myConn = ConnectionManager.CreateSiliconLabHIDConnection(MeterVID, MeterPID);
                myConn.IsConnctByCmd24 = true;
                // The index comes from the device order that Detect_HID enumerated.
                myConn.SetHIDNumber = (uint)Numbe;
                if(!myConn.ConnectMeter())
                {
                    return false;
                }

                PcLink.Meter.Record.MeterInfo tmp = myConn.GetMeterInfo();
                if (tmp.ProjectNo == "4222" || tmp.ProjectNo == "4227")
                    myMeter = PcLink.Meter.MeterManager.GetConnectedMeter(myConn, PcLink.Meter.MeterType.NexusII);
                else
                    myMeter = PcLink.Meter.MeterManager.GetConnectedMeter(myConn);
                myConn.RetryTimes = 2;
                myConn.RxTimeoutInMs = 100;
                myConn.TxCommandDelayInMs = 0;
                myConn.TxOneByteDelayInMs = 0;

                // Only the digits of the project number are kept, so "P12" becomes "12".
                ProjectNo = Regex.Replace(tmp.ProjectNo, "[^0-9]", "");
                SubModel = tmp.SubModel;
                connecting_Meter_info._stUserConnect.ConWay = ConWay_Status.HID;
                return true;

            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Opens the second-kind HID device and builds a GenBgmMeter on it directly, so the
        /// exact-type check in set_SpecRange2DLL passes. Retries, timeout and delays match the
        /// other HID path. Returns false when the meter does not connect or anything throws.
        /// </summary>
        private bool ConnectMeter_HID_ST(ref string ProjectNo, ref string SubModel)
        {
            try
            {
                // These IDs are the same values as MeterVID_ST and MeterPID_ST.
                TeldaLor.PcLink.Connection.ST_HIDConnection Conn = new TeldaLor.PcLink.Connection.ST_HIDConnection(0x255A, 0x4FFF);
                Conn.RetryTimes = 2;
                Conn.RxTimeoutInMs = 100;
                Conn.TxOneByteDelayInMs = 0;
                Conn.TxCommandDelayInMs = 0;
                myMeter = new PcLink.Meter.GenBgmMeter(Conn, Conn.TxOneByteDelayInMs, Conn.TxCommandDelayInMs, 100, 2);
                if (myMeter.Connect())
                {
                    PcLink.Meter.Record.MeterInfo tmp = myMeter.GetMeterInfo();
                    ProjectNo = tmp.ProjectNo;
                    SubModel = tmp.SubModel;
                    connecting_Meter_info._stUserConnect.ConWay = ConWay_Status.HID;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Waits for paired devices using the longer watcher timeout and keeps those whose names
        /// contain any BLEPrefix entry, ignoring case; each device is added once. Returns an empty
        /// list, not null, when Bluetooth is off.
        /// </summary>
        private async Task<List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice>> GetBTDevice() 
        {
            List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice> ret = new List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice>();
            ret.Clear();
            List<BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice> tmp = null;
            if (start_Watch(WatchTimeout_ForUnPair))
            {
                tmp = await _BLE_Watch.getPairedTeldalorDevice();
            }
            string[] BLEPrefix = MainForm._sysDefine.BLEPrefix.Split(';');
            if (tmp != null)
            {
                foreach (var item in tmp)
                {
                    foreach (string BLEPrefixName in BLEPrefix)
                    {
                        
                        if (item.Devicename.ToString().ToUpper().Contains(BLEPrefixName.ToUpper()))
                        {
                            ret.Add(item);
                            break;
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// A supported ID of exactly four characters matches the project number alone; other IDs
        /// must equal project number plus submodel. With ProjectNo "1234" and SubModel "X", both
        /// "1234" and "1234X" match.
        /// </summary>
        private bool checkSupport(string ProjectNo, string SubModel)
        {
             foreach (stSupportMeter MeterInfo in _supportMeter)
             {
                 if (MeterInfo.sMeterID.Length == 4)
                 {
                     if (MeterInfo.sMeterID == ProjectNo)
                         return true;
                 }
                 else {
                     if (MeterInfo.sMeterID == (ProjectNo + SubModel))
                         return true;
                 }
             }
             return false;
        }

        /// <summary>
        /// Copies the system's spec ranges into the connected meter object before records are read,
        /// converting each into the form the library takes. Only objects whose exact type is
        /// GenBgmMeter are updated, so subclasses are skipped. A parameter is set only when
        /// ShowParas shows it. A unit setting not handled below leaves that parameter's spec as the
        /// library had it.
        /// </summary>
        private void set_SpecRange2DLL()
        {
            if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.BLE)
            {
                if (!myMeter_BLE.GetType().Equals(typeof(BLE_PcLink.Meter.GenBgmMeter)))
                    return;
                if (MainForm._sysDefine.ShowParas.IsSHowBG)
                {
                    // Unit setting 1 takes the mmol-based values and converts them with
                    // BGmmolTomgdL; setting 0 uses the stored values as they are.
                    if (Properties.Settings.Default.BG_Unit == 1)
                    {
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecGlucoseLow = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.BGmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecGlucoseLow1)));
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecGlucoseHigh = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.BGmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecGlucoseHigh1)));
                    }
                    else if (Properties.Settings.Default.BG_Unit == 0)
                    {
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecGlucoseLow = MainForm._sysDefine.SysDefineSpecRange.SpecGlucoseLow0;
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecGlucoseHigh = MainForm._sysDefine.SysDefineSpecRange.SpecGlucoseHigh0;
                    }
                }
                // Ketone limits are multiplied by 30 and rounded to an int, so 0.6 gives 18.
                if (MainForm._sysDefine.ShowParas.IsShowKET)
                {
                    ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecKetoneLow =Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecKetoneLow1 * 30.0f);
                    ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecKetoneHigh = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecKetoneHigh1 * 30.0f);
                }
                if (MainForm._sysDefine.ShowParas.IsShowCHOL)
                {
                    if (Properties.Settings.Default.CHOL_Unit == 1)
                    {
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecCHOLLow = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.CholemmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecCHOLLow1)));
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecCHOLHigh = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.CholemmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecCHOLHigh1)));
                    }
                    else if (Properties.Settings.Default.CHOL_Unit == 0)
                    {
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecCHOLLow = MainForm._sysDefine.SysDefineSpecRange.SpecCHOLLow0;
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecCHOLHigh = MainForm._sysDefine.SysDefineSpecRange.SpecCHOLHigh0;
                    }
                }
                // UA limits are scaled by 10 after any conversion. Unit 0 with 6 gives 60; unit 2
                // is first converted with UAmmolTomgdL.
                if (MainForm._sysDefine.ShowParas.IsShowUA)
                {
                    if (Properties.Settings.Default.UA_Unit == 0)
                    {
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecUALow = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecUALow0) * 10;
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecUAHigh = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecUAHigh0) * 10;
                    }
                    else if (Properties.Settings.Default.UA_Unit == 2)
                    {
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecUALow = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.UAmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecUALow2))) * 10;
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecUAHigh = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.UAmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecUAHigh2))) * 10;
                    }
                }
                // LAC limits are multiplied by 9.008, rounded to one decimal away from zero, then
                // converted to int, which rounds halves to even. 2.5 gives 22.52, then 22.5, then
                // 22.
                if (MainForm._sysDefine.ShowParas.IsShowLAC)
                {
                    ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecLACLow = Convert.ToInt32(Math.Round(Convert.ToDouble(MainForm._sysDefine.SysDefineSpecRange.SpecLACLow1) * 9.008, 1, MidpointRounding.AwayFromZero));
                    ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecLACHigh = Convert.ToInt32(Math.Round(Convert.ToDouble(MainForm._sysDefine.SysDefineSpecRange.SpecLACHigh1) * 9.008, 1, MidpointRounding.AwayFromZero));
                }
                // TG unit 0 uses the stored values; unit 1 converts them with TGmmolTomgdL.
                if (MainForm._sysDefine.ShowParas.IsShowTG)
                {
                    if (Properties.Settings.Default.TG_Unit == 0)
                    {
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecTGLow = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecTGLow0);
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecTGHigh = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecTGHigh0);
                    }
                    else if (Properties.Settings.Default.TG_Unit == 1)
                    {
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecTGLow = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.TGmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecTGLow1)));
                        ((BLE_PcLink.Meter.GenBgmMeter)myMeter_BLE).SpecTGHigh = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.TGmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecTGHigh1)));
                    }
                }
            }
            else if (connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.HID || connecting_Meter_info._stUserConnect.ConWay == ConWay_Status.RS232)
            {
                // Same mapping for the PcLink meter object used by HID and RS232.
                if (!myMeter.GetType().Equals(typeof(PcLink.Meter.GenBgmMeter)))
                    return;
                if (MainForm._sysDefine.ShowParas.IsSHowBG)
                {
                    if (Properties.Settings.Default.BG_Unit == 1)
                    {
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecGlucoseLow = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.BGmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecGlucoseLow1)));
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecGlucoseHigh = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.BGmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecGlucoseHigh1)));
                    }
                    else if (Properties.Settings.Default.BG_Unit == 0)
                    {
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecGlucoseLow = MainForm._sysDefine.SysDefineSpecRange.SpecGlucoseLow0;
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecGlucoseHigh = MainForm._sysDefine.SysDefineSpecRange.SpecGlucoseHigh0;
                    }
                }
                if (MainForm._sysDefine.ShowParas.IsShowKET)
                {
                    ((PcLink.Meter.GenBgmMeter)myMeter).SpecKetoneLow = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecKetoneLow1 * 30.0f);
                    ((PcLink.Meter.GenBgmMeter)myMeter).SpecKetoneHigh = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecKetoneHigh1 * 30.0f);
                }
                if (MainForm._sysDefine.ShowParas.IsShowCHOL)
                {
                    if (Properties.Settings.Default.CHOL_Unit == 1)
                    {
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecCHOLLow = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.CholemmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecCHOLLow1)));
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecCHOLHigh = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.CholemmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecCHOLHigh1)));
                    }
                    else if (Properties.Settings.Default.CHOL_Unit == 0)
                    {
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecCHOLLow = MainForm._sysDefine.SysDefineSpecRange.SpecCHOLLow0;
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecCHOLHigh = MainForm._sysDefine.SysDefineSpecRange.SpecCHOLHigh0;
                    }
                }
                if (MainForm._sysDefine.ShowParas.IsShowUA)
                {
                    if (Properties.Settings.Default.UA_Unit == 0)
                    {
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecUALow = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecUALow0) * 10;
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecUAHigh = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecUAHigh0) * 10;
                    }
                    else if (Properties.Settings.Default.UA_Unit == 2)
                    {
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecUALow = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.UAmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecUALow2))) * 10;
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecUAHigh = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.UAmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecUAHigh2))) * 10;
                    }
                }
                if (MainForm._sysDefine.ShowParas.IsShowLAC)
                {
                    ((PcLink.Meter.GenBgmMeter)myMeter).SpecLACLow = Convert.ToInt32(Math.Round(Convert.ToDouble(MainForm._sysDefine.SysDefineSpecRange.SpecLACLow1) * 9.008, 1, MidpointRounding.AwayFromZero));
                    ((PcLink.Meter.GenBgmMeter)myMeter).SpecLACHigh = Convert.ToInt32(Math.Round(Convert.ToDouble(MainForm._sysDefine.SysDefineSpecRange.SpecLACHigh1) * 9.008, 1, MidpointRounding.AwayFromZero));
                }
                if (MainForm._sysDefine.ShowParas.IsShowTG)
                {
                    if (Properties.Settings.Default.TG_Unit == 0)
                    {
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecTGLow = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecTGLow0);
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecTGHigh = Convert.ToInt32(MainForm._sysDefine.SysDefineSpecRange.SpecTGHigh0);
                    }
                    else if (Properties.Settings.Default.TG_Unit == 1)
                    {
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecTGLow = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.TGmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecTGLow1)));
                        ((PcLink.Meter.GenBgmMeter)myMeter).SpecTGHigh = Convert.ToInt32(NewPCLink.Setting.ST_TargetRange.TGmmolTomgdL(Convert.ToDecimal(MainForm._sysDefine.SysDefineSpecRange.SpecTGHigh1)));
                    }
                }
            }
        }
    }
}
