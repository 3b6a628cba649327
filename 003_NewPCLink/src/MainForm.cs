/*
 * Hosts the borderless main window. On load it opens and upgrades the database, copies system,
 * software and per-user settings into Properties.Settings, localizes the UI and builds one
 * instance of each page control. Those pages are then swapped in and out of panel1 through
 * ShowPage. The tab picture boxes and labels, the user combobox and the message icon all route
 * into F_pb_Click, changeUser or ShowPage, while events raised by the starting page are forwarded
 * to the Home page. Window scale lives in the static dRatioBase and is applied by reloadSize from
 * each control's UI_info tag, which saveUISize must set first. After load, an update.xml download
 * starts a version check that can fetch an updater package and close the app to launch it.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Resources;
using NewPCLink.UpDate;
using NewPCLink.General;
using NewPCLink.LogBook;
using NewPCLink.USER;
using NewPCLink.Statistics;
using NewPCLink.Setting;
using NewPCLink.HOME;
using NewPCLink.Properties;
using System.Threading;
using System.Diagnostics;
using static TeldaLor.BLE_PcLink.Connection.BLEDeviceWatcher;
using System.Xml;
using System.Linq.Expressions;
using NewPCLink.StartingPage;

namespace NewPCLink
{
    public partial class MainForm : Form
    {
        #region public (Static) variable
        /// <summary>
        /// 變數 設定是否為正式環境
        /// </summary>
        public static bool bIsRelease = true;
        /// <summary>
        /// 變數 設定字型 Arial
        /// </summary>
        public static FontFamily _FontFamily = new FontFamily("Arial");
        /// <summary>
        /// 變數 作業系統語言
        /// </summary>
        public static string APPLang = "en-US";
       
        /// <summary>
        /// 變數 設定字型 Light
        /// </summary>
        public static FontFamily _FontLight;
        
        /// <summary>
        /// 變數 資料庫物件
        /// </summary>
        public static DataBase _DBObj = new DataBase();
        /// <summary>
        /// 變數 視窗縮放比例
        /// </summary>
        public static decimal dRatioBase = 1m;
        /// <summary>
        /// 語系檔物件
        /// </summary>
        public static ResourceManager rm;
        /// <summary>
        /// 系統定義物件
        /// </summary>
        internal static NewPCLink.General.SysDefineClass _sysDefine;
        /// <summary>
        /// 當前使用者物件
        /// </summary>
        public static stUserProfile _User_Profile;
        /// <summary>
        /// 使用者之最後一次量測裝置
        /// </summary>
        public static stUserConnect _UserConnect;
        /// <summary>
        /// 未讀訊息物件
        /// </summary>
        private List<DataBase.MsgRecord> _MsgRecord;
        /// <summary>
        /// 首頁介面物件
        /// </summary>
        private H_Home _UC_Home;
        /// <summary>
        /// 日誌介面物件
        /// </summary>
        private L_LogBook_Main _LogMain;
        /// <summary>
        /// 使用者管理介面物件
        /// </summary>
        private U_User_Main _U_User_Main;
        /// <summary>
        /// 使用者修改介面物件
        /// </summary>
        private U_ModifyUser _UC_ModifyUser;
        /// <summary>
        /// 統計物件
        /// </summary>
        private StatisticsMain _StatisticsMain;
        /// <summary>
        /// 軟體設定介面物件
        /// </summary>
        private ST_Main _SettingMain;
        /// <summary>
        /// 未讀訊息介面物件
        /// </summary>
        private H_MsgMain _MsgMain;
        /// <summary>
        /// 起始畫面介面物件
        /// </summary>
        private SP_StartingPage _StartingPage;        
        /// <summary>
        /// 使用者量測參考值
        /// </summary>
        public static List<DataBase.stReferenceValue> _stReferenceValue;
        #endregion

        #region "private variable"
        /// <summary>
        /// 拖移視窗時 視窗與游標位置差
        /// </summary>
        private Point mouse_offset;
        /// <summary>
        /// 變數 是否待辦事項
        /// </summary>
        private bool isAdd = false;
        /// <summary>
        /// Last page shown other than AddNewUser. ShowPage leaves it unchanged when opening the
        /// add-user form, so reaching the user limit can return here. reloadSize also uses it to
        /// decide which page to rebuild.
        /// </summary>
        SoftwareDefined.UI_Page_Status rightNow_Page = SoftwareDefined.UI_Page_Status.Main;
        /// <summary>
        /// 來自手動輸入
        /// </summary>
        private List<stMRecords> ManualRecords = null;
        /// <summary>
        /// User number passed with ManualRecords from the Setting page through go2Home. ShowPage
        /// hands both to the Home page; -1 means none has been set.
        /// </summary>
        private int iManualUserNo = -1;
        /// <summary>
        /// 視窗是否最大化
        /// </summary>
        private bool isMax = true;

        /// <summary>
        /// Last scale applied in maximized mode. MainForm_MouseUp compares it with the freshly
        /// computed ratio to skip an unchanged relayout.
        /// </summary>
        decimal dRatioBase_Max = 0;
        /// <summary>
        /// Last scale applied in the smaller window mode, which is 0.7 of the full ratio. It is
        /// reset to 0 whenever the maximized scale is applied, so choosing the smaller mode again
        /// always relays out.
        /// </summary>
        decimal dRatioBase_Second = 0;
        /// <summary>
        /// First MainForm constructed. It is returned by Default and cleared when a form that
        /// Default created closes; ShowMsg centers its dialog on it.
        /// </summary>
        private static MainForm defaultInstance;
        #endregion

        #region "Private Variable"
        /// <summary>
        /// 取得 物件位置
        /// </summary>
        string sPath = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// 變數 Server 版本
        /// </summary>
        string sVer_xml = "";
        /// <summary>
        /// 變數 上傳裝置顯示錯誤
        /// </summary>
        bool bShowError = false;
        /// <summary>
        /// 變數 關閉後啟動 SolleNor_Update.exe
        /// </summary>
        bool bRunUpdate = false;
        #endregion
      
        #region "Constructors"

        /// <summary>
        /// Builds the designer controls, then creates the update client and hooks its events here,
        /// so Check_Version at the end of Form1_Load already has listeners.
        /// </summary>
        public MainForm()
        {
            DoubleBuffered = true;
            // Repaints the whole form every time it becomes the active window.
            Activated += (object sender, EventArgs e) =>
            {
                Invalidate();
            };
            InitializeComponent();

            //Updata
            webclient = new UP_Internet();
            webclient.DownloadProgress += Webclient_DownloadProgress;
            webclient.DownloadCompleted += Webclient_DownloadCompleted;

            _FontFamily = new FontFamily("Arial");
            _FontLight = new FontFamily("Arial");
            StartPosition = FormStartPosition.CenterParent;
            // Only the first MainForm registers itself as the default instance; later ones leave
            // it alone.
            if (defaultInstance == null)
                defaultInstance = this;
            panel1.BackColor = Color.Transparent;
            DoubleBuffered = true;
            uC_User.setBackgroundImage(Properties.Resources.S_CustomRange2);
            Text = "SolleNor";

            // The logo is wired here rather than in the designer, and opens the starting page
            // through the same F_pb_Click path as the tabs.
            F_pb_Logo.Click += F_pb_Logo_Click;
        }

        private void F_pb_Logo_Click(object sender, EventArgs e)
        {

            F_pb_Click(F_pb_Logo, null);
        }

        /// <summary>
        /// Lazily creates a form when none is registered. Only forms created here get the handler
        /// that clears defaultInstance on close.
        /// </summary>
        public static MainForm Default
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new MainForm();
                    defaultInstance.FormClosed += new FormClosedEventHandler(defaultInstance_FormClosed);
                }

                return defaultInstance;
            }
        }

        static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            defaultInstance = null;
        }

        /// <summary>
        /// Handler for the modify-user page's UpdateUser event: rebuilds the user list from the
        /// database and reloads the unread messages for the current user.
        /// </summary>
        public void Update_User()
        {
            Load_UserLast();

            //未讀訊息
            LoadMsgUnRead();
       
        }
        #endregion

        #region "Event Definition"
        /// <summary>
        /// 關閉按鈕-按鈕觸發事件 --關閉視窗
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void F_pb_Close_Click(object sender, EventArgs e)
        {
            // Settings are persisted first, then the language number is written to the database
            // and the current user's filters are saved. All of this happens before Close runs
            // FormClosing, which closes the database.
            Settings.Default.Save();         
            _DBObj.setLang(Settings.Default.LangNo);
            save2UserQuery();
            this.Close();
        }
      
        /// <summary>
        /// 由主視窗關閉
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Null-conditional because Form1_Load can close the form after a database error,
            // before the starting page is created.
            _StartingPage?.StopThread_UI_Close();
            
            //刪除自動更新程式
            string sFile = Path.GetDirectoryName(Application.ExecutablePath) + "\\SolleNor_Update.zip";
            // Both deletion helpers swallow every exception, so a locked or missing file never
            // stops the form from closing.
            deleteFile(sFile);
            sFile = Path.GetDirectoryName(Application.ExecutablePath) + "\\SolleNor.zip";
            deleteFile(sFile);
            sFile = Path.GetDirectoryName(Application.ExecutablePath) + "\\SolleNorUpdate_backup";
            deleteDirectory(sFile);
            sFile = Path.GetDirectoryName(Application.ExecutablePath) + "\\update.xml";
            if (!bRunUpdate) //SolleNor_Update.exe still reads it
                deleteFile(sFile);
            // Runs last so the cleanup above never meets a closed database. It also runs when Open
            // failed during load.
            _DBObj.Close();
        }
        /// <summary>
        /// Recursively removes the directory and everything in it when it exists; any failure is
        /// ignored.
        /// </summary>
        private void deleteDirectory(string delZip)
        {
            try
            {
                if (Directory.Exists(delZip))
                    Directory.Delete(delZip, true);
            }
            catch { }
        }
        private void deleteFile(string sFile)
        {
            try
            {
                if (File.Exists(sFile))
                    File.Delete(sFile);
            }
            catch { }
        }
        /// <summary>
        /// Reads the schema version into iVer, which starts at 1, and passes it to UpDate. A failed
        /// read returns false without attempting an upgrade, and Form1_Load then shows Error #8 and
        /// closes.
        /// </summary>
        private bool upDateDB()
        {
            int iVer=1;
            if (!_DBObj.getDBVer(ref iVer))
                return false;
            else
                return _DBObj.UpDate(iVer);
        }
        /// <summary>
        /// 讀取系統設定值
        /// </summary>
        private void Read_SysDefine()
        {
            // Caches the system definition in the static _sysDefine, whose MaxUser ShowPage uses
            // as the user limit, and mirrors three of its flags into Settings.
            _sysDefine = _DBObj.Query_SysDefine();
            Settings.Default.ActiveBolus = _sysDefine.ActiveBolus;
            Settings.Default.ActiveImport = _sysDefine.ActiveManualImport;
            Settings.Default.DBVersion = _sysDefine.DBVersion;
        }
        /// <summary>
        /// 讀取系統設定值
        /// </summary>
        private void Read_SoftwareSetting()
        {           
            string sDate = string.Empty;
            string sTime = string.Empty;
            int iLang=0;
            Boolean isShowQC = false;

             // Settings change only when the database read succeeds. Otherwise the values saved
             // from the previous run stay in place, including the LangNo that setLocalResource
             // uses next.
             if (_DBObj.Read_SoftwareSetting(ref sDate, ref sTime, ref iLang, ref isShowQC))
            {
                Settings.Default.DateFormat = sDate;
                Settings.Default.TimeFormat = sTime;
                Settings.Default.LangNo = iLang;
                Settings.Default.ActiveQC = isShowQC;
            }
        }
        /// <summary>
        /// Modal message centered on the screen, since it can appear during load before the main
        /// window is shown.
        /// </summary>
        private void Warning(string s)
        {
            G_Tick_MessageBox gm = new G_Tick_MessageBox(s, false, 1, false);
            gm.StartPosition = FormStartPosition.CenterScreen;
            gm.ShowDialog();
        }
        /// <summary>
        /// 表單初始化
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void Form1_Load(object sender, EventArgs e)
        {         
            // Resets the tab images before anything can fail, so the tabs look unselected even if
            // load aborts.
            initialization_F_PB();
            if (!_DBObj.Open())
            {
                Warning("Error #7");
                Close();
                return;
            }
            if (!upDateDB())
            {
                Warning("Error #8");
                Close();
                return;
            }
            // Order matters from here. setLocalResource creates rm, which init_Font_color reads.
            // Every page object must exist, and saveUISize must tag each control, before
            // MainForm_MouseUp runs reloadSize, which casts each Tag to UI_info and calls
            // reloadSize on the pages.
            Read_SysDefine();
            Read_SoftwareSetting();
            setLocalResource(Settings.Default.LangNo);        
           
            //建立物件
            _UC_Home = new H_Home();
            // The Home and message pages ask the form to refresh the unread messages.
            // LoadMsgUnRead marshals itself to the UI thread if such a request arrives from
            // another thread.
            _UC_Home.LoadMsgRead += LoadMsgUnRead;
            _UC_Home.event_Go2StartingPage += _UC_Home_event_Go2StartingPage; ;
            _U_User_Main = new U_User_Main();
            _U_User_Main.Close_UserMain += Close_AddNewUser;
            _U_User_Main.Add_User_Success += Add_User_Success; 
           
            _UC_ModifyUser = new U_ModifyUser();
            _UC_ModifyUser.UpdateUser += Update_User;
            _UC_ModifyUser.Go2FirstUser += Go2FirstUser; 
            //uC_User
            uC_User.select += changeUser;
            uC_User.setFont(SoftwareDefined.font_B_20);         
            uC_User.setDropdown_backgroundColor(SoftwareDefined.color_UserComboBox);
          
            //LogMain   
            _LogMain = new L_LogBook_Main();
            _LogMain.go2BolusSetup += go2BolusSet;
           //SettingMain
            _SettingMain = new ST_Main();
            _MsgMain = new H_MsgMain();
            _MsgMain.LoadUnRead += LoadMsgUnRead;
            _SettingMain.Go2HomePage += go2Home;
            _StartingPage = new SP_StartingPage();

            // Every starting-page event is forwarded to the Home page by the handlers in the UI
            // region below.
            _StartingPage.event_ConnectMeter_HID += _StartingPage_event_ConnectMeter_HID; ;
            _StartingPage.event_keepConnected += _StartingPage_event_keepConnected; ;
            _StartingPage.event_OnLinePairDevice += _StartingPage_event_OnLinePairDevice;
            _StartingPage.event_ConnectMeter_BLE += _StartingPage_event_ConnectMeter_BLE; ;
            _StartingPage.event_OnLineHID += _StartingPage_event_OnLineHID; ;
            _StartingPage.event_Import += _StartingPage_event_Import; ;
            _StartingPage.event_Disconnected += _StartingPage_event_Disconnected;
            _StartingPage.event_BLE_Pair += _StartingPage_event_BLE_Pair;
            _StartingPage.event_WatchStop += _StartingPage_event_WatchStop; 
           
            // Clicks on the icon's child controls would not raise messageimage1's own Click, so
            // each child is wired to the same handler.
            foreach (Control c in messageimage1.Controls)
            {
                c.Click += messageimage1_Click;                
            }
            init_Font_color();
            saveUISize();
            // Home is the page reloadSize treats as current during the first layout.
            rightNow_Page = SoftwareDefined.UI_Page_Status.Home;
            _StatisticsMain = new StatisticsMain();
            //讀取使用者
            MainForm_MouseUp(null, null);          

            // A result of -1 sends the app to the add-user form. Any other number is loaded as the
            // current user without saving a previous user's query, and the starting page is then
            // selected.
            Properties.Settings.Default.UserNo= _DBObj.findUserNo( Properties.Settings.Default.UserNo);
            if (Properties.Settings.Default.UserNo == -1)
            {
                rightNow_Page = SoftwareDefined.UI_Page_Status.AddNewUser;
                ShowPage(rightNow_Page);
            }
            else {
                _User_Profile = _DBObj.getUserProfile(Properties.Settings.Default.UserNo.ToString());

                changeUser(Properties.Settings.Default.UserNo.ToString(), false);
                F_pb_Click(F_pb_Logo, null); //選中StartingPage
            }
            // Starts the update.xml download; its result arrives in Webclient_DownloadCompleted.
            Check_Version();         
         }

        #region UI     
        /// <summary>
        /// Home page request to return to the starting page. It goes through the logo click so the
        /// same no-user check and page switch apply.
        /// </summary>
        void _UC_Home_event_Go2StartingPage()
        {
            F_pb_Logo_Click(null, null);
        }


        /// <summary>
        /// Switches to Home before forwarding, so the Home page is visible when it receives the
        /// pairing event.
        /// </summary>
        void _StartingPage_event_BLE_Pair()
        {
            F_pb_Click(F_pb_Home, null);
            _UC_Home.event_BLE_Pair();
        }

        /// <summary>
        /// Forwarded as is; unlike pairing and import, it does not change the visible page.
        /// </summary>
        void _StartingPage_event_WatchStop()
        {           
            _UC_Home.event_Watch_stop();
        }


        /// <summary>
        /// Passes the disconnect status to Home without changing the visible page.
        /// </summary>
        void _StartingPage_event_Disconnected(Meter_Connect.Connect_status _Connect_status)
        {
            _UC_Home.event_Disconnected(_Connect_status);
        }

        /// <summary>
        /// Shows Home first, then passes the connection status and the device identifier, either
        /// HID IDs or a BLE MAC, to Home's import.
        /// </summary>
        void _StartingPage_event_Import(Meter_Connect.Connect_status _Connect_status, Meter_Connect.stHID_info V_P_ID_OR_BLE_MAC)
        {
            F_pb_Click(F_pb_Home, null);
            _UC_Home.event_Import(_Connect_status, V_P_ID_OR_BLE_MAC);
        }
        /// <summary>
        /// Query events: the starting page gets its answers from the Home page's matching methods,
        /// and each handler returns whatever Home returns, including the ref outputs.
        /// </summary>
        List<Meter_Connect.stHID_info> _StartingPage_event_OnLineHID()
        {
            return _UC_Home.event_OnLineHID();
        }

        bool _StartingPage_event_ConnectMeter_BLE(string MAC,ref string Project,ref string Submodel)
        {
            return _UC_Home.event_ConnectMeter_BLE(MAC, ref Project, ref Submodel);
        }

        List<TeldalorDevice> _StartingPage_event_OnLinePairDevice()
        {
            return _UC_Home.event_OnLinePairDevice();
        }

        bool _StartingPage_event_keepConnected(Meter_Connect.Connect_status _Connect_status)
        {
            return _UC_Home.event_keepConnected(_Connect_status);
        }

        bool _StartingPage_event_ConnectMeter_HID(Meter_Connect.stHID_info VID_PID,ref string Project,ref string Submodel)
        {
            return _UC_Home.event_ConnectMeter_HID(VID_PID, ref Project, ref Submodel);           
        }
        #endregion
        /// <summary>
        /// Writes seven localized update messages, one per line, into MyUpdate_Language.txt beside
        /// the executable, recreating the file each time. The line order is fixed by the order of
        /// the WriteLine calls, so reordering them changes which line holds which message. Requires
        /// rm to be set.
        /// </summary>
        private void SaveFile2MyLinkUpdate()
        {
            string sMyLinkUpdateMsg = Path.GetDirectoryName(Application.ExecutablePath) + "\\MyUpdate_Language.txt";
            if (File.Exists(sMyLinkUpdateMsg))
                File.Delete(sMyLinkUpdateMsg);
            using (StreamWriter sw = new StreamWriter(sMyLinkUpdateMsg, false, Encoding.UTF8))
            {
                sw.WriteLine(rm.GetString("AU_Update_fail"));
                sw.WriteLine(rm.GetString("AU_Download_progress"));
                sw.WriteLine(rm.GetString("AU_DownLoad_fail"));
                sw.WriteLine(rm.GetString("AU_Internet_fail"));
                sw.WriteLine(rm.GetString("AU_Unzio_fail"));
                sw.WriteLine(rm.GetString("AU_Read_XML_fail"));
                sw.WriteLine(rm.GetString("AU_CRC32_fail"));

                sw.Close();
            }            
        }
        #endregion

        #region new Event Handler


        /// <summary>
        /// Parameterless delegate used to re-invoke LoadMsgUnRead on the UI thread.
        /// </summary>
        private delegate void CallBack_1();
        /// <summary>
        /// Invoke runs this same method synchronously on the form's thread, where it takes the else
        /// branch. Without a current profile the list stays empty. Any exception, such as a
        /// database error, is ignored.
        /// </summary>
        private void LoadMsgUnRead()
        {
            //=== 更新未讀訊息數量 ==== 
            try
            {
                if (this.InvokeRequired)
                {
                    CallBack_1 callback = new CallBack_1(LoadMsgUnRead);
                    this.Invoke(callback, new object[] { });
                }
                else {
                    _MsgRecord = new List<DataBase.MsgRecord>();
                    if (_User_Profile != null)
                    {
                        _MsgRecord = _DBObj.getAllMsg(_User_Profile.UserNo);
                        // Repaints the message icon after the list is reloaded.
                        messageimage1.Refresh();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Handler for the Setting page's Go2HomePage. It stores the manual records and user number
        /// so ShowPage passes them to Home's UC_Home_init, then selects the Home tab.
        /// </summary>
        private void go2Home(List<stMRecords> MRecord, int ManualUserNo)
        {
            ManualRecords = MRecord;
            iManualUserNo = ManualUserNo;
            F_pb_Click(F_pb_Home, null);
            ShowPage(SoftwareDefined.UI_Page_Status.Home);

        }
       

        #endregion

        #region "App Event Handler"
        UP_Internet webclient;     
        #endregion

        #region "Private"
        /// <summary>
        /// Handler for the modify-user page's Go2FirstUser. It rebuilds the user list and messages,
        /// then switches to the first user and opens the starting page. When FindUserNo gives -1,
        /// no switch happens.
        /// </summary>
        private void Go2FirstUser()
        {
            string sUserID = _DBObj.FindFirstUserID();
            int iUserNo = _DBObj.FindUserNo(sUserID);
            Load_UserLast();
            LoadMsgUnRead();
            
            if (iUserNo != -1)
            {
                changeUser(iUserNo.ToString());
                 F_pb_Click(F_pb_Logo, null); //選中StartingPage
            }
        }

        /// <summary>
        /// 新增User 成功後 執行
        /// </summary>
        private void Add_User_Success(int iNo,bool isFastTimeAdd)
        {                   
            // Re-enables the navigation that ShowPage disables while no user exists. StartingPage
            // is stored as the current page so the changeUser call below shows it. A first-time
            // add skips saving the query of the previous UserNo.
            UI_Page_Status(true);
            rightNow_Page = SoftwareDefined.UI_Page_Status.StartingPage;            
            if (isFastTimeAdd)
                changeUser(iNo.ToString(), false);
            else
                changeUser(iNo.ToString());
        }
       
        /// <summary>
        /// 切換使用者
        /// </summary>
        /// <param name="sNo">Item 的編號</param>
        private void changeUser(string sNo)
        {
            // The default path saves the outgoing user's query before switching.
            changeUser(sNo, true);
        }
        /// <summary>
        /// Switches the current user. The combobox passes either a user number as text or "+" for
        /// its add-user item. Units, query filters, messages and reference values are all reloaded
        /// for the new user, then the current page is redrawn with them.
        /// </summary>
        private void changeUser(string sNo,bool bSaveUserQuery)
        {
            List<stUserProfile> uProfile = _DBObj.getAllUserProfile();
            // Nothing happens, not even the save, while the database holds no users.
            if (uProfile.Count <= 0) return;
            // The save must run before UserNo changes below; otherwise the outgoing user's filters
            // would be written under the new user's number.
            if (bSaveUserQuery)
                save2UserQuery();
           
            // The add-user form is shown without changing UserNo or the current page.
            if (sNo == "+")      // -> + 
            {
                ShowPage(SoftwareDefined.UI_Page_Status.AddNewUser);
                return;               
            }
            // Throws FormatException for any text that is not a number. Items come from
            // Load_UserLast, which adds only user numbers and "+".
            Properties.Settings.Default.UserNo = Convert.ToInt32(sNo);
            
            _UserConnect = _DBObj.getUserConnect((int)Properties.Settings.Default.UserNo);

            _User_Profile = _DBObj.getUserProfile(Properties.Settings.Default.UserNo.ToString());
            // Unit settings are taken from the profile and narrowed to byte; Convert.ToByte throws
            // for a value outside 0 to 255.
            Properties.Settings.Default.BG_Unit = Convert.ToByte(_User_Profile.BGUnit);
            Properties.Settings.Default.KET_Unit = Convert.ToByte(_User_Profile.KTUnit);
            Properties.Settings.Default.CHOL_Unit = Convert.ToByte(_User_Profile.CHOLUnit);
            Properties.Settings.Default.UA_Unit = Convert.ToByte(_User_Profile.UAUnit);
            Properties.Settings.Default.LAC_Unit = Convert.ToByte(_User_Profile.LACUnit);
            Properties.Settings.Default.TG_Unit = Convert.ToByte(_User_Profile.TGUnit);
            //未讀訊息
            LoadMsgUnRead();
            // Runs after UserNo is set, because LoadUserQuery reads that number.
            LoadUserQuery();
            // Reference values are loaded by language number, not by user.
            _stReferenceValue = _DBObj.getReferenceValue(Properties.Settings.Default.LangNo);
            // Redraws the page that was current, now with the new user's data.
            ShowPage(rightNow_Page);
        }

        /// <summary>
        /// Copies the user's saved query into Settings: the date range, which measurements are
        /// shown, and which glucose tags filter. save2UserQuery writes the same fields back, so a
        /// new field must be added to both.
        /// </summary>
        private void LoadUserQuery()
        {
            UserQueryClass _uq = _DBObj.Query_UserQuery(Properties.Settings.Default.UserNo);
            Properties.Settings.Default.DatePeriod = _uq.DatePeriod;
            Properties.Settings.Default.QueryFromDay = _uq.FromDate; 
            Properties.Settings.Default.QueryEndDay = _uq.EndDate;  
            Properties.Settings.Default.ActiveBG = _uq.ShowBG;          
            Properties.Settings.Default.ActiveKET = _uq.ShowKET;        
            Properties.Settings.Default.ActiveCHOL = _uq.ShowCHOL;      
            Properties.Settings.Default.ActiveTG = _uq.ShowTG;
            Properties.Settings.Default.ActiveUA = _uq.ShowUA;
            Properties.Settings.Default.ActiveLAC = _uq.ShowLAC;
            Properties.Settings.Default.ActiveA1C = _uq.ShowA1C;        
            Properties.Settings.Default.ActiveD_Carbs = _uq.ShowCarbs;  
            Properties.Settings.Default.ActiveD_Exercise = _uq.ShowExercise;
            Properties.Settings.Default.ActiveD_Medicine = _uq.ShowMedication;
            Properties.Settings.Default.ActiveD_Injection = _uq.ShowInjection;
            Properties.Settings.Default.BGFilter_Gen = _uq.ShowTagGen;
            Properties.Settings.Default.BGFilter_AC = _uq.ShowTagAC;
            Properties.Settings.Default.BGFilter_PC = _uq.ShowTagPC;
            Properties.Settings.Default.BGFilter_Fasting = _uq.ShowTagFasting;
            Properties.Settings.Default.BGFilter_Exercise= _uq.ShowTagExercise;
            Properties.Settings.Default.BGFilter_Bedtime = _uq.ShowTagBedTime;
        }
        private void save2UserQuery()
        {
            // Guards against UserNo -1 or a number no longer present in the database.
            if (!_DBObj.checkUserNo_exist(Properties.Settings.Default.UserNo)) //如果userNo並不存在，則無需Save
                 return;
            UserQueryClass _uq = new UserQueryClass();
            _uq.UserNo = Properties.Settings.Default.UserNo;
            _uq.DatePeriod =Properties.Settings.Default.DatePeriod;
            _uq.FromDate = Properties.Settings.Default.QueryFromDay;
            _uq.EndDate =Properties.Settings.Default.QueryEndDay;
            _uq.ShowBG =Properties.Settings.Default.ActiveBG;
            _uq.ShowKET = Properties.Settings.Default.ActiveKET;
            _uq.ShowCHOL = Properties.Settings.Default.ActiveCHOL;
            _uq.ShowTG = Properties.Settings.Default.ActiveTG;
            _uq.ShowUA = Properties.Settings.Default.ActiveUA;
            _uq.ShowLAC = Properties.Settings.Default.ActiveLAC;
            _uq.ShowA1C = Properties.Settings.Default.ActiveA1C;
            _uq.ShowCarbs = Properties.Settings.Default.ActiveD_Carbs;
            _uq.ShowExercise = Properties.Settings.Default.ActiveD_Exercise;
            _uq.ShowMedication = Properties.Settings.Default.ActiveD_Medicine;
            _uq.ShowInjection = Properties.Settings.Default.ActiveD_Injection;
            _uq.ShowTagGen = Properties.Settings.Default.BGFilter_Gen;
            _uq.ShowTagAC = Properties.Settings.Default.BGFilter_AC;
            _uq.ShowTagPC = Properties.Settings.Default.BGFilter_PC;
            _uq.ShowTagFasting = Properties.Settings.Default.BGFilter_Fasting;
            _uq.ShowTagExercise= Properties.Settings.Default.BGFilter_Exercise;
            _uq.ShowTagBedTime = Properties.Settings.Default.BGFilter_Bedtime;
            _DBObj.Update_UserQuery(_uq);
        }

        /// <summary>
        /// 載入最近一筆修改的USER PROFILE
        /// </summary>
        public void Load_UserLast()
        {
            // Rebuilds the user combobox from the database. Each profile becomes one item, with
            // the user ID as text and the number as value. "+" is added last as the add-user
            // entry, and the saved user is reselected.
            uC_User.Clear_All_Item();   
            List<stUserProfile> uProfile = _DBObj.getAllUserProfile();
            if ((uProfile != null) && (uProfile.Count > 0))
            {
                foreach (var item in uProfile)
                {
                    uC_User.addItem(item.UserID, item.UserNo.ToString());
                }
                uC_User.addItem("+", "+");
                uC_User.setSelect(Settings.Default.UserNo.ToString());
            }
            else {
                // With no users, the add-user form is shown and any pending manual records are
                // dropped.
                ShowPage(SoftwareDefined.UI_Page_Status.AddNewUser);

                if (ManualRecords != null)
                    ManualRecords.Clear();
            }
      
            uC_User.reloadSize();
            // Brought to the front so its dropdown draws over the neighboring controls.
            uC_User.BringToFront();
        }
        /// <summary>
        /// Needs rm from setLocalResource. Load_rmString sets the same two texts again after each
        /// resize.
        /// </summary>
        private void init_Font_color()
        {
            lb_User.Font = SoftwareDefined.font_L_18;
            lb_User.ForeColor = SoftwareDefined.color_black;
            lb_User.Text = rm.GetString("F_User");
            lb_User.BackColor =Color.Transparent;

            lb_Copyright.ForeColor = SoftwareDefined.color_Copyright;
            lb_Copyright.Font = SoftwareDefined.font_L_12;
            lb_Copyright.Text = rm.GetString("F_Copyright");      
        }
        /// <summary>
        /// 從新手教學--》跳到 軟體設定-》 嬗代設定
        /// </summary>
        private void go2BolusSet()
        {
            // Clears the tab highlighting and marks Setting by hand, because the F_pb_Click route
            // would open the general settings page rather than the bolus section.
            initialization_F_PB();
            //選軟體設定
            F_pb_Setting.BackgroundImage = Resources.F_setting_click;
            F_lb_Setting.ForeColor = SoftwareDefined.color_Marker_BackColor_odd;
            ShowPage(SoftwareDefined.UI_Page_Status.SettingBolus);          
        }
        /// <summary>
        /// 切換UI
        /// </summary>
        /// <param name="Page"></param>
        private void ShowPage(SoftwareDefined.UI_Page_Status Page)
        {           
            // Every switch stops the starting page's thread first; within this method, only the
            // StartingPage case starts it again.
            _StartingPage.StopThread();
            DoubleBuffered = true;
            // Removes the previous page from the panel; page objects are reused, not disposed.
            panel1.Controls.Clear();
            // Reloads the current user's profile from the database when the page being left is
            // Setting.
            if (rightNow_Page == SoftwareDefined.UI_Page_Status.Setting)
                _User_Profile = _DBObj.getUserProfile(Properties.Settings.Default.UserNo.ToString()); //假設selfBG不見               
            // AddNewUser acts as an overlay: rightNow_Page keeps the previous page, and isAdd
            // tells reloadSize to resize the add-user form.
            if (Page != SoftwareDefined.UI_Page_Status.AddNewUser)
            {
                rightNow_Page = Page;
                isAdd = false;
            }
            else {
                isAdd = true;            
            }
            switch (Page)
            {
                // Main shows nothing and leaves the panel empty.
                case SoftwareDefined.UI_Page_Status.Main:
                    break;
                case SoftwareDefined.UI_Page_Status.Home:
                    panel1.Controls.Add(_UC_Home);
                    // Home also refreshes the user list and messages, then initializes itself with
                    // any manual records stored by go2Home.
                    Load_UserLast();
                    //未讀訊息
                    LoadMsgUnRead();
                    _UC_Home.UC_Home_init(ManualRecords,iManualUserNo);
                    break;
                case SoftwareDefined.UI_Page_Status.LogBook:
                    panel1.Controls.Add(_LogMain);
                    _LogMain.loadControls();
                    break;
                case SoftwareDefined.UI_Page_Status.Statistics:
                    panel1.Controls.Add(_StatisticsMain);
                    // Statistics always opens on the trend chart.
                    _StatisticsMain.NowStatisticType = StatisticsTypeEnum.Chart;
                    _StatisticsMain.NowChartType = ChartTypeEnum.Trend;
                    _StatisticsMain.loadControls();
                    break;
                case SoftwareDefined.UI_Page_Status.Setting:
                    panel1.Controls.Add(_SettingMain);
                    _SettingMain.loadControls();
                    break;
                case SoftwareDefined.UI_Page_Status.AddNewUser:
                    List<stUserProfile> uProfile = _DBObj.getAllUserProfile();
                    // With no users at all, navigation is disabled so the form cannot be left
                    // until a user exists.
                    if (uProfile.Count == 0)                                       
                        UI_Page_Status(false);//if Empty => means need to add user first
            
                    // Example: with MaxUser 5 and 5 users, the message is the U_Users_Max string
                    // followed by 5, and ShowPage is called again with rightNow_Page, the page
                    // shown before this request.
                    if (uProfile.Count < _sysDefine.MaxUser)
                    {
                         // Clears the tab highlighting, since no tab matches this page.
                         initialization_F_PB();
                        //新增使用者                   
                        _U_User_Main.init();                        
                        panel1.Controls.Add(_U_User_Main);
                    }
                    else {
                        //ShowMsg           
                        G_Tick_MessageBox gm = new G_Tick_MessageBox(rm.GetString("U_Users_Max") + _sysDefine.MaxUser.ToString(), false, 1, false);
                        gm.ShowDialog();
                        ShowPage(rightNow_Page);
                    }                    
                    break;
                case SoftwareDefined.UI_Page_Status.ModifyUser:
                    //修改使用者
                    _UC_ModifyUser.set_UserProfile(_User_Profile);
                    // The device list is looked up by the UserNo in Settings, while the profile
                    // comes from the cached _User_Profile.
                    _UC_ModifyUser.set_DeviceList(_DBObj.getMeterMapping(Settings.Default.UserNo.ToString()));
                    _UC_ModifyUser.reloadSize();
                    panel1.Controls.Add(_UC_ModifyUser);
                    break;
                case SoftwareDefined.UI_Page_Status.MessageList:
                    panel1.Controls.Add(_MsgMain);
                    _MsgMain.loadControls();
                    break;
                case SoftwareDefined.UI_Page_Status.SettingBolus:
                    panel1.Controls.Add(_SettingMain);
                    // Fills the left menu before jumping to the bolus section.
                    _SettingMain.loadLeft();
                    _SettingMain.go2SetBolus();
                    break;
                case SoftwareDefined.UI_Page_Status.StartingPage: 
                    // The thread is started before the control is added; the next ShowPage call
                    // stops it.
                    _StartingPage.StartThread();
                    panel1.Controls.Add(_StartingPage);
                    Load_UserLast();
                    LoadMsgUnRead();
                    break;
            }
        }
      
        /// <summary>
        /// 控制按鈕是否可用
        /// </summary>
        /// <param name="v">true 可點/false不可點</param>
        private void UI_Page_Status(bool v)
        {
            // The chained assignment sets the same value on all of these controls; close, minimize
            // and maximize stay usable either way.
            messageimage1.Enabled = uC_User.Enabled = F_pb_Home.Enabled
                = F_pb_Logbook.Enabled = F_pb_Statistics.Enabled 
                =  F_pb_Modify_User.Enabled = F_pb_Setting.Enabled = v;
            F_pb_Logo.Enabled = v;
            
        }

        /// <summary>
        /// 本地化資源檔
        /// </summary>
        public void setLocalResource(int Lang)
        {
            //設定語系            
            string strLang = "en-US";
            // Falls back to en-US when the language lookup throws, for example for an unknown
            // number.
            try
            { 
            NewPCLink.General.DataBase.Language conf = _DBObj.getLangFromLang(Lang);
            strLang = conf.LangID;
            }
            catch
            {                
            }
            // Both cultures are set on the current thread, which is the UI thread when called from
            // Form1_Load. The ResourceManager then picks strings for CurrentUICulture.
            CultureInfo culture = new CultureInfo(strLang, true);
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            // APPLang becomes the name of the current culture's CompareInfo, for example "en-US"
            // when the fallback is used.
            APPLang= System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Name.ToString(); 
            rm = new ResourceManager("NewPCLink.LocalResource.Teldalor", System.Reflection.Assembly.GetExecutingAssembly());
        
            // 設定語系字串
            F_lb_Home.Text = rm.GetString("F_Home");
            F_lb_Logbook.Text = rm.GetString("F_LogBook");
            F_lb_Statistics.Text = rm.GetString("F_Statistics");
            F_lb_Setting.Text = rm.GetString("F_Setting");

            // Labels are reparented into their picture boxes so their transparent background shows
            // the tab image rather than the form.
            setLocalAndTransparent(F_lb_Home, F_pb_Home, SoftwareDefined.color_white);
            setLocalAndTransparent(F_lb_Logbook, F_pb_Logbook, SoftwareDefined.color_white);
            setLocalAndTransparent(F_lb_Statistics, F_pb_Statistics, SoftwareDefined.color_white);
            setLocalAndTransparent(F_lb_Setting, F_pb_Setting, SoftwareDefined.color_white);

            F_lb_Home.Font = SoftwareDefined.font_L_18;
            F_lb_Logbook.Font = SoftwareDefined.font_L_18;
            F_lb_Statistics.Font = SoftwareDefined.font_L_18;
            F_lb_Setting.Font = SoftwareDefined.font_L_18;
        }
        /// <summary>
        /// 設置label and PictureBox
        /// </summary>
        /// <param name="lb">input Label</param>
        /// <param name="pb">input PictureBox</param>
        private void setLocalAndTransparent(Label lb,PictureBox pb,Color color)
        {
            // Must run while lb.Location is still relative to the form, because subtracting the pb
            // location gives the position inside pb. Example: F_lb_Home at (433, 105) over
            // F_pb_Home at (433, 0) ends at (0, 105).
            lb.Parent = pb;
            lb.BackColor = Color.Transparent;
            lb.Location = new Point(lb.Location.X - pb.Location.X, lb.Location.Y - pb.Location.Y);
            lb.ForeColor = color;
        }
        /// <summary>
        /// 當按按鈕時，將所有圖片還原
        /// </summary>
        private void initialization_F_PB()
        {
            // Resets all four tabs to their unselected images and white text; callers then
            // highlight one tab.
            F_pb_Home.BackgroundImage = Resources.F_home;
            F_pb_Logbook.BackgroundImage = Resources.F_logbook;
            F_pb_Statistics.BackgroundImage = Resources.F_statistics;
            F_pb_Setting.BackgroundImage = Resources.F_setting;


            //字型顏色白色
            F_lb_Home.ForeColor = F_lb_Logbook.ForeColor =F_lb_Statistics.ForeColor =F_lb_Setting.ForeColor = SoftwareDefined.color_white;
     
        }
        /// <summary>
        /// Handler shared by the tab picture boxes, the modify-user icon and the logo; labels come
        /// through F_pb_2_Click. The sender must be a PictureBox, because its Name chooses the
        /// page.
        /// </summary>
        private void F_pb_Click(object sender, EventArgs e)
        {
            // Nothing can be opened before a user exists.
            if (Properties.Settings.Default.UserNo == -1) //如果還沒有戶，則Exit
                return;            
            // Resyncs the combobox to the saved user, undoing a selection such as "+" that did not
            // change UserNo.
            uC_User.setSelect(Properties.Settings.Default.UserNo.ToString());
            PictureBox pb = (PictureBox)sender;
            initialization_F_PB();
            switch (pb.Name)
            {
                case "F_pb_Home":
                    //點選首頁
                    F_pb_Home.BackgroundImage = Resources.F_home_click;
                    F_lb_Home.ForeColor = SoftwareDefined.color_Marker_BackColor_odd;               
                    ShowPage(SoftwareDefined.UI_Page_Status.Home);
                    break;
                case "F_pb_Logbook":
                    //點選日誌
                    F_pb_Logbook.BackgroundImage = Resources.F_logbook_click;
                    F_lb_Logbook.ForeColor = SoftwareDefined.color_Marker_BackColor_odd;
                  
                    ShowPage(SoftwareDefined.UI_Page_Status.LogBook);
                    break;
                case "F_pb_Statistics":
                    //點選統計
                    F_pb_Statistics.BackgroundImage = Resources.F_statistics_click;
                    F_lb_Statistics.ForeColor = SoftwareDefined.color_Marker_BackColor_odd;                
                    ShowPage(SoftwareDefined.UI_Page_Status.Statistics);
                    break;
                case "F_pb_Setting":
                    //點選軟體設定
                    F_pb_Setting.BackgroundImage = Resources.F_setting_click;
                    F_lb_Setting.ForeColor = SoftwareDefined.color_Marker_BackColor_odd;
                    ShowPage(SoftwareDefined.UI_Page_Status.Setting);
                    break;
                // Modify-user and logo leave every tab unhighlighted.
                case "F_pb_Modify_User":
                    //選擇modify User 
                    ShowPage(SoftwareDefined.UI_Page_Status.ModifyUser);
                    break;
                case "F_pb_Logo":
                    //選中 Start page
                    ShowPage(SoftwareDefined.UI_Page_Status.StartingPage);
                    break;
                
            }
        }

        /// <summary>
        /// Handler for closing the add-user form: restores the combobox selection left on "+" and
        /// returns to the starting page.
        /// </summary>
        private void Close_AddNewUser()
        {
            uC_User.setSelect(Properties.Settings.Default.UserNo.ToString());
            ShowPage(SoftwareDefined.UI_Page_Status.StartingPage);
        }
        #endregion

        #region "視窗移動"
        private void F_pb_Min_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;            
        }
        private void MainForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the negated click point in client coordinates. Adding it to the cursor's
            // screen position gives the form location that keeps the grabbed point under the
            // cursor.
            mouse_offset = new Point(-e.X, -e.Y);
        }
        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            // Example: a press at (100, 20) gives an offset of (-100, -20); with the cursor at
            // screen (600, 300), the form moves to (500, 280). The form has no border or title bar
            // to drag by.
            if (e.Button == MouseButtons.Left)
            {
                Point mousePos = Control.MousePosition;
                mousePos.Offset(mouse_offset.X, mouse_offset.Y);
                this.Location = mousePos;
            }
        }


        /// <summary>
        /// Also runs on every mouse release over the form, so after a drag onto a screen whose
        /// working area gives a different ratio, the layout is rescaled. isMax chooses the full
        /// ratio or 0.7 of it, and the icon swaps to match.
        /// </summary>
        private void MainForm_MouseUp(object sender, MouseEventArgs e)
        {
            decimal baseRatio = Public_Function.getRatioBase(Screen.GetWorkingArea(this));
            decimal baseRatio_Second = baseRatio * 0.7m;
            if (isMax == true)
            {
                F_pb_Max.BackgroundImage = Properties.Resources.F_zoom;
                // Skips reloadSize when both the current scale and the cache already equal the new
                // ratio. Example: a ratio of 1.0 twice in a row relays out only once.
                if (dRatioBase == dRatioBase_Max && dRatioBase_Max == baseRatio)
                    return;
                dRatioBase_Max = dRatioBase = baseRatio;
                // Clearing the small-mode cache forces a relayout the next time the smaller mode
                // is chosen.
                dRatioBase_Second = 0;
                reloadSize();
            }
            else
            {
                F_pb_Max.BackgroundImage = Properties.Resources.F_maximum;
                // Example: a full ratio of 1.0 gives 0.7 here. Returning to max afterwards still
                // relays out, because dRatioBase then differs from the maximized cache.
                if (dRatioBase == dRatioBase_Second && dRatioBase_Second == baseRatio_Second)
                    return;
                dRatioBase_Second = dRatioBase = baseRatio_Second;
                reloadSize();
            }
        }
        /// <summary>
        /// Maps each tab label to its picture box so clicking the text behaves like clicking the
        /// image; any other label is ignored.
        /// </summary>
        private void F_pb_2_Click(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            if (lb == F_lb_Home)
                F_pb_Click(F_pb_Home, e);
            if (lb == F_lb_Logbook)
                F_pb_Click(F_pb_Logbook, e);
            if (lb == F_lb_Statistics)
                F_pb_Click(F_pb_Statistics, e);
            if (lb == F_lb_Setting)
                F_pb_Click(F_pb_Setting, e);
        }
        #endregion

        #region "視窗大小"
        /// <summary>
        /// Toggles between the maximized and smaller scale and applies the change immediately.
        /// </summary>
        private void F_pb_Max_Click(object sender, EventArgs e)
        {
            isMax = !isMax;            
            MainForm_MouseUp(null, null);
        }
        /// <summary>
        /// 將原本的大小儲存起來
        /// </summary>
        private void saveUISize()
        {
            // Snapshots the form and each top-level control into a UI_info stored in Tag, which
            // reloadSize reads back as the unscaled reference. Picture boxes are set to stretch so
            // their images follow the scaled size.
            Tag = new UI_info(this);
            BackgroundImageLayout = ImageLayout.Stretch;
            foreach (Control con in this.Controls)
            {
                if (con is PictureBox)
                {
                    (con as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
                    (con as PictureBox).BackgroundImageLayout = ImageLayout.Stretch;
                }
                if (con is UC_Combobox2)
                {
                }
                UI_info ui = new UI_info(con);
                con.Tag = ui;
            }
            // The tab labels are children of their picture boxes after setLocalResource, so the
            // loop over this.Controls misses them. They are tagged here, with locations relative
            // to their picture box.
            messageimage1.Tag = new UI_info(messageimage1);
            F_lb_Setting.Tag = new UI_info(F_lb_Setting);
            F_lb_Statistics.Tag = new UI_info(F_lb_Statistics);
            F_lb_Logbook.Tag = new UI_info(F_lb_Logbook);
            F_lb_Home.Tag = new UI_info(F_lb_Home);
        }
        /// <summary>
        /// 切換視窗大小
        /// </summary>
        public void reloadSize()
        {                  
            // Recomputes every position, size and font from the Tag snapshots at the current
            // dRatioBase. It moves the form to the working area's corner at a scaled 1920 by 1080,
            // then asks each page to resize.
            DoubleBuffered = true;

            //大小/位置
            //windows

               
            lb_User.MinimumSize = new Size(Public_Function.getReSizeLength(lb_User.MinimumSize.Width), 0);
            Location = Screen.GetWorkingArea(this).Location;
            Size = new Size(Public_Function.getReSizeLength(1920), Public_Function.getReSizeLength(1080));
            
            UI_info ui;
            // The combobox and message icon resize their own parts first; their outer bounds are
            // then overwritten from the snapshot like every other control. A control without a
            // UI_info Tag would throw here.
            foreach (Control con in this.Controls)
            {
                //combobox 
                if (con is UC_Combobox2)
                {
                    (con as UC_Combobox2).reloadSize();                    
                }
                if(con is G_MessageImage)
                {
                    (con as G_MessageImage).reloadSize();
                }
                
    
                ui = (UI_info)con.Tag;
                con.Location = Public_Function.getReLocation(ui.getLocalPoint());
                con.Size = Public_Function.getReSize(ui.getSize());
                con.Font = Public_Function.getReFont(ui.getFont());
            }
            // The labels inside the tab picture boxes are scaled separately, relative to their
            // parent.
            ui = (UI_info)F_lb_Setting.Tag;
            F_lb_Setting.Location = Public_Function.getReLocation(ui.getLocalPoint());
            F_lb_Setting.Size = Public_Function.getReSize(ui.getSize());
            F_lb_Setting.Font = Public_Function.getReFont(ui.getFont());
            
            ui = (UI_info)F_lb_Statistics.Tag;
            F_lb_Statistics.Location = Public_Function.getReLocation(ui.getLocalPoint());
            F_lb_Statistics.Size = Public_Function.getReSize(ui.getSize());
            F_lb_Statistics.Font = Public_Function.getReFont(ui.getFont());
            
            ui = (UI_info)F_lb_Logbook.Tag;
            F_lb_Logbook.Location = Public_Function.getReLocation(ui.getLocalPoint());
            F_lb_Logbook.Size = Public_Function.getReSize(ui.getSize());
            F_lb_Logbook.Font = Public_Function.getReFont(ui.getFont());
            
            ui = (UI_info)F_lb_Home.Tag;
            F_lb_Home.Location = Public_Function.getReLocation(ui.getLocalPoint());
            F_lb_Home.Size = Public_Function.getReSize(ui.getSize());
            F_lb_Home.Font = Public_Function.getReFont(ui.getFont());
      
            // Rebuilds the user combobox after the resize.
            Load_UserLast();
            _UC_Home.reloadSize();
            _LogMain.reloadSize();
      
            // Statistics and modify-user are rebuilt only when they are the current page, and the
            // add-user form only while it is open; the other pages always resize.
            if (rightNow_Page == SoftwareDefined.UI_Page_Status.Statistics)
                _StatisticsMain.loadControls();
            else if (rightNow_Page == SoftwareDefined.UI_Page_Status.ModifyUser)
                _UC_ModifyUser.reloadSize();
            if (isAdd)     	
                _U_User_Main.reloadSize();    
            _SettingMain.reloadSize();
            _MsgMain.reloadSize();
            _StartingPage.reloadSize();
            // Runs last because it positions the user row from the final sizes of lb_User and
            // uC_User.
            Load_rmString();   
        }
        private void Load_rmString()
        {
            // Lays out the user row from left to right: the label, a getReSizeLength(6) gap, the
            // combobox, a getReSizeLength(23) gap, the modify icon, another getReSizeLength(6) gap
            // and the message icon, each centered vertically on the one before. Example: a label
            // at y 217 with height 14 and a combobox 150 high give the combobox y = 217 + (14 -
            // 150) / 2 = 149.
            lb_User.Text = rm.GetString("F_User");
            lb_Copyright.Text = rm.GetString("F_Copyright");

            //UC_combobox
            uC_User.Location = new Point(lb_User.Location.X + lb_User.Size.Width+ Public_Function.getReSizeLength(6), lb_User.Location.Y + (lb_User.Size.Height - uC_User.Size.Height) / 2);
      
            F_pb_Modify_User.Location = new Point(uC_User.Location.X + uC_User.Size.Width +Public_Function.getReSizeLength(23), 
                uC_User.Location.Y + (uC_User.Size.Height - F_pb_Modify_User.Size.Height) / 2);
            // The message icon is raised a further getReSizeLength(8) above center.
            messageimage1.Location = new Point(F_pb_Modify_User.Location.X + F_pb_Modify_User.Size.Width + Public_Function.getReSizeLength(6),
                F_pb_Modify_User.Location.Y + (F_pb_Modify_User.Size.Height - messageimage1.Size.Height) / 2 - Public_Function.getReSizeLength(8));
           
        }
        #endregion

        #region "Messageimage圖示"
        /// <summary>
        /// Same no-user guard as the tabs. The tab highlighting is cleared after the switch because
        /// the message list matches no tab.
        /// </summary>
        private void messageimage1_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.UserNo == -1) //如果還沒有戶，則Exit
                return;            
            ShowPage(SoftwareDefined.UI_Page_Status.MessageList);          
            initialization_F_PB();
        }
        #endregion

        /// <summary>
        /// Downloads update.xml from UpdateBaseUrl plus the company name into the executable's
        /// folder. The second entry is empty here, whereas the updater package download passes its
        /// CRC32 in that slot.
        /// </summary>
        private void Check_Version()
        {
            List<string[]> _File = new List<string[]>();
            _File.Add(new string[] { "update.xml", ""});
            webclient.downloadFile(Settings.Default.UpdateBaseUrl + Application.CompanyName + "/", _File, Path.GetDirectoryName(Application.ExecutablePath));
        }

        /// <summary>
        /// Called after update.xml downloads; clears the previous server version before parsing the
        /// file.
        /// </summary>
        public void NewVersion()
        {
            sVer_xml = "";
            Load_XML(sPath + "\\update.xml", ref sVer_xml);
        }
        public  static void ThreadProc()
        {
        }

        /// <summary>
        /// true以Server的，false以Local的
        /// </summary>
        /// <param name="_Service">_Service</param>
        /// <param name="_PC">_PC</param>
        /// <returns>true以Server的，false以Local的</returns>
        private bool Compare_Ver(string[] _Service, string[] _PC)
        {
            // Both arrays are padded to four parts with "0", and only the server's part count is
            // compared. Example: server 1.2.10 against local 1.2.9 returns true at the third part;
            // equal versions return false.
            int length = _Service.Length;
            string[] _Server = new string[4] { "0", "0", "0", "0" };
            string[] _Local = new string[4] { "0", "0", "0", "0" };
            for (int i=0; i < _Service.Length; i++)
            {
                _Server[i] = _Service[i];
            }
            for (int j = 0; j < _PC.Length; j++)
            {
                _Local[j] = _PC[j];
            }

            for (int i = 0; i < length; i++)
            {
                if (Convert.ToInt32(_Server[i]) > Convert.ToInt32(_Local[i]))
                    return true;
                if (Convert.ToInt32(_Server[i]) < Convert.ToInt32(_Local[i]))
                    return false;
                else
                    continue;
            } 
            return false;
        }

        private void Load_XML(string xml_File, ref string sVer)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver keeps the XML loader from fetching external resources such as
                // DTDs.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xml_File);

                // A missing node or empty element throws and is caught below, ending the check
                // silently.
                sVer = xmlDoc.SelectSingleNode("SolleNor/Update/LatestVersion").ChildNodes[0].Value;
                string strSolleNorUpdateVer = xmlDoc.SelectSingleNode("SolleNor/SolleNorUpdate/LatestVersion").ChildNodes[0].Value;
                string strSolleNorUpdateCRC32 = xmlDoc.SelectSingleNode("SolleNor/SolleNorUpdate/CRC32").ChildNodes[0].Value;
                // Stays 0.0 when the updater executable's version cannot be read, so any server
                // version above zero triggers a download.
                string sPCVer = "0.0";
                try
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(sPath, "SolleNor_Update.exe"));
                    sPCVer = versionInfo.FileVersion;
                }
                catch { }
                
                // When the updater is out of date, its package is downloaded first. The completion
                // handler is swapped so the next Success shows the version prompt instead of
                // parsing update.xml again. Otherwise the prompt is checked directly.
                if (Compare_Ver(strSolleNorUpdateVer.Split('.'), sPCVer.Split('.')))//update process
                {                   
                    webclient.DownloadCompleted -= Webclient_DownloadCompleted;
                    webclient.DownloadCompleted += Completed_downloadUpdate;
                    List<string[]> _File = new List<string[]>();
                    _File.Add(new string[] { "SolleNor_Update.zip", strSolleNorUpdateCRC32 });
                    webclient.downloadFile(Settings.Default.UpdateBaseUrl + Application.CompanyName + "/", _File, Path.GetDirectoryName(Application.ExecutablePath));
                }
                else
                { checkShowUpdata_Form(); }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        /// <summary>
        /// Offers the update only when the server's application version is higher than
        /// ProductVersion.
        /// </summary>
        private void checkShowUpdata_Form()
        {
            //詢問是否下載
           if (Compare_Ver(sVer_xml.Split('.'), Application.ProductVersion.Split('.')))
            {
                UP_Form_checkVer up_check = new UpDate.UP_Form_checkVer();
                up_check.setVersion(Application.ProductVersion, sVer_xml);
                up_check.StartPosition = FormStartPosition.CenterScreen;
                up_check.ShowInTaskbar = false;
                DialogResult res;
                res = up_check.ShowDialog();
                if (res == DialogResult.Yes)
                {
                    up_check.Close();
                    // Set before Close so FormClosing keeps update.xml for the updater. Close runs
                    // the closing handlers, including the database close, before the messages file
                    // is written and the updater process is started.
                    bRunUpdate = true;
                    Close();
                    SaveFile2MyLinkUpdate();
                    Process.Start(Path.Combine(sPath, "SolleNor_Update.exe"));

                }
                else
                {
                    up_check.Close();
                }
            }
        }
      
        /// <summary>
        /// 下載進度Event
        /// </summary>
        /// <param name="_Progress">進度%</param>
        private void Webclient_DownloadProgress(int _Progress)
        {
        }

        /// <summary>
        /// 下載完成Event
        /// </summary>
        /// <param name="_Status"></param>
        private void Webclient_DownloadCompleted(UP_Internet.Status _Status)
        {
            // Only Success matters for the update.xml download; every failure ends the check
            // without a message.
            switch (_Status)
            {
                case UP_Internet.Status.Success:
                    NewVersion();
                    break;
                case UP_Internet.Status.Download_Failure:
                    break;
                case UP_Internet.Status.Disconnection:
                    break;
                case UP_Internet.Status.Unzipfailed:
                    break;
                case UP_Internet.Status.Backup_failed:
                    break;
            }
        }
        private void Completed_downloadUpdate(UP_Internet.Status _Status)
        {
            // Result of the updater package download: Success leads to the version prompt, and
            // each failure shows its localized message through ShowMsg.
            switch (_Status)
            {
                case UP_Internet.Status.Success:
                    //MyLinkUpdate Process
                    checkShowUpdata_Form();                  
                    break;
                case UP_Internet.Status.Download_Failure:
                    ShowMsg(rm.GetString("AU_DownLoad_fail"));
                    break;
                case UP_Internet.Status.Disconnection:
                    ShowMsg(rm.GetString("AU_Internet_fail"));
                    break;
                case UP_Internet.Status.Unzipfailed:
                    ShowMsg(rm.GetString("AU_Unzio_fail"));
                    break;
                case UP_Internet.Status.Backup_failed:
                    ShowMsg(rm.GetString("AU_Update_fail"));
                    break;
                case UP_Internet.Status.ZipCRC32_failed:
                    ShowMsg(rm.GetString("AU_CRC32_fail"));
                    break;
            }
        }
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        /// <summary>
        /// 顯示訊息
        /// </summary>
        /// <param name="MSG">訊息</param>
        private void ShowMsg(string MSG)
        {
            // After the first message, later calls return without showing anything, since nothing
            // in this form resets bShowError.
            if (bShowError) return;
            else bShowError = true;
            G_Tick_MessageBox gm = new G_Tick_MessageBox(MSG, false, 1, false);
            gm.StartPosition = FormStartPosition.Manual;
            // Centered by hand on the Default form's bounds. Example: a form at (0, 0) sized 1920
            // by 1080 and a 400 by 200 dialog give (760, 440).
            gm.Location = new Point(Default.Location.X + (Default.Size.Width - gm.Size.Width) / 2, Default.Location.Y + (Default.Size.Height - gm.Size.Height) / 2);
            gm.ShowDialog();
        }

        /// <summary>
        /// 使用者資料
        /// </summary>
        private class UserData
        {
            /// <summary>
            /// Name and ID pair, set once in the constructor and exposed read-only through the
            /// properties below.
            /// </summary>
            private string name;
            private int id;
            public UserData(string Name, int Id)
            {
                name = Name;
                id = Id;
            }
            public string Name
            {
                get { return name; }
            }
            public int Id
            {
                get { return id; }
            }
        }
    }
}
