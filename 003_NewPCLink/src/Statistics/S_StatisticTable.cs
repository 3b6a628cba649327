/*
 * Shows the statistics page as one of two grids, BG and MP, placed at the same spot in a panel,
 * with two page markers to switch between them. set must run first. It reads the display flags,
 * builds the unit lines, sizes the panel and grids, and gives each shown grid its columns and the
 * shared cell styles. Query then fills the rows from the two table objects, styles them, and
 * returns to the BG page when BG is shown. Column widths, the last row's height and the three cell
 * styles live in fields that set writes and Query reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.HOME;

namespace NewPCLink.Statistics
{
    // 統計模式第二頁-表格
    public class S_StatisticTable : UserControl
    {
        /// <summary>
        /// Nominal height of one row before scaling; set multiplies it by BGRowCount to get the
        /// grid height, so 6 rows would give 300.
        /// </summary>
        private const int _RowHeight = 50;
        /// <summary>
        /// Left offset shared by the unit label and both grids, so they line up on one edge.
        /// </summary>
        private const int _LeftPos = 2;
        #region Member
        private H_dataGridView dgv_BG;
        /// <summary>
        /// Unscaled grid size computed in set; both grids get the same size, and decidePos sizes
        /// the panel from it.
        /// </summary>
        private int _H_dataGridViewWidth;
        private int _H_dataGridViewHeight;

        /// <summary>
        /// Unit lines built by setUnit; the page markers and Query swap l_Unit between them.
        /// </summary>
        private String _sMPUnit = String.Empty;
        private String _sBGUnit = String.Empty;

        #region Member - 不同監測計資料表
        private S_BG_Table _BGTable;
        S_MP_Table _MPTable;
        #endregion

        /// <summary>
        /// Flags set in decideShowParas; they choose which grids are laid out, filled and reachable
        /// by page.
        /// </summary>
        private bool _isShowBG = false;
        private bool _isShowMP = false;
        /// <summary>
        /// Number of enabled MP tests; it sets the MP column split and the number of cells copied
        /// per MP row.
        /// </summary>
        private int _MPParasCount = 0;

        /// <summary>
        /// Written by the BG column pass and reused by the MP pass, so the first column has the
        /// same width on both pages.
        /// </summary>
        private int _FirstColumnWidth = 0;
        /// <summary>
        /// Height of the bottom row, which takes whatever the equal rows leave of the grid height;
        /// Query applies it to the last row of each grid.
        /// </summary>
        private int _lastRowHeight = 0;
        #endregion

        private System.Windows.Forms.PictureBox pb_BackGround_BG;
        private System.Windows.Forms.Label l_Unit;
        /// <summary>
        /// Shared styles, configured in initmdgvUI and assigned to rows in Query, so Query needs
        /// set to have run first.
        /// </summary>
        private System.Windows.Forms.DataGridViewCellStyle row = new System.Windows.Forms.DataGridViewCellStyle();
        private System.Windows.Forms.DataGridViewCellStyle row_even = new System.Windows.Forms.DataGridViewCellStyle();
        private System.Windows.Forms.DataGridViewCellStyle header = new System.Windows.Forms.DataGridViewCellStyle();
        private System.ComponentModel.IContainer components = null;

        #region Method

        private H_dataGridView dgv_MP;
        private System.Windows.Forms.Panel p_Container;
        private System.Windows.Forms.PictureBox pb_BackGround_MP;

        /// <summary>
        /// Which page pb_Page_Click last selected.
        /// </summary>
        TableEnum _nowActive = TableEnum.BG;
        private System.Windows.Forms.PictureBox pb_Page1;
        private System.Windows.Forms.PictureBox pb_Page2;

        #region Contruct
        public S_StatisticTable()
        {
            InitializeComponent();
            initControls();
        }

        /// <summary>
        /// Leaves the panel empty and both page markers hidden; set adds back the grids that are
        /// enabled, and Query shows the markers only when both are.
        /// </summary>
        private void initControls()
        {
            this.BackColor = SoftwareDefined.color_white;
            p_Container.BackColor = SoftwareDefined.color_white;
            p_Container.AutoScroll = false;
            p_Container.Controls.Clear();
            pb_Page1.Image = Properties.Resources.S_PageActive;
            pb_Page2.Image = Properties.Resources.S_Page;
            pb_Page1.Visible = false;
            pb_Page2.Visible = false;
        }
        #endregion

        /// <summary>
        /// Order matters here. Init fills the flags that setUnit and decidePos read, and decidePos
        /// sizes the grids before initmdgvUI reads those sizes to split the columns.
        /// </summary>
        internal void set(int mWidth, int mHeight)
        {
            Init();
            setUnit();
            // Removes every child of the panel, background boxes included; only the enabled grids
            // are added back below.
            p_Container.Controls.Clear();
            this.Size = Public_Function.getReSize(new Size(mWidth, mHeight));
            p_Container.Location = Public_Function.getReLocation(new Point(0, 20));
            _H_dataGridViewWidth = mWidth - 35; //後面兩個pb ;表格左右各有2個行距
            // Both grids are as tall as BGRowCount rows, so the MP grid takes its height from the
            // BG row count too.
            _H_dataGridViewHeight = _RowHeight * _BGTable.BGRowCount;
            decidePos();

            if (_isShowBG)
            {
                dgv_BG.Size = Public_Function.getReSize(new Size(_H_dataGridViewWidth, _H_dataGridViewHeight));
                initmdgvUI(dgv_BG, TableEnum.BG);
                p_Container.Controls.Add(dgv_BG);
            }
            if (_isShowMP)
            {
                dgv_MP.Size = Public_Function.getReSize(new Size(_H_dataGridViewWidth, _H_dataGridViewHeight));
                initmdgvUI(dgv_MP, TableEnum.MP);
                p_Container.Controls.Add(dgv_MP);
            }

        }
        private void Init()
        {
            // New table objects are created on every call to set, before the flags are read.
            _BGTable = new S_BG_Table();
            _MPTable = new S_MP_Table();
            decideShowParas();
        }
        /// <summary>
        /// 讀取要如何顯示項目
        /// </summary>
        private void decideShowParas()
        {
            // Collects the five MP flags and counts the true ones; MP is shown if at least one is
            // set, which also keeps the divisor in initmdgvUI above zero.
            List<bool> l_MPParasCount = new List<bool>();
            _MPParasCount = 0;

            l_MPParasCount.Add(MainForm._sysDefine.ShowParas.IsShowKET);
            l_MPParasCount.Add(MainForm._sysDefine.ShowParas.IsShowCHOL);
            l_MPParasCount.Add(MainForm._sysDefine.ShowParas.IsShowTG);
            l_MPParasCount.Add(MainForm._sysDefine.ShowParas.IsShowUA);
            l_MPParasCount.Add(MainForm._sysDefine.ShowParas.IsShowLAC);

            for (int i = 0; i < l_MPParasCount.Count; i++)
                if (l_MPParasCount[i]) _MPParasCount += 1;

            // The BG page follows its own flag, independent of the MP count.
            _isShowBG = MainForm._sysDefine.ShowParas.IsSHowBG;
            _isShowMP = _MPParasCount > 0 ? true : false;
        }
        /// <summary>
        /// 依照所要項目去算出表格的總容器大小
        /// </summary>
        private void decidePos()
        {
            // Top margin of both grids inside the panel.
            int mMarginTop = 10;
            //表格介紹
            l_Unit.Location = Public_Function.getReLocation(new Point(_LeftPos, 0));
            l_Unit.BringToFront();
            //表格
            p_Container.Size = Public_Function.getReSize(new Size(_H_dataGridViewWidth, _H_dataGridViewHeight + 10));
            // Markers start 10 left of the panel's middle, with pb_Page2 right after pb_Page1, and
            // sit 10 below the panel's bottom edge; a 900-wide panel puts pb_Page1 at x 440.
            int pageCenterX = Convert.ToInt16((p_Container.Size.Width) / 2 - 10);
            int pageY = (p_Container.Location.Y + p_Container.Height + 10);
            pb_Page1.Location = new Point(pageCenterX, pageY);
            pb_Page2.Location = new Point(pageCenterX + pb_Page1.Size.Width, pageY);

            // Both grids sit at the same spot, so visibility decides which one is seen;
            // pb_Page_Click switches it later.
            dgv_BG.Visible = _isShowBG;
            dgv_MP.Visible = _isShowMP;

            if (_isShowBG)
            {
                dgv_BG.Location = Public_Function.getReLocation(new Point(_LeftPos, mMarginTop));
                dgv_BG.Size = Public_Function.getReSize(new Size(_H_dataGridViewWidth, _H_dataGridViewHeight));
                // Each background box sits 2 up and 2 left of its grid, at the grid's size;
                // pb_BackGround_Paint enlarges the BG box by 4 scaled units when painted.
                pb_BackGround_BG.Location = Public_Function.getReLocation(new Point(dgv_BG.Location.X - 2, dgv_BG.Location.Y - 2));
                pb_BackGround_BG.Size = new Size(dgv_BG.Size.Width, dgv_BG.Size.Height);
            }
            if (_isShowMP)
            {
                dgv_MP.Location = Public_Function.getReLocation(new Point(_LeftPos, mMarginTop));
                dgv_MP.Size = Public_Function.getReSize(new Size(_H_dataGridViewWidth, _H_dataGridViewHeight));
                pb_BackGround_MP.Location = Public_Function.getReLocation(new Point(dgv_MP.Location.X - 2, dgv_MP.Location.Y - 2));
                pb_BackGround_MP.Size = new Size(dgv_MP.Size.Width, dgv_MP.Size.Height);
            }
        }

        #region Function - Set UI
        /// <summary>
        /// Builds the BG line as name:unit, and the MP line as a name:unit pair for each enabled
        /// test, each followed by two spaces, such as "A:u1  B:u2  ". The label ends on the MP line
        /// when MP is on, otherwise on the BG line.
        /// </summary>
        private void setUnit()
        {
            l_Unit.Font = Public_Function.getReFont(SoftwareDefined.font_R_12);
            if (_isShowBG)
            {
                _sBGUnit = MainForm.rm.GetString("S_BG") + ":" + Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.BG);
                l_Unit.Text = _sBGUnit;
            }

            if (_isShowMP)
            {
                _sMPUnit = String.Empty;
                if (MainForm._sysDefine.ShowParas.IsShowKET)
                    _sMPUnit = _sMPUnit + MainForm.rm.GetString("S_KET_C") + ":" + Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.KET) + "  ";
                if (MainForm._sysDefine.ShowParas.IsShowCHOL)
                    _sMPUnit = _sMPUnit + MainForm.rm.GetString("S_CHOL_C") + ":" + Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.CHOL) + "  ";
                if (MainForm._sysDefine.ShowParas.IsShowTG)
                    _sMPUnit = _sMPUnit + MainForm.rm.GetString("G_TG") + ":" + Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.TG) + "  ";
                if (MainForm._sysDefine.ShowParas.IsShowUA)
                    _sMPUnit = _sMPUnit + MainForm.rm.GetString("G_UA") + ":" + Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.UA) + "  ";
                if (MainForm._sysDefine.ShowParas.IsShowLAC)
                    _sMPUnit = _sMPUnit + MainForm.rm.GetString("S_LAC_C") + ":" + Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.LAC) + "  ";
                l_Unit.Text =_sMPUnit;
            }
            else _sMPUnit = String.Empty;

        }

        /// <summary>
        /// 設定顯示介面的 DataGridView
        /// </summary>
        private void initmdgvUI(H_dataGridView mdgv, TableEnum tableType)
        {
            int mColumnWidth;
            int mLast_ColumnWidth = 0;
            // Sets the columns, row height, behaviour flags and styles of one grid from its
            // current size; set calls this once per shown grid, BG before MP.
            int mDGVWidth = mdgv.Size.Width;
            int mDGVHeight = mdgv.Size.Height;
            // Divides the grid height by BGRowCount with integer division, and the remainder goes
            // to the last row. A 305-high grid with 6 rows gives rows of 50 and a last row of 305
            // - 5*50 = 55.
            int mRowHeight = Convert.ToInt16(Math.Floor(Convert.ToDecimal(mdgv.Size.Height / _BGTable.BGRowCount)));
            // The label goes back to the BG line during layout; Query sets it again.
            l_Unit.Text = _sBGUnit;

            //舊有的語言
            NewPCLink.Setting.ST_Display.LanguageEnum mLanguage = (NewPCLink.Setting.ST_Display.LanguageEnum)Properties.Settings.Default.LangNo;

            mdgv.dataGridView1.Columns.Clear();
            //設定欄位寬度
            if (tableType == TableEnum.BG)
            {
                // BG columns are ninths of the width, and the first column takes two ninths: a
                // 900-wide grid gives 100 per column and 200 for the first.
                mColumnWidth = Convert.ToInt16(mDGVWidth / 9);
                _FirstColumnWidth = mColumnWidth * 2;
                mdgv.dataGridView1.ColumnCount = _BGTable.BGColumnCount;
            }
            else
            {
                // The first column keeps the width set by the glucose pass, and the rest is shared
                // equally among the enabled tests. Without the glucose grid it takes the same two ninths.
                if (!_isShowBG) _FirstColumnWidth = Convert.ToInt16(mDGVWidth / 9) * 2;
                // _MPParasCount is above zero here because this branch runs only when _isShowMP is
                // set. Width 900, a first column of 200 and 3 tests give 233 per column.
                mColumnWidth = Convert.ToInt16((mDGVWidth - _FirstColumnWidth) / _MPParasCount);
                mdgv.dataGridView1.ColumnCount = _MPTable.MPColumnCount;
            }
            //設定顯示介面的 DataGridView 大小
            mdgv.dataGridView1.Size = mdgv.Size;
            //關閉滾動軸 
            mdgv.dataGridView1.ScrollBars = ScrollBars.None;
            //關閉編輯功能
            mdgv.dataGridView1.Enabled = false;
            //設定DataGridView的高度(因為每筆資料高度會不同，沒辦法預設高度)
            mdgv.dataGridView1.RowTemplate.Height = mRowHeight;

            _lastRowHeight = mDGVHeight - (mRowHeight * (_BGTable.BGRowCount - 1)) ;

            //設定欄位寬度
            mdgv.dataGridView1.AutoSize = false;
            mdgv.dataGridView1.AllowUserToAddRows = false;          //關閉空白
            mdgv.dataGridView1.AllowUserToDeleteRows = false;
            mdgv.dataGridView1.AllowUserToResizeColumns = false;    //固定上下左右寬度
            mdgv.dataGridView1.AllowUserToResizeRows = false;
            mdgv.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            mdgv.dataGridView1.ColumnHeadersVisible = false;
            mdgv.dataGridView1.RowHeadersVisible = false;
            mdgv.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            mdgv.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            mdgv.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            mdgv.dataGridView1.Columns[0].Width = _FirstColumnWidth;

            //第一直行的padding
            Padding firstColMarginP = new Padding(Public_Function.getReSizeLength(15)
                , Public_Function.getReSizeLength(3), Public_Function.getReSizeLength(5), Public_Function.getReSizeLength(3));

            //2行之後的padding
            Padding marginP = new Padding(Public_Function.getReSizeLength(3)
                , Public_Function.getReSizeLength(3), Public_Function.getReSizeLength(5), Public_Function.getReSizeLength(3));

            mdgv.dataGridView1.Columns[0].CellTemplate.Style.Padding = firstColMarginP;
            mLast_ColumnWidth = _FirstColumnWidth;
            // Middle columns get mColumnWidth and add it to the running total, and the last column
            // gets what remains, so the columns sum to the grid width. With 900, 200 and 233, and
            // MPColumnCount 4, columns 1 and 2 take 233 each and column 3 gets 900 - 666 = 234.
            for (int i = 1; i < mdgv.dataGridView1.ColumnCount; i++)
            {
                if (i < mdgv.dataGridView1.ColumnCount - 1)
                    mLast_ColumnWidth += mColumnWidth;
                else

                    mColumnWidth = mDGVWidth - mLast_ColumnWidth;

                mdgv.dataGridView1.Columns[i].Width = mColumnWidth;
                mdgv.dataGridView1.Columns[i].CellTemplate.Style.Padding = marginP;
            }

            //設定表格顏色
            #region 設定顏色
            header.BackColor = SoftwareDefined.color_black;
            header.ForeColor = SoftwareDefined.color_white;
            // The German and Franch cases get a smaller header font; other languages use size 16.
            switch (mLanguage)
            {
                case NewPCLink.Setting.ST_Display.LanguageEnum.German:
                case NewPCLink.Setting.ST_Display.LanguageEnum.Franch:
                    header.Font = Public_Function.getReFont(SoftwareDefined.font_R_14);
                    break;
                default:
                    header.Font = Public_Function.getReFont(SoftwareDefined.font_R_16);
                    break;
            }
            
            // Selection colours equal the normal ones, so a selected cell looks unchanged.
            header.SelectionBackColor = SoftwareDefined.color_black;
            header.SelectionForeColor = SoftwareDefined.color_white;
            header.Alignment = DataGridViewContentAlignment.MiddleLeft;
            header.WrapMode = DataGridViewTriState.False;

            row.BackColor = SoftwareDefined.color_white;
            row.ForeColor = SoftwareDefined.color_black;
            row.Font = Public_Function.getReFont(SoftwareDefined.font_R_16);
            row.SelectionBackColor = SoftwareDefined.color_white;
            row.SelectionForeColor = SoftwareDefined.color_black;
            row.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row.WrapMode = DataGridViewTriState.False;

            row_even.BackColor = SoftwareDefined.color_SFGray;
            row_even.ForeColor = SoftwareDefined.color_black;
            row_even.Font = Public_Function.getReFont(SoftwareDefined.font_R_16);
            row_even.SelectionBackColor = SoftwareDefined.color_SFGray;
            row_even.SelectionForeColor = SoftwareDefined.color_black;
            row_even.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row_even.WrapMode = DataGridViewTriState.False;

            // Replaces the earlier None border settings with white vertical lines between columns.
            mdgv.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            mdgv.dataGridView1.GridColor = SoftwareDefined.color_white;
            #endregion
        }


        //編輯collection 讀取中 設為Active
        public void Query()
        {
            // Rebuilds the unit lines, then refills the grids from the tables. set must have run
            // first, since it creates the tables and configures the shared styles and
            // _lastRowHeight used here.
            setUnit();
            // Each query turns back to the glucose page and its unit line. The page markers show
            // only when both grids are there.
            pb_Page1.Visible = pb_Page2.Visible = _isShowBG && _isShowMP;
            if (_isShowBG)
            {
                l_Unit.Text = _sBGUnit;
                // Calling the click handler with pb_Page1 makes the BG grid visible, hides MP and
                // marks page one active.
                pb_Page_Click(pb_Page1, null);
            }
            string[,] l_tableData;
            string[] l_row;
            if (_isShowBG)
            {
                // Rows are cleared first, so if CalculateTableData returns false the grid stays
                // empty.
                dgv_BG.dataGridView1.Rows.Clear();
                if (_BGTable.CalculateTableData())
                {
                    l_tableData = _BGTable.GetResult();
                    // Each row of GetResult is copied cell by cell. Row 0 takes the header style,
                    // even rows the gray style and odd rows the white one, so rows 0 to 3 come out
                    // header, white, gray, white.
                    for (int i = 0; i < _BGTable.BGRowCount; i++)
                    {
                        l_row = new string[_BGTable.BGColumnCount];
                        for (int j = 0; j < l_row.Length; j++)
                        {
                            l_row[j] = l_tableData[i, j];
                        }
                        dgv_BG.dataGridView1.Rows.Add(l_row);
                        if (i == 0)
                            dgv_BG.dataGridView1.Rows[i].DefaultCellStyle = header;
                        else if (i % 2 == 0)
                            //偶數底色
                            dgv_BG.dataGridView1.Rows[i].DefaultCellStyle = row_even;
                        else
                            dgv_BG.dataGridView1.Rows[i].DefaultCellStyle = row;

                        // Only the last row gets _lastRowHeight; the others keep the template
                        // height set in initmdgvUI.
                        if (i == _BGTable.BGRowCount - 1)
                            dgv_BG.dataGridView1.Rows[i].Height = _lastRowHeight;
                    }
                }
            }
            if (_isShowMP)
            {
                dgv_MP.dataGridView1.Rows.Clear();
                if (_MPTable.CalculateTableData())
                {
                    l_tableData = _MPTable.GetResult();
                    for (int i = 0; i < _MPTable.MPRowCount; i++)
                    {
                        // An MP row has one cell per enabled test plus the first column.
                        l_row = new string[_MPParasCount + 1];
                        for (int j = 0; j < l_row.Length; j++)
                        {
                            l_row[j] = l_tableData[i, j];
                        }
                        dgv_MP.dataGridView1.Rows.Add(l_row);
                        if (i == 0)
                            dgv_MP.dataGridView1.Rows[i].DefaultCellStyle = header;
                        else if (i % 2 == 0)
                            //偶數底色
                            dgv_MP.dataGridView1.Rows[i].DefaultCellStyle = row_even;
                        else
                            dgv_MP.dataGridView1.Rows[i].DefaultCellStyle = row;

                        // The MP grid reuses _lastRowHeight, which was computed from BGRowCount.
                        if (i == _MPTable.MPRowCount - 1)
                            dgv_MP.dataGridView1.Rows[i].Height = _lastRowHeight;
                    }
                }
            }

            // Both grids are reloaded, even one that was not filled.
            dgv_BG.Reload();
            dgv_MP.Reload();
        }
        #endregion
        #region UI Evernt
        /// <summary>
        /// Fills a gray rounded rectangle. It first grows pb_BackGround_BG to the BG grid size plus
        /// 4 scaled units, then builds the path from that box's client area, whichever control
        /// raised the event; the designer wires this handler to both pb_BackGround_BG and dgv_BG.
        /// </summary>
        private void pb_BackGround_Paint(object sender, PaintEventArgs e)
        {
            pb_BackGround_BG.Size = new Size(dgv_BG.Size.Width + Public_Function.getReSizeLength(4),
                dgv_BG.Size.Height + Public_Function.getReSizeLength(4));

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            Rectangle rect = pb_BackGround_BG.ClientRectangle;
            // r is the corner arc diameter, mr shortens the start of the top edge, and b pushes
            // the top and left edges out by one pixel; r and mr are scaled before use.
            int r = 45, mr = 15, b = 1;

            r = NewPCLink.General.Public_Function.getReSizeLength(r);
            mr = NewPCLink.General.Public_Function.getReSizeLength(mr);

            // The path runs clockwise from the top edge: the top-right arc from 270 degrees, the
            // right edge, the bottom-right arc from 0, the bottom edge, the bottom-left arc from
            // 90, the left edge and the top-left arc from 180, each arc sweeping 90 degrees.
            path.AddLine(rect.Left + r - mr, rect.Top - b, rect.Right - r, rect.Top - b);
            path.AddArc(rect.Right - r, rect.Top - b, r, r, 270, 90);
            path.AddLine(rect.Right, rect.Top + r, rect.Right, rect.Bottom - r);
            path.AddArc(rect.Right - r, rect.Bottom - r, r, r, 0, 90);
            path.AddLine(rect.Right - r, rect.Bottom, rect.Left + r, rect.Bottom);
            path.AddArc(rect.Left - b, rect.Bottom - r, r, r, 90, 90);
            path.AddLine(rect.Left - b, rect.Top + r, rect.Left - b, rect.Bottom - r);
            path.AddArc(rect.Left - b, rect.Top - b, r, r, 180, 90);
            // Joins the end of the top-left arc back to the start of the top edge.
            path.CloseAllFigures();
            e.Graphics.FillPath(new System.Drawing.SolidBrush(SoftwareDefined.color_SFGray), path);
        }

        /// <summary>
        /// Chooses the page by sender. pb_Page1 shows BG and pb_Page2 shows MP, each also swapping
        /// the marker images and the unit line; any other sender changes nothing.
        /// </summary>
        private void pb_Page_Click(object sender, EventArgs e)
        {
            PictureBox mPB = sender as PictureBox;
            if (mPB == pb_Page1)
            {
                _nowActive = TableEnum.BG;
                pb_Page1.Image = Properties.Resources.S_PageActive;
                pb_Page2.Image = Properties.Resources.S_Page;

                dgv_BG.Visible = true;
                dgv_MP.Visible = false;
                l_Unit.Text = _sBGUnit;
            }
            else if (mPB == pb_Page2)
            {
                _nowActive = TableEnum.MP;
                pb_Page2.Image = Properties.Resources.S_PageActive;
                pb_Page1.Image = Properties.Resources.S_Page;

                dgv_BG.Visible = false;
                dgv_MP.Visible = true;
                l_Unit.Text = _sMPUnit;
            }
        }
        #endregion

        #region ReSize
        /// <summary>
        /// 表格方法
        /// </summary>
        private void reloadSize()
        {
            // Reapplies scaled location and size from each direct child's UI_info tag, and the
            // font for labels; the grids and their backgrounds are skipped, and children without a
            // tag are left as they are.
            foreach (Control c in this.Controls)
            {
                if (c == pb_BackGround_BG || c == pb_BackGround_MP || c == dgv_BG
                    || c == dgv_MP)
                    continue;
                UI_info ui = (UI_info)c.Tag;
                if (ui == null)
                {
                    continue;
                }
                c.Location = Public_Function.getReLocation(ui.getLocalPoint());
                c.Size = Public_Function.getReSize(ui.getSize());
                if (c is Label)
                    c.Font = Public_Function.getReFont(ui.getFont());

            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Disposes the designer container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; set and decidePos later replace most of these positions and sizes, and
        /// dgv_BG's Paint event also runs pb_BackGround_Paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.pb_BackGround_BG = new System.Windows.Forms.PictureBox();
            this.l_Unit = new System.Windows.Forms.Label();
            this.p_Container = new System.Windows.Forms.Panel();
            this.pb_BackGround_MP = new System.Windows.Forms.PictureBox();
            this.pb_Page1 = new System.Windows.Forms.PictureBox();
            this.pb_Page2 = new System.Windows.Forms.PictureBox();
            this.dgv_BG = new NewPCLink.HOME.H_dataGridView();
            this.dgv_MP = new NewPCLink.HOME.H_dataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.pb_BackGround_BG)).BeginInit();
            this.p_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_BackGround_MP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Page1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Page2)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_BackGround_BG
            // 
            this.pb_BackGround_BG.Location = new System.Drawing.Point(15, 236);
            this.pb_BackGround_BG.Name = "pb_BackGround_BG";
            this.pb_BackGround_BG.Size = new System.Drawing.Size(388, 163);
            this.pb_BackGround_BG.TabIndex = 6;
            this.pb_BackGround_BG.TabStop = false;
            this.pb_BackGround_BG.Paint += new System.Windows.Forms.PaintEventHandler(this.pb_BackGround_Paint);
            // 
            // l_Unit
            // 
            this.l_Unit.AutoSize = true;
            this.l_Unit.BackColor = System.Drawing.Color.Transparent;
            this.l_Unit.Location = new System.Drawing.Point(67, 39);
            this.l_Unit.Name = "l_Unit";
            this.l_Unit.Size = new System.Drawing.Size(33, 12);
            this.l_Unit.TabIndex = 8;
            this.l_Unit.Text = "label1";
            // 
            // p_Container
            // 
            this.p_Container.BackColor = System.Drawing.SystemColors.Control;
            this.p_Container.Controls.Add(this.dgv_BG);
            this.p_Container.Controls.Add(this.dgv_MP);
            this.p_Container.Controls.Add(this.pb_BackGround_MP);
            this.p_Container.Controls.Add(this.pb_BackGround_BG);
            this.p_Container.Location = new System.Drawing.Point(57, 54);
            this.p_Container.Name = "p_Container";
            this.p_Container.Size = new System.Drawing.Size(843, 440);
            this.p_Container.TabIndex = 10;
            // 
            // pb_BackGround_MP
            // 
            this.pb_BackGround_MP.Location = new System.Drawing.Point(467, 236);
            this.pb_BackGround_MP.Name = "pb_BackGround_MP";
            this.pb_BackGround_MP.Size = new System.Drawing.Size(334, 192);
            this.pb_BackGround_MP.TabIndex = 11;
            this.pb_BackGround_MP.TabStop = false;
            // 
            // pb_Page1
            // 
            this.pb_Page1.BackColor = System.Drawing.Color.Transparent;
            this.pb_Page1.Location = new System.Drawing.Point(382, 500);
            this.pb_Page1.Name = "pb_Page1";
            this.pb_Page1.Size = new System.Drawing.Size(30, 30);
            this.pb_Page1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pb_Page1.TabIndex = 12;
            this.pb_Page1.TabStop = false;
            this.pb_Page1.Click += new System.EventHandler(this.pb_Page_Click);
            // 
            // pb_Page2
            // 
            this.pb_Page2.BackColor = System.Drawing.Color.Transparent;
            this.pb_Page2.Location = new System.Drawing.Point(447, 508);
            this.pb_Page2.Name = "pb_Page2";
            this.pb_Page2.Size = new System.Drawing.Size(30, 30);
            this.pb_Page2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pb_Page2.TabIndex = 13;
            this.pb_Page2.TabStop = false;
            this.pb_Page2.Click += new System.EventHandler(this.pb_Page_Click);
            // 
            // dgv_BG
            // 
            this.dgv_BG.BackColor = System.Drawing.SystemColors.Control;
            this.dgv_BG.Location = new System.Drawing.Point(15, 9);
            this.dgv_BG.Margin = new System.Windows.Forms.Padding(0);
            this.dgv_BG.Name = "dgv_BG";
            this.dgv_BG.Size = new System.Drawing.Size(303, 184);
            this.dgv_BG.TabIndex = 5;
            this.dgv_BG.Paint += new System.Windows.Forms.PaintEventHandler(this.pb_BackGround_Paint);
            // 
            // dgv_MP
            // 
            this.dgv_MP.BackColor = System.Drawing.SystemColors.Control;
            this.dgv_MP.Location = new System.Drawing.Point(437, 9);
            this.dgv_MP.Margin = new System.Windows.Forms.Padding(0);
            this.dgv_MP.Name = "dgv_MP";
            this.dgv_MP.Size = new System.Drawing.Size(379, 200);
            this.dgv_MP.TabIndex = 9;
            // 
            // S_StatisticTable
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pb_Page2);
            this.Controls.Add(this.pb_Page1);
            this.Controls.Add(this.p_Container);
            this.Controls.Add(this.l_Unit);
            this.Name = "S_StatisticTable";
            this.Size = new System.Drawing.Size(941, 561);
            ((System.ComponentModel.ISupportInitialize)(this.pb_BackGround_BG)).EndInit();
            this.p_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_BackGround_MP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Page1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Page2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
