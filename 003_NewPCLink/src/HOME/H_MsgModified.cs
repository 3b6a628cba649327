/*
 * Lists the current user's stored messages in a grid that shows nine rows at a time, with a tick
 * image on each row, and deletes the ticked messages from the database. The constructor records
 * each control's starting geometry. The grid's Load event then builds seven columns, styles them
 * and calls Init, and the geometry is recorded a second time. load fetches the messages and passes
 * them to ShowData, which fills the rows. A row click flips a hidden "0"/"1" flag in column 5
 * together with the image in column 1, and pb_Delete_Click reads that flag and the hidden ID in
 * column 6. reloadSize rescales everything from the recorded geometry, and the ToMsgList and
 * loadUnRead events hand control back to the owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using NewPCLink.General;
using static NewPCLink.General.DataBase;

namespace NewPCLink.HOME
{
    public partial class H_MsgModified : UserControl
    {
        /// <summary>
        /// Filled by load from the settings' UserNo; its UserNo selects which messages getAllMsg
        /// returns.
        /// </summary>
        private stUserProfile _User_Profile;
        /// <summary>
        /// Records from the last load. A null list leaves the grid untouched, and an empty one
        /// raises ToMsgList instead of drawing.
        /// </summary>
        private List<MsgRecord> _MsgRecord;
        /// <summary>
        /// Scale from the scroll bar's Value to a first visible row index, set by ShowData only
        /// when there are more than nine rows.
        /// </summary>
        private Decimal proportion;
        /// <summary>
        /// Tick images placed in column 1. Init copies them from uc and u, and reloadSize replaces
        /// them with scaled copies so rows added later match the current scale.
        /// </summary>
        private Bitmap unclick;
        private Bitmap click;
        /// <summary>
        /// Number of rows shown at once. Row height, the padding with filler rows and the scroll
        /// bar threshold all divide by or compare against it.
        /// </summary>
        private int iDG_show_max = 9;
        private Font f;

        /// <summary>
        /// Source images kept unscaled so every rescale starts from the original pixels. uc backs
        /// the unticked state and u the ticked one.
        /// </summary>
        private Image uc = NewPCLink.Properties.Resources.H_nMsgClick;
        private Image u = NewPCLink.Properties.Resources.H_MsgClick;
        
        public H_MsgModified()
        {
            InitializeComponent();
            // Stores a UI_info in each control's Tag; reloadSize casts these Tags later and needs
            // them to exist.
            saveUISize();
        }

        /// <summary>
        /// Runs from dataGV_Load once the columns exist, because it sets the grid's font and places
        /// the scroll bar relative to the grid's bounds.
        /// </summary>
        private void Init()
        {
            // The grid's own scroll bars are turned off in dataGV_Load, so wheel movement is
            // forwarded to the custom scroll bar, which then moves the rows through
            // uC_ScrollBar1_ValueChanged.
            dataGV.dataGridView1.MouseWheel += new MouseEventHandler(dataGridView1_MouseWheel);
            pb_Back.Image = NewPCLink.Properties.Resources.L_Previous;
            l_MsgTitle.Text = MainForm.rm.GetString("H_MngList");
            l_MsgTitle.Font = SoftwareDefined.font_B_36;
            H_SCBar.BottomColor = SoftwareDefined.color_SFGray;
            H_SCBar.MouseDownSliderColor = SoftwareDefined.color_ScrollBar;
            H_SCBar.MouseOverSliderColor = SoftwareDefined.color_ScrollBar;
            pb_Delete.Image = NewPCLink.Properties.Resources.U_delete_click;

            // pb_Back is resized to its image, so its stored size depends on the resource image.
            pb_Back.Size = new Size(pb_Back.Image.Size.Width, pb_Back.Image.Size.Height);
            dataGV.dataGridView1.Font = SoftwareDefined.font_L_18;

            // Copies are made so that reloadSize can replace click and unclick without touching
            // the resource images.
            unclick = new Bitmap(uc);
            click = new Bitmap(u);
            pb_Back.Location = new Point(33, 33);
            // Puts the scroll bar just to the right of the grid, with a 5-unit gap scaled by
            // getReSizeLength, and aligns its top with the grid.
            H_SCBar.Location = new Point(dataGV.Location.X + dataGV.Size.Width + Public_Function.getReSizeLength(5), dataGV.Location.Y);
        }

        private void dataGridView1_MouseWheel(object sender, MouseEventArgs e)
        {
            H_SCBar.setMouseWheel(e);
        }

        #region ToolEvent

        /// <summary>
        /// Call after the control is laid out. It fetches the data, fills the grid and sets the
        /// scroll bar. Calling it again reloads from the database.
        /// </summary>
        public void load()
        {
            DoubleBuffered = true; 
            // Example: a height of 448 leaves 448 % 9 = 7, so the grid becomes 441 tall and each
            // of the nine rows fits exactly.
            dataGV.Size = new Size(dataGV.Size.Width, dataGV.Height - dataGV.Height % iDG_show_max); //dataGridView高度 = dataGridView高度-(dataGridView高度%9) 改成要顯示幾行
            dataGV.dataGridView1.ClearSelection();//避免選到cell格子
            dataGV.dataGridView1.CellMouseEnter += new DataGridViewCellEventHandler(dataGridView1_CellMouseEnter);

            // The new instance is overwritten straight away by the database result, which supplies
            // the UserNo used below.
            _User_Profile = new stUserProfile();
            _User_Profile = MainForm._DBObj.getUserProfile(NewPCLink.Properties.Settings.Default.UserNo.ToString());
            _MsgRecord = new List<NewPCLink.General.DataBase.MsgRecord>();


            _MsgRecord = MainForm._DBObj.getAllMsg(_User_Profile.UserNo); //抓訊息記錄

            if (_MsgRecord != null)//不為Null ：資料完成
            {
                // With no messages there is nothing to manage, so the owner is asked to switch
                // pages.
                if (_MsgRecord.Count < 1) ToMsgList();//沒有資料切換頁面
                else
                {
                    ShowData(_User_Profile, _MsgRecord);
                    // Scrolling is needed only when the messages outnumber the nine visible rows.
                    // Value is reset so the view starts at the top.
                    if (_MsgRecord.Count > iDG_show_max)
                    {
                        H_SCBar.Visible = true;
                        H_SCBar.Value = 0;
                    }
                    else H_SCBar.Visible = false;
                    // Removing the handler before adding it keeps CellClick attached once, so
                    // repeated load calls do not toggle a tick twice per click.
                    dataGV.dataGridView1.CellClick -= new DataGridViewCellEventHandler(dataGridView1_CellClick);
                    dataGV.dataGridView1.CellClick += new DataGridViewCellEventHandler(dataGridView1_CellClick);
                }
            }
        }

        /// <summary>
        /// ToMsgList is raised when there are no messages, after a successful delete, and on the
        /// back button. loadUnRead is raised only after a delete.
        /// </summary>
        internal delegate void changeToListPage_Event();
        internal event changeToListPage_Event ToMsgList;

        internal delegate void Refresh_Event();
        internal event Refresh_Event loadUnRead;
        #endregion

        #region EventTrigger

        //設定 CheckBox 
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 1 holds the tick image. Filler rows store null there, so clicking them
            // changes nothing.
            DataGridViewImageCell check = (DataGridViewImageCell)dataGV.dataGridView1.Rows[e.RowIndex].Cells[1];
            if (check.Value != null)
            {
                // Column 5 is the hidden tick flag that pb_Delete_Click reads. Here it is flipped
                // between "0" and "1", and the image is swapped to match.
                if (dataGV.dataGridView1.Rows[e.RowIndex].Cells[5].Value.ToString() == "0")
                {
                    check.Value = click;
                    dataGV.dataGridView1.Rows[e.RowIndex].Cells[5].Value = "1";
                }
                else
                {
                    check.Value = unclick;
                    dataGV.dataGridView1.Rows[e.RowIndex].Cells[5].Value = "0";
                }
            }
        }

        /// <summary>
        /// Sets the cursor to a hand over rows that have message text in column 3. Filler rows hold
        /// "" there and keep the default cursor. Negative indices come from header areas and are
        /// ignored.
        /// </summary>
        private void dataGridView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            else
            {
                DataGridView dgv = sender as DataGridView;
                if ((string)dgv.Rows[e.RowIndex].Cells[3].Value == "")
                    dgv.Cursor = Cursors.Default;
                else
                    dgv.Cursor = Cursors.Hand;

            }
        }

        /// <summary>
        /// Delegate used to call ShowData again on the UI thread.
        /// </summary>
        delegate void Invoke_1(stUserProfile _User_Profile, List<MsgRecord> _MsgRecord);
        /// <summary>
        /// Rebuilds the grid from the records. It marshals itself onto the control's thread when
        /// called from another thread, and then runs the fill there.
        /// </summary>
        internal void ShowData(stUserProfile _User_Profile, List<MsgRecord> _MsgRecord)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    Invoke_1 method = new Invoke_1(ShowData);
                    this.Invoke(method, new object[] { _User_Profile, _MsgRecord });
                }
                else
                {
                    // Each call starts from an empty grid, so rows from an earlier load never
                    // stack up.
                    dataGV.dataGridView1.Rows.Clear();
                    foreach (var _mr in _MsgRecord)
                    {
                        // Each date is split on '.' into three parts, p0.p1.p2. DateFormat "0"
                        // shows p1, p2, p0 and any other setting shows p2, p1, p0, with the
                        // ST_Slash resource between them. A date with fewer than three parts
                        // throws, and the empty catch below stops the fill at that record.
                        string[] CD = _mr.CreateDate.Split('.');
                        string[] SD = _mr.StartDate.Split('.');
                        string[] ED = _mr.EndDate.Split('.');
                        string startTime = null, EndTime= null, CreatTime= null;
                        if (Properties.Settings.Default.DateFormat == "0")
                        {
                            CreatTime = CD[1] + MainForm.rm.GetString("ST_Slash") + CD[2] + MainForm.rm.GetString("ST_Slash") + CD[0];
                            startTime = SD[1] + MainForm.rm.GetString("ST_Slash") + SD[2] + MainForm.rm.GetString("ST_Slash") + SD[0];
                            EndTime = ED[1] + MainForm.rm.GetString("ST_Slash") + ED[2] + MainForm.rm.GetString("ST_Slash") + ED[0];
                        }
                        else
                        {
                            CreatTime = CD[2] + MainForm.rm.GetString("ST_Slash") + CD[1] + MainForm.rm.GetString("ST_Slash") + CD[0];
                            startTime = SD[2] + MainForm.rm.GetString("ST_Slash") + SD[1] + MainForm.rm.GetString("ST_Slash") + SD[0];
                            EndTime = ED[2] + MainForm.rm.GetString("ST_Slash") + ED[1] + MainForm.rm.GetString("ST_Slash") + ED[0];
                        }
                        // The text joins the notice resources around the start and end dates and
                        // the record's Amount. It contains line breaks, and its non-empty value is
                        // what turns the cursor into a hand.
                        string Message = string.Format("{0}"
                                               , MainForm.rm.GetString("H_Notice"))
                                               + " "
                                               + string.Format("{0}{1}{2}{3}{4}{5}{6}"
                                                               , startTime
                                                               , " " + MainForm.rm.GetString("H_To") + " "
                                                               , EndTime
                                                               , MainForm.rm.GetString("H_NoticeSecond")
                                                               , _mr.Amount
                                                               , " " + MainForm.rm.GetString("H_NoticeThird") 
                                                               + "\n" + MainForm.rm.GetString("H_NoticeForth") 
                                                               + "\n" + MainForm.rm.GetString("H_NoticeFifth") + "\n"
                                                               , MainForm.rm.GetString("H_MsgLink")
                             );
                        // The AutoID is kept in hidden column 6 so the delete handler can pass it
                        // to Delete_Msg.
                        int ID = _mr.AutoID;
                        
                        //Set CheckBox Image                        
                        dataGV.dataGridView1.Rows.Add("", unclick, CreatTime, Message, " ", "0" ,ID);
                    }

                    // Example: 4 records add 9 - 4 = 5 filler rows. At nine or more records the
                    // bound is zero or negative, so no filler rows are added.
                    for (int x = 0; x < iDG_show_max - _MsgRecord.Count; x++)//补足Empty DataGridView行数
                    {
                        dataGV.dataGridView1.Rows.Add("", null, "", "", "", "" ,"");
                        // Without a null NullValue, an image cell holding null would draw the
                        // grid's default placeholder image instead of nothing.
                        dataGV.dataGridView1.DefaultCellStyle.NullValue = null;
                        dataGV.dataGridView1.Rows[dataGV.dataGridView1.Rows.Count - 1].Resizable = DataGridViewTriState.False;//Resizable属性设置为False后用户将不能够改变这一行的大小。
                    }

                    dataGV.dataGridView1.ClearSelection();//避免選到cell格子 

                    if (dataGV.dataGridView1.Rows.Count > iDG_show_max)
                    {
                        H_SCBar.Visible = true;
                        // Example: 25 rows give (25 - 9) / 100 = 0.16. A Value of 50 maps to row
                        // 8, and 100 maps to row 16, which shows the last nine rows, 16 to 24.
                        proportion = (Decimal)(dataGV.dataGridView1.Rows.Count - iDG_show_max) / 100;
                    }
                    else
                        H_SCBar.Visible = false;

                    dataGV.dataGridView1.FirstDisplayedScrollingRowIndex = 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// Raised by the designer-wired Load event. It builds the seven columns in the order that
        /// every Cells[n] index in this class depends on, then calls Init and saves the sizes
        /// again.
        /// </summary>
        private void dataGV_Load(object sender, EventArgs e)
        {
            DataGridViewTextBoxColumn DS_Empty = new DataGridViewTextBoxColumn();
            DS_Empty.HeaderText = "";//Header text
            DS_Empty.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewImageColumn DS_Delete = new DataGridViewImageColumn();
            DS_Delete.SortMode = DataGridViewColumnSortMode.NotSortable;
            DS_Delete.Image = null;


            DataGridViewTextBoxColumn DS_Time = new DataGridViewTextBoxColumn();
            DS_Time.SortMode = DataGridViewColumnSortMode.NotSortable;


            DataGridViewTextBoxColumn DS_Context = new DataGridViewTextBoxColumn();
            DS_Context.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Column 4 only receives a space in filled rows and an empty string in filler rows.
            DataGridViewTextBoxColumn DS_Confirmed = new DataGridViewTextBoxColumn();//是否被確認
            DS_Confirmed.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Hidden columns: DS_Checked holds the "0"/"1" tick flag and DS_ID holds the record's
            // AutoID.
            DataGridViewTextBoxColumn DS_Checked = new DataGridViewTextBoxColumn();
            DS_Checked.Visible = false;
            DS_Checked.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn DS_ID = new DataGridViewTextBoxColumn();
            DS_ID.Visible = false;
            DS_ID.SortMode = DataGridViewColumnSortMode.NotSortable;


            // Two styles alternate so rows show in gray and white. The selection colors match the
            // background, so selected rows look unchanged.
            DataGridViewCellStyle dgv_Cell = new DataGridViewCellStyle();
            dgv_Cell.BackColor = SoftwareDefined.color_SFGray;
            dgv_Cell.ForeColor = SoftwareDefined.color_black;
            dgv_Cell.Font = f;
            dgv_Cell.SelectionBackColor = SoftwareDefined.color_SFGray;
            dgv_Cell.SelectionForeColor = SoftwareDefined.color_black;
            dgv_Cell.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgv_Cell.WrapMode = DataGridViewTriState.False;

            DataGridViewCellStyle dgv_Cell2nd = new DataGridViewCellStyle();
            dgv_Cell2nd.BackColor = SoftwareDefined.color_white;
            dgv_Cell2nd.ForeColor = SoftwareDefined.color_black;
            dgv_Cell2nd.Font = f;
            dgv_Cell2nd.SelectionBackColor = SoftwareDefined.color_white;
            dgv_Cell2nd.SelectionForeColor = SoftwareDefined.color_black;
            dgv_Cell2nd.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgv_Cell2nd.WrapMode = DataGridViewTriState.False;

            DataGridViewCellStyle dgvHC = new DataGridViewCellStyle();
            dgvHC.BackColor = SoftwareDefined.color_SFGray;
            dgvHC.ForeColor = SoftwareDefined.color_black;
            dgvHC.Font = SoftwareDefined.font_B_18;
            dgvHC.SelectionBackColor = SoftwareDefined.color_SFGray;
            dgvHC.SelectionForeColor = SoftwareDefined.color_black;
            dgvHC.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgvHC.WrapMode = DataGridViewTriState.False;
            dataGV.dataGridView1.AllowUserToAddRows = false;
            dataGV.dataGridView1.AllowUserToDeleteRows = false;
            dataGV.dataGridView1.AllowUserToResizeColumns = false;
            dataGV.dataGridView1.AllowUserToResizeRows = false;
            dataGV.dataGridView1.AlternatingRowsDefaultCellStyle = dgv_Cell2nd;
            dataGV.dataGridView1.BackgroundColor = SoftwareDefined.color_white;

            dataGV.dataGridView1.BorderStyle = BorderStyle.None;
            dataGV.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dataGV.dataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGV.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGV.dataGridView1.ColumnHeadersDefaultCellStyle = dgvHC;
            dataGV.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // The header height is also a ninth of the grid, although headers are hidden just
            // below.
            dataGV.dataGridView1.ColumnHeadersHeight = dataGV.Height / iDG_show_max; //Header Height = DataGridView Height/iDG_show_max
            dataGV.dataGridView1.ColumnHeadersVisible = false;
            // The order of AddRange fixes the indices: 0 spacer, 1 tick image, 2 creation time, 3
            // message, 4 confirmation, 5 flag, 6 ID.
            dataGV.dataGridView1.Columns.AddRange(DS_Empty, DS_Delete, DS_Time, DS_Context, DS_Confirmed, DS_Checked, DS_ID);


            dataGV.dataGridView1.DefaultCellStyle = dgv_Cell;
            dataGV.dataGridView1.EnableHeadersVisualStyles = false;
            dataGV.dataGridView1.MultiSelect = true;
            dataGV.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGV.dataGridView1.RowHeadersDefaultCellStyle = dgv_Cell;
            dataGV.dataGridView1.RowHeadersVisible = false;
            dataGV.dataGridView1.RowsDefaultCellStyle = dgv_Cell;
            // Each row is a ninth of the grid height, e.g. 441 / 9 = 49, so exactly nine rows fill
            // the view.
            dataGV.dataGridView1.RowTemplate.Height = dataGV.Height / iDG_show_max; //height = DataGridView Height/iDG_show_max
            // Built-in scroll bars are turned off. Row scrolling happens only through H_SCBar
            // setting FirstDisplayedScrollingRowIndex.
            dataGV.dataGridView1.ScrollBars = ScrollBars.None;
            dataGV.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGV.dataGridView1.ShowCellErrors = false;
            dataGV.dataGridView1.ShowCellToolTips = false;
            dataGV.dataGridView1.ShowEditingIcon = false;
            dataGV.dataGridView1.ShowRowErrors = false;
            // The visible columns share the width in proportion 5:10:35:150:10. With a total of
            // 210, the message column gets about 71 percent.
            dataGV.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGV.dataGridView1.Columns[0].FillWeight = 5f;
            dataGV.dataGridView1.Columns[1].FillWeight = 10f;
            dataGV.dataGridView1.Columns[2].FillWeight = 35f;
            dataGV.dataGridView1.Columns[3].FillWeight = 150f;
            dataGV.dataGridView1.Columns[4].FillWeight = 10f;
            Init();
            // Runs again after Init has moved pb_Back and H_SCBar, so later rescales start from
            // these positions and not from the designer's.
            saveUISize();
        }

        private void uC_ScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            // decimal.ToInt32 truncates toward zero, so a Value of 37 with a proportion of 0.16
            // gives 5.92, which becomes row 5.
            int a = decimal.ToInt32(H_SCBar.Value * proportion); 
            dataGV.dataGridView1.FirstDisplayedScrollingRowIndex = a;
        }

        /// <summary>
        /// Deletes every row whose flag in column 5 is "1", calling Delete_Msg once per row with
        /// that row's ID from column 6. Filler rows hold "" and are skipped.
        /// </summary>
        private void pb_Delete_Click(object sender, EventArgs e)
        {
            // Marks which row indices were deleted. The sum below tells whether anything was
            // removed at all.
            int[] del1 = new int[dataGV.dataGridView1.RowCount];
            for (int k = 0; k < dataGV.dataGridView1.RowCount; k++)
            {
                DataGridViewRow row = dataGV.dataGridView1.Rows[k];
                if (!row.IsNewRow && row.Cells[5].Value.ToString() == "1")
                {
                    int i = Convert.ToInt32(dataGV.dataGridView1.Rows[k].Cells[6].Value.ToString());
                    MainForm._DBObj.Delete_Msg(Properties.Settings.Default.UserNo, i);
                    del1[k] = 1;
                }
                
            }
            dataGV.dataGridView1.ClearSelection();
            //設定Scroll Bar 是否顯示
            if (dataGV.dataGridView1.RowCount <= 10)
            {
                H_SCBar.Visible = false;
            }

            // When nothing was ticked, no confirmation is shown and the page stays as it is.
            if (del1 == null || del1.Length == 0 || del1.Sum() == 0)
            {

                return;
            }
            else
            {
                // After a modal success message, loadUnRead is raised so the owner can refresh its
                // unread state, and then the page switches back to the list.
                G_Tick_MessageBox Deleted = new G_Tick_MessageBox(MainForm.rm.GetString("H_DeleteSuccess"), true, 1, false);
                Deleted.ShowDialog();

                loadUnRead();
                ToMsgList();
            }
        }

        private void pb_Back_Click(object sender, EventArgs e)
        {

            ToMsgList();
        }
        #endregion

        #region Tool
        /// <summary>
        /// Draws the whole image scaled into a new width-by-height bitmap with high-quality
        /// settings, keeping the source DPI. The caller owns the returned bitmap.
        /// </summary>
        public static Bitmap Bitmap_Resize(Image image, int width, int height)
        {
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap destImage = new Bitmap(width, height);

            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes pixels, alpha included, without blending them over the blank
                // target.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (ImageAttributes wrapMode = new ImageAttributes())
                {
                    // TileFlipXY mirrors the edge pixels during sampling, so the scaled edges do
                    // not fade into a half-transparent border.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }

        /// <summary>
        /// Records this control's geometry and each child's geometry in their Tags as UI_info, the
        /// baseline that reloadSize scales from.
        /// </summary>
        private void saveUISize()
        {
            this.Tag = new UI_info(this);
            foreach (Control _c in Controls)
            {
                // Picture boxes are set to stretch so their images follow the bounds that
                // reloadSize gives them.
                if (_c is PictureBox)
                {
                    ((PictureBox)_c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)_c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info _ui = new UI_info((Control)_c);
                _c.Tag = _ui;
            }
        }

        /// <summary>
        /// Rescales every control from the geometry stored by saveUISize, and it reloads the
        /// localized title. saveUISize must have run before this, or the Tag casts fail.
        /// </summary>
        internal void reloadSize()
        {
            l_MsgTitle.Text = MainForm.rm.GetString("H_MngList");
            this.Size = Public_Function.getReSize(((UI_info)this.Tag).getSize());

            foreach (var _c in this.Controls)
            {
                if (_c is H_dataGridView)
                {
                    // The grid is scaled like every other control and reloaded. Its fonts and row
                    // heights are then set again by hand, because the grid's own styles do not
                    // follow the control's Font.
                    UI_info _ui = (UI_info)((Control)_c).Tag;
                    ((Control)_c).Location = Public_Function.getReLocation(_ui.getLocalPoint());
                    ((Control)_c).Size = Public_Function.getReSize(_ui.getSize());
                    ((Control)_c).Font = Public_Function.getReFont(_ui.getFont());

                    dataGV.Reload();
                    dataGV.dataGridView1.ColumnHeadersDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
                    dataGV.dataGridView1.RowsDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    dataGV.dataGridView1.DefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    dataGV.dataGridView1.AlternatingRowsDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    // Rows here are a tenth of the grid height, not a ninth. Example: 441 gives
                    // 44, and the grid is then cut down to 44 × 10 = 440 so the rows fit exactly.
                    Int32 RowHeight = ((Control)_c).Size.Height / (iDG_show_max+1);
                    dataGV.dataGridView1.ColumnHeadersHeight = RowHeight;
                    for (int i = 0; i < dataGV.dataGridView1.Rows.Count; i++) 
                    {
                        dataGV.dataGridView1.Rows[i].Height = RowHeight;
                        // Existing tick images are regenerated at the new scale, chosen by the
                        // flag in column 5. Both states take u's size. Filler rows hold "" and
                        // keep their null image.
                        if(dataGV.dataGridView1.Rows[i].Cells[5].Value.ToString() == "1")
                            dataGV.dataGridView1.Rows[i].Cells[1].Value = (Image)Bitmap_Resize(u, Public_Function.getReSizeLength(u.Size.Width), Public_Function.getReSizeLength(u.Size.Height));
                        else if(dataGV.dataGridView1.Rows[i].Cells[5].Value.ToString() == "0")
                            dataGV.dataGridView1.Rows[i].Cells[1].Value = (Image)Bitmap_Resize(uc, Public_Function.getReSizeLength(u.Size.Width), Public_Function.getReSizeLength(u.Size.Height));      
                    }
                        ((Control)_c).Size = new Size(((Control)_c).Size.Width, RowHeight * (iDG_show_max+1));

                }
                else
                {
                    // Other controls take their scaled location, size and font straight from their
                    // stored UI_info.
                    UI_info _ui = (UI_info)((Control)_c).Tag;
                    ((Control)_c).Location = Public_Function.getReLocation(_ui.getLocalPoint());
                    ((Control)_c).Size = Public_Function.getReSize(_ui.getSize());
                    ((Control)_c).Font = Public_Function.getReFont(_ui.getFont());
                }
            }
            // New rows and later clicks use these scaled images, so they match the images
            // regenerated in the loop above.
            click = Bitmap_Resize(u, Public_Function.getReSizeLength(u.Size.Width), Public_Function.getReSizeLength(u.Size.Height));
            unclick = Bitmap_Resize(uc, Public_Function.getReSizeLength(u.Size.Width), Public_Function.getReSizeLength(u.Size.Height));

            // The fill weights are set again after the resize so the columns keep the same
            // 5:10:35:150:10 split.
            dataGV.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGV.dataGridView1.Columns[0].FillWeight = 5f;
            dataGV.dataGridView1.Columns[1].FillWeight = 10f;
            dataGV.dataGridView1.Columns[2].FillWeight = 35f;
            dataGV.dataGridView1.Columns[3].FillWeight = 150f;
            dataGV.dataGridView1.Columns[4].FillWeight = 10f;
            
            H_SCBar.Size = Public_Function.getReSize(((UI_info)H_SCBar.Tag).getSize());
            // Keeps the scroll bar at least 15 wide so it can still be grabbed at small scales.
            if (H_SCBar.Size.Width < 15)
               H_SCBar.Size = new Size(15, H_SCBar.Size.Height);
            H_SCBar.Location = Public_Function.getReLocation(((UI_info)H_SCBar.Tag).getLocalPoint());

            // The title's minimum width follows the grid, which keeps the centered text lined up
            // above it.
            l_MsgTitle.MinimumSize = new Size(dataGV.Width, 0);
        }
        #endregion
    }
}
