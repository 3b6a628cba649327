/*
 * Shows a list of measurement records in a fixed ten-row grid beside a separate custom scroll bar,
 * and rescales itself on request. The constructor stores each control's designer layout in its
 * Tag, then builds the columns and styles. ShowData, marshalled to the UI thread, filters the
 * records, formats their values, fills the rows, pads the grid to ten rows and sets up the scroll
 * bar together with the rows-per-step ratio kept in proportion. Scrolling reaches the grid only
 * through the scroll bar: wheel events are forwarded to it, and its ValueChanged handler turns its
 * value into the first displayed row. reloadSize reapplies scaled layout, fonts and localized
 * headers, and reloadData repeats the last ShowData call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System;
using NewPCLink.General;
using NewMSChart.General;
using NewMSChart.DataDefine;

namespace NewPCLink
{
    public partial class H_DownloadList : UserControl
    {
        /// <summary>
        /// Rows visible at once; row heights are the grid height split into this many rows, plus
        /// one more share for the header in ShowData and reloadSize, and it also sets the padding
        /// count and the scroll range.
        /// </summary>
        int iDG_show_max = 10;
        /// <summary>
        /// Rows moved per scroll bar unit, set by ShowData; the ValueChanged handler multiplies the
        /// bar value by it to get the first displayed row index.
        /// </summary>
        private decimal proportion;
        /// <summary>
        /// Profile and record list from the last ShowData call, kept so reloadData can rebuild the
        /// grid without new input.
        /// </summary>
        stUserProfile Tmp_User_Profile;
        List<stMRecords> Tmp_stMRecord; 

        /// <summary>
        /// saveUISize must run after InitializeComponent so the child controls exist, and before
        /// any rescaling so the Tags hold the designer layout that reloadSize scales from.
        /// </summary>
        public H_DownloadList()
        {           
            InitializeComponent();
            saveUISize();
            init();
        }

        private void UC_DownloadList_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the eight grid columns and their styles once. Their order fixes the cell indexes
        /// used elsewhere: 0 holds the record in its Tag, 4 the warning image, 5 the value and 7
        /// the hidden DateTime.
        /// </summary>
        private void init()
        {
            // Blank narrow first column; its cell Tag carries the source record for reloadSize.
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn1.HeaderText = "";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2.HeaderText = MainForm.rm.GetString("H_Date");
            dataGridViewTextBoxColumn2.ReadOnly = true;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;            

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3.HeaderText = MainForm.rm.GetString("H_Time");
            dataGridViewTextBoxColumn3.ReadOnly = true;
            dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;            

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4.HeaderText = MainForm.rm.GetString("H_Category");
            dataGridViewTextBoxColumn4.ReadOnly = true;
            dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Image column for the warning icon; rows with no warning get a 1x1 placeholder bitmap
            // instead.
            DataGridViewImageColumn dataGridViewTextBoxColumn5 = new DataGridViewImageColumn();
            dataGridViewTextBoxColumn5.HeaderText = String.Empty;
            dataGridViewTextBoxColumn5.ReadOnly = true;
            dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn5.ImageLayout = DataGridViewImageCellLayout.Normal;

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn6.HeaderText = MainForm.rm.GetString("H_Value");
            dataGridViewTextBoxColumn6.ReadOnly = true;
            dataGridViewTextBoxColumn6.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn7.HeaderText = MainForm.rm.GetString("ST_Unit");
            dataGridViewTextBoxColumn7.ReadOnly = true;
            dataGridViewTextBoxColumn7.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Hidden column holding each row's parsed DateTime; padding rows leave it null.
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn8.HeaderText = "tmp";
            dataGridViewTextBoxColumn8.ReadOnly = true;
            dataGridViewTextBoxColumn8.ValueType = typeof(DateTime);
            dataGridViewTextBoxColumn8.SortMode = DataGridViewColumnSortMode.NotSortable;            
            dataGridViewTextBoxColumn8.Visible = false;

            // Normal row style; selection colours equal the background, so a selected row looks
            // the same as an unselected one.
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle1.BackColor = SoftwareDefined.color_white;
            dataGridViewCellStyle1.ForeColor = SoftwareDefined.color_black;
            dataGridViewCellStyle1.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
            dataGridViewCellStyle1.SelectionBackColor = SoftwareDefined.color_white;
            dataGridViewCellStyle1.SelectionForeColor = SoftwareDefined.color_black;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;

            // Alternating rows use the gray background, again with matching selection colours.
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewCellStyle2.BackColor = SoftwareDefined.color_SFGray;
            dataGridViewCellStyle2.ForeColor = SoftwareDefined.color_black;
            dataGridViewCellStyle2.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
            dataGridViewCellStyle2.SelectionBackColor = SoftwareDefined.color_SFGray;
            dataGridViewCellStyle2.SelectionForeColor = SoftwareDefined.color_black;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;

            // Header style: gray with a bold font.
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            dataGridViewCellStyle3.BackColor = SoftwareDefined.color_SFGray;
            dataGridViewCellStyle3.ForeColor = SoftwareDefined.color_black;
            dataGridViewCellStyle3.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
            dataGridViewCellStyle3.SelectionBackColor = SoftwareDefined.color_white;
            dataGridViewCellStyle3.SelectionForeColor = SoftwareDefined.color_black;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            
            // The grid's own scroll bars are turned off below, so wheel input is passed on to the
            // custom scroll bar, which then drives the grid through its ValueChanged handler.
            uC_dataGridView1.dataGridView1.MouseWheel += new MouseEventHandler(dataGridView1_MouseWheel);

            uC_dataGridView1.dataGridView1.AllowUserToAddRows = false;
            uC_dataGridView1.dataGridView1.AllowUserToDeleteRows = false;
            uC_dataGridView1.dataGridView1.AllowUserToResizeColumns = false;
            uC_dataGridView1.dataGridView1.AllowUserToResizeRows = false;
            uC_dataGridView1.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            uC_dataGridView1.dataGridView1.BackgroundColor = SoftwareDefined.color_white;
            uC_dataGridView1.dataGridView1.BorderStyle = BorderStyle.None;
            uC_dataGridView1.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            uC_dataGridView1.dataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            uC_dataGridView1.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            uC_dataGridView1.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            uC_dataGridView1.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Header height is 42 units scaled by the same helper used for other sizes.
            int iHeaderH = Public_Function.getReSizeLength(42);
            uC_dataGridView1.dataGridView1.ColumnHeadersHeight = iHeaderH;
            uC_dataGridView1.dataGridView1.ColumnHeadersVisible = true;
            uC_dataGridView1.dataGridView1.Columns.AddRange(
                dataGridViewTextBoxColumn1,
                dataGridViewTextBoxColumn2,
                dataGridViewTextBoxColumn3, 
                dataGridViewTextBoxColumn4,
                dataGridViewTextBoxColumn5,
                dataGridViewTextBoxColumn6,
                dataGridViewTextBoxColumn7,
                dataGridViewTextBoxColumn8
                ); 
            uC_dataGridView1.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
            uC_dataGridView1.dataGridView1.EnableHeadersVisualStyles = false;
            uC_dataGridView1.dataGridView1.MultiSelect = false;
            uC_dataGridView1.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            uC_dataGridView1.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            uC_dataGridView1.dataGridView1.RowHeadersVisible = false;
            uC_dataGridView1.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle1;

            // Shares the space under the header evenly among the ten visible rows; for example a
            // 420-pixel grid with a 20-pixel header gives rows of 40 pixels, with integer division
            // dropping any remainder.
            int iRowsH = (uC_dataGridView1.dataGridView1.Size.Height - uC_dataGridView1.dataGridView1.ColumnHeadersHeight) / iDG_show_max;
            
            uC_dataGridView1.dataGridView1.RowTemplate.Height = iRowsH;

            uC_dataGridView1.dataGridView1.ScrollBars = ScrollBars.None;
            uC_dataGridView1.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            uC_dataGridView1.dataGridView1.ShowCellErrors = false;
            uC_dataGridView1.dataGridView1.ShowCellToolTips = true;
            uC_dataGridView1.dataGridView1.ShowEditingIcon = false;
            uC_dataGridView1.dataGridView1.ShowRowErrors = false;            
            // Shrinks the grid to exactly the header plus ten whole rows, so the remainder lost
            // above never shows as a partly visible row.
            uC_dataGridView1.dataGridView1.Size = new Size(uC_dataGridView1.dataGridView1.Size.Width, iHeaderH + iRowsH * iDG_show_max);

            DG_proportion();
            
            uC_ScrollBar1.BottomColor = SoftwareDefined.color_SFGray;
            uC_ScrollBar1.MouseDownSliderColor = SoftwareDefined.color_ScrollBar;
            uC_ScrollBar1.MouseOverSliderColor = SoftwareDefined.color_ScrollBar;           
            
        }

        /// <summary>
        /// Forwards the wheel event so wheel scrolling moves the custom scroll bar and, through it,
        /// the grid.
        /// </summary>
        private void dataGridView1_MouseWheel(object sender, MouseEventArgs e)
        {
            this.uC_ScrollBar1.setMouseWheel(e);
        }

        /// <summary>
        /// Repeats the last ShowData call. Before any ShowData call both cached values are null, so
        /// the grid is cleared and the loop over the null list throws, which ShowData's catch
        /// absorbs.
        /// </summary>
        internal void reloadData()
        {
            ShowData(Tmp_User_Profile, Tmp_stMRecord);
        }
        /// <summary>
        /// Rebuilds every row from the given records. From another thread it re-runs itself on the
        /// UI thread through Invoke and waits for it. Any exception ends the rebuild with the rows
        /// added so far left in place.
        /// </summary>
        internal void ShowData( stUserProfile _User_Profile, List<stMRecords> _stMRecord)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    Invoke(new MethodInvoker(delegate() { this.ShowData(_User_Profile, _stMRecord); }));
                }
                else
                {
                    Tmp_User_Profile = _User_Profile;
                    Tmp_stMRecord = _stMRecord;

                    // Row height here is the grid height split into eleven shares, one for the
                    // header and ten for rows; a 440-pixel grid gives 40 for each.
                    int iRowsH = uC_dataGridView1.dataGridView1.Size.Height / (iDG_show_max + 1);                 

                    
                    // Shared 1x1 placeholder for the image column; later code tells warning rows
                    // apart by comparing the image reference against it.
                    Bitmap bmp = new Bitmap(1, 1);

                    uC_dataGridView1.dataGridView1.Rows.Clear();
                    
                    foreach (stMRecords allMRecords in _stMRecord)
                    {
                        // Records whose type byte is 11 or 6 never get a row, and neither do types
                        // that isShow rejects.
                        if((Byte)allMRecords.iPara1Type == (byte)11 || (Byte)allMRecords.iPara1Type == (byte)6)
                        {
                            continue;
                        }

                        if (!Public_Function.isShow(allMRecords.iPara1Type))
                        {
                            continue;
                        }

                        // mDate and mTime are parsed from their string forms; a bad format throws
                        // here and ends the whole rebuild.
                        DateTime dt = Convert2DT(allMRecords.mDate.ToString(), allMRecords.mTime.ToString());

                        string strIca = Public_Function.ParameterType2String(allMRecords.iPara1Type);
                        string strPara1Unit = Public_Function.getMPUnit((MPParaTypeEnum)(Byte)allMRecords.iPara1Type);                        
                                                
                        // Records tagged "3" are listed only while the ActiveQC setting is on.
                        if (allMRecords.MeterTag == "3" && ! Properties.Settings.Default.ActiveQC)
                        {
                            continue;
                        }

                        // Called for each record that passes all the filters, before its row is
                        // built.
                        Public_Function.openActive(allMRecords.iPara1Type);

                        Image iMR_Image = bmp;
                        string sVlue = string.Empty;
                        // A ValueRange other than "0" shows text instead of a number: the "H_lo"
                        // string for "1", the "H_hi" string for any other value.
                        if (allMRecords.ValueRange != "0")
                        {
                            sVlue = MainForm.rm.GetString("H_hi");
                            if (allMRecords.ValueRange == "1")
                                sVlue = MainForm.rm.GetString("H_lo");
                        }
                        else
                        {                            
                            float fDisplayValue = 0;
                            
                            // Para1Value is read as an integer, then converted with the record
                            // type and its configured unit into the number shown.
                            UnitConversion.MP_MeterValueToOthers((MPParaTypeEnum)(int)(Byte)allMRecords.iPara1Type, Public_Function.ParameterUnit2UnitEnum(allMRecords.iPara1Type), (float)Convert.ToInt32(allMRecords.Para1Value),
                                out fDisplayValue);
                            
                             // Type 8 with UA_Unit 0 is always shown with one decimal place; any
                             // other value uses the float's default formatting.
                             if ((Byte)allMRecords.iPara1Type == 8 && Properties.Settings.Default.UA_Unit == 0)
                                sVlue = fDisplayValue.ToString("0.0");
                            else
                                sVlue = fDisplayValue.ToString();
                            
                        }

                        // A warning icon appears only for records not tagged "3", of type 0,
                        // holding a numeric value above 240; the icon is scaled to the current
                        // display size.
                        if (allMRecords.MeterTag != "3")
                        {
                            if ((Byte)allMRecords.iPara1Type == 0)
                            {
                                if (Convert.ToInt32(allMRecords.Para1Value) > 240 && allMRecords.ValueRange == "0")
                                {
                                    iMR_Image = Properties.Resources.H_ketone_warning;
                                    iMR_Image = HOME.H_MsgModified.Bitmap_Resize(iMR_Image,
                                        Public_Function.getReSizeLength(iMR_Image.Size.Width),
                                        Public_Function.getReSizeLength(iMR_Image.Size.Height));
                                }
                            }
                        }

                        // The arguments follow the column order built in init, ending with the
                        // DateTime for the hidden column.
                        uC_dataGridView1.dataGridView1.Rows.Add("", Public_Function.getDateTrans(dt), Public_Function.getTimeTrans(dt),
                            strIca, iMR_Image, sVlue, strPara1Unit, dt);

                        // Keeps the record on the first cell so reloadSize can rebuild the warning
                        // icon; padding rows leave this Tag null.
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[0].Tag = allMRecords;
                        
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Height = iRowsH;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Resizable = DataGridViewTriState.False;

                        // The value cell is bold; for numeric values its colour comes from the
                        // profile, type, value and meter tag.
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[5].Style.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
                        if (allMRecords.ValueRange == "0")
                            uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[5].Style.ForeColor
                                    = Public_Function.getVlue_Color(_User_Profile, allMRecords.iPara1Type, Convert.ToInt32(allMRecords.Para1Value), Convert.ToInt32(allMRecords.MeterTag));

                            // The selection colour copies the cell colour so a selected value
                            // keeps its colour.
                            uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[5].Style.SelectionForeColor
                                = uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[5].Style.ForeColor;

                        // Only rows given the warning icon get the warning tooltip; all others get
                        // an empty one.
                        if (iMR_Image != bmp)
                            uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[4].ToolTipText = MainForm.rm.GetString("L_Ketone_warning");
                        else
                            uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[4].ToolTipText = string.Empty;                        
                    }

                    // Header height equals the row height, so header and ten rows fill the eleven
                    // shares.
                    uC_dataGridView1.dataGridView1.ColumnHeadersHeight = iRowsH;

                    int iRows = uC_dataGridView1.dataGridView1.Rows.Count;
                    // Pads with blank rows up to ten, so the grid always shows ten rows; 4 records
                    // add 6 blank rows, and 10 or more add none.
                    for (int i = 0; i < iDG_show_max - iRows; i++)
                    {
                        uC_dataGridView1.dataGridView1.Rows.Add("", "", "", "", bmp, "", "", null);
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Resizable = DataGridViewTriState.False;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Height = iRowsH;
                    }

                    this.uC_dataGridView1.dataGridView1.ClearSelection();

                    // Update position for the scrollbar
                    if (uC_dataGridView1.dataGridView1.Rows.Count > iDG_show_max)
                    {
                        this.uC_ScrollBar1.Visible = true;
                        // The slider shrinks by one row height per hidden row; with 40-pixel rows,
                        // 12 rows and a 600-pixel bar it is 600 - 40*2 = 520.
                        this.uC_ScrollBar1.SliderHeight = this.uC_ScrollBar1.Height - iRowsH * (uC_dataGridView1.dataGridView1.Rows.Count - iDG_show_max);

                        // Bar units per hidden row, with a floor of 1; 30 rows give 100 / 20 = 5,
                        // while 150 rows give 0, raised to 1.
                        int iTmp = 100 / (uC_dataGridView1.dataGridView1.Rows.Count - iDG_show_max);
                        if(!( iTmp > 0))
                            iTmp = 1;

                        this.uC_ScrollBar1.SmallChange = iTmp;
                        // Hidden rows per bar unit; 30 rows give 20 / 100 = 0.2, so a value of 100
                        // maps to index 20 and shows the last ten rows.
                        proportion = (decimal)(uC_dataGridView1.dataGridView1.Rows.Count - iDG_show_max) / 100;

                    }
                    else
                    {
                        this.uC_ScrollBar1.Visible = false;
                        // With every row already visible any bar value maps to index 0 or above,
                        // and the handler's row count check stops indexes past the end.
                        proportion = 1;
                    }
                    // Each rebuild starts back at the top of the list.
                    this.uC_ScrollBar1.Value = 0;

                    // Sets the grid to exactly eleven row heights, so no partial row appears.
                    uC_dataGridView1.dataGridView1.Size = new Size(uC_dataGridView1.dataGridView1.Size.Width, iRowsH * (iDG_show_max + 1));
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Splits the date on '.' into year, month and day and the time on ':' into hours, minutes
        /// and seconds. Fewer parts, non-numeric parts or out-of-range values throw.
        /// </summary>
        private DateTime Convert2DT(string sDate, string sTime)
        {
            string[] sd = sDate.Split('.');
            string[] st = sTime.Split(':');
            DateTime t = new DateTime(Convert.ToInt32(sd[0]), Convert.ToInt32(sd[1]), Convert.ToInt32(sd[2])
                , Convert.ToInt32(st[0]), Convert.ToInt32(st[1]), Convert.ToInt32(st[2]));

            return t;
        }

        /// <summary>
        /// Turns the bar value into a first displayed row: with proportion 0.2, a value of 37 gives
        /// 7.4, truncated to row 7.
        /// </summary>
        private void uC_ScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (uC_dataGridView1.dataGridView1.RowCount > 0)
            {
                int index = decimal.ToInt32((decimal)this.uC_ScrollBar1.Value * proportion);
                // Guards against an index past the last row, which the grid would reject.
                if (uC_dataGridView1.dataGridView1.RowCount > index)
                    uC_dataGridView1.dataGridView1.FirstDisplayedScrollingRowIndex = index;
            }
        }

        /// <summary>
        /// Saves layout information for this control and every child in their Tag properties.
        /// reloadSize casts each Tag back to UI_info, so it relies on every child having one.
        /// </summary>
        private void saveUISize()
        {
            this.Tag = new UI_info(this);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            foreach (Control ctl in this.Controls)
            {
                if (ctl is PictureBox)
                {
                    ((PictureBox)ctl).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)ctl).BackgroundImageLayout = ImageLayout.Stretch;
                }

                UI_info tmp = new UI_info(ctl);
                ctl.Tag = tmp;
            }
        }

        /// <summary>
        /// Reapplies localized header text to the named columns; columns 0, 4 and 7 keep the fixed
        /// headers set in init.
        /// </summary>
        private void Load_rmString()
        {            
            uC_dataGridView1.dataGridView1.Columns[1].HeaderText = MainForm.rm.GetString("H_Date");
            uC_dataGridView1.dataGridView1.Columns[2].HeaderText = MainForm.rm.GetString("H_Time");
            uC_dataGridView1.dataGridView1.Columns[3].HeaderText = MainForm.rm.GetString("H_Category");
            uC_dataGridView1.dataGridView1.Columns[5].HeaderText = MainForm.rm.GetString("H_Value");
            uC_dataGridView1.dataGridView1.Columns[6].HeaderText = MainForm.rm.GetString("ST_Unit");
        }

        /// <summary>
        /// Rescales this control and its children from the layout saved at construction, and
        /// reloads header text and fonts. The grid branch also recomputes row heights, warning
        /// icons and column weights. The scroll bar is then given a minimum width and placed just
        /// right of the grid.
        /// </summary>
        internal void reloadSize()
        {
            Load_rmString();
            this.Location = Public_Function.getReLocation(((UI_info)this.Tag).getLocalPoint());
            this.Size = Public_Function.getReSize(((UI_info)this.Tag).getSize());

            foreach (Control ctl in this.Controls)
            {
                if (ctl is HOME.H_dataGridView)
                {
                    UI_info tmp = (UI_info)ctl.Tag;
                    ctl.Location = Public_Function.getReLocation(tmp.getLocalPoint());
                    ctl.Size = Public_Function.getReSize(tmp.getSize());
                    ctl.Font = Public_Function.getReFont(tmp.getFont());

                    uC_dataGridView1.dataGridView1.ColumnHeadersDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
                    uC_dataGridView1.dataGridView1.RowsDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    uC_dataGridView1.dataGridView1.DefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    uC_dataGridView1.dataGridView1.AlternatingRowsDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    
                    // Uses the outer control's new height split into eleven shares, one for the
                    // header and ten for rows.
                    int iRowsH = ctl.Size.Height / (iDG_show_max + 1);

                    uC_dataGridView1.dataGridView1.ColumnHeadersHeight = iRowsH;
                    for (int i = 0; i < uC_dataGridView1.dataGridView1.Rows.Count; i++)
                    {
                        uC_dataGridView1.dataGridView1.Rows[i].Height = iRowsH;

                        stMRecords mRecords = (stMRecords)uC_dataGridView1.dataGridView1.Rows[i].Cells[0].Tag;
                        // Blank padding rows have no record and keep their current cells.
                        if (mRecords == null)
                        {
                            continue;
                        }

                        if (mRecords.MeterTag != "3")
                        {
                            if ((Byte)mRecords.iPara1Type == 0)
                            {
                                if (Convert.ToInt32(mRecords.Para1Value) > 240 && mRecords.ValueRange == "0")
                                {
                                    // Rebuilds the warning icon at the new scale, using the same
                                    // conditions as ShowData.
                                    uC_dataGridView1.dataGridView1.Rows[i].Cells[4].Value =
                                        HOME.H_MsgModified.Bitmap_Resize(Properties.Resources.H_ketone_warning,
                                        Public_Function.getReSizeLength(Properties.Resources.H_ketone_warning.Width),
                                        Public_Function.getReSizeLength(Properties.Resources.H_ketone_warning.Height));
                                }
                            }
                        }
                        uC_dataGridView1.dataGridView1.Rows[i].Cells[5].Style.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
                    }

                    // Trims the height to a whole number of row heights, so no partial row
                    // remains.
                    ctl.Size = new Size(ctl.Size.Width, iRowsH * (iDG_show_max + 1));

                    this.DG_proportion();

                    this.uC_dataGridView1.Reload();
                }
                else
                {
                    UI_info tmp = (UI_info)ctl.Tag;
                    ctl.Location = Public_Function.getReLocation(tmp.getLocalPoint());
                    ctl.Size = Public_Function.getReSize(tmp.getSize());
                    ctl.Font = Public_Function.getReFont(tmp.getFont());
                }
            }

            // Keeps the scroll bar at least 15 pixels wide when the scale factor is small.
            if (this.uC_ScrollBar1.Size.Width < 15)
                this.uC_ScrollBar1.Size = new Size(15, this.uC_ScrollBar1.Size.Height);

            // The slider here is the bar height divided by the hidden row count; a 600-pixel bar
            // over 30 rows (20 hidden) gives 30.
            if (uC_dataGridView1.dataGridView1.Rows.Count > iDG_show_max)
                this.uC_ScrollBar1.SliderHeight = this.uC_ScrollBar1.Height /
                            (uC_dataGridView1.dataGridView1.Rows.Count - iDG_show_max);

            // Keeps the bar 5 scaled pixels right of the grid's right edge, at its current
            // vertical position.
            this.uC_ScrollBar1.Location = new Point(this.uC_dataGridView1.Location.X + this.uC_dataGridView1.Size.Width +
                    Public_Function.getReSizeLength(5), this.uC_ScrollBar1.Location.Y);
        }

        /// <summary>
        /// Fills the grid width by relative weight, so each column's width depends only on its
        /// weight against the others; the date column at 70 is 1.4 times as wide as a value column
        /// at 50.
        /// </summary>
        private void DG_proportion()
        {
            uC_dataGridView1.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            uC_dataGridView1.dataGridView1.Columns[0].FillWeight = 2;
            uC_dataGridView1.dataGridView1.Columns[1].FillWeight = 70;
            uC_dataGridView1.dataGridView1.Columns[2].FillWeight = 50;
            uC_dataGridView1.dataGridView1.Columns[3].FillWeight = 60;
            uC_dataGridView1.dataGridView1.Columns[4].FillWeight = 17;
            // For the "de" and "sl" languages the value column gets weight 60 instead of 50.
            if (MainForm.APPLang == "de" || MainForm.APPLang == "sl")
              uC_dataGridView1.dataGridView1.Columns[5].FillWeight = 60;
            else
              uC_dataGridView1.dataGridView1.Columns[5].FillWeight = 50;
            uC_dataGridView1.dataGridView1.Columns[6].FillWeight = 60;
            uC_dataGridView1.dataGridView1.Columns[7].FillWeight = 40;
        }
    }    
}
