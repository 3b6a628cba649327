using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NewPCLink.General;
using TeldaLor.BLE_PcLink.Connection;

namespace NewPCLink.HOME
{
    /// <summary>
    /// Home page: downloads the meter through its Meter_Connect and lists the downloaded (or manually imported)
    /// records. It also answers the starting page's meter questions, which MainForm forwards to it.
    /// </summary>
    public class H_Home : UserControl
    {
        public enum DownloadProgressType { showProgress, Go2StartingPage, getBLE_DeviceList, Msg_MeterNoSupport, ConnectFail, Msg_DB_Save_fail, Msg_NoSupport_del_record, Msg_NoData, showTarget, showTarget_Setup_OK, Fail, SN_Fail }

        public delegate void LoadMsgRead_Event();
        public delegate void Go2StartingPage_Event();
        public event LoadMsgRead_Event LoadMsgRead;
        public event Go2StartingPage_Event event_Go2StartingPage;

        private Meter_Connect _Meter_Connect;
        private H_DownloadList _DownloadList;
        private PictureBox pb_Download;
        private Label lb_Download;
        private ProgressBar pb_Progress;
        /// <summary>
        /// Set while a download runs on its worker thread; a second download is not started meanwhile and the
        /// starting page's late disconnect (after its Import) does not close the meter the download opened.
        /// </summary>
        private volatile bool bDownloading = false;
        /// <summary>
        /// Paired meters handed over by the BLE device-list step, answered when that step reports getBLE_DeviceList.
        /// </summary>
        private List<BLEDeviceWatcher.TeldalorDevice> _ExistBT;

        public H_Home()
        {
            _DownloadList = new H_DownloadList();
            _DownloadList.Location = new Point(545, 10);
            pb_Download = new PictureBox();
            pb_Download.Name = "pb_Download";
            pb_Download.Image = Properties.Resources.H_select_button_click;
            pb_Download.BackColor = Color.Transparent;
            pb_Download.Location = new Point(745, 640);
            pb_Download.Size = new Size(400, 70);
            pb_Download.Click += pb_Download_Click;
            lb_Download = new Label();
            lb_Download.BackColor = Color.Transparent;
            lb_Download.TextAlign = ContentAlignment.MiddleCenter;
            lb_Download.Font = SoftwareDefined.font_L_24;
            lb_Download.ForeColor = SoftwareDefined.color_white;
            lb_Download.Click += pb_Download_Click;
            pb_Progress = new ProgressBar();
            pb_Progress.Location = new Point(545, 655);
            pb_Progress.Size = new Size(800, 40);
            pb_Progress.Visible = false;

            this.Name = "H_Home";
            this.BackColor = Color.Transparent;
            this.Size = new Size(1890, 729);
            this.Controls.Add(_DownloadList);
            this.Controls.Add(pb_Download);
            this.Controls.Add(pb_Progress);
            saveUISize();
            // The label lies on the button picture (as the starting page's import button), so its text shows
            // on the picture and a click on it downloads too.
            lb_Download.Parent = pb_Download;
            lb_Download.Location = new Point(0, 0);
            lb_Download.Size = pb_Download.Size;
            lb_Download.Tag = new UI_info(lb_Download);

            _Meter_Connect = new Meter_Connect();
            _Meter_Connect.setSupportMeter(MainForm._DBObj.getSupportMeter());
            _Meter_Connect.DownloadProgress += _Meter_Connect_DownloadProgress;
            _Meter_Connect.ExistBT_Reset2UI += _Meter_Connect_ExistBT_Reset2UI;
            _Meter_Connect.showMeter_Record += _Meter_Connect_showMeter_Record;
            _Meter_Connect.MeterTargetRange2User += _Meter_Connect_MeterTargetRange2User;
            _Meter_Connect.read_DB_MeterMapping += MainForm._DBObj.getMeterMapping;
            _Meter_Connect.MeterIsNoSupport += _Meter_Connect_MeterIsNoSupport;
            _Meter_Connect.showTickMSG += Message;
        }

        #region UI
        private void saveUISize()
        {
            this.Tag = new UI_info(this);
            foreach (Control c in this.Controls)
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                c.Tag = new UI_info(c);
            }
        }

        public void reloadSize()
        {
            lb_Download.Text = MainForm.rm.GetString("H_Download");
            this.Size = Public_Function.getReSize(((UI_info)this.Tag).getSize());
            foreach (Control c in this.Controls)
            {
                UI_info info = (UI_info)c.Tag;
                if (c is H_DownloadList)
                    ((H_DownloadList)c).reloadSize();
                c.Location = Public_Function.getReLocation(info.getLocalPoint());
                c.Size = Public_Function.getReSize(info.getSize());
                c.Font = Public_Function.getReFont(info.getFont());
            }
            UI_info lb = (UI_info)lb_Download.Tag;
            lb_Download.Size = Public_Function.getReSize(lb.getSize());
            lb_Download.Font = Public_Function.getReFont(lb.getFont());
        }

        /// <summary>
        /// Shows the records a manual import handed over (when they belong to the current user), else the
        /// current user's last download.
        /// </summary>
        internal void UC_Home_init(List<stMRecords> ManualRecords, int iManualUserNo)
        {
            reloadSize();
            List<stMRecords> records;
            if (ManualRecords != null && ManualRecords.Count > 0 && iManualUserNo == MainForm._User_Profile.UserNo)
                records = ManualRecords;
            else
                records = MainForm._DBObj.getListImport(MainForm._User_Profile.UserNo);
            _DownloadList.ShowData(MainForm._User_Profile, records.OrderByDescending(r => r.datetime).ToList());
        }

        private void pb_Download_Click(object sender, EventArgs e)
        {
            // The user's saved connection way first, then the system's connection order.
            Download(() => _Meter_Connect.CreateConnectionOrder(MainForm._User_Profile, MainForm._UserConnect, true));
        }

        /// <summary>
        /// Runs a meter job off the UI thread; the button gives way to the progress bar until it ends.
        /// </summary>
        private void Download(ThreadStart job)
        {
            if (bDownloading) return;
            bDownloading = true;
            pb_Download.Visible = false;
            Thread t = new Thread(() =>
            {
                try
                {
                    job();
                }
                finally
                {
                    bDownloading = false;
                    UI(() => { pb_Progress.Visible = false; pb_Download.Visible = true; });
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it (the worker thread's dialogs are modal to the page).
        /// </summary>
        private void UI(Action a)
        {
            if (this.InvokeRequired)
                this.Invoke(a);
            else
                a();
        }

        private void Message(string sMSG, bool bType, int Line)
        {
            UI(() =>
            {
                pb_Progress.Visible = false;
                G_Tick_MessageBox gm = new G_Tick_MessageBox(sMSG, bType, Line, false);
                gm.StartPosition = FormStartPosition.CenterScreen;
                gm.ShowDialog();
            });
        }
        #endregion

        #region Meter_Connect events
        private void _Meter_Connect_DownloadProgress(DownloadProgressType type, int iProgress)
        {
            switch (type)
            {
                case DownloadProgressType.showProgress:
                    UI(() => { pb_Progress.Value = Math.Min(iProgress, 100); pb_Progress.Visible = iProgress <= 100; });
                    if (iProgress > 100)
                        Message(MainForm.rm.GetString("H_ImportSuccess"), true, 1);
                    break;
                case DownloadProgressType.Go2StartingPage:
                    UI(() => event_Go2StartingPage());
                    break;
                case DownloadProgressType.getBLE_DeviceList:
                    ChooseBLE(_ExistBT, true);
                    break;
                case DownloadProgressType.ConnectFail:
                    Message(MainForm.rm.GetString("H_ConnectFail"), false, 1);
                    break;
                case DownloadProgressType.Msg_DB_Save_fail:
                    Message(MainForm.rm.GetString("H_setup_Fail"), false, 1);
                    break;
                case DownloadProgressType.Msg_NoSupport_del_record:
                    Message(MainForm.rm.GetString("H_NoSupportDel"), false, 1);
                    break;
                case DownloadProgressType.showTarget_Setup_OK:
                    Message(MainForm.rm.GetString("H_TargetSetupOK"), true, 1);
                    break;
                case DownloadProgressType.Fail:
                    Message(MainForm.rm.GetString("H_DownloadFail"), false, 1);
                    break;
                case DownloadProgressType.SN_Fail:
                    Message(MainForm.rm.GetString("H_SNFail"), false, 1);
                    break;
                // Msg_MeterNoSupport, Msg_NoData and showTarget come with their own event (MeterIsNoSupport,
                // showTickMSG, MeterTargetRange2User), which tells the user; here the progress only ends.
                default:
                    UI(() => pb_Progress.Visible = false);
                    break;
            }
        }

        private void _Meter_Connect_MeterIsNoSupport()
        {
            Message(MainForm.rm.GetString("H_MeterNoSupport"), false, 1);
        }

        private void _Meter_Connect_ExistBT_Reset2UI(List<BLEDeviceWatcher.TeldalorDevice> Exist_BT)
        {
            _ExistBT = Exist_BT;
        }

        private void _Meter_Connect_showMeter_Record(List<stMRecords> Meter_Records)
        {
            _DownloadList.ShowData(MainForm._User_Profile, Meter_Records);
            UI(() => LoadMsgRead());
        }

        /// <summary>
        /// The meter's target ranges differ from the user's: the user keeps the software's (written into the
        /// meter) or the meter's (stored in the user's profile).
        /// </summary>
        private void _Meter_Connect_MeterTargetRange2User(int Gen_Hi, int Gen_Lo, int AC_Hi, int AC_Lo, int PC_Hi, int PC_Lo)
        {
            stUserProfile u = MainForm._User_Profile;
            string msg = string.Format(MainForm.rm.GetString("H_TargetDiffer"), Gen_Lo, Gen_Hi, AC_Lo, AC_Hi, PC_Lo, PC_Hi,
                u.TG_BGGen_Lo, u.TG_BGGen_Hi, u.TG_BGAC_Lo, u.TG_BGAC_Hi, u.TG_BGPC_Lo, u.TG_BGPC_Hi);
            DialogResult r = DialogResult.None;
            UI(() =>
            {
                H_TargetChoice f = new H_TargetChoice(msg);
                f.StartPosition = FormStartPosition.CenterScreen;
                r = f.ShowDialog();
            });
            if (r == DialogResult.No)
            {
                MainForm._DBObj.setUserProfile_TargetRange(u.UserID, Gen_Hi, Gen_Lo, AC_Hi, AC_Lo, PC_Hi, PC_Lo);
                MainForm._User_Profile = MainForm._DBObj.getUserProfile(u.UserNo.ToString());
                _Meter_Connect.checkTargetRangerMatchUser(Meter_Connect.Update_Targetrange.By_Meter);
            }
            else
                _Meter_Connect.checkTargetRangerMatchUser(Meter_Connect.Update_Targetrange.By_Software);
        }

        /// <summary>
        /// Picks the BLE meter to download. In a download, a single paired meter is taken as it is and none lets
        /// the remaining connection ways go on; with several, and from the pair icon, the user picks one of the
        /// paired and unpaired meters in range. An unpaired pick is paired first.
        /// </summary>
        private void ChooseBLE(List<BLEDeviceWatcher.TeldalorDevice> paired, bool bInDownload)
        {
            if (paired == null) paired = new List<BLEDeviceWatcher.TeldalorDevice>();
            string sMAC = string.Empty;
            if (bInDownload && paired.Count == 1)
                sMAC = paired[0].MAC;
            else if (paired.Count > 1 || !bInDownload)
            {
                List<BLEDeviceWatcher.TeldalorDevice> unpaired = _Meter_Connect.getUnPairDevice() ?? new List<BLEDeviceWatcher.TeldalorDevice>();
                BLEDeviceWatcher.TeldalorDevice pick = null;
                UI(() =>
                {
                    H_BLE_DeviceList f = new H_BLE_DeviceList(paired, unpaired);
                    f.StartPosition = FormStartPosition.CenterScreen;
                    if (f.ShowDialog() == DialogResult.OK)
                        pick = f.Selected;
                });
                if (pick != null && (!unpaired.Contains(pick) || BLEWindowsPairing.PairDeviceAsync(pick.MAC).Result))
                    sMAC = pick.MAC;
            }
            if (bInDownload || sMAC != string.Empty)
                _Meter_Connect.SelectConnectBT(sMAC);
        }
        #endregion

        #region Starting page (forwarded by MainForm)
        public void event_BLE_Pair()
        {
            Download(() => ChooseBLE(_Meter_Connect.event_BLE_Pair().Result, false));
        }

        public void event_Watch_stop()
        {
            _Meter_Connect.stop_Watch();
        }

        internal void event_Disconnected(Meter_Connect.Connect_status _Connect_status)
        {
            if (!bDownloading)
                _Meter_Connect.event_Disconnected(_Connect_status);
        }

        /// <summary>
        /// Downloads the meter the starting page keeps connected: BLE by its MAC, HID by its "VID,PID".
        /// </summary>
        internal void event_Import(Meter_Connect.Connect_status _Connect_status, Meter_Connect.stHID_info V_P_ID_OR_BLE_MAC)
        {
            stUserConnect uc = new stUserConnect();
            uc.UserNo = MainForm._User_Profile.UserNo;
            uc.ConWay = _Connect_status == Meter_Connect.Connect_status.Connect_BT ? ConWay_Status.BLE : ConWay_Status.HID;
            uc.ConNote = V_P_ID_OR_BLE_MAC.VID_PID;
            Download(() => _Meter_Connect.CreateConnectionOrder(MainForm._User_Profile, uc, false));
        }

        internal List<Meter_Connect.stHID_info> event_OnLineHID()
        {
            return _Meter_Connect.event_OnLineHID();
        }

        public bool event_ConnectMeter_BLE(string MAC, ref string Project, ref string Submodel)
        {
            return _Meter_Connect.event_ConnectMeter_BLE(MAC, ref Project, ref Submodel);
        }

        public List<BLEDeviceWatcher.TeldalorDevice> event_OnLinePairDevice()
        {
            return _Meter_Connect.event_OnLinePairDevice();
        }

        internal bool event_keepConnected(Meter_Connect.Connect_status _Connect_status)
        {
            return _Meter_Connect.event_keepConnected(_Connect_status);
        }

        internal bool event_ConnectMeter_HID(Meter_Connect.stHID_info VID_PID, ref string Project, ref string Submodel)
        {
            return _Meter_Connect.event_ConnectMeter_HID(VID_PID, ref Project, ref Submodel);
        }
        #endregion
    }

    /// <summary>
    /// Asks whose target ranges win: Yes keeps the software's, No the meter's.
    /// </summary>
    class H_TargetChoice : H_MessageBox
    {
        public H_TargetChoice(string sMSG) : base(sMSG)
        {
            Font = new Font("Arial", 14);
            b_OK.Text = MainForm.rm.GetString("H_TargetSoftware");
            b_OK.DialogResult = DialogResult.Yes;
            b_OK.Location = new Point(290, 210);
            Button b_Meter = new Button { Text = MainForm.rm.GetString("H_TargetMeter"), DialogResult = DialogResult.No, Location = new Point(95, 210), Size = new Size(150, 50), BackColor = Color.White };
            Controls.Add(b_Meter);
        }
    }

    /// <summary>
    /// List of BLE meters (paired first, then unpaired ones marked so) to pick one from.
    /// </summary>
    class H_BLE_DeviceList : G_OverrideForm
    {
        private readonly ListBox lst = new ListBox();

        internal BLEDeviceWatcher.TeldalorDevice Selected { get { return (BLEDeviceWatcher.TeldalorDevice)lst.SelectedValue; } }

        public H_BLE_DeviceList(List<BLEDeviceWatcher.TeldalorDevice> paired, List<BLEDeviceWatcher.TeldalorDevice> unpaired)
        {
            ClientSize = new Size(535, 400);
            Font = new Font("Arial", 14);
            Label title = new Label { Text = MainForm.rm.GetString("H_SelectMeter"), Font = new Font("Arial", 18), TextAlign = ContentAlignment.MiddleCenter, Location = new Point(20, 20), Size = new Size(495, 40), BackColor = Color.White };
            lst.Font = new Font("Arial", 16);
            lst.Location = new Point(20, 70);
            lst.Size = new Size(495, 230);
            lst.DisplayMember = "Key";
            lst.ValueMember = "Value";
            lst.DataSource = paired.Select(d => new KeyValuePair<string, BLEDeviceWatcher.TeldalorDevice>(d.Devicename, d))
                .Concat(unpaired.Select(d => new KeyValuePair<string, BLEDeviceWatcher.TeldalorDevice>(d.Devicename + " " + MainForm.rm.GetString("H_Unpaired"), d))).ToList();
            Button b_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(290, 320), Size = new Size(150, 50), BackColor = Color.White };
            Button b_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(95, 320), Size = new Size(150, 50), BackColor = Color.White };
            Controls.Add(title);
            Controls.Add(lst);
            Controls.Add(b_OK);
            Controls.Add(b_Cancel);
            AcceptButton = b_OK;
            CancelButton = b_Cancel;
        }
    }
}
