/*
 * Shows the detail page for one stored message and lets the user go back to the message list or
 * delete the message. Msg calls loadMsg, which reads the record for the user number and message id
 * kept in Settings. It formats the start, end and creation dates and the creation time according
 * to the saved date and time formats. Msg then writes the notice text into a rich text box and
 * colours any web addresses in it. The paint handlers draw rounded grey and white boxes. The
 * constructor records each control's starting size and position, and reloadSize later scales from
 * those records and calls Msg again.
 */
using NewPCLink.General;
using static NewPCLink.General.DataBase;
using NewPCLink.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NewPCLink.HOME
{
    public class H_MsgDetail : UserControl
    {
        /// <summary>
        /// Holds the record last loaded by loadMsg. When the lookup returns null, Msg stops early
        /// and the formatted strings below keep their earlier values.
        /// </summary>
        private MsgRecord _MsgRecord;
        /// <summary>
        /// Formatted values written by loadMsg and read by Msg. They are only current after a load
        /// whose record was not null.
        /// </summary>
        private string startdate;
        private string enddate;
        private string calendardate;
        private string Time;
        private string symbol;
        private int Hour;
        private Panel p_Msg;
        private RichTextBox rtb_Text;
        private Label l_Time;
        private Label l_Calendar;
        private PictureBox pb_Time;
        private PictureBox pb_Calendar;
        private PictureBox pb_Bar;
        private PictureBox pb_Msg;
        private PictureBox pb_Back;
        private PictureBox pb_Delete;

        /// <summary>
        /// Neither event is checked for null before it is invoked, so the host must subscribe to
        /// both before the back or delete image is clicked.
        /// </summary>
        internal delegate void Refresh_Event();
        internal event Refresh_Event loadUnRead;
        internal delegate void changePage_Event();
        internal event changePage_Event goMsgList;
        /// <summary>
        /// Base font for the labels and the rich text. reloadSize resets it before it rescales the
        /// controls inside p_Msg.
        /// </summary>
        private Font f = SoftwareDefined.font_L_16;
        private Process p = new Process();
        /// <summary>
        /// Container owned by this control and released in Dispose.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Init must run before saveUISize, because the image sizes and positions set in Init
        /// become the baseline that reloadSize later scales from.
        /// </summary>
        public H_MsgDetail()
        {
            InitializeComponent();
            Init();
            saveUISize();
        }

        /// <summary>
        /// Puts the images on the picture boxes and sizes each box to its image at 100% (96 DPI).
        /// The labels get the base font.
        /// </summary>
        private void Init()
        {
            this.pb_Back.Image = Resources.L_Previous;
            this.pb_Delete.Image = Resources.U_delete_click;
            this.pb_Calendar.Image = Resources.L_Calendar;
            this.pb_Time.Image = Resources.L_Time;

            //計算各元件大小
            //DPI= 96，縮放比例設定@96(100%)
            this.pb_Back.Size = new Size(pb_Back.Image.Size.Width, pb_Back.Image.Size.Height);
            // This fixed position replaces the designer value, and saveUISize records it as the
            // baseline for the back image.
            this.pb_Back.Location = new Point(33, 33);
            this.pb_Calendar.Size = new Size(pb_Calendar.Image.Size.Width, pb_Calendar.Image.Size.Height);
            this.pb_Time.Size = new Size(pb_Time.Image.Size.Width, pb_Time.Image.Size.Height);
            this.l_Calendar.Font = this.f;
            this.l_Time.Font = this.f;
        }

        /// <summary>
        /// Splits each stored date on '.' with parts in the order year, month, day, and splits the
        /// time on ':' with parts in the order hour, minute. It then rebuilds them for display.
        /// Dates and times are shown only after Msg copies these fields into the labels.
        /// </summary>
        public void loadMsg()
        {
            _MsgRecord = new MsgRecord();
            // Looks up the message by the current user number and the selected message id. A null
            // result leaves all formatted fields unchanged.
            _MsgRecord = MainForm._DBObj.getMsgRecords(Settings.Default.UserNo, Settings.Default.Msg_ID);
            if (_MsgRecord != null)
            {
                string[] date1 = _MsgRecord.StartDate.Split('.');                                                       // 取得startdate字串分割成一個array
                string[] date2 = _MsgRecord.EndDate.Split('.');
                string[] date3 = _MsgRecord.CreateDate.Split('.');
                string[] time1 = _MsgRecord.CreateTime.Split(':');
                if (Settings.Default.DateFormat == "0")                                                                //判斷日期格式為 Month/ Day/ Year 型態
                {

                    // Month-first order: a date stored as Y.M.D becomes M, D, Y with the ST_Slash
                    // resource text between the parts. Each stored date needs at least three
                    // '.'-separated parts, or the indexing here throws.
                    startdate = date1[1] + MainForm.rm.GetString("ST_Slash") + date1[2] + MainForm.rm.GetString("ST_Slash") + date1[0];       // 重組日期格式
                    enddate = date2[1] + MainForm.rm.GetString("ST_Slash") + date2[2] + MainForm.rm.GetString("ST_Slash") + date2[0];
                    calendardate = date3[1] + MainForm.rm.GetString("ST_Slash") + date3[2] + MainForm.rm.GetString("ST_Slash") + date3[0];
                }
                else                                                                                                  // 若無 則日期格式為 Day/ Month/ Year 型態 
                {
                    // Day-first order: Y.M.D becomes D, M, Y with the same separator.
                    startdate = date1[2] + MainForm.rm.GetString("ST_Slash") + date1[1] + MainForm.rm.GetString("ST_Slash") + date1[0];
                    enddate = date2[2] + MainForm.rm.GetString("ST_Slash") + date2[1] + MainForm.rm.GetString("ST_Slash") + date2[0];
                    calendardate = date3[2] + MainForm.rm.GetString("ST_Slash") + date3[1] + MainForm.rm.GetString("ST_Slash") + date3[0];
                }

                if (Settings.Default.TimeFormat == "0")                                                                 // 判斷時間格式為 24- hour 
                {
                    // Keeps only hour and minute, so any seconds field is dropped. Leading zeros
                    // stay as stored.
                    Time = time1[0] + ":" + time1[1];
                }
                else                                                                                                  // 若無 則時間格式為 12- hour 
                {
                    // Convert.ToInt32 throws on an hour that is not numeric. The three branches
                    // cover below 12, above 12 and exactly 12.
                    if (Convert.ToInt32(time1[0]) < 12)
                    {
                        Hour = Convert.ToInt32(time1[0]);
                        if (Hour == 0)
                        {
                            // Midnight is shown as 12 with the AM text, so hour 0 → 12 AM.
                            Hour = 12;
                        }
                        symbol = MainForm.rm.GetString("H_AM");
                    }
                    else if (Convert.ToInt32(time1[0]) > 12)
                    {
                        // Afternoon hours lose 12, so 15:30 gives Hour 3 and the PM text.
                        Hour = Convert.ToInt32(time1[0]) - 12;
                        symbol = MainForm.rm.GetString("H_PM");
                    }
                    else if (Convert.ToInt32(time1[0]) == 12)
                    {
                        // Noon stays 12 but takes the PM text.
                        Hour = Convert.ToInt32(time1[0]);
                        symbol = MainForm.rm.GetString("H_PM");
                    }
                    // The result has spaces around the colon. For example, 15:30 → "3 : 30" plus
                    // the PM resource string.
                    Time = Hour.ToString() + " : " + time1[1] + " " + symbol;
                }
            }


        }
        /// <summary>
        /// Builds the notice text, fills the date and time labels, and styles the text. It returns
        /// without changing anything shown when no record is found.
        /// </summary>
        public void Msg()
        {
            // Reduces flicker while the text and labels are rewritten.
            this.DoubleBuffered = true;
            loadMsg();
            if (_MsgRecord == null)
            {
                return;
            }
            // The text comes out as H_Notice, a space, start - end, a space, H_NoticeSecond, the
            // amount, then H_NoticeThird, H_NoticeForth and H_NoticeFifth on their own lines, then
            // H_MsgLink.
            string part1 = MainForm.rm.GetString("H_Notice");
            string part2 = startdate;
            string part3 = " - ";
            string part4 = enddate;
            string part5 = MainForm.rm.GetString("H_NoticeSecond");
            int part6 = _MsgRecord.Amount;
            string part7 = " " + MainForm.rm.GetString("H_NoticeThird") + "\n"
                + MainForm.rm.GetString("H_NoticeForth") + "\n"
                + MainForm.rm.GetString("H_NoticeFifth") + "\n";
            string part8 = MainForm.rm.GetString("H_MsgLink");
            // Collapses the selection to the start before the text is replaced, so no old
            // selection range carries over.
            this.rtb_Text.Select(0, 0);
            this.rtb_Text.Text = string.Format("{0}", part1) + " " + string.Format("{0}{1}{2} {3}{4}{5}{6}", part2, part3, part4, part5, part6, part7, part8);
            this.l_Calendar.Text = calendardate;
            this.l_Time.Text = Time;

            this.rtb_Text.SelectionStart = 0;
            // Selects everything except the trailing H_MsgLink text, gives it the scaled base font
            // and protects it from editing. The link line is styled only by the pass below.
            this.rtb_Text.SelectionLength = this.rtb_Text.Text.Length - part8.Length;                          // 選取 rtb所有文字資料範圍
            this.rtb_Text.SelectionFont = Public_Function.getReFont(f);
            this.rtb_Text.SelectionProtected = true;                                                            // 改變文字樣式


            //Link 超連結
            MatchCollection matchCollection = Regex.Matches(rtb_Text.Text, @"(www[^ \s]+|http[^ \s]+)([\s]|$)", RegexOptions.IgnoreCase);
            for (int i = 0; i < matchCollection.Count; i++)
            {
                // Find selects the first occurrence of the matched text. If the same address
                // appears twice, the first place is restyled each time and later copies keep the
                // default look.
                if (rtb_Text.Find(matchCollection[i].Value, RichTextBoxFinds.None) > -1)
                {
                    this.rtb_Text.SelectionFont = Public_Function.getReFont(f);                             // 改變超連結樣式
                    this.rtb_Text.SelectionColor = Color.FromArgb(0, 0, 255);
                    this.rtb_Text.SelectionProtected = true;
                }
            }
        }
        #region Paint畫白框
        /// <summary>
        /// Fills the outer panel with a grey rounded rectangle. Lines are joined by quarter arcs
        /// whose bounding square is roundRadiu wide, so the visible corner radius is half that, 10
        /// pixels here. CloseAllFigures joins the last arc back to the top line.
        /// </summary>
        private void p_Msg_Paint(object sender, PaintEventArgs e)
        {
            Pen pen0 = new Pen(SoftwareDefined.color_SFGray, 8);
            GraphicsPath gp0 = new GraphicsPath();
            Rectangle RectForRound = this.p_Msg.ClientRectangle;
            int roundRadiu = 20;
            gp0.AddLine(RectForRound.Left + roundRadiu - 15,
                   RectForRound.Top - 1,
                   RectForRound.Right - roundRadiu,
                   RectForRound.Top - 1);   // 上邊線
            gp0.AddArc(RectForRound.Right - roundRadiu,
               RectForRound.Top - 1,
               roundRadiu,
               roundRadiu,
               270F,
               90F); // 右上角
            gp0.AddLine(RectForRound.Right,
               RectForRound.Top + roundRadiu,
               RectForRound.Right,
               RectForRound.Bottom - roundRadiu);  //右邊線
            gp0.AddArc(RectForRound.Right - roundRadiu,
               RectForRound.Bottom - roundRadiu,
               roundRadiu,
               roundRadiu,
               0,
               90F);  //右下角
            gp0.AddLine(RectForRound.Right - roundRadiu,
               RectForRound.Bottom,
               RectForRound.Left + roundRadiu,
               RectForRound.Bottom);  //下邊線
            gp0.AddArc(RectForRound.Left - 1,
               RectForRound.Bottom - roundRadiu,
               roundRadiu,
               roundRadiu,
               90F,
               90F);  //左下角
            gp0.AddLine(RectForRound.Left - 1,
               RectForRound.Top + roundRadiu,
               RectForRound.Left - 1,
               RectForRound.Bottom - roundRadiu);  //左邊線
            gp0.AddArc(RectForRound.Left - 1,
               RectForRound.Top - 1,
               roundRadiu,
               roundRadiu,
               180F,
               90F);     //左上角
            gp0.CloseAllFigures();

            e.Graphics.FillPath(new SolidBrush(SoftwareDefined.color_SFGray), gp0);
        }
        /// <summary>
        /// Resizes and moves the inner picture box to sit 4 pixels inside the panel on every side,
        /// then fills it white with smaller corners. That leaves a 4-pixel grey border from
        /// p_Msg_Paint visible around it. For a 791×410 panel the box becomes 783×402 at (4,4).
        /// </summary>
        private void pb_Msg_Paint(object sender, PaintEventArgs e)
        {
            Pen pen0 = new Pen(SoftwareDefined.color_white, 8);
            Pen pen1 = new Pen(SoftwareDefined.color_SFGray, 4);
            this.pb_Msg.Size = new Size(this.p_Msg.Size.Width - 8, this.p_Msg.Size.Height - 8);
            this.pb_Msg.Location = new Point(4, 4);

            GraphicsPath gp0 = new GraphicsPath();
            Rectangle RectForRound = this.pb_Msg.ClientRectangle;
            int roundRadiu = 10;
            gp0.AddLine(RectForRound.Left + roundRadiu - 15,
                   RectForRound.Top - 1,
                   RectForRound.Right - roundRadiu,
                   RectForRound.Top - 1);   // 上邊線
            gp0.AddArc(RectForRound.Right - roundRadiu,
               RectForRound.Top - 1,
               roundRadiu,
               roundRadiu,
               270F,
               90F); // 右上角
            gp0.AddLine(RectForRound.Right,
               RectForRound.Top + roundRadiu,
               RectForRound.Right,
               RectForRound.Bottom - roundRadiu);  //右邊線
            gp0.AddArc(RectForRound.Right - roundRadiu,
               RectForRound.Bottom - roundRadiu,
               roundRadiu,
               roundRadiu,
               0,
               90F);  //右下角
            gp0.AddLine(RectForRound.Right - roundRadiu,
               RectForRound.Bottom,
               RectForRound.Left + roundRadiu,
               RectForRound.Bottom);  //下邊線
            gp0.AddArc(RectForRound.Left - 1,
               RectForRound.Bottom - roundRadiu,
               roundRadiu,
               roundRadiu,
               90F,
               90F);  //左下角
            gp0.AddLine(RectForRound.Left - 1,
               RectForRound.Top + roundRadiu,
               RectForRound.Left - 1,
               RectForRound.Bottom - roundRadiu);  //左邊線
            gp0.AddArc(RectForRound.Left - 1,
               RectForRound.Top - 1,
               roundRadiu,
               roundRadiu,
               180F,
               90F);     //左上角
            gp0.CloseAllFigures();
            e.Graphics.FillPath(new SolidBrush(SoftwareDefined.color_white), gp0);
        }
        /// <summary>
        /// Same rounded grey fill as p_Msg_Paint, but for any rectangle the caller passes in. The
        /// corner bounding square is 20.
        /// </summary>
        private void paintRoundFill(Rectangle rect, PaintEventArgs e)
        {
            Pen pen0 = new Pen(SoftwareDefined.color_SFGray, 8);
            GraphicsPath gp0 = new GraphicsPath();
            int roundRadiu = 20;
            gp0.AddLine(rect.Left + roundRadiu - 15,
                   rect.Top - 1,
                   rect.Right - roundRadiu,
                   rect.Top - 1);   // 上邊線
            gp0.AddArc(rect.Right - roundRadiu,
               rect.Top - 1,
               roundRadiu,
               roundRadiu,
               270F,
               90F); // 右上角
            gp0.AddLine(rect.Right,
               rect.Top + roundRadiu,
               rect.Right,
               rect.Bottom - roundRadiu);  //右邊線
            gp0.AddArc(rect.Right - roundRadiu,
               rect.Bottom - roundRadiu,
               roundRadiu,
               roundRadiu,
               0,
               90F);  //右下角
            gp0.AddLine(rect.Right - roundRadiu,
               rect.Bottom,
               rect.Left + roundRadiu,
               rect.Bottom);  //下邊線
            gp0.AddArc(rect.Left - 1,
               rect.Bottom - roundRadiu,
               roundRadiu,
               roundRadiu,
               90F,
               90F);  //左下角
            gp0.AddLine(rect.Left - 1,
               rect.Top + roundRadiu,
               rect.Left - 1,
               rect.Bottom - roundRadiu);  //左邊線
            gp0.AddArc(rect.Left - 1,
               rect.Top - 1,
               roundRadiu,
               roundRadiu,
               180F,
               90F);     //左上角
            gp0.CloseAllFigures();
            e.Graphics.FillPath(new SolidBrush(SoftwareDefined.color_SFGray), gp0);
        }
        /// <summary>
        /// Draws the grey rounded strip behind the date and time icons, over the white message
        /// area.
        /// </summary>
        private void pb_Bar_Paint(object sender, PaintEventArgs e)
        {
            this.paintRoundFill(this.pb_Bar.ClientRectangle, e);
        }
        #endregion

        /// <summary>
        /// Runs when the rich text box reports a clicked link. It starts a process with a fixed web
        /// address as the file name and the clicked link text as the argument.
        /// </summary>
        private void rtb_Text_LinkClicked(object sender, LinkClickedEventArgs e)                //在文字框中填超連結使用  先帶入網址 再跳視窗
        {
            System.Diagnostics.Process.Start(@"https://vendor.example/multiple-parameters-monitoring-system/", e.LinkText);            //執行超連結之官網網址  
        }


        /// <summary>
        /// Back action: refreshes the unread count first, then asks the host to switch to the
        /// message list.
        /// </summary>
        private void pb_b_Click(object sender, EventArgs e)
        {
            this.DoubleBuffered = true;                                                             //加速視窗的loading速度

            this.loadUnRead.Invoke();                                                                //消除訊息list頁面中 未讀訊息的訊息通知數字
            this.goMsgList.Invoke();                                                                 //顯示訊息list頁面
        }
        /// <summary>
        /// Deletes the current message for the current user. It shows a modal notice that blocks
        /// until it is closed, then raises the same two events as the back action so the list and
        /// unread count reflect the deletion.
        /// </summary>
        private void pb_Delete_Click(object sender, EventArgs e)
        {
            MainForm._DBObj.Delete_Msg(Settings.Default.UserNo, Settings.Default.Msg_ID);
            G_Tick_MessageBox dl = new G_Tick_MessageBox(MainForm.rm.GetString("H_DeleteSuccess"), true, 1, false);
            dl.ShowDialog();
            this.loadUnRead.Invoke();
            this.goMsgList.Invoke();

        }
        //紀錄每個UI item的初始大小與位置
        private void saveUISize()
        {
            // Each Tag receives a UI_info snapshot of the control. reloadSize reads the size,
            // position and font back from these snapshots.
            this.Tag = new UI_info(this);        // 本身大小
            this.p_Msg.Tag = new UI_info(p_Msg);
            this.pb_Back.Tag = new UI_info(pb_Back);
            this.pb_Delete.Tag = new UI_info(pb_Delete);
            this.rtb_Text.Tag = new UI_info(rtb_Text);

            // Covers only the direct children of this control, which includes p_Msg, pb_Back and
            // pb_Delete again. Their Tags are rebuilt with the same snapshot. Picture boxes are
            // switched to stretch so images follow any later resize.
            foreach (Control c in this.Controls)                                              //control包含textbox combobox picturebox 等 這一段是將所有的物件大小全部做轉換
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info ui = new UI_info(c);
                c.Tag = ui;
            }
            // Records a snapshot for each control inside the panel, including rtb_Text again.
            // reloadSize relies on every child of p_Msg having one.
            foreach (Control c in this.p_Msg.Controls)                                              //control包含textbox combobox picturebox 等 這一段是將所有的物件大小全部做轉換
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info ui = new UI_info(c);
                c.Tag = ui;
            }
        }

        //依照DPI Scaling Factor等比例縮放
        internal void reloadSize()
        {
            // Stretch modes are set again so the back image and panel background scale with the
            // new sizes.
            this.p_Msg.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_Back.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_Back.BackgroundImageLayout = ImageLayout.Stretch;

            //討論出來有兩種做法，不精確！或是不規則縮放
            this.Size = Public_Function.getReSize(((UI_info)this.Tag).getSize());
            this.p_Msg.Size = Public_Function.getReSize(((UI_info)this.p_Msg.Tag).getSize());
            this.pb_Back.Size = Public_Function.getReSize(((UI_info)this.pb_Back.Tag).getSize());
            this.pb_Delete.Size = Public_Function.getReSize(((UI_info)this.pb_Delete.Tag).getSize());
            this.rtb_Text.Font = Public_Function.getReFont(((UI_info)this.rtb_Text.Tag).getFont());

            this.f = SoftwareDefined.font_L_16;
            // Every control inside the panel is moved, resized and given the scaled base font from
            // its own snapshot. This would fail for a child added after saveUISize, since its Tag
            // holds no snapshot.
            foreach (Control c in this.p_Msg.Controls)
            {
                UI_info ui = (UI_info)c.Tag;
                c.Location = Public_Function.getReLocation(ui.getLocalPoint());
                c.Size = Public_Function.getReSize(ui.getSize());
                c.Font = Public_Function.getReFont(this.f);
            }

            // Msg rebuilds the text after the fonts change, so the per-range styling uses the
            // rescaled font. The outer positions are set afterwards.
            this.Msg();
            this.p_Msg.Location = Public_Function.getReLocation(((UI_info)this.p_Msg.Tag).getLocalPoint());
            this.pb_Back.Location = Public_Function.getReLocation(((UI_info)this.pb_Back.Tag).getLocalPoint());
            this.pb_Delete.Location = Public_Function.getReLocation(((UI_info)this.pb_Delete.Tag).getLocalPoint());
            
        }

        /// <summary>
        /// Releases the components container when disposing, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout at 96 DPI. Controls added earlier sit in front, so rtb_Text is frontmost
        /// in the panel and pb_Msg, added last, is drawn behind the others as the white background.
        /// </summary>
        private void InitializeComponent()
        {
            this.p_Msg = new Panel();
            this.rtb_Text = new RichTextBox();
            this.l_Time = new Label();
            this.l_Calendar = new Label();
            this.pb_Time = new PictureBox();
            this.pb_Calendar = new PictureBox();
            this.pb_Bar = new PictureBox();
            this.pb_Msg = new PictureBox();
            this.pb_Back = new PictureBox();
            this.pb_Delete = new PictureBox();
            this.p_Msg.SuspendLayout();
            ((ISupportInitialize)(this.pb_Time)).BeginInit();
            ((ISupportInitialize)(this.pb_Calendar)).BeginInit();
            ((ISupportInitialize)(this.pb_Bar)).BeginInit();
            ((ISupportInitialize)(this.pb_Msg)).BeginInit();
            ((ISupportInitialize)(this.pb_Back)).BeginInit();
            ((ISupportInitialize)(this.pb_Delete)).BeginInit();
            this.SuspendLayout();
            // 
            // p_Msg
            // 
            this.p_Msg.Controls.Add(this.rtb_Text);
            this.p_Msg.Controls.Add(this.l_Time);
            this.p_Msg.Controls.Add(this.l_Calendar);
            this.p_Msg.Controls.Add(this.pb_Time);
            this.p_Msg.Controls.Add(this.pb_Calendar);
            this.p_Msg.Controls.Add(this.pb_Bar);
            this.p_Msg.Controls.Add(this.pb_Msg);
            this.p_Msg.Location = new Point(494, 123);
            this.p_Msg.Name = "p_Msg";
            this.p_Msg.Size = new Size(791, 410);
            this.p_Msg.TabIndex = 0;
            this.p_Msg.Paint += new PaintEventHandler(this.p_Msg_Paint);
            // 
            // rtb_Text
            // 
            this.rtb_Text.BackColor = Color.White;
            this.rtb_Text.BorderStyle = BorderStyle.None;
            this.rtb_Text.Location = new Point(30, 129);
            this.rtb_Text.Name = "rtb_Text";
            this.rtb_Text.Size = new Size(731, 243);
            this.rtb_Text.TabIndex = 6;
            this.rtb_Text.Text = "";
            this.rtb_Text.LinkClicked += new LinkClickedEventHandler(this.rtb_Text_LinkClicked);
            // 
            // l_Time
            // 
            this.l_Time.AutoSize = true;
            this.l_Time.Location = new Point(533, 58);
            this.l_Time.Name = "l_Time";
            this.l_Time.Size = new Size(33, 12);
            this.l_Time.TabIndex = 5;
            this.l_Time.Text = "label2";
            // 
            // l_Calendar
            // 
            this.l_Calendar.AutoSize = true;
            this.l_Calendar.Location = new Point(239, 58);
            this.l_Calendar.Name = "l_Calendar";
            this.l_Calendar.Size = new Size(33, 12);
            this.l_Calendar.TabIndex = 4;
            this.l_Calendar.Text = "label1";
            // 
            // pb_Time
            // 
            this.pb_Time.Location = new Point(487, 55);
            this.pb_Time.Name = "pb_Time";
            this.pb_Time.Size = new Size(42, 38);
            this.pb_Time.TabIndex = 3;
            this.pb_Time.TabStop = false;
            // 
            // pb_Calendar
            // 
            this.pb_Calendar.Location = new Point(191, 55);
            this.pb_Calendar.Name = "pb_Calendar";
            this.pb_Calendar.Size = new Size(42, 38);
            this.pb_Calendar.TabIndex = 2;
            this.pb_Calendar.TabStop = false;
            // 
            // pb_Bar
            // 
            this.pb_Bar.BackColor = Color.White;
            this.pb_Bar.Location = new Point(30, 35);
            this.pb_Bar.Name = "pb_Bar";
            this.pb_Bar.Size = new Size(732, 72);
            this.pb_Bar.TabIndex = 1;
            this.pb_Bar.TabStop = false;
            this.pb_Bar.Paint += new PaintEventHandler(this.pb_Bar_Paint);
            // 
            // pb_Msg
            // 
            this.pb_Msg.BackColor = Color.Transparent;
            this.pb_Msg.BackgroundImageLayout = ImageLayout.None;
            this.pb_Msg.Location = new Point(13, 13);
            this.pb_Msg.Name = "pb_Msg";
            this.pb_Msg.Size = new Size(765, 382);
            this.pb_Msg.TabIndex = 0;
            this.pb_Msg.TabStop = false;
            this.pb_Msg.Paint += new PaintEventHandler(this.pb_Msg_Paint);
            // 
            // pb_Back
            // 
            this.pb_Back.Location = new Point(19, 22);
            this.pb_Back.Name = "pb_Back";
            this.pb_Back.Size = new Size(22, 53);
            this.pb_Back.TabIndex = 1;
            this.pb_Back.TabStop = false;
            this.pb_Back.Click += new EventHandler(this.pb_b_Click);
            // 
            // pb_Delete
            // 
            this.pb_Delete.Location = new Point(758, 562);
            this.pb_Delete.Name = "pb_Delete";
            this.pb_Delete.Size = new Size(255, 96);
            this.pb_Delete.TabIndex = 2;
            this.pb_Delete.TabStop = false;
            this.pb_Delete.Click += new EventHandler(this.pb_Delete_Click);
            // 
            // H_MsgDetail
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.pb_Back);
            this.Controls.Add(this.pb_Delete);
            this.Controls.Add(this.p_Msg);
            this.Name = "H_MsgDetail";
            this.Size = new Size(1302, 732);
            this.p_Msg.ResumeLayout(false);
            this.p_Msg.PerformLayout();
            ((ISupportInitialize)(this.pb_Time)).EndInit();
            ((ISupportInitialize)(this.pb_Calendar)).EndInit();
            ((ISupportInitialize)(this.pb_Bar)).EndInit();
            ((ISupportInitialize)(this.pb_Msg)).EndInit();
            ((ISupportInitialize)(this.pb_Back)).EndInit();
            ((ISupportInitialize)(this.pb_Delete)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
