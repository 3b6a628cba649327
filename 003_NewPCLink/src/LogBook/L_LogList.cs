/*
 * Shows log records in a nine-column grid next to a separate custom scroll bar, and raises editLog
 * or Filter when the user double-clicks a record row or clicks the Category header. The
 * constructor creates the controls, then builds columns and styles in init, then saves each
 * control's layout into its Tag through saveUISize. ShowData is moved onto the UI thread when
 * needed. It clears the grid and adds one row per record, newest first, skipping two parameter
 * types. It stores each record in the hidden last column's Tag, pads the grid to iDG_show_max rows
 * and sets the scroll ratio held in proportion. Scrolling hides the top rows rather than moving
 * the grid, and reloadSize rescales layout, fonts, row heights and icons from the saved snapshots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NewMSChart.General;
using NewMSChart.DataDefine;
using NewPCLink.General;
using NewPCLink.HOME;
using NewPCLink.Parameter;
using NewPCLink.Properties;
namespace NewPCLink.LogBook
{
    /// <summary>
    /// Its only children are the inner grid wrapper and the scroll bar added in
    /// InitializeComponent. Grid columns are addressed by fixed index everywhere: 0 note icon, 1
    /// date, 2 time, 3 category, 4 ketone warning icon, 5 value, 6 unit, 7 marker, 8 hidden
    /// DateTime column whose cell Tag carries the record.
    /// </summary>
    public class L_LogList : UserControl
    {

        /// <summary>
        /// Number of data rows that fit in the visible grid. The grid height is split into
        /// iDG_show_max + 1 equal slots, one for the header, so 10 gives 11 slots.
        /// </summary>
        private int iDG_show_max = 10;
        /// <summary>
        /// Hidden rows per scroll bar unit, set by ShowData. It is 1 when every row fits, and (rows
        /// - iDG_show_max) / 100 otherwise; 25 rows give 0.15.
        /// </summary>
        private decimal proportion=0;
        /// <summary>
        /// One-pixel placeholder put into image cells that have nothing to show. ShowData also
        /// compares against this exact instance by reference to tell whether a warning icon was
        /// chosen.
        /// </summary>
        private Bitmap no_Image = new Bitmap(1, 1);

        /// <summary>
        /// Holds the list last passed to ShowData. That list is sorted in place there, so the
        /// caller's list and this field see the newest-first order.
        /// </summary>
        private System.Collections.Generic.List<L_Logbook.Log_Records> _tmp = null;

        /// <summary>
        /// Wrapper control; all column, row and event work goes through its dataGridView1 property.
        /// </summary>
        private NewPCLink.HOME.H_dataGridView uC_dataGridView1;
        /// <summary>
        /// Custom scroll bar; its ValueChanged handler, wired in InitializeComponent, is the only
        /// thing that changes which rows are shown.
        /// </summary>
        private NewPCLink.HOME.H_ScrollBar uC_ScrollBar1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="L_LogList"/> class.
        /// </summary>
        public L_LogList()
        {
            // The order matters: init needs the controls that InitializeComponent creates, and
            // saveUISize must run after both so the sizes it saves are the designer's base sizes
            // that reloadSize later rescales.
            InitializeComponent();
            init();
            saveUISize();
            
        }
        /// <summary>
        /// Reapplies localized header texts from MainForm.rm, for example after a language change.
        /// Columns 0, 4 and 8 keep their fixed headers, and column 1 keeps the same six-space
        /// indent as in init.
        /// </summary>
        void setColumn()
        {
            uC_dataGridView1.dataGridView1.Columns[1].HeaderText = "      " + MainForm.rm.GetString("H_Date");
            uC_dataGridView1.dataGridView1.Columns[2].HeaderText = MainForm.rm.GetString("H_Time");
            uC_dataGridView1.dataGridView1.Columns[3].HeaderText = MainForm.rm.GetString("H_Category");
            uC_dataGridView1.dataGridView1.Columns[5].HeaderText = MainForm.rm.GetString("H_Value");
            uC_dataGridView1.dataGridView1.Columns[6].HeaderText = MainForm.rm.GetString("ST_Unit");
            uC_dataGridView1.dataGridView1.Columns[7].HeaderText = MainForm.rm.GetString("L_Marker");

        }
        /// <summary>
        /// Inits this instance.
        /// </summary>
        private void init()
        {
            //設定Event
            this.uC_dataGridView1.dataGridView1.CellMouseDown += new DataGridViewCellMouseEventHandler(DataGridView1_CellMouseDown);
            this.uC_dataGridView1.dataGridView1.CellMouseEnter += new DataGridViewCellEventHandler(DataGridView1_CellMouseEnter);
            this.uC_dataGridView1.dataGridView1.CellMouseLeave += new DataGridViewCellEventHandler(DataGridView1_CellMouseLeave);
            this.uC_dataGridView1.dataGridView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseWheel);
            // Rebuilds the grid from nothing: existing columns and rows are removed, then the nine
            // columns are created and added in the index order the rest of the class relies on.
            this.uC_dataGridView1.dataGridView1.Columns.Clear();
            this.uC_dataGridView1.dataGridView1.Rows.Clear();

            //設定DataGrdiView欄位屬性
            DataGridViewTextBoxColumn column_white = new dataGridView_teldalor();
            // Column 0 shows the note icon; it has no header text.
            column_white.HeaderText = "";
            column_white.ReadOnly = true;
            column_white.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn column_1 = new DataGridViewTextBoxColumn();
            column_1.HeaderText = "      "+MainForm.rm.GetString("H_Date");
            column_1.ReadOnly = true;
            column_1.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn column_2 = new DataGridViewTextBoxColumn();
            column_2.HeaderText = MainForm.rm.GetString("H_Time");
            column_2.ReadOnly = true;
            column_2.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn column_category = new DataGridViewTextBoxColumn();
            column_category.HeaderText = MainForm.rm.GetString("H_Category");
            column_category.ReadOnly = true;
            column_category.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Column 4 shows the ketone warning icon, and its tooltip is set per row in ShowData.
            DataGridViewTextBoxColumn column_kt = new dataGridView_teldalor();
            column_kt.HeaderText = string.Empty;
            column_kt.ReadOnly = true;
            column_kt.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn column_Value = new DataGridViewTextBoxColumn();
            column_Value.HeaderText = MainForm.rm.GetString("H_Value");
            column_Value.ReadOnly = true;
            column_Value.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn column_Unit = new DataGridViewTextBoxColumn();
            column_Unit.HeaderText = MainForm.rm.GetString("ST_Unit");
            column_Unit.ReadOnly = true;
            column_Unit.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Column 7 shows the marker icon chosen by FindMarker_Image.
            DataGridViewTextBoxColumn column_Marker = new dataGridView_teldalor();
            column_Marker.HeaderText = MainForm.rm.GetString("L_Marker");
            column_Marker.ReadOnly = true;
            column_Marker.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Column 8 is hidden and typed as DateTime. Each data row gets the record's dateTime
            // as its value and the record object in the cell's Tag, which the mouse-enter,
            // double-click and reloadSize code read back.
            DataGridViewTextBoxColumn column_tmp = new dataGridView_teldalor();
            column_tmp.HeaderText = "tmp";
            column_tmp.ReadOnly = true;
            column_tmp.ValueType = typeof(DateTime);
            column_tmp.SortMode = DataGridViewColumnSortMode.NotSortable;
            column_tmp.Visible = false;

            //設定DataGridView樣式
            DataGridViewCellStyle DefaultCellStyle = new DataGridViewCellStyle();
            // Selection colors equal the normal colors in all three styles, so a selected row
            // looks the same as an unselected one.
            DefaultCellStyle.BackColor = SoftwareDefined.color_white;
            DefaultCellStyle.ForeColor = SoftwareDefined.color_black;
            DefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
            DefaultCellStyle.SelectionBackColor = SoftwareDefined.color_white;
            DefaultCellStyle.SelectionForeColor = SoftwareDefined.color_black;
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            

            // Alternating rows use the gray background, giving a striped list.
            DataGridViewCellStyle AlternatingRowsDeaultCellStyle = new DataGridViewCellStyle();
            AlternatingRowsDeaultCellStyle.BackColor = SoftwareDefined.color_SFGray;
            AlternatingRowsDeaultCellStyle.ForeColor = SoftwareDefined.color_black;
            AlternatingRowsDeaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
            AlternatingRowsDeaultCellStyle.SelectionBackColor = SoftwareDefined.color_SFGray;
            AlternatingRowsDeaultCellStyle.SelectionForeColor = SoftwareDefined.color_black;
            AlternatingRowsDeaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            AlternatingRowsDeaultCellStyle.WrapMode = DataGridViewTriState.False;

            // Header cells are white text on black, and EnableHeadersVisualStyles is turned off
            // further down so the grid uses these colors instead of the system theme.
            DataGridViewCellStyle ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle();
            ColumnHeadersDefaultCellStyle.BackColor = SoftwareDefined.color_black;
            ColumnHeadersDefaultCellStyle.ForeColor = SoftwareDefined.color_white;
            ColumnHeadersDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
            ColumnHeadersDefaultCellStyle.SelectionBackColor = SoftwareDefined.color_black;
            ColumnHeadersDefaultCellStyle.SelectionForeColor = SoftwareDefined.color_white;
            ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;

            this.uC_dataGridView1.dataGridView1.AllowUserToAddRows = false;
            this.uC_dataGridView1.dataGridView1.AllowUserToDeleteRows = false;
            this.uC_dataGridView1.dataGridView1.AllowUserToResizeColumns = false;
            this.uC_dataGridView1.dataGridView1.AllowUserToResizeRows = false;
            this.uC_dataGridView1.dataGridView1.AlternatingRowsDefaultCellStyle = AlternatingRowsDeaultCellStyle;
            this.uC_dataGridView1.dataGridView1.BackgroundColor = SoftwareDefined.color_white;
            this.uC_dataGridView1.dataGridView1.GridColor = SoftwareDefined.color_white;
            this.uC_dataGridView1.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.uC_dataGridView1.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.uC_dataGridView1.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.uC_dataGridView1.dataGridView1.ColumnHeadersDefaultCellStyle = ColumnHeadersDefaultCellStyle;
            this.uC_dataGridView1.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // The base header height of 41 is scaled by getReSizeLength and also used as the row
            // template height. ShowData and reloadSize later override both with the height-derived
            // line height.
            int ColumnHeaders_datagv = Public_Function.getReSizeLength(41);
            this.uC_dataGridView1.dataGridView1.ColumnHeadersHeight =ColumnHeaders_datagv;
            this.uC_dataGridView1.dataGridView1.ColumnHeadersVisible = true;
            // The order of this array fixes the column indices used throughout the class, so
            // inserting or reordering a column means updating every numeric Columns[] and Cells[]
            // index.
            this.uC_dataGridView1.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { column_white, column_1, column_2, column_category, column_kt, column_Value, column_Unit, column_Marker, column_tmp });
            this.uC_dataGridView1.dataGridView1.DefaultCellStyle = DefaultCellStyle;
            this.uC_dataGridView1.dataGridView1.EnableHeadersVisualStyles = false;
            this.uC_dataGridView1.dataGridView1.MultiSelect = false;
            this.uC_dataGridView1.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.uC_dataGridView1.dataGridView1.RowHeadersDefaultCellStyle = DefaultCellStyle;
            this.uC_dataGridView1.dataGridView1.RowHeadersVisible = false;
            this.uC_dataGridView1.dataGridView1.RowsDefaultCellStyle = DefaultCellStyle;
            this.uC_dataGridView1.dataGridView1.RowTemplate.Height = ColumnHeaders_datagv;
            // The built-in scroll bars are off because scrolling is done by uC_ScrollBar1 hiding
            // rows.
            this.uC_dataGridView1.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // Full-row selection with MultiSelect off means a click selects at most one whole row.
            this.uC_dataGridView1.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.uC_dataGridView1.dataGridView1.ShowCellErrors = false;
            this.uC_dataGridView1.dataGridView1.ShowCellToolTips = true;
            this.uC_dataGridView1.dataGridView1.ShowEditingIcon = false;
            this.uC_dataGridView1.dataGridView1.ShowRowErrors = false;
            // Header alignment for date (column 1) and the icon columns comes from the default
            // header style; only these columns are set here.
            this.uC_dataGridView1.dataGridView1.Columns[2].HeaderCell.Style.Alignment=DataGridViewContentAlignment.MiddleCenter;
            this.uC_dataGridView1.dataGridView1.Columns[3].HeaderCell.Style.Alignment=DataGridViewContentAlignment.MiddleCenter;
            this.uC_dataGridView1.dataGridView1.Columns[5].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.uC_dataGridView1.dataGridView1.Columns[6].HeaderCell.Style.Alignment=DataGridViewContentAlignment.MiddleCenter;
            this.uC_dataGridView1.dataGridView1.Columns[7].HeaderCell.Style.Alignment=DataGridViewContentAlignment.MiddleCenter;
           
            //設定比例
            DG_proportion();

            //設定UI ScrollBar
            this.uC_ScrollBar1.BottomColor = SoftwareDefined.color_SFGray;
            // These calls replace the scroll bar colors set in InitializeComponent. SliderColor is
            // not set here, so the designer value stays.
            this.uC_ScrollBar1.MouseDownSliderColor = SoftwareDefined.color_ScrollBar;
            this.uC_ScrollBar1.MouseOverSliderColor = SoftwareDefined.color_ScrollBar;

            //Displaying an Image in a DataGridView Column設定Filter
            this.uC_dataGridView1.dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(this.DGV_CellPainting);
        }

        /// <summary>
        /// Runs on every mouse-down in a cell.
        /// </summary>
        private void DataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Disabling the grid for a moment lets focus move to the next control in tab order, so
            // the grid does not keep keyboard focus after a click. The grid is enabled again at
            // once so it still gets later clicks.
            uC_dataGridView1.dataGridView1.Enabled = false;
            this.uC_dataGridView1.dataGridView1.GetNextControl(this.uC_dataGridView1.dataGridView1, true).Focus();
            uC_dataGridView1.dataGridView1.Enabled = true;
        }
        /// <summary>
        /// The grid has no scroll bars of its own, so wheel input is forwarded to the custom scroll
        /// bar, which changes its Value and so the visible rows.
        /// </summary>
        private void dataGridView1_MouseWheel(object sender, MouseEventArgs e)
        {
            this.uC_ScrollBar1.setMouseWheel(e);
        }
        private void DataGridView1_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Resets the cursor that the mouse-enter handler may have turned into a hand.
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Datas the grid view1 cell mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void DataGridView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {

            // Row -1 is the header row: only the Category header (column 3) gets a hand cursor
            // because clicking it raises Filter. In body rows, a hand shows only when column 8's
            // Tag holds a record, so the padding rows added by ShowData keep the default cursor.
            if (e.RowIndex == -1)
            {
                if (e.ColumnIndex == 3)
                {
                    this.Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            else
                if (uC_dataGridView1.dataGridView1.Rows[e.RowIndex].Cells[8].Tag != null)
                {
                    this.Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
        }

        /// <summary>
        /// Draws the filter icon into the Category header. Setting Handled to true stops the grid's
        /// own painting of that cell, so background and content are painted here first.
        /// </summary>
        private void DGV_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 3 && e.RowIndex == -1)
            {
                // The icon sits a scaled 32 pixels left of the cell's right edge and is 15 by 15
                // scaled pixels. Its y of 15 is measured from the grid's top, which matches the
                // header because the header is the first row.
                int icon_x = e.CellBounds.Left + e.CellBounds.Width - Public_Function.getReSizeLength(32);
                int icon_y = Public_Function.getReSizeLength(15);
                e.PaintBackground(e.CellBounds, true);
                e.PaintContent(e.CellBounds);
                e.Graphics.DrawImage(Resources.L_Filter, icon_x, icon_y, Public_Function.getReSizeLength(15), Public_Function.getReSizeLength(15));
                e.Handled = true;
            }
            else
                e.Handled = false;
        }
        /// <summary>
        /// Turns a scroll position into a number of rows to hide.
        /// </summary>
        private void uC_ScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            // Example with 25 rows and iDG_show_max 10: proportion is 0.15, so a Value of 40 gives
            // 6 and rows 0 to 5 are hidden. A Value of 100 gives 15, leaving rows 15 to 24,
            // exactly ten rows. With an empty grid nothing is done.
            if (uC_dataGridView1.dataGridView1.RowCount > 0)
            {
                // Rounds to the nearest hidden row.
                int Displayed_number = Decimal.ToInt32((Decimal)uC_ScrollBar1.Value * (Decimal)proportion);
                // The rows above are hidden rather than scrolled past: Mono's grid does not scroll on
                // FirstDisplayedScrollingRowIndex.
                for (int row = 0; row < uC_dataGridView1.dataGridView1.RowCount; row++)
                    uC_dataGridView1.dataGridView1.Rows[row].Visible = row >= Displayed_number;
            }
        }
        /// <summary>
        /// Raised on a row double-click with the record stored in that row.
        /// </summary>
        internal delegate void EditPage_Event(L_Logbook.Log_Records data);
        internal event EditPage_Event editLog;
        internal delegate void Filter_Event();
        /// <summary>
        /// Raised when the Category header is clicked; any reaction to it is left to the
        /// subscriber.
        /// </summary>
        internal event Filter_Event Filter;
        /// <summary>
        /// Matches ShowData's signature so the call can be sent to the UI thread through Invoke.
        /// </summary>
        private delegate void Invoke_1(List<L_Logbook.Log_Records> _stMRecord);
        
        /// <summary>
        /// Refills the whole grid from the given list and resets the scroll state; earlier rows are
        /// dropped first. The list must not be null, and it is sorted in place.
        /// </summary>
        internal void ShowData(System.Collections.Generic.List<L_Logbook.Log_Records> tmp)
        {

            // Any exception raised while filling is caught and discarded, so a failure part way
            // through leaves the rows added up to that point and the scroll setup unchanged.
            try
            {
                // Called from another thread, the method calls itself again on the UI thread
                // through Invoke, which waits for the work to finish.
                if (this.InvokeRequired)
                {
                    Invoke_1 method = new Invoke_1(ShowData);
                    this.Invoke(method, new object[] { tmp });
                }
                else
                {
                    _tmp = tmp;
                    uC_dataGridView1.dataGridView1.Rows.Clear();

                    Bitmap MsgModified_Exist = Resources.L_Note;
                    // Negating CompareTo reverses the order, so the newest dateTime comes first
                    // and row 0 holds the latest record.
                    tmp.Sort((x, y) => -x.dateTime.CompareTo(y.dateTime));
                    // Header plus iDG_show_max rows share the height equally; a grid 530 pixels
                    // high gives 530 / 11 = 48 by integer division. The grid is later shrunk to 48
                    // × 11 = 528 so no partial row shows.
                    int line_Height = uC_dataGridView1.dataGridView1.Size.Height / (iDG_show_max + 1);
                    foreach (L_Logbook.Log_Records log in tmp)
                    {
                        // Records of the GUIDE and WMONITOR parameter types get no row, so the
                        // grid can have fewer rows than the list has records.
                        if (((Byte)log.iParameterType) == (Byte)MPParaTypeEnum.GUIDE || ((Byte)log.iParameterType) == (Byte)MPParaTypeEnum.WMONITOR)
                            continue;
                        string category = log.sParameterType;
                        string unit = log.sParameterUnit;
                        Bitmap Msg = null;

                        // Only records with a non-empty note get the note icon, scaled by
                        // getReSizeLength. The icon is resized again on each pass from the same
                        // resource bitmap.
                        if (log.sNote != String.Empty)
                        {
                            Msg = MsgModified_Exist;
                            Msg = H_MsgModified.Bitmap_Resize(Msg, Public_Function.getReSizeLength(Msg.Size.Width), Public_Function.getReSizeLength(Msg.Size.Height));
                        }
                        else
                        {
                            Msg = no_Image;
                        }
                        // When no marker applies, FindMarker_Image returns null and the
                        // placeholder is used instead. has_marker keeps the placeholder from being
                        // resized.
                        Bitmap row_marker = FindMarker_Image(log.MeterTag, log.PCTag, log.OmitTag);
                        bool has_marker = true;
                        if (row_marker == null)
                        {
                            row_marker = no_Image;
                            has_marker = false;
                        }
                        if (has_marker)
                            row_marker = H_MsgModified.Bitmap_Resize(row_marker, Public_Function.getReSizeLength(row_marker.Size.Width), Public_Function.getReSizeLength(row_marker.Size.Height));

                        String Value = String.Empty;
                        // ValueRange "0" means an in-range numeric value shown after unit
                        // conversion. "1" shows the H_lo text, and any other value shows H_hi.
                        // Records with bIs_MRecord false show DailyValue as is.
                        if (log.bIs_MRecord)
                        {
                            if (log.ValueRange != "0")
                            {
                                Value = MainForm.rm.GetString("H_hi");
                                if (log.ValueRange == "1")
                                {
                                    Value = MainForm.rm.GetString("H_lo");
                                }
                            }
                            else
                            {
                            float dff;
                            // The raw reading is converted through Convert.ToInt32 and passed as a
                            // float with the parameter type and the unit from
                            // ParameterUnit2UnitEnum. The out value dff is what gets shown.
                            UnitConversion.MP_MeterValueToOthers((MPParaTypeEnum)log.iParameterType, Public_Function.ParameterUnit2UnitEnum(log.iParameterType), (float)Convert.ToInt32(log.RowValue), out dff);
                                // For BU when the UA_Unit setting is 0, one decimal is forced. A
                                // dff of 6 shows as "6.0" there, but as "6" through the plain
                                // ToString in the else branch.
                                if (log.iParameterType == (Byte)MPParaTypeEnum.BU && Properties.Settings.Default.UA_Unit == 0)

                                    Value = dff.ToString("0.0");
                                else
                                    Value = dff.ToString();
                            }
                        }
                        else
                        {
                            // Records with bIs_MRecord false are never colored by getVlue_Color
                            // below.
                            Value = log.DailyValue.ToString();
                        }
                        Bitmap Warning_Icon = no_Image;
                        // The ketone warning needs all three conditions: a KETONE record whose
                        // meter tag is not CONTROL, a raw value above 240, and ValueRange "0".
                        // Low/high flagged readings and control tests get no warning.
                        if (log.iParameterType == (Byte)MPParaTypeEnum.KETONE)
                        {
                            if (log.MeterTag != (Byte)BGTagEnum.CONTROL && Convert.ToInt32(log.RowValue) > 240.0 && log.ValueRange == "0")
                            {
                                Warning_Icon = Resources.H_ketone_warning;
                                Warning_Icon = H_MsgModified.Bitmap_Resize(Warning_Icon, Public_Function.getReSizeLength(Warning_Icon.Size.Width), Public_Function.getReSizeLength(Warning_Icon.Size.Height));
                            }
                        }
                        // The nine values follow the column order; the last, log.dateTime, fills
                        // hidden column 8.
                        uC_dataGridView1.dataGridView1.Rows.Add(new object[] { Msg, 
                        Public_Function.getDateTrans(log.dateTime), 
                        Public_Function.getTimeTrans(log.dateTime), 
                        category, Warning_Icon, Value, unit,row_marker, log.dateTime});
                        // Every row gets the same computed height and cannot be resized, so ten
                        // rows plus the header fill the grid exactly.
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Height = line_Height;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Resizable = DataGridViewTriState.False;

                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[5].Style.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
                        // Only in-range numeric records get a color from the user profile and
                        // meter tag; other rows keep the default black in the bold font set above.
                        if(log.bIs_MRecord && log.ValueRange=="0")
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[5].Style.ForeColor =Public_Function.getVlue_Color(MainForm._User_Profile, log.iParameterType, Convert.ToInt32(log.RowValue), log.MeterTag);
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[4].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[7].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        ////Set TXT
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[6].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        if (Warning_Icon != no_Image)
                        {
                            // The only icon this column gets is the (resized) ketone warning.
                            uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[4].ToolTipText = MainForm.rm.GetString("L_Ketone_warning");
                        }
                        else
                        {
                            uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[4].ToolTipText = String.Empty;
                        }

                        // Storing the record here links the row back to its data for double-click
                        // editing, the hand cursor and reloadSize.
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[8].Tag = log;

                        DataGridViewAdvancedBorderStyle a = new DataGridViewAdvancedBorderStyle();
                        a.All = DataGridViewAdvancedCellBorderStyle.InsetDouble;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[0].AdjustCellBorderStyle(a, a, true, true, true, true);
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[4].AdjustCellBorderStyle(a, a, true, true, true, true);
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[7].AdjustCellBorderStyle(a, a, true, true, true, true);
                        // Copying the value color into SelectionForeColor keeps the colored number
                        // unchanged when the row is selected.
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[5].Style.SelectionForeColor = uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Cells[5].Style.ForeColor;
                        
                    }

                    // Removing before adding keeps each handler attached exactly once, even though
                    // ShowData runs many times. Removing a delegate that was never added is a
                    // no-op.
                    // Header clicks come as ColumnHeaderMouseClick on both runtimes (Mono raises no CellClick for them).
                    uC_dataGridView1.dataGridView1.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(this.DataGridView1_CellClick);
                    uC_dataGridView1.dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.DataGridView1_CellClick);
                    uC_dataGridView1.dataGridView1.CellDoubleClick -= new DataGridViewCellEventHandler(this.DataGridView1_CellDoubleClick);
                    uC_dataGridView1.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.DataGridView1_CellDoubleClick);


                    // Attached after the rows exist. Together with the DGV_CellPainting handler
                    // from init, the grid has two CellPainting handlers.
                    uC_dataGridView1.dataGridView1.CellPainting -= new DataGridViewCellPaintingEventHandler(this.DataGridView1_CellPainting);
                    uC_dataGridView1.dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(this.DataGridView1_CellPainting);


                    // Same remove-then-add pattern so repeated ShowData calls do not stack
                    // handlers.
                    uC_dataGridView1.dataGridView1.RowPrePaint -= new DataGridViewRowPrePaintEventHandler(this.DataGridView1_RowPrePaint);
                    uC_dataGridView1.dataGridView1.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.DataGridView1_RowPrePaint);


                    //補足DataGridView的空白欄位,讓空白欄位也可執行下拉功能
                    for (int fill_Blank_number = uC_dataGridView1.dataGridView1.Rows.Count; fill_Blank_number < iDG_show_max; fill_Blank_number++)
                    {
                        // Padding rows hold placeholders and empty strings and have no Tag in
                        // column 8. The handlers check for that Tag, though double-click still
                        // passes the null Tag to editLog. With 3 data rows, 7 padding rows are
                        // added.
                        uC_dataGridView1.dataGridView1.Rows.Add(new object[] {no_Image,"" , "", "",no_Image,"","",no_Image,""});
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Height = line_Height;
                        uC_dataGridView1.dataGridView1.Rows[uC_dataGridView1.dataGridView1.Rows.Count - 1].Resizable = DataGridViewTriState.False;
                    }

                    // Resizes the grid to a whole number of line heights so the last visible row
                    // is not cut off.
                    uC_dataGridView1.dataGridView1.Size = new Size(uC_dataGridView1.dataGridView1.Size.Width, line_Height * (iDG_show_max + 1));
                    uC_dataGridView1.dataGridView1.ClearSelection();
                    // The scroll bar is needed only when there are more rows than fit. Padding
                    // brings the count up to iDG_show_max, so the else branch covers exactly ten
                    // rows.
                    if (uC_dataGridView1.dataGridView1.Rows.Count > iDG_show_max)
                    {
                        this.uC_ScrollBar1.Visible = true;
                        // The slider shrinks by one line height per row beyond the ten visible
                        // rows.
                        this.uC_ScrollBar1.SliderHeight = this.uC_ScrollBar1.Height - line_Height * (uC_dataGridView1.dataGridView1.Rows.Count - iDG_show_max);
                        // Sets the scroll step to about one row's worth of the 0–100 range: 15
                        // extra rows give 100 / 15 = 6. With more than 100 extra rows, integer
                        // division gives 0, so it is raised to 1.
                        int SmallChange = 100 / (uC_dataGridView1.dataGridView1.Rows.Count - iDG_show_max);
                        if (!(SmallChange > 0))
                            SmallChange = 1;
                        this.uC_ScrollBar1.SmallChange = SmallChange;
                        // Example: 25 rows give 15 / 100 = 0.15 rows per unit, which the
                        // ValueChanged handler multiplies by Value.
                        proportion = (decimal)(uC_dataGridView1.dataGridView1.Rows.Count - iDG_show_max) / 100m;

                    }
                    else
                    {
                        // proportion 1 together with a Value of 0 hides no rows.
                        this.uC_ScrollBar1.Visible = false;
                        proportion = 1;
                    }
                    // Resetting Value to 0 raises ValueChanged, which makes all rows visible again
                    // after a refill.
                    ScrollBar2Fast();
                    // Setting "0" selects month-first dates; any other value gives day-first.
                    // These formats change only how the grid shows the cell values.
                    if (Properties.Settings.Default.DateFormat == "0")
                        uC_dataGridView1.dataGridView1.Columns[1].DefaultCellStyle.Format = "MM/dd/yyyy";
                    else
                        uC_dataGridView1.dataGridView1.Columns[1].DefaultCellStyle.Format = "dd/MM/yyyy";

                    //Time 格式
                    if (Properties.Settings.Default.TimeFormat == "0")
                        uC_dataGridView1.dataGridView1.Columns[2].DefaultCellStyle.Format = "HH:mm";
                    else
                        uC_dataGridView1.dataGridView1.Columns[2].DefaultCellStyle.Format = "hh:mm tt";

                }
            }
            catch
            {
            }
        }

     
        /// <summary>
        /// Scrolls the list back to the top.
        /// </summary>
        internal void ScrollBar2Fast()
        {
            // Setting the value to 0 shows the list from its first, newest row.
            uC_ScrollBar1.Value = 0;
        }
        /// <summary>
        /// Picks one marker bitmap from the record's tags in priority order: OmitTag wins over
        /// everything, then a matching pCTag, then a matching meterTag. It returns null when none
        /// apply.
        /// </summary>
        private Bitmap FindMarker_Image(int meterTag, int pCTag, bool OmitTag)
        {
            Bitmap Marker = null;
            // Each tag is cast to byte before the enum cast, so only its low 8 bits count. A value
            // not listed in the cases leaves Marker unchanged.
            switch ((BGTagEnum)((byte)meterTag))
            {
                case BGTagEnum.YELLOW:
                    {
                        Marker = Resources.L_Marker_AC;
                        break;
                    }
                case BGTagEnum.RESETCOUNTER:
                    {
                        Marker = Resources.L_Marker_PC;
                        break;
                    }
                case BGTagEnum.CONTROL:
                    {
                        Marker = Resources.H_QC;
                        break;
                    }
                case BGTagEnum.EXERCISE:
                    {
                        Marker = Resources.L_Marker_Exercise;
                        break;
                    }
                case BGTagEnum.BEDTIME:
                    {
                        Marker = Resources.L_Marker_BedTime;
                        break;
                    }
                case BGTagEnum.FASTING:
                    {
                        Marker = Resources.L_Marker_Fasting;
                        break;
                    }
            }
            // A recognized pCTag overwrites the meterTag choice. With meterTag FASTING and pCTag
            // EXERCISE, the result is the exercise marker.
            switch ((BGTagEnum)((byte)pCTag))
            {
                case BGTagEnum.YELLOW:
                    {
                        Marker = Resources.L_Marker_AC;
                        break;
                    }
                case BGTagEnum.RESETCOUNTER:
                    {
                        Marker = Resources.L_Marker_PC;
                        break;
                    }
                // A CONTROL pCTag has no marker of its own and keeps whatever the meterTag chose,
                // unlike a CONTROL meterTag, which gives the H_QC image.
                case BGTagEnum.CONTROL:
                    {
                        break;
                    }
                case BGTagEnum.EXERCISE:
                    {
                        Marker = Resources.L_Marker_Exercise;
                        break;
                    }
                case BGTagEnum.BEDTIME:
                    {
                        Marker = Resources.L_Marker_BedTime;
                        break;
                    }
                case BGTagEnum.FASTING:
                    {
                        Marker = Resources.L_Marker_Fasting;
                        break;
                    }
            }
            // Omitted records show the omit marker no matter what the other two tags are.
            if (OmitTag)
                Marker = Resources.L_Omit;
            return Marker;
        }

        /// <summary>
        /// Attached to ColumnHeaderMouseClick in ShowData, so it runs only after the first ShowData
        /// call.
        /// </summary>
        private void DataGridView1_CellClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            if (e.RowIndex == -1)
            {
                if (e.ColumnIndex == 3)
                {
                    // Only a click on the Category header raises Filter; the other headers do
                    // nothing.
                    Filter();
                }
            }
        }

        /// <summary>
        /// Datas the grid view1_ cell double click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void DataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the header row does nothing.
            if (e.RowIndex == -1)
            {
                return;
            }

            // Column 8's Tag holds the row's record, and that object is passed to editLog.
            L_Logbook.Log_Records _ST_LogRecord = (L_Logbook.Log_Records)uC_dataGridView1.dataGridView1.Rows[e.RowIndex].Cells[8].Tag;
            editLog(_ST_LogRecord);
        }
        /// <summary>
        /// Datas the grid view1_ row pre paint.
        /// Outline  Marker
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void DataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Reads row 1, which exists once ShowData has padded the grid to iDG_show_max rows.
            // The returned border style is not used.
            DataGridViewAdvancedBorderStyle dgvOriginalBorderStyle = new DataGridViewAdvancedBorderStyle();
            DataGridViewAdvancedBorderStyle dgvNewBorderStyle = new DataGridViewAdvancedBorderStyle();
            dgvOriginalBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            this.uC_dataGridView1.dataGridView1.Rows[1].Cells[1].AdjustCellBorderStyle(dgvOriginalBorderStyle, dgvNewBorderStyle, true, true, true, true);
        }
        /// <summary>
        /// Datas the grid view1 cell painting.
        /// 表格顏色設定
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void DataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Runs for every painted cell and, like the row pre-paint handler, reads row 1;
            // e.Handled is left as it is.
            DataGridViewAdvancedBorderStyle dgvOriginalBorderStyle = new DataGridViewAdvancedBorderStyle();
            DataGridViewAdvancedBorderStyle dgvNewBorderStyle = new DataGridViewAdvancedBorderStyle();
            dgvOriginalBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            this.uC_dataGridView1.dataGridView1.Rows[1].Cells[1].AdjustCellBorderStyle(dgvOriginalBorderStyle, dgvNewBorderStyle, true, true, true, true);
        }


        /// <summary>
        /// Saves the user control1 UI size.
        /// 蒐集UserControl中的Component,並存到Tag裡
        /// </summary> 
        private void saveUISize()
        {

            // The control's own layout is saved in its Tag first, then each child's. reloadSize
            // later rescales from these saved values rather than from the current ones, so
            // repeated resizes do not add up.
            this.Tag = new UI_info(this);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            foreach (Control control in this.Controls)
            {
                // Picture boxes are set to stretch so rescaled boxes scale their images.
                if (control is PictureBox)
                {
                    (control as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
                    (control as PictureBox).BackgroundImageLayout = ImageLayout.Stretch;
                }
                // Every child present at construction gets a snapshot. reloadSize casts each
                // child's Tag to UI_info, so a child added later without one would fail there.
                UI_info temp = new UI_info(control);
                control.Tag = temp;
            }
        }
        /// <summary>
        /// Rescales the control for the current screen factor: refreshes headers, moves and resizes
        /// each child from its saved snapshot, and for the grid rebuilds fonts, row heights and
        /// icons.
        /// </summary>
        internal void reloadSize()
        {
            // Headers are refreshed first so the localized text is in place before the columns are
            // refitted.
            this.setColumn();
            foreach (Control control in this.Controls)
            {
                // Only the grid wrapper needs row and icon work; other children just get location,
                // size and font from their snapshots.
                if (control is H_dataGridView)
                {
                    UI_info temp = (UI_info)control.Tag;
                    control.Location = Public_Function.getReLocation(temp.getLocalPoint());
                    control.Size = Public_Function.getReSize(temp.getSize());
                    control.Font = Public_Function.getReFont(temp.getFont());


                    // The grid's fonts are set from SoftwareDefined.font_L_18 again so they follow
                    // the new scale.
                    uC_dataGridView1.Reload();
                    uC_dataGridView1.dataGridView1.ColumnHeadersDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    uC_dataGridView1.dataGridView1.RowsDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    uC_dataGridView1.dataGridView1.DefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                    uC_dataGridView1.dataGridView1.AlternatingRowsDefaultCellStyle.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);

                    // The line height is recomputed from the rescaled wrapper height using the
                    // same 11-slot split as ShowData.
                    int line_Height = control.Size.Height / (iDG_show_max + 1);
                    uC_dataGridView1.dataGridView1.ColumnHeadersHeight = line_Height;

                    // Every row, padding included, gets the new height; rows with no record in
                    // column 8's Tag stop there.
                    for (int i = 0; i < uC_dataGridView1.dataGridView1.Rows.Count; i++)
                    {
                        uC_dataGridView1.dataGridView1.Rows[i].Height = line_Height;

                        // The record comes back from column 8's Tag, so icons can be rebuilt at
                        // the new scale from the original resource bitmaps rather than from the
                        // already resized ones.
                        L_Logbook.Log_Records _stmp = (L_Logbook.Log_Records)uC_dataGridView1.dataGridView1.Rows[i].Cells[8].Tag;
                        if (_stmp == null)
                            continue;
                        if (_stmp.sNote != String.Empty)
                        {
                            // Only records with a note get a new note icon; other rows keep their
                            // placeholder.
                            uC_dataGridView1.dataGridView1.Rows[i].Cells[0].Value = H_MsgModified.Bitmap_Resize(Resources.L_Note, Public_Function.getReSizeLength(Resources.L_Note.Size.Width), Public_Function.getReSizeLength(Resources.L_Note.Size.Height));
                        }
                        if (_stmp.iParameterType == (Byte)MPParaTypeEnum.KETONE)
                        {
                            if (_stmp.MeterTag != (Byte)BGTagEnum.CONTROL && Convert.ToInt32(_stmp.RowValue) > 240.0 && _stmp.ValueRange == "0")
                            {
                                uC_dataGridView1.dataGridView1.Rows[i].Cells[4].Value = H_MsgModified.Bitmap_Resize(Resources.H_ketone_warning, Public_Function.getReSizeLength(Resources.H_ketone_warning.Size.Width), Public_Function.getReSizeLength(Resources.H_ketone_warning.Size.Height));
                            }
                        }
                        uC_dataGridView1.dataGridView1.Rows[i].Cells[5].Style.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
                        // A null marker leaves the cell as it is, so rows without markers keep the
                        // one-pixel placeholder.
                        Bitmap Marker = FindMarker_Image(_stmp.MeterTag, _stmp.PCTag, _stmp.OmitTag);
                        if (Marker != null)
                            uC_dataGridView1.dataGridView1.Rows[i].Cells[7].Value = H_MsgModified.Bitmap_Resize(Marker, Public_Function.getReSizeLength(Marker.Size.Width), Public_Function.getReSizeLength(Marker.Size.Height));
                    }
                    // The wrapper is cut to a whole number of lines, then the fill weights are
                    // applied again.
                    control.Size = new Size(control.Size.Width, line_Height * (iDG_show_max + 1));
                    DG_proportion();
                }
                else
                {
                    UI_info temp = (UI_info)control.Tag;
                    control.Location = Public_Function.getReLocation(temp.getLocalPoint());
                    control.Size = Public_Function.getReSize(temp.getSize());
                    control.Font = Public_Function.getReFont(temp.getFont());
                }
            }
            // The scroll bar is kept at least 15 pixels wide whatever the scale factor.
            if (uC_ScrollBar1.Size.Width < 15)
                uC_ScrollBar1.Size = new Size(15, uC_ScrollBar1.Size.Height);
            // The slider height here is the bar height divided by the number of extra rows. It is
            // recomputed only when there are more rows than fit.
            if (uC_dataGridView1.dataGridView1.Rows.Count > iDG_show_max)
                uC_ScrollBar1.SliderHeight = uC_ScrollBar1.Height / (uC_dataGridView1.dataGridView1.Rows.Count - iDG_show_max);
            // The scroll bar is placed a scaled 5 pixels to the right of the inner grid's right
            // edge and keeps its current vertical position.
            uC_ScrollBar1.Location = new Point(uC_dataGridView1.dataGridView1.Location.X + uC_dataGridView1.dataGridView1.Size.Width + Public_Function.getReSizeLength(5), uC_ScrollBar1.Location.Y);
        }
        /// <summary>
        /// Datas the grid view1_ proportion.
        /// </summary>
        private void DG_proportion()
        {
            // In Fill mode each visible column's width is its weight's share of the total. The
            // weights add up to 87, so date, time, category and unit each get 13/87, about 15
            // percent. Hidden column 8 takes no space.
            this.uC_dataGridView1.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.uC_dataGridView1.dataGridView1.Columns[0].FillWeight = 3F;
            this.uC_dataGridView1.dataGridView1.Columns[1].FillWeight = 13F;
            this.uC_dataGridView1.dataGridView1.Columns[2].FillWeight = 13F;
            this.uC_dataGridView1.dataGridView1.Columns[3].FillWeight = 13F;
            this.uC_dataGridView1.dataGridView1.Columns[4].FillWeight = 7F;
            this.uC_dataGridView1.dataGridView1.Columns[5].FillWeight = 9F;
            this.uC_dataGridView1.dataGridView1.Columns[6].FillWeight = 13F;
            this.uC_dataGridView1.dataGridView1.Columns[7].FillWeight = 16F;
        }
        /// <summary>
        /// 清除所有使用到的UserControl中控制項的記憶體
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here before the base class cleans up its
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 組件設計工具產生的程式碼
        /// <summary>
        /// 元件設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.uC_ScrollBar1 = new NewPCLink.HOME.H_ScrollBar();
            this.uC_dataGridView1 = new NewPCLink.HOME.H_dataGridView();
            this.SuspendLayout();
            // 
            // uC_ScrollBar1
            // 
            this.uC_ScrollBar1.BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(66)))));
            this.uC_ScrollBar1.Location = new System.Drawing.Point(1481, 8);
            this.uC_ScrollBar1.MouseDownSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(239)))));
            this.uC_ScrollBar1.MouseOverSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(158)))), ((int)(((byte)(158)))));
            this.uC_ScrollBar1.Name = "uC_ScrollBar1";
            this.uC_ScrollBar1.Size = new System.Drawing.Size(20, 516);
            this.uC_ScrollBar1.SliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.uC_ScrollBar1.SliderHeight = 100;
            this.uC_ScrollBar1.SliderWidthPercent = 0.5;
            this.uC_ScrollBar1.SmallChange = 1;
            this.uC_ScrollBar1.TabIndex = 1;
            this.uC_ScrollBar1.Value = 0;
            this.uC_ScrollBar1.ValueChanged += new System.EventHandler(this.uC_ScrollBar1_ValueChanged);
            // 
            // uC_dataGridView1
            // 
            this.uC_dataGridView1.BackColor = System.Drawing.Color.White;
            this.uC_dataGridView1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.uC_dataGridView1.Location = new System.Drawing.Point(3, 2);
            this.uC_dataGridView1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.uC_dataGridView1.Name = "uC_dataGridView1";
            this.uC_dataGridView1.Size = new System.Drawing.Size(1477, 526);
            this.uC_dataGridView1.TabIndex = 0;
            this.uC_dataGridView1.TabStop = false;
            // 
            // L_LogList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.uC_ScrollBar1);
            this.Controls.Add(this.uC_dataGridView1);
            this.Font = new System.Drawing.Font("Helvetica LT Std", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "L_LogList";
            this.Size = new System.Drawing.Size(1500, 532);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
