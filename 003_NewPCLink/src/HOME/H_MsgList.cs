/*
 * A Windows Forms control that lists the signed-in user's messages in a grid paired with a
 * separate scroll bar. The constructor builds the child controls, styles the grid and records each
 * child's starting bounds. loadControl then reads the profile and messages from MainForm._DBObj
 * and fills the grid through ShowData, padding it with blank rows. Clicking a row, or choosing
 * read-all or delete-all in the H_Modified dialog, writes to the database and raises loadUnRead.
 * Rows hold their message id in the hidden sixth column, and padding rows leave the text column
 * empty; the handlers use that to tell the two apart. reloadSize rescales everything from the
 * bounds saved in each control's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NewPCLink.General;
using static NewPCLink.General.DataBase;
using System.Resources;

namespace NewPCLink.HOME
{
    public class H_MsgList : UserControl
    {
        #region 變數宣告
        /// <summary>
        /// Rows scrolled per unit of scroll-bar value. ShowData sets it and
        /// uC_ScrollBar1_ValueChanged reads it; it stays 0 until there are more than iDG_show_max
        /// rows.
        /// </summary>
        decimal proportion = 0;
        H_Modified _Modified;
        stUserProfile _User_Profile;
        List<MsgRecord> _MsgRecord;
        H_MsgDetail _MsgDetail = new H_MsgDetail();
        Font f;

        /// <summary>
        /// Number of rows in view at once. Row height, padding and the scroll threshold are all
        /// derived from it.
        /// </summary>
        int iDG_show_max = 9;

        /// <summary>
        /// Raised, through goToModified, when the H_Modified dialog raises its own ToModified.
        /// </summary>
        internal event changePage_Event ToModified;
        internal delegate void changePage_Event();
        /// <summary>
        /// Raised after a message row is clicked, once its id is stored in
        /// Properties.Settings.Default.Msg_ID.
        /// </summary>
        internal event changeToDetailPage_Event ToMsgDetail;
        internal delegate void changeToDetailPage_Event();
        

        /// <summary>
        /// Raised after messages are marked read or deleted, so listeners can refresh their unread
        /// state.
        /// </summary>
        internal event Refresh_Event loadUnRead;
        internal delegate void Refresh_Event();

        private H_ScrollBar H_SCBar;
        private H_dataGridView dataGV;
        private System.Windows.Forms.Label l_MsgTitle;
        private System.Windows.Forms.PictureBox pb_Edit;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region LoadControl

        /// <summary>
        /// Init must run after InitializeComponent, which creates dataGV and H_SCBar. saveUISize
        /// runs after Init, so the sizes it records include Init's changes to pb_Edit and H_SCBar.
        /// </summary>
        public H_MsgList()
        {
            InitializeComponent();
            Init();
            saveUISize();
        }

        public void loadControl()
        {
            this.DoubleBuffered = true;
            _User_Profile = new stUserProfile();
            // The profile is looked up with the user number kept in application settings; its
            // UserNo selects the messages below.
            _User_Profile = MainForm._DBObj.getUserProfile(Properties.Settings.Default.UserNo.ToString());

            _MsgRecord = new List<MsgRecord>();
            _MsgRecord = MainForm._DBObj.getAllMsg(_User_Profile.UserNo);
            // Removed before it is added, so repeated loads leave one handler.
            dataGV.dataGridView1.CellMouseEnter -= new DataGridViewCellEventHandler(dataGridView1_CellMouseEnter);
            dataGV.dataGridView1.CellMouseEnter += new DataGridViewCellEventHandler(dataGridView1_CellMouseEnter);
            if (_MsgRecord != null)
            {
                // With no messages, the grid gets iDG_show_max blank rows so it still shows
                // full-height empty lines. The edit icon and scroll bar are hidden because there
                // is nothing to act on.
                if (_MsgRecord.Count < 1)
                {
                    dataGV.dataGridView1.Rows.Clear();
                    pb_Edit.Visible = false;
                    H_SCBar.Visible = false;
                    for (int i = 0; i < iDG_show_max; i++)
                    {
                        dataGV.dataGridView1.Rows.Add("", "", "", "", "", "");
                        dataGV.dataGridView1.Rows[dataGV.dataGridView1.Rows.Count - 1].Resizable = DataGridViewTriState.False;
                    }
                }
                else
                {
                    pb_Edit.Visible = true;
                    dataGV.dataGridView1.Rows.Clear();
                    ShowData(_User_Profile, _MsgRecord);
                    // Column 1 holds the unread dot, so every row's marker is drawn in red.
                    for (int i = 0; i < dataGV.dataGridView1.Rows.Count; i++)
                    {
                        dataGV.dataGridView1.Rows[i].Cells[1].Style.ForeColor = SoftwareDefined.color_red;
                    }
                    if (_MsgRecord.Count <= 10)
                    {
                        H_SCBar.Visible = false;
                    }
                    // The handler is removed before it is added, for the same reason as
                    // CellMouseEnter. It is only wired once messages exist.
                    dataGV.dataGridView1.CellClick -= new DataGridViewCellEventHandler(dataGridView1_CellClick);
                    dataGV.dataGridView1.CellClick += new DataGridViewCellEventHandler(dataGridView1_CellClick);
                }
                // Resets the scroll bar to the top, to match ShowData setting the first displayed
                // row to 0.
                H_SCBar.Value = 0;
            }
        }

        /// <summary>
        /// Shows a hand cursor over message rows and the default cursor over padding rows, whose
        /// text column (index 3) holds "". Header cells give negative indices and are skipped.
        /// </summary>
        void dataGridView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
                return;

            DataGridView dgv = sender as DataGridView;

            if (dgv.Rows[e.RowIndex].Cells[3].Value as string == "")
                dgv.Cursor = Cursors.Default;
            else
                dgv.Cursor = Cursors.Hand;

        }

        /// <summary>
        /// 跳轉頁面
        /// </summary>
        private void goToModified()
        {
            ToModified();
        }

        /// <summary>
        /// Maps the scroll-bar value to a first visible row. With 14 rows, proportion is (14-9)/100
        /// = 0.05, so a value of 60 gives ToInt32(3.00) = 3. ToInt32 truncates toward zero.
        /// </summary>
        private void uC_ScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            int index = decimal.ToInt32(H_SCBar.Value * proportion);

            dataGV.dataGridView1.FirstDisplayedScrollingRowIndex = index;
        }

        /// <summary>
        /// 初始化detailDG
        /// </summary>
        private void Init()
        {
            // The grid's own scroll bars are turned off below, so the wheel is forwarded to the
            // custom scroll bar.
            dataGV.dataGridView1.MouseWheel += new MouseEventHandler(dataGridView1_MouseWheel);
            l_MsgTitle.Text = MainForm.rm.GetString("H_MsgList");
            l_MsgTitle.Font = SoftwareDefined.font_B_36;

            pb_Edit.Image = Properties.Resources.H_MsgIcon;

            dataGV.dataGridView1.Font = SoftwareDefined.font_L_18;

            H_SCBar.BottomColor = SoftwareDefined.color_SFGray;
            H_SCBar.MouseDownSliderColor = SoftwareDefined.color_ScrollBar;
            H_SCBar.MouseOverSliderColor = SoftwareDefined.color_ScrollBar;

            // The icon is made exactly as wide as its image, while the designer height is kept.
            pb_Edit.Size = new System.Drawing.Size(pb_Edit.Image.Size.Width, pb_Edit.Size.Height);
            // Places the scroll bar 5 scaled units to the right of the grid, aligned with its top.
            H_SCBar.Location = new Point(dataGV.Location.X + dataGV.Size.Width + Public_Function.getReSizeLength(5), dataGV.Location.Y);

            dataGV.dataGridView1.Columns.Clear();
            dataGV.dataGridView1.Rows.Clear();

            DataGridViewTextBoxColumn c1 = new DataGridViewTextBoxColumn();
            c1.HeaderText = "";
            c1.SortMode = DataGridViewColumnSortMode.NotSortable;
            
            DataGridViewTextBoxColumn c2 = new DataGridViewTextBoxColumn();
            c2.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn c3 = new DataGridViewTextBoxColumn();
            c3.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn c4 = new DataGridViewTextBoxColumn();
            c4.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn c5 = new DataGridViewTextBoxColumn();
            c5.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn c6 = new DataGridViewTextBoxColumn();
            c6.SortMode = DataGridViewColumnSortMode.NotSortable;
            c6.Visible = false;
            
            DataGridViewCellStyle columnHS = new DataGridViewCellStyle();
            columnHS.BackColor = SoftwareDefined.color_SFGray;
            columnHS.ForeColor = SoftwareDefined.color_black;
            // f holds no font here, so these styles take the grid font set above.
            columnHS.Font = f;
            columnHS.SelectionBackColor = SoftwareDefined.color_SFGray;
            columnHS.SelectionForeColor = SoftwareDefined.color_black;
            columnHS.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHS.WrapMode = DataGridViewTriState.False;

            DataGridViewCellStyle column = new DataGridViewCellStyle();
            column.BackColor = SoftwareDefined.color_white;
            column.ForeColor = SoftwareDefined.color_black;
            column.Font = f;
            column.SelectionBackColor = SoftwareDefined.color_white;
            column.SelectionForeColor = SoftwareDefined.color_black;
            column.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            column.WrapMode = DataGridViewTriState.False;

            DataGridViewCellStyle column3 = new DataGridViewCellStyle();
            column3.BackColor = SoftwareDefined.color_SFGray;
            column3.ForeColor = SoftwareDefined.color_black;
            column3.Font = SoftwareDefined.font_B_18;
            column3.SelectionBackColor = SoftwareDefined.color_SFGray;
            column3.SelectionForeColor = SoftwareDefined.color_black;
            column3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            column3.WrapMode = DataGridViewTriState.False;

            dataGV.dataGridView1.AllowUserToAddRows = false;
            dataGV.dataGridView1.AllowUserToDeleteRows = false;
            dataGV.dataGridView1.AllowUserToResizeColumns = false;
            dataGV.dataGridView1.AllowUserToResizeRows = false;
            // Default rows use the gray style and alternating rows use white, so lines alternate
            // in colour. Selection colours equal the back colours, so a selected row looks
            // unchanged.
            dataGV.dataGridView1.AlternatingRowsDefaultCellStyle = column;
            dataGV.dataGridView1.BackgroundColor = SoftwareDefined.color_white;
            dataGV.dataGridView1.BorderStyle = BorderStyle.None;
            dataGV.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dataGV.dataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGV.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGV.dataGridView1.ColumnHeadersDefaultCellStyle = column3;
            dataGV.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // With the designer height of 561, the header and row heights become 561 / 9 = 62.
            // reloadSize later recomputes them with a divisor of iDG_show_max + 1.
            dataGV.dataGridView1.ColumnHeadersHeight = dataGV.Height / iDG_show_max;
            dataGV.dataGridView1.ColumnHeadersVisible = false;
            dataGV.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { c1,c2,c3,c4,c5,c6});
            dataGV.dataGridView1.DefaultCellStyle = columnHS;
            dataGV.dataGridView1.EnableHeadersVisualStyles = false;
            dataGV.dataGridView1.MultiSelect = false;
            dataGV.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGV.dataGridView1.RowHeadersDefaultCellStyle = columnHS;
            dataGV.dataGridView1.RowHeadersVisible = false;
            dataGV.dataGridView1.RowsDefaultCellStyle = columnHS;
            dataGV.dataGridView1.RowTemplate.Height = dataGV.Height / iDG_show_max;
            dataGV.dataGridView1.ScrollBars = ScrollBars.None;
            dataGV.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGV.dataGridView1.ShowCellErrors = false;
            dataGV.dataGridView1.ShowCellToolTips = false;
            dataGV.dataGridView1.ShowEditingIcon = false;
            dataGV.dataGridView1.ShowRowErrors = false;
            // In Fill mode the weights share the width: 5+10+35+150+14 = 214, so the text column
            // gets 150/214 of it. The hidden sixth column takes no space.
            dataGV.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGV.dataGridView1.Columns[0].FillWeight = 5;
            dataGV.dataGridView1.Columns[1].FillWeight = 10;
            dataGV.dataGridView1.Columns[2].FillWeight = 35;
            dataGV.dataGridView1.Columns[3].FillWeight = 150;
            dataGV.dataGridView1.Columns[4].FillWeight = 14;
        }

        /// <summary>
        /// 滑鼠滾輪滑動效果
        /// </summary>
        private void dataGridView1_MouseWheel(object sender, MouseEventArgs e)
        {
            H_SCBar.setMouseWheel(e);
        }
        #endregion

        #region 顯示資料

        /// <summary>
        /// 顯示資料
        /// </summary>
        internal void ShowData(stUserProfile _User_Profile, List<MsgRecord> _MsgRecord)
        {
            // Exceptions are caught without action, so a failure leaves the rows added up to that
            // point.
            try
            {
                // When called off the UI thread, the call re-enters itself on the UI thread
                // through Invoke with the same arguments.
                if (this.InvokeRequired)
                {
                    Invoke_1 d = new Invoke_1(ShowData);
                    this.Invoke(d, new object[] { _User_Profile, _MsgRecord});
                }
                else
                {
                    // Trims the grid height to a whole number of rows. For example, 561 / 10 = 56
                    // gives a height of 560.
                    int i_height = dataGV.dataGridView1.Size.Height / (iDG_show_max + 1);
                    dataGV.dataGridView1.Size = new System.Drawing.Size(dataGV.dataGridView1.Size.Width, i_height * (iDG_show_max + 1));
                    foreach (MsgRecord _Temp in _MsgRecord)
                    {
                        // Dates are split on '.' and the three parts are reordered. For parts
                        // A.B.C, DateFormat "0" gives B, C, A and any other setting gives C, B, A,
                        // joined by the ST_Slash resource text.
                        string[] createDate = _Temp.CreateDate.Split(new[] { '.' });
                        string[] startDate = _Temp.StartDate.Split(new[] { '.' });
                        string[] endDate = _Temp.EndDate.Split(new[] { '.' });

                        string sCreateDate;
                        string sStartDate;
                        string sEndDate;

                        if (Properties.Settings.Default.DateFormat == "0")
                        {
                            sCreateDate = createDate[1] + MainForm.rm.GetString("ST_Slash") + createDate[2] + MainForm.rm.GetString("ST_Slash") + createDate[0];
                            sStartDate = startDate[1] + MainForm.rm.GetString("ST_Slash") + startDate[2] + MainForm.rm.GetString("ST_Slash") + startDate[0];
                            sEndDate = endDate[1] + MainForm.rm.GetString("ST_Slash") + endDate[2] + MainForm.rm.GetString("ST_Slash") + endDate[0];
                        }
                        else
                        {
                            sCreateDate = createDate[2] + MainForm.rm.GetString("ST_Slash") + createDate[1] + MainForm.rm.GetString("ST_Slash") + createDate[0];
                            sStartDate = startDate[2] + MainForm.rm.GetString("ST_Slash") + startDate[1] + MainForm.rm.GetString("ST_Slash") + startDate[0];
                            sEndDate = endDate[2] + MainForm.rm.GetString("ST_Slash") + endDate[1] + MainForm.rm.GetString("ST_Slash") + endDate[0];
                        }

                        #region Miscellaneous data collection
                        string sMsg1 = MainForm.rm.GetString("H_Notice");
                        string sMsg2 = sStartDate;
                        string sMsg3 = " " + MainForm.rm.GetString("H_To") + " ";
                        string sMsg4 = sEndDate;
                        string sMsg5 = MainForm.rm.GetString("H_NoticeSecond");
                        int iAmo = _Temp.Amount;
                        // Supplies the line breaks that make the message text in column 3 span
                        // several lines, ending with the H_MsgLink text.
                        string sMsg6 = " " + MainForm.rm.GetString("H_NoticeThird") + "\n" + MainForm.rm.GetString("H_NoticeForth") + 
                                         "\n" + MainForm.rm.GetString("H_NoticeFifth") + "\n";
                        string sMsg7 = MainForm.rm.GetString("H_MsgLink"); 
                        bool bIsRead = _Temp.IsRead;
                        int iAutoID = _Temp.AutoID;

                        // Read and unread rows differ only in column 1: a space for read messages,
                        // "●" for unread ones. The AutoID goes into the hidden column 5.
                        if (bIsRead == true)
                        {
                            dataGV.dataGridView1.Rows.Add("", " ", sCreateDate, string.Format("{0}", sMsg1) + " " +
                            string.Format("{0}{1}{2} {3}{4}{5}{6}", sMsg2, sMsg3, sMsg4, sMsg5, iAmo, sMsg6, sMsg7), " > ", iAutoID);
                        }
                        else
                        {
                            dataGV.dataGridView1.Rows.Add("", "●", sCreateDate, string.Format("{0}", sMsg1) + " " +
                            string.Format("{0}{1}{2} {3}{4}{5}{6}", sMsg2, sMsg3, sMsg4, sMsg5, iAmo, sMsg6, sMsg7), " > ", iAutoID);
                        }
                        #endregion

                    }

                    // Pads the grid up to iDG_show_max rows. The loop does not run once there are
                    // that many messages or more.
                    for (int i = 0; i < iDG_show_max - _MsgRecord.Count; i++)
                    {
                        dataGV.dataGridView1.Rows.Add("", "", "", "", "", "");
                        dataGV.dataGridView1.Rows[dataGV.dataGridView1.Rows.Count - 1].Resizable = DataGridViewTriState.False;
                    }

                    dataGV.dataGridView1.ClearSelection();

                    // The scroll bar is needed only when rows exceed the visible count. The extra
                    // rows are spread over a value range of 100.
                    if (dataGV.dataGridView1.Rows.Count > iDG_show_max )
                    {
                        H_SCBar.Visible = true;
                        proportion = (decimal)(dataGV.dataGridView1.Rows.Count - iDG_show_max) / 100;
                    }
                    else
                        H_SCBar.Visible = false;


                    dataGV.dataGridView1.FirstDisplayedScrollingRowIndex = 0;
                }
            }
            catch 
            {

            }
        }

        /// <summary>
        /// Signature used to marshal ShowData onto the UI thread.
        /// </summary>
        private delegate void Invoke_1(stUserProfile _User_Profile, List<MsgRecord> _MsgRecord);

        /// <summary>
        /// For a message row, this clears its unread dot and marks it read in the database with the
        /// same call ReadAll uses. It stores the id in settings, then raises loadUnRead and
        /// ToMsgDetail in that order.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int user_no = Properties.Settings.Default.UserNo;
            dataGV.dataGridView1.ClearSelection();


            // Padding rows hold "" rather than null, so the column-3 check below is what filters
            // them out.
            if (dataGV.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
            {
                if (dataGV.dataGridView1.Rows[e.RowIndex].Cells[3].Value.ToString() != "")
                {
                    dataGV.dataGridView1.Rows[e.RowIndex].Cells[1].Value = "";
                    // The id comes back from the hidden column as text and is parsed to int.
                    int iAutoID = Convert.ToInt32(dataGV.dataGridView1.Rows[e.RowIndex].Cells[5].Value.ToString());
                    MainForm._DBObj.Modify_Msg(Properties.Settings.Default.UserNo, iAutoID, 1);
                    Properties.Settings.Default.Msg_ID = iAutoID;
                    loadUnRead();
                    ToMsgDetail();
                }
            }
        }
        #endregion

        #region 資料刪除

        /// <summary>
        /// A new H_Modified dialog is created on each click and shown modally. Its events call back
        /// into goToModified, ReadAll and DeleAll while it is open.
        /// </summary>
        private void pb_Edit_Click(object sender, EventArgs e)
        {
            _Modified = new H_Modified();
            _Modified.ToModified += new H_Modified.changePage_Event(goToModified);
            
            _Modified.ClickAll += new H_Modified.ClickAll_Event(ReadAll);
            _Modified.DeleteAll += new H_Modified.DeleteAll_Event(DeleAll);
            _Modified.ShowDialog();

        }

        /// <summary>
        /// 設定為已讀
        /// </summary>
        /// <param name="bClick"></param>
        private void ReadAll(bool bClick)
        {
            if (bClick == true)
            {
                for (int i = 0; i < dataGV.dataGridView1.Rows.Count; i++)
                {
                    if (dataGV.dataGridView1.Rows[i].Cells[5].Value.ToString() != string.Empty)
                    {
                        dataGV.dataGridView1.Rows[i].Cells[1].Value = "";
                        int iAutoID = Convert.ToInt32(dataGV.dataGridView1.Rows[i].Cells[5].Value.ToString());
                        MainForm._DBObj.Modify_Msg(Properties.Settings.Default.UserNo, iAutoID, 1);
                    }
                }

                loadUnRead();
            }
        }

        /// <summary>
        /// 把訊息刪除
        /// </summary>
        /// <param name="bDele"></param>
        private void DeleAll(bool bDele)
        {
            if (bDele == true)
            {
                G_Tick_MessageBox _MessageBox;
                for (int i = 0; i < dataGV.dataGridView1.Rows.Count; i++)
                {
                    if (dataGV.dataGridView1.Rows[i].Cells[5].Value.ToString() != string.Empty)
                    {
                        int iAutoID = Convert.ToInt32(dataGV.dataGridView1.Rows[i].Cells[5].Value.ToString());
                        MainForm._DBObj.Delete_Msg(Properties.Settings.Default.UserNo, iAutoID);
                    }
                }
                loadControl();
                reloadSize();


                H_SCBar.Visible = false;
                pb_Edit.Visible = false;

                _MessageBox = new G_Tick_MessageBox(MainForm.rm.GetString("H_DeleteSuccess"), true, 1, false);
                _MessageBox.ShowDialog();

                for (int i = 0; i < iDG_show_max; i++)
                {
                    dataGV.dataGridView1.Rows.Add("", "", "", "", "", "");
                    dataGV.dataGridView1.Rows[dataGV.dataGridView1.Rows.Count - 1].Resizable = DataGridViewTriState.False;
                }

                loadUnRead();
            }
        }
        #endregion

        #region Reload

        private void saveUISize()
        {
            // Each control's Tag keeps its original location, size and font as a UI_info.
            // reloadSize reads these back, so this must run before any reloadSize call.
            Tag = new UI_info(this);

            foreach (Control x in Controls)
            {
                // Picture boxes stretch their image so it follows their size when rescaled.
                if (x is PictureBox)
                {
                    ((PictureBox)x).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)x).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info p = new UI_info(x);
                x.Tag = p;
            }
        }

        /// <summary>
        /// Recomputes every child's bounds and font from the values saved by saveUISize, and
        /// refreshes the title text for the current language.
        /// </summary>
        internal void reloadSize()
        {
            l_MsgTitle.Text = MainForm.rm.GetString("H_MsgList");
            foreach (Control x in Controls)
            {
                if (x is H_dataGridView)
                {
                    UI_info _Tag;
                    _Tag = (UI_info)x.Tag;
                    x.Location = Public_Function.getReLocation(_Tag.getLocalPoint());
                    x.Size = Public_Function.getReSize(_Tag.getSize());
                    x.Font = Public_Function.getReFont(_Tag.getFont());

                    // Once the container is resized, the inner grid is reloaded and its style
                    // fonts are rescaled to match.
                    dataGV.Reload();

                    dataGV.dataGridView1.ColumnHeadersDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
                    dataGV.dataGridView1.RowsDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    dataGV.dataGridView1.DefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    dataGV.dataGridView1.AlternatingRowsDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);

                    // Rows take one tenth of the new height. A rescaled height of 700 gives
                    // 70-pixel rows and leaves the grid at 700. Existing rows are resized one by
                    // one because RowTemplate affects only new rows.
                    int i_height = x.Size.Height / (iDG_show_max + 1);
                    dataGV.dataGridView1.ColumnHeadersHeight = i_height;
                    for (int i = 0; i < dataGV.dataGridView1.Rows.Count; i++)
                    {
                        dataGV.dataGridView1.Rows[i].Height = i_height;
                    }

                    x.Size = new System.Drawing.Size(x.Size.Width, i_height * (iDG_show_max + 1));
                }
                else
                {
                    UI_info _Tag;

                    _Tag = (UI_info)x.Tag;
                    x.Location = Public_Function.getReLocation(_Tag.getLocalPoint());
                    x.Size = Public_Function.getReSize(_Tag.getSize());
                    x.Font = Public_Function.getReFont(_Tag.getFont());
                }
            }
            // The column weights are applied again after resizing, with the same values as Init.
            dataGV.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGV.dataGridView1.Columns[0].FillWeight = 5;
            dataGV.dataGridView1.Columns[1].FillWeight = 10;
            dataGV.dataGridView1.Columns[2].FillWeight = 35;
            dataGV.dataGridView1.Columns[3].FillWeight = 150;
            dataGV.dataGridView1.Columns[4].FillWeight = 14;

            H_SCBar.Size = Public_Function.getReSize(((UI_info)H_SCBar.Tag).getSize());

            // Keeps the scroll bar at least 15 pixels wide after scaling down.
            if (H_SCBar.Size.Width < 15)
                H_SCBar.Size = new Size(15, H_SCBar.Size.Height);

            H_SCBar.Location = Public_Function.getReLocation(((UI_info)H_SCBar.Tag).getLocalPoint());

            // Makes the title at least as wide as the grid, so its centered text lines up over the
            // grid.
            l_MsgTitle.MinimumSize = new Size(dataGV.Width, 0);
        }
        #endregion

        private void H_MsgList_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout for a 1890 by 723 control. saveUISize records these positions, after
        /// Init's changes, as the base for rescaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.l_MsgTitle = new System.Windows.Forms.Label();
            this.pb_Edit = new System.Windows.Forms.PictureBox();
            this.dataGV = new H_dataGridView();
            this.H_SCBar = new H_ScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Edit)).BeginInit();
            this.SuspendLayout();
            // 
            // l_MsgTitle
            // 
            this.l_MsgTitle.AutoSize = true;
            this.l_MsgTitle.Location = new System.Drawing.Point(476, 38);
            this.l_MsgTitle.MinimumSize = new System.Drawing.Size(932, 0);
            this.l_MsgTitle.Name = "l_MsgTitle";
            this.l_MsgTitle.Size = new System.Drawing.Size(932, 12);
            this.l_MsgTitle.TabIndex = 2;
            this.l_MsgTitle.Text = "label1";
            this.l_MsgTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pb_Edit
            // 
            this.pb_Edit.Location = new System.Drawing.Point(1348, 46);
            this.pb_Edit.Name = "pb_Edit";
            this.pb_Edit.Size = new System.Drawing.Size(71, 49);
            this.pb_Edit.TabIndex = 3;
            this.pb_Edit.TabStop = false;
            this.pb_Edit.Click += new System.EventHandler(this.pb_Edit_Click);
            // 
            // dataGV
            // 
            this.dataGV.BackColor = System.Drawing.Color.White;
            this.dataGV.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dataGV.Location = new System.Drawing.Point(478, 120);
            this.dataGV.Margin = new System.Windows.Forms.Padding(0);
            this.dataGV.Name = "dataGV";
            this.dataGV.Size = new System.Drawing.Size(932, 561);
            this.dataGV.TabIndex = 0;
            this.dataGV.TabStop = false;
            // 
            // H_SCBar
            // 
            this.H_SCBar.BottomColor = System.Drawing.Color.Black;
            this.H_SCBar.Location = new System.Drawing.Point(1413, 120);
            this.H_SCBar.MouseDownSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(239)))));
            this.H_SCBar.MouseOverSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(158)))), ((int)(((byte)(158)))));
            this.H_SCBar.Name = "H_SCBar";
            this.H_SCBar.Size = new System.Drawing.Size(20, 565);
            this.H_SCBar.SliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.H_SCBar.SliderHeight = 100;
            this.H_SCBar.SliderWidthPercent = 0.5D;
            this.H_SCBar.SmallChange = 1;
            this.H_SCBar.TabIndex = 0;
            this.H_SCBar.Value = 0;
            this.H_SCBar.ValueChanged += new System.EventHandler(this.uC_ScrollBar1_ValueChanged);
            // 
            // H_MsgList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pb_Edit);
            this.Controls.Add(this.l_MsgTitle);
            this.Controls.Add(this.dataGV);
            this.Controls.Add(this.H_SCBar);
            this.Name = "H_MsgList";
            this.Size = new System.Drawing.Size(1890, 723);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.H_MsgList_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Edit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
