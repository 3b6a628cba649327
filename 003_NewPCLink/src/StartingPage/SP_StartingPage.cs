/*
 * Drives a start page that looks for a meter over HID first and then over paired Bluetooth LE,
 * connects to the first one that answers, and keeps polling it until the link fails or the page is
 * stopped. StartThread runs StartingPageTask on a worker thread as a step machine, and every
 * device operation goes out through the internal events, so the owner attaches handlers before
 * starting. The worker and the UI share bRun, bKeep, the connection status and the connected id:
 * clearing bRun ends the loop, and the import and pair clicks wait for bKeep to drop before
 * handing over to their events. setPictureImage keeps the meter pictures and the import button in
 * step with the connection state, marshalling to the UI thread when called from the worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using NewPCLink.General;

namespace NewPCLink.StartingPage
{
    public class SP_StartingPage : UserControl
    {
        Font f;
        Thread _thread;
        Step _step;
        /// <summary>
        /// Milliseconds the keep loop sleeps after each successful check, so a live link is polled
        /// about once a second.
        /// </summary>
        const int Keep_DelayTime = 1000;
        /// <summary>
        /// Consecutive failed checks allowed before the link is dropped; a successful check
        /// restores the count.
        /// </summary>
        const int iretry = 2;
        /// <summary>
        /// Transport of the current or last connection, set when a connect event succeeds and
        /// handed to the keep, disconnect and import events.
        /// </summary>
        Meter_Connect.Connect_status _Connect_status;
        /// <summary>
        /// Id of the connected meter: the HID info as returned for HID, or for BLE a new struct
        /// whose VID_PID holds the MAC in upper case.
        /// </summary>
        Meter_Connect.stHID_info V_P_ID_OR_BLE_MAC;
        #region 介面參數=====
        Brush _brush = new SolidBrush(SoftwareDefined.color_white);
        StringFormat sf = new StringFormat();

        /// <summary>
        /// Three slots filled by InitMeterStatus; setPictureImage, CheckMeterModel and
        /// Init_PictureImage walk every slot, so the constructor fills them before anything else
        /// reads the array.
        /// </summary>
        Picture_Info[] _Picture_Infomation = new Picture_Info[3];
        #endregion

        private PictureBox pb_4289;
        private PictureBox pb_4277;
        private Label label1;
        private PictureBox pb_BLE_Pair;
        private PictureBox pictureBox1;
        private Label label2;
        private IContainer components = null;

        #region Command======
        internal event StartingPage_ConnectMeter_HID_callbackEvent event_ConnectMeter_HID;
        internal event StartingPage_keepConnected_callbackEvent event_keepConnected;
        internal event StartingPage_getOnLinePairedTeldalorDevice event_OnLinePairDevice;
        internal event StartingPage_ConnectMeter_BLE_callbackEvent event_ConnectMeter_BLE;
        internal event StartingPage_getOnLineHID event_OnLineHID;
        internal event StartingPage_Import event_Import;
        internal event StartingPage_Disconnect event_Disconnected;
        internal event StartingPage_BLE_Pair event_BLE_Pair;
        internal event StartingPage_Watch_stop event_WatchStop;
        #endregion

        protected override CreateParams CreateParams
        {
            //防止疊圖閃爍使用
            get
            {
                CreateParams cp = base.CreateParams;
                // Setting this extended style makes Windows paint the control and its children
                // bottom to top with double buffering, which is how the overlapping pictures avoid
                // flicker.
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// 控制圖片的狀態用
        /// </summary>
        enum OnlineStatus { On, Off }
        /// <summary>
        /// 程序步驟
        /// </summary>
        enum Step
        {
            /// <summary>
            /// StartingPageTask handles one step per loop pass and each case sets the next one; a
            /// finished keep loop, a closed Bluetooth adapter and a failed BLE search all return to
            /// Init_Picture.
            /// </summary>
            Init_Picture, GetHIDOnLineList, ConnectHID, GetBLE_PairOnLineList, ConnectBLE, CheckProjCode, keepConnected, CheckLastConnectIsBLE,
        }
        /// <summary>
        /// 儲存圖片資訊
        /// </summary>
        class Show_Image
        {
            public Show_Image(OnlineStatus Status, Bitmap image)
            {
                _Status = Status;
                _image = image;
            }
            public OnlineStatus _Status;
            public Image _image;
        }
        /// <summary>
        /// 儲存要顯示圖片的資訊
        /// </summary>
        class Picture_Info
        {
            /// <summary>
            /// pb_Name must equal the Name of a control in this.Controls, since setPictureImage
            /// finds the picture box by that name; sID is matched against the project code a
            /// connect event reports.
            /// </summary>
            public string pb_Name = "";
            public string sID = "";
            public OnlineStatus _Status = OnlineStatus.Off;
            /// <summary>
            /// One image per status; setPictureImage uses the first entry whose status matches.
            /// </summary>
            public List<Show_Image> Image = new List<Show_Image>();
        }

        public SP_StartingPage()
        {
            InitializeComponent();

            // Moving label2 into pictureBox1 lets its transparent background show the button
            // image; it also takes label2 out of this.Controls, which is why saveUISize and
            // reloadSize handle it separately.
            label2.Parent = pictureBox1;
            label2.Font = SoftwareDefined.font_L_30;
            label2.ForeColor = SoftwareDefined.color_white;
            label2.Text = MainForm.rm.GetString("SP_Import");
            label2.Location = new Point(0, 0);
            label2.Size = pictureBox1.Size;
            // Clicks on the label text would otherwise not reach the button underneath, so they go
            // to the same import handler.
            label2.Click += pictureBox1_Click;

            pictureBox1.Image = Properties.Resources.ST_select_button_click;
            f = NewPCLink.General.SoftwareDefined.font_L_30;
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            label1.Font = f;
            // Design sizes are recorded before anything is rescaled; reloadSize reads these Tags.
            saveUISize();
            InitMeterStatus();
        }

        /// <summary>
        /// 更改儀器圖示
        /// </summary>
        /// <param name="ID">儀器代碼</param>
        /// <param name="_Status">圖示的狀態</param>
        private void setPictureImage(string ID, OnlineStatus _Status)
        {
            // Nothing changes while the worker is not running, the import button included; bRun is
            // first set in StartThread.
            if (!bRun) return;
            for (int i = 0; i < _Picture_Infomation.Length; i++)
            {
                // Only entries whose status actually changes are touched, so repeated calls with
                // the same status do no UI work.
                if (_Picture_Infomation[i].sID == ID && _Picture_Infomation[i]._Status != _Status)
                {
                    foreach (Control con in this.Controls)
                    {
                        if (con.Name == _Picture_Infomation[i].pb_Name)
                        {
                            foreach (Show_Image si in _Picture_Infomation[i].Image)
                            {
                                if (si._Status == _Status)
                                {
                                    Control target = con;
                                    Image img = si._image;
                                    // The worker thread calls this too; BeginInvoke posts the
                                    // change to the UI thread without waiting for it.
                                    if (target.InvokeRequired)
                                        target.BeginInvoke(new MethodInvoker(() => target.BackgroundImage = img));
                                    else
                                        target.BackgroundImage = img;
                                    // The status is recorded at once, before the posted image
                                    // change has run.
                                    _Picture_Infomation[i]._Status = _Status;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //是否出現匯入按鈕
            for (int i = 0; i < _Picture_Infomation.Length; i++)
            {
                // Example: 4289 Off and 4277 On shows the button; both Off hides it. BLE_Pair
                // being On never shows it by itself.
                if ((_Picture_Infomation[i].sID == "4289" || _Picture_Infomation[i].sID == "4277") && _Picture_Infomation[i]._Status == OnlineStatus.On)
                {
                    SetImportStatus(true);
                    return;
                }
            }
            SetImportStatus(false);
        }
        private delegate void callback_1(bool b);
        /// <summary>
        /// 顯示或隱藏匯入按鈕
        /// </summary>
        /// <param name="b">是否顯示</param>
        private void SetImportStatus(bool b)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    callback_1 d = new callback_1(SetImportStatus);
                    // Invoke blocks the calling thread until the UI thread has run the call; any
                    // exception, for example from a disposed control, is ignored.
                    this.Invoke(d, b);
                }
                else
                {
                    pictureBox1.Visible = b;
                    label2.Visible = b;
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the three picture entries; lookups go by sID, so the slot order is not relied on.
        /// </summary>
        private void InitMeterStatus()
        {
            Picture_Info info = new Picture_Info();
            info.pb_Name = "pb_4289";
            info.sID = "4289";
            info.Image.Add(new Show_Image(OnlineStatus.Off, Properties.Resources.SP_Gold_off));
            info.Image.Add(new Show_Image(OnlineStatus.On, Properties.Resources.SP_Gold_on));

            _Picture_Infomation[0] = info;

            Picture_Info info1 = new Picture_Info();
            info1.pb_Name = "pb_4277";
            info1.sID = "4277";
            info1.Image.Add(new Show_Image(OnlineStatus.Off, Properties.Resources.SP_XL_off));
            info1.Image.Add(new Show_Image(OnlineStatus.On, Properties.Resources.SP_XL_on));

            _Picture_Infomation[1] = info1;

            Picture_Info info2 = new Picture_Info();
            info2.pb_Name = "pb_BLE_Pair";
            info2.sID = "BLE_Pair";
            info2.Image.Add(new Show_Image(OnlineStatus.Off, Properties.Resources.SP_Pair_off));
            info2.Image.Add(new Show_Image(OnlineStatus.On, Properties.Resources.SP_Pair_on));
            _Picture_Infomation[2] = info2;

            setPictureImage("4289", OnlineStatus.On);
            setPictureImage("4277", OnlineStatus.On);
        }

        internal void StartThread()
        {
            if (_thread != null)
            {
                // Waits for the previous worker to finish before starting another, so two loops
                // never share the fields; DoEvents keeps the UI thread pumping messages because
                // the worker may be blocked in Invoke waiting for it.
                while ((_thread.ThreadState & (ThreadState.Unstarted | ThreadState.Stopped)) == 0)
                {
                    Thread.Sleep(20);
                    Application.DoEvents();
                }
            }

            // bRun is set before the thread starts so the loop condition is true on its first
            // check.
            bRun = true;
            _thread = new Thread(StartingPageTask);
            _thread.Start();
        }

        private delegate void ShowMSGBox(string msg);
        private void Message(string msg)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    ShowMSGBox d = new ShowMSGBox(Message);
                    // Invoke does not return until the modal dialog closes, so the worker's
                    // current step waits for the user.
                    this.Invoke(d, msg);
                }
                else
                {
                    HOME.H_MessageBox f = new HOME.H_MessageBox(msg);
                    // Set the start position of the message box
                    f.StartPosition = FormStartPosition.Manual;
                    // Centres the dialog over the main form: with the form at X 100 and 1000 wide
                    // and a 400 wide box, X is 100 + (1000 - 400) / 2 = 400.
                    f.Location = new System.Drawing.Point(MainForm.Default.Location.X+ (MainForm.Default.Size.Width - f.Size.Width) / 2, MainForm.Default.Location.Y+(MainForm.Default.Size.Height - f.Size.Height) / 2);
                    f.ShowDialog();
                }

            }
            catch { }
        }

        /// <summary>
        /// Set the first time the closed-Bluetooth message is shown and not cleared afterwards, so
        /// the message appears at most once for this page.
        /// </summary>
        bool bShowBLEisNoOpen = false;//初始是未檢查
        TeldaLor.BLE_PcLink.Connection.BLEPublicFunction _BLE_Function = new TeldaLor.BLE_PcLink.Connection.BLEPublicFunction();

        private void StartingPageTask()
        {
            bool b;
            // Gives the final event_Disconnected a status even if nothing ever connected.
            _Connect_status = Meter_Connect.Connect_status.Connect_HID;
            List<TeldaLor.BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice> teldalorDevices = null;
            List<Meter_Connect.stHID_info> HIDlist = null;
            // Filled by reference in the connect events and cleared only at Init_Picture, so after
            // a rejection they keep the last reported values until the next connect.
            string project_code = "";
            string model = "";
            _step = Step.Init_Picture;

            setPictureImage("BLE_Pair", OnlineStatus.Off);
            while (bRun)
            {
                System.Console.WriteLine("_step=" + _step.ToString());
                switch (_step)
                {
                    case Step.Init_Picture:
                        setPictureImage("BLE_Pair", OnlineStatus.Off);

                        project_code = model = "";
                        Init_PictureImage();
                        _step = Step.GetHIDOnLineList;
                        break;
                    case Step.GetHIDOnLineList:
                        // Events here are raised without a null check, so a missing handler throws
                        // on the worker thread.
                        HIDlist = event_OnLineHID();
                        _step = Step.ConnectHID;
                        break;
                    case Step.ConnectHID:
                        if (HIDlist != null && HIDlist.Count > 0)
                        {
                            // Entries are taken from the front and removed from the list the
                            // handler returned; the first that connects wins, and the remaining
                            // entries are not retried in this pass.
                            while (HIDlist.Count > 0)
                            {
                                Meter_Connect.stHID_info _GS = HIDlist[0];
                                HIDlist.RemoveAt(0);
                                if (event_ConnectMeter_HID(_GS, ref project_code, ref model))
                                {
                                    V_P_ID_OR_BLE_MAC = _GS;
                                    _Connect_status = Meter_Connect.Connect_status.Connect_HID;
                                    _step = Step.CheckProjCode;
                                    break;
                                }
                            }
                            // break only leaves the inner while, so the step tells whether any
                            // device connected.
                            if (_step != Step.CheckProjCode) _step = Step.CheckLastConnectIsBLE;
                        }
                        else
                        {
                            _step = Step.CheckLastConnectIsBLE;
                        }
                        break;
                    case Step.CheckLastConnectIsBLE:
                        if (!_BLE_Function.BluetoothIsOpen())
                        {
                            if (MainForm._UserConnect != null && MainForm._UserConnect.ConWay == ConWay_Status.BLE)
                            {
                                if (bShowBLEisNoOpen == false)
                                {
                                    if (bRun)Message(MainForm.rm.GetString("H_BLEFail"));
                                    bShowBLEisNoOpen = true;
                                }
                            }
                            // Raised whenever Bluetooth is closed, whether or not the message was
                            // shown, and the search then starts over from HID.
                            event_WatchStop();

                            _step = Step.Init_Picture;
                        }
                        else
                        {
                            _step = Step.GetBLE_PairOnLineList;
                        }
                        break;
                    case Step.GetBLE_PairOnLineList:
                        teldalorDevices = event_OnLinePairDevice();
                        // A null list leaves the step unchanged, so the list is asked for again
                        // after the 10 ms pause; an empty list goes on to ConnectBLE and from
                        // there back to Init_Picture.
                        if (teldalorDevices != null) _step = Step.ConnectBLE;
                        break;
                    case Step.ConnectBLE:
                        if (teldalorDevices != null && teldalorDevices.Count > 0)
                        {
                            while (teldalorDevices.Count > 0)
                            {
                                TeldaLor.BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice dev = teldalorDevices[0];
                                teldalorDevices.RemoveAt(0);
                                if (event_ConnectMeter_BLE(dev.MAC, ref project_code, ref model))
                                {
                                    Meter_Connect.stHID_info info = new Meter_Connect.stHID_info();
                                    // Storing the MAC in VID_PID lets one variable carry either
                                    // kind of id to event_Import.
                                    info.VID_PID = dev.MAC.ToUpper();
                                    V_P_ID_OR_BLE_MAC = info;
                                    _Connect_status = Meter_Connect.Connect_status.Connect_BT;
                                    _step = Step.CheckProjCode;
                                    break;
                                }
                            }
                        }
                        if (_step != Step.CheckProjCode) _step = Step.Init_Picture;
                        break;
                    case Step.CheckProjCode:
                        // A meter is accepted only when its project code matches a picture entry's
                        // sID.
                        if (CheckMeterModel(project_code, model))
                        {
                            _step = Step.keepConnected;
                        }
                        else
                        {
                            // A rejected HID meter moves on to the BLE list. A rejected BLE device
                            // goes back to ConnectBLE, which tries the devices still left in
                            // teldalorDevices.
                            if (_Connect_status == Meter_Connect.Connect_status.Connect_HID)
                            {
                                _step = Step.GetBLE_PairOnLineList;
                            }
                            else if (_Connect_status == Meter_Connect.Connect_status.Connect_BT)
                            {
                                _step = Step.ConnectBLE;
                            }
                        }
                        break;
                    case Step.keepConnected:
                        bKeep = true;
                        // Example with iretry 2: fail, success, fail, fail ends on the fourth
                        // call, since the success resets the count and the next two failures take
                        // it from 2 to 0.
                        int i_retry = iretry;
                        while (bKeep && bRun)
                        {
                            b = event_keepConnected(_Connect_status);
                            if (!b)//失敗時,重試iretry次
                            {
                                i_retry--;
                                if (i_retry <= 0)
                                {
                                    bKeep = false;
                                }
                            }
                            else
                            {
                                // The pair icon lights only for a 4289 reached over BLE and is set
                                // on every successful check; setPictureImage ignores the call once
                                // it is already On.
                                if (_Connect_status == Meter_Connect.Connect_status.Connect_BT && project_code == "4289")
                                {
                                    setPictureImage("BLE_Pair", OnlineStatus.On);
                                }
                                i_retry = iretry;
                                Thread.Sleep(Keep_DelayTime);
                            }
                        }
                        setPictureImage("BLE_Pair", OnlineStatus.Off);
                        bKeep = false;
                        // When stopping, setPictureImage would ignore this anyway because bRun is
                        // false.
                        if (bRun) setPictureImage(project_code, OnlineStatus.Off);
                        // If bRun was cleared during the keep loop, this fires here and again
                        // after the outer loop, so handlers can see two disconnect calls.
                        event_Disconnected(_Connect_status);
                        _step = Step.Init_Picture;
                        break;
                }
                // A short pause between steps stops the loop from spinning, for example while
                // GetBLE_PairOnLineList keeps returning null.
                Thread.Sleep(10);
            }
            System.Console.WriteLine("離開迴圈");
            event_Disconnected(_Connect_status);
        }
        /// <summary>
        /// 儀器型號確認
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool CheckMeterModel(string sProjcode, string model)
        {
            bool iresult = false;

            // Returns true when any entry's sID equals the code, lighting that meter's picture; an
            // unknown or empty code returns false.
            foreach (Picture_Info item in _Picture_Infomation)
            {
                if (item.sID == sProjcode)
                {
                    if (item._Status != OnlineStatus.On) setPictureImage(item.sID, OnlineStatus.On);

                    iresult = true;
                }
            }
            return iresult;
        }

        /// <summary>
        /// 初始化_Picture_Infomation,將圖片全部設為off
        /// </summary>
        private void Init_PictureImage()
        {
            // BLE_Pair is skipped here because StartingPageTask switches it off separately at the
            // start of the step.
            foreach (Picture_Info item in _Picture_Infomation)
            {
                if (item.sID == "BLE_Pair")
                {
                    continue;
                }
                setPictureImage(item.sID, OnlineStatus.Off);
            }
        }

        bool bRun = false;
        bool bKeep = false;

        internal void StopThread()
        {
            // Only clears the flag; the worker stops at its next loop check or keep-alive pass,
            // and this returns without waiting.
            bRun = false;
        }

        internal void StopThread_UI_Close()
        {
            bRun = false;
        }

        private void pb_Import_Click(object sender, EventArgs e)
        {
        }

        private void setLabel()
        {
            label1.Text = MainForm.rm.GetString("SP_Title");
        }

        #region UI

        private void saveUISize()
        {
            // Each UI_info keeps the design-time bounds and font that reloadSize scales from.
            this.Tag = new UI_info(this);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            foreach (Control c in this.Controls)
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout =ImageLayout.Stretch;
                }
                else if (c is G_Capture)
                {
                    ((G_Capture)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info info = new UI_info(c);
                c.Tag = info;
            }
            label2.Tag = new UI_info(label2);
        }

        internal void reloadSize()
        {
            setLabel();

            // Public_Function maps the saved design values to the current size; every control in
            // this.Controls needs the Tag from saveUISize, or reading its info here throws.
            this.Size = Public_Function.getReSize(((UI_info)this.Tag).getSize());
            foreach (Control c in this.Controls)
            {
                UI_info info = (UI_info)c.Tag;
                if (c is H_DownloadList)
                    ((H_DownloadList)c).reloadSize();
                else if (c is G_Capture)
                {
                    ((G_Capture)c).reloadSize();
                }

                c.Location = Public_Function.getReLocation(info.getLocalPoint());
                c.Size = Public_Function.getReSize(info.getSize());
                c.Font = Public_Function.getReFont(info.getFont());
            }

            // label2 lives inside pictureBox1, so it is not reached by the loop above; its saved
            // location is relative to the button.
            UI_info Info_import = (UI_info)label2.Tag;
            label2.Location = Public_Function.getReLocation(Info_import.getLocalPoint());
            label2.Size = Public_Function.getReSize(Info_import.getSize());
            label2.Font = Public_Function.getReFont(Info_import.getFont());
        }
        #endregion

        /// <summary>
        /// 匯入
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Import works only while a meter is being polled. Clearing bRun ends the keep loop,
            // and the wait lasts until the worker clears bKeep, so the import event does not run
            // while the connection is still being checked.
            if (bKeep)
            {
                bRun = false;
                while (bKeep) Thread.Sleep(10);
                event_Import(_Connect_status, V_P_ID_OR_BLE_MAC);
            }
        }

        private void pb_BLE_Pair_Click(object sender, EventArgs e)
        {
            // Unlike import, this stops the worker whether or not a meter is connected.
            bRun = false;
            while (bKeep) Thread.Sleep(10);
            event_BLE_Pair();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Name values set here are what Picture_Info.pb_Name matches in setPictureImage.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SP_StartingPage));
            this.label1 = new Label();
            this.label2 = new Label();
            this.pictureBox1 = new PictureBox();
            this.pb_4289 = new PictureBox();
            this.pb_BLE_Pair = new PictureBox();
            this.pb_4277 = new PictureBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pb_4289)).BeginInit();
            ((ISupportInitialize)(this.pb_BLE_Pair)).BeginInit();
            ((ISupportInitialize)(this.pb_4277)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 34);
            this.label1.Name = "label1";
            this.label1.Size = new Size(1887, 49);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(589, 620);
            this.label2.Name = "label2";
            this.label2.Size = new Size(717, 71);
            this.label2.TabIndex = 6;
            this.label2.Text = "label2";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = Properties.Resources.H_select_button_click;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.Location = new Point(655, 607);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(560, 93);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // pb_4289
            // 
            this.pb_4289.BackColor = Color.Transparent;
            this.pb_4289.BackgroundImage = ((Image)(resources.GetObject("pb_4289.BackgroundImage")));
            this.pb_4289.BackgroundImageLayout = ImageLayout.None;
            this.pb_4289.Location = new Point(654, 128);
            this.pb_4289.Name = "pb_4289";
            this.pb_4289.Size = new Size(236, 473);
            this.pb_4289.TabIndex = 0;
            this.pb_4289.TabStop = false;
            // 
            // pb_BLE_Pair
            // 
            this.pb_BLE_Pair.BackgroundImage = Properties.Resources.SP_Pair_off;
            this.pb_BLE_Pair.BackgroundImageLayout = ImageLayout.None;
            this.pb_BLE_Pair.Location = new Point(591, 352);
            this.pb_BLE_Pair.Name = "pb_BLE_Pair";
            this.pb_BLE_Pair.Size = new Size(62, 62);
            this.pb_BLE_Pair.TabIndex = 4;
            this.pb_BLE_Pair.TabStop = false;
            this.pb_BLE_Pair.Click += new EventHandler(this.pb_BLE_Pair_Click);
            // 
            // pb_4277
            // 
            this.pb_4277.BackgroundImage = ((Image)(resources.GetObject("pb_4277.BackgroundImage")));
            this.pb_4277.BackgroundImageLayout = ImageLayout.None;
            this.pb_4277.Location = new Point(1005, 128);
            this.pb_4277.Name = "pb_4277";
            this.pb_4277.Size = new Size(202, 454);
            this.pb_4277.TabIndex = 0;
            this.pb_4277.TabStop = false;
            // 
            // SP_StartingPage
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pb_4289);
            this.Controls.Add(this.pb_BLE_Pair);
            this.Controls.Add(this.pb_4277);
            this.Controls.Add(this.label1);
            this.Name = "SP_StartingPage";
            this.Size = new Size(1890, 729);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pb_4289)).EndInit();
            ((ISupportInitialize)(this.pb_BLE_Pair)).EndInit();
            ((ISupportInitialize)(this.pb_4277)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Connect callbacks return true on success and fill the project code and submodel by
        /// reference; StartingPageTask uses the project code to pick the meter picture.
        /// </summary>
        internal delegate bool StartingPage_ConnectMeter_HID_callbackEvent(Meter_Connect.stHID_info VID_PID, ref string Project, ref string Submodel);
        internal delegate bool StartingPage_ConnectMeter_BLE_callbackEvent(string MAC, ref string Project, ref string Submodel);
        internal delegate bool StartingPage_keepConnected_callbackEvent(Meter_Connect.Connect_status _Connect_status);
        internal delegate List<TeldaLor.BLE_PcLink.Connection.BLEDeviceWatcher.TeldalorDevice> StartingPage_getOnLinePairedTeldalorDevice();
        internal delegate List<Meter_Connect.stHID_info> StartingPage_getOnLineHID();
        internal delegate void StartingPage_Import(Meter_Connect.Connect_status _Connect_status, Meter_Connect.stHID_info V_P_ID_OR_BLE_MAC);
        internal delegate void StartingPage_Disconnect(Meter_Connect.Connect_status _Connect_status);
        internal delegate void StartingPage_BLE_Pair();
        internal delegate void StartingPage_Watch_stop();
    }
}
