/*
 * Shows statistics for the measured indicators (BG, CHOL, TG, KET, UA, LAC, plus a fallback chart
 * for when none is enabled) as either a trend chart, a standard-day chart or a summary table, for
 * a date range picked from a combo box or a custom range control. The constructor builds the
 * charts in init, lays out the date controls and tabs in initControls, and then records every
 * control's starting geometry in its Tag so reloadSize can rescale later. loadControls is the main
 * refresh path. It re-reads the saved period, writes the query range into
 * Properties.Settings.Default, reloads the four daily-log lists, builds the active indicator's
 * chart and places it in P_ChartResult. Tab, date and button handlers change the shared fields
 * _nowQueryType, _ChartType and _ActiveParaType and then run parts of that same path.
 * getChartImage and getChartImageByte switch modes for a moment, rebuild every chart of one type
 * to export images, and then restore both mode fields.
 */
namespace NewPCLink.Statistics {
    using System;
    using NewMSChart.Define;
    using NewPCLink.General;
    using static NewPCLink.General.DataBase;
    using NewPCLink.LogBook;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using NewMSChart.DataDefine;
    using System.IO;

    /// <summary>
    /// 統計分析主頁
    /// </summary>
    public class StatisticsMain : UserControl {

        #region 各Form全域參數

        #region 各生理指標UI
        /// <summary>
        /// Left-side indicator strip. It supplies the indicator order (getParaOrder) and the first
        /// indicator (FirstPara), and raises _LeftTaps_ClickTap when the user picks an indicator or
        /// the menu entry.
        /// </summary>
        private S_LeftTaps _LeftTaps;
        /// <summary>
        /// Trend-chart tab; its TabChange handler sets _ChartType to Trend.
        /// </summary>
        private S_TapItem _TapL;
        /// <summary>
        /// Standard-day tab; its TabChange handler sets _ChartType to StandardDay.
        /// </summary>
        private S_TapItem _TapR;
        /// <summary>
        /// Preset-period date display. It sits at the same spot as _ucDateRangeCustom, and
        /// changeDateRange makes exactly one of the two visible.
        /// </summary>
        private uc_QueryDate _ucDateRange;
        /// <summary>
        /// Custom-range picker. Changing its range forces the saved period to Custom before the
        /// data is re-queried.
        /// </summary>
        private uc_QueryDateCustom _ucDateRangeCustom;
        #endregion

        #region 各生理指標報表
        /// <summary>
        /// 趨勢圖表-血糖
        /// </summary>
        private S_BGTrendChart _BGTrendChart;

        /// <summary>
        /// 趨勢圖表-nanhydro
        /// </summary>
        private S_MPTrendChart _NaNTrendChart;

        /// <summary>
        /// 趨勢圖表-酮
        /// </summary>
        private S_MPTrendChart _KETTrendChart;

        /// <summary>
        /// 趨勢圖表-膽固醇
        /// </summary>
        private S_MPTrendChart _CHOLTrendChart;

        /// <summary>
        /// 趨勢圖表-三酸甘油酯
        /// </summary>
        private S_MPTrendChart _TGTrendChart;

        /// <summary>
        /// 趨勢圖表-尿酸
        /// </summary>
        private S_MPTrendChart _UATrendChart;

        /// <summary>
        /// 趨勢圖表-乳酸
        /// </summary>
        private S_MPTrendChart _LACTrendChart;

        /// <summary>
        /// 一般生理值趨勢圖-暫存
        /// </summary>
        private S_MPTrendChart _tmpTrendChart;

        /// <summary>
        /// 標準日圖表-NanHydro
        /// </summary>
        private S_MPStandardDay _NaN_SDChart;

        /// <summary>
        /// 標準日圖表-血糖
        /// </summary>
        private S_MPStandardDay _BG_SDChart;

        /// <summary>
        /// 標準日圖表-膽固醇
        /// </summary>
        private S_MPStandardDay _CHOL_SDChart;

        /// <summary>
        /// 標準日圖表-三酸甘油酯
        /// </summary>
        private S_MPStandardDay _TG_SDChart;

        /// <summary>
        /// 標準日圖表-酮
        /// </summary>
        private S_MPStandardDay _KET_SDChart;

        /// <summary>
        /// 標準日圖表-尿酸
        /// </summary>
        private S_MPStandardDay _UA_SDChart;

        /// <summary>
        /// 標準日圖表-乳酸
        /// </summary>
        private S_MPStandardDay _LAC_SDChart;

        /// <summary>
        /// 報表式基本統計結果
        /// </summary>
        private S_StatisticTable _StatisticTable;
        #endregion

        #region 其他
        /// <summary>
        /// 輸出物件
        /// </summary>
        private L_Export _L_Export;

        /// <summary>
        /// 日誌篩選
        /// </summary>
        private L_Filter form_L_Filter;

        /// <summary>
        /// 使用者設定
        /// </summary>
        private UserQueryClass _userQuery;

        /// <summary>
        /// daily log 資訊
        /// </summary>
        TrendCharsStructure _NowDailyShow;

        /// <summary>
        /// 碳水資訊
        /// </summary>
        private List<DailyRecords> _CarbsList;

        /// <summary>
        /// 運動資訊
        /// </summary>
        private List<DailyRecords> _ExerciseList;

        /// <summary>
        /// 注射資訊
        /// </summary>
        private List<DailyRecords> _InjectionList;

        /// <summary>
        /// 用藥資訊
        /// </summary>
        private List<DailyRecords> _MedicineList;
        #endregion

        #region 各指標趨勢圖坐標起始位置
        /// <summary>
        /// Vertical offsets for stacking the enabled indicators' charts, filled only by
        /// decideChartPos in the order BG, KET, CHOL, TG, UA, LAC with a stride of 530 px.
        /// </summary>
        private int _BG_PosY;
        private int _CHOL_PosY;
        private int _TG_PosY;
        private int _KET_PosY;
        private int _UA_PosY;
        private int _LAC_PosY;
        /// <summary>
        /// Offset of the fallback chart, set only when no indicator is enabled in settings.
        /// </summary>
        private int _NaN_PosY;
        #endregion

        #region 最大寬度、高度、位置
        /// <summary>
        /// 報表最大高度
        /// </summary>
        private int _maxHeight;

        /// <summary>
        /// 串列的位置
        /// </summary>
        private List<int> _posList;
        #endregion

        /// <summary>
        /// 目前使用者點選的參數
        /// </summary>
        private SoftwareDefined.LeftTapEnum _ActiveParaType;

        /// <summary>
        /// 點選項目ICON位置
        /// </summary>
        private Point _leftTapsPos;

        /// <summary>
        /// 目前擁有的生理指標的排序
        /// </summary>
        private List<SoftwareDefined.LeftTapEnum> _ParasOrderList;
        #endregion

        #region 初始化

        /// <summary>
        /// 初始化統計分析主頁
        /// </summary>
        public StatisticsMain() {

            #region UI參數設定初始化
            // Defaults set before InitializeComponent. _nowDateType is overwritten from the saved
            // setting right after the designer controls exist.
            _ChartType = ChartTypeEnum.Trend;
            _nowQueryType = StatisticsTypeEnum.Chart;
            _BeforeExportQueryType = StatisticsTypeEnum.Chart;
            _nowDateType = 0;
            _bNoParas = false;
            _bChangePage = false;
            #endregion

            // Must run before init and initControls, because both read and position P_ChartResult,
            // p_Export, pb_Bar and the top buttons created here.
            InitializeComponent();

            // The saved period is stored as a byte and cast back to DatePeriedEnum.
            // setDatePeriodItems relies on this value when it first computes the range.
            _nowDateType = (DatePeriedEnum)Properties.Settings.Default.DatePeriod;

            // init must precede initControls, which places _StatisticTable created in init.
            init();

            // Creates the date controls before setDatePeriodItems uses them, then adds the left
            // taps and the two chart tabs.
            initControls();

            // Runs last so each control's Tag captures the layout produced by initControls.
            // reloadSize later rescales from those stored values.
            saveUISize();
        }
        #endregion

        #region Public_Function
        /// <summary>
        /// Selects which of the two chart families (trend or standard day) is built and shown.
        /// </summary>
        private ChartTypeEnum _ChartType;
        /// <summary>
        /// Current page: Chart, Statistics or Export. It decides what changeQueryData,
        /// changeQueryOneParaData and showResult do.
        /// </summary>
        private StatisticsTypeEnum _nowQueryType;

        /// <summary>
        /// 輸出前的頁面
        /// </summary>
        private StatisticsTypeEnum _BeforeExportQueryType;

        /// <summary>
        /// 取得圖表的MemoryStream集合
        /// </summary>
        /// <param name="mReportChart">圖表類型</param>
        /// <returns>圖表的MemoryStream集合</returns>
        public List<MemoryStream> getChartImage(ChartTypeEnum mReportChart) {
            // Collects one image per enabled indicator, ordered by the user's left-tab order. The
            // current mode and chart type are backed up so the finally block can put them back
            // after the temporary switch.
            List<MemoryStream> backList = new List<MemoryStream>();
            ChartTypeEnum bakType = _ChartType;
            StatisticsTypeEnum bakType2 = _nowQueryType;

            try
            {
                // Forced to Chart so changeQueryData rebuilds charts instead of querying the
                // summary table.
                _nowQueryType = StatisticsTypeEnum.Chart;
                switch (mReportChart) {
                    case ChartTypeEnum.Trend: // 趨勢圖表
                        _ChartType = ChartTypeEnum.Trend;
                        // Rebuilds all seven trend charts over the stored date range before their
                        // images are read.
                        changeQueryData();
                        // Only indicators that are both listed in _ParasOrderList and enabled in
                        // settings contribute. For example, an order of [CHOL, BG] with both
                        // enabled gives [CHOL image, BG image]. The fallback chart and any other
                        // enum value add nothing.
                        if (_ParasOrderList != null && _ParasOrderList.Count > 0) {
                            for (int loop = 0; loop < _ParasOrderList.Count; loop++) {
                                switch (_ParasOrderList[loop]) {
                                    case SoftwareDefined.LeftTapEnum.BG:
                                        if (Properties.Settings.Default.ActiveBG) backList.Add(_BGTrendChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.KET:
                                        if (Properties.Settings.Default.ActiveKET) backList.Add(_KETTrendChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.CHOL:
                                        if (Properties.Settings.Default.ActiveCHOL) backList.Add(_CHOLTrendChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.TG:
                                        if (Properties.Settings.Default.ActiveTG) backList.Add(_TGTrendChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.UA:
                                        if (Properties.Settings.Default.ActiveUA) backList.Add(_UATrendChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.LAC:
                                        if (Properties.Settings.Default.ActiveLAC) backList.Add(_LACTrendChart.getAllImg());
                                        break;
                                }
                            }
                        }
                        break;

                    case ChartTypeEnum.StandardDay:  // 標準日圖表
                        _ChartType = ChartTypeEnum.StandardDay;
                        changeQueryData();
                        if (_ParasOrderList != null && _ParasOrderList.Count > 0) {
                            for (int loop = 0; loop < _ParasOrderList.Count; loop++) {
                                switch (_ParasOrderList[loop]) {
                                    case SoftwareDefined.LeftTapEnum.BG:
                                        if (Properties.Settings.Default.ActiveBG) backList.Add(_BG_SDChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.KET:
                                        if (Properties.Settings.Default.ActiveKET) backList.Add(_KET_SDChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.CHOL:
                                        if (Properties.Settings.Default.ActiveCHOL) backList.Add(_CHOL_SDChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.TG:
                                        if (Properties.Settings.Default.ActiveTG) backList.Add(_TG_SDChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.UA:
                                        if (Properties.Settings.Default.ActiveUA) backList.Add(_UA_SDChart.getAllImg());
                                        break;
                                    case SoftwareDefined.LeftTapEnum.LAC:
                                        if (Properties.Settings.Default.ActiveLAC) backList.Add(_LAC_SDChart.getAllImg());
                                        break;
                                }
                            }

                        }
                        break;
                }
                // An unknown chart type falls through the switch and returns an empty list.
                return backList;
            }
            catch
            {
                // Any exception discards the partial results and returns null, so callers must
                // check for null as well as for an empty list.
                return null;
            }
            finally {
                // Only the two fields are restored. The charts keep the data rebuilt here, and the
                // screen is not re-queried or redrawn.
                _ChartType = bakType;
                _nowQueryType = bakType2;
            }
        }

        /// <summary>
        /// 取得圖表的ByteArray
        /// </summary>
        /// <param name="mReportChart">圖表類型</param>
        /// <returns>圖表的ByteArray</returns>
        public List<byte[]> getChartImageByte(ChartTypeEnum mReportChart) {
            // Same mode switch and restore as getChartImage, but it returns chart bytes in the
            // fixed order BG, CHOL, TG, KET, UA, LAC for each indicator enabled in settings,
            // regardless of the left-tab order.
            List<byte[]> backList = new List<byte[]>();
            ChartTypeEnum bakType = _ChartType;
            StatisticsTypeEnum bakType2 = _nowQueryType;
            try {
                _nowQueryType = StatisticsTypeEnum.Chart;

                // 依照指標排序載入圖表
                switch (mReportChart) {
                    case ChartTypeEnum.Trend:  // 趨勢圖表
                        _ChartType = ChartTypeEnum.Trend;
                        changeQueryData();
                        if (Properties.Settings.Default.ActiveBG) backList.Add(_BGTrendChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveCHOL) backList.Add(_CHOLTrendChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveTG) backList.Add(_TGTrendChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveKET) backList.Add(_KETTrendChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveUA) backList.Add(_UATrendChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveLAC) backList.Add(_LACTrendChart.getChartByteArray());
                        break;

                    case ChartTypeEnum.StandardDay:  // 標準日圖表
                        _ChartType = ChartTypeEnum.StandardDay;
                        changeQueryData();
                        if (Properties.Settings.Default.ActiveBG) backList.Add(_BG_SDChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveCHOL) backList.Add(_CHOL_SDChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveTG) backList.Add(_TG_SDChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveKET) backList.Add(_KET_SDChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveUA) backList.Add(_UA_SDChart.getChartByteArray());
                        if (Properties.Settings.Default.ActiveLAC) backList.Add(_LAC_SDChart.getChartByteArray());
                        break;
                }
                // With no indicator enabled the list is empty; an exception returns null instead.
                return backList;

            }
            catch { return null; }
            finally {
                _ChartType = bakType;
                _nowQueryType = bakType2;
            }
        }
        #endregion

        #region UI control
        private NewPCLink.General.UC_Combobox2 uC_DatePeriod;
        /// <summary>
        /// Result area. showResult clears it before each display, so it holds at most one chart at
        /// a time.
        /// </summary>
        private Panel P_ChartResult;
        private PictureBox pb_Bar;
        private PictureBox pb_Export;
        private PictureBox pb_Statistics;
        private PictureBox pb_Chart;
        private uc_QueryDate uc_QueryDateItem;
        private Panel p_Export;
        /// <summary>
        /// Only touched by reloadSize, which calls its own reloadSize.
        /// </summary>
        private G_Capture g_Capture1;
        #endregion

        #region public API

        /// <summary>
        /// 初始化所有物件
        /// </summary>
        private void init() {

            #region 各指標趨勢圖控制項初始化
            // BG has its own chart class. Every other trend chart is an S_MPTrendChart built with
            // its parameter type and the unit currently stored in settings.
            _BGTrendChart = new S_BGTrendChart();
            _CHOLTrendChart = new S_MPTrendChart(MPParaTypeEnum.CHOL, ((UnitEnum)Properties.Settings.Default.CHOL_Unit));
            _TGTrendChart = new S_MPTrendChart(MPParaTypeEnum.TG, ((UnitEnum)Properties.Settings.Default.TG_Unit));
            _KETTrendChart = new S_MPTrendChart(MPParaTypeEnum.KET, ((UnitEnum)Properties.Settings.Default.KET_Unit));
            _UATrendChart = new S_MPTrendChart(MPParaTypeEnum.UA, ((UnitEnum)Properties.Settings.Default.UA_Unit));
            _LACTrendChart = new S_MPTrendChart(MPParaTypeEnum.LAC, ((UnitEnum)Properties.Settings.Default.LAC_Unit));
            _tmpTrendChart = new S_MPTrendChart(MPParaTypeEnum.LAC, ((UnitEnum)Properties.Settings.Default.LAC_Unit));

            // The fallback chart, shown through LeftTapEnum.Non when no indicator is enabled. It
            // is built with the KET unit setting.
            _NaNTrendChart = new S_MPTrendChart(MPParaTypeEnum.NaN, ((UnitEnum)Properties.Settings.Default.KET_Unit));
            #endregion

            // Loads the stored query settings of the current user, looked up by UserNo.
            _userQuery = MainForm._DBObj.Query_UserQuery(Properties.Settings.Default.UserNo);

            #region 各指標標準日圖表控制項初始化
            // One standard-day chart per parameter. These take only the parameter type, and no
            // unit is passed here.
            _BG_SDChart = new S_MPStandardDay(MPParaTypeEnum.BG);
            _CHOL_SDChart = new S_MPStandardDay(MPParaTypeEnum.CHOL);
            _TG_SDChart = new S_MPStandardDay(MPParaTypeEnum.TG);
            _KET_SDChart = new S_MPStandardDay(MPParaTypeEnum.KET);
            _UA_SDChart = new S_MPStandardDay(MPParaTypeEnum.UA);
            _LAC_SDChart = new S_MPStandardDay(MPParaTypeEnum.LAC);
            _NaN_SDChart = new S_MPStandardDay(MPParaTypeEnum.NaN);
            #endregion

            _StatisticTable = new S_StatisticTable();

            // Filled by decideChartPos; it holds the boundary above each stacked chart.
            _posList = new List<int>();

            P_ChartResult.Padding = new Padding(0, 0, 0, 0);
            // The export panel starts hidden and sized to the whole control. pb_Print later moves
            // it, shows it and fills it with _L_Export.
            p_Export.Location = new Point(0, 0);
            p_Export.Visible = false;
            p_Export.Size = this.Size;
            p_Export.BackColor = SoftwareDefined.color_white;
            _L_Export = new L_Export();
            // The export page raises change2DataDisplay when the user leaves it, which returns to
            // the previous data page.
            _L_Export.change2DataDisplay += new L_Export.changePage_Event(_L_Export_change2DataDisplay);

        }

        /// <summary>
        /// Returns from the export page to the page shown before it.
        /// </summary>
        private void _L_Export_change2DataDisplay() {
            // If the remembered page is Export itself, it falls back to Chart. Otherwise
            // showResult (reached through loadControls) would call pb_Print again and reopen the
            // export page.
            if (_BeforeExportQueryType == StatisticsTypeEnum.Export) _BeforeExportQueryType = StatisticsTypeEnum.Chart;
            _nowQueryType = _BeforeExportQueryType;
            p_Export.Visible = false;
            loadControls();
        }

        /// <summary>
        /// 初始化控制板
        /// </summary>
        private void initControls() {
            int starX, posY;
            #region 控制項座標、與內容設定
            // Horizontal start that centres the top bar. With the designer sizes this is (1890 -
            // 1477) / 2 = 206.
            starX = Convert.ToInt16((this.Size.Width - pb_Bar.Width) / 2);
            posY = 20;

            this.DoubleBuffered = true;

            P_ChartResult.Size = new Size(1530, 540);

            _ucDateRangeCustom = new uc_QueryDateCustom();
            _ucDateRange = new uc_QueryDate();
            // Reply reloads the whole page, while changeRange only re-queries data for the current
            // view.
            _ucDateRangeCustom.Reply += new uc_QueryDateCustom.Reply_Event(Reply);
            _ucDateRangeCustom.changeRange += new uc_QueryDateCustom.DelegateChangeRange(_ucDateRangeCustom_changeRange);
            _ucDateRange.changeRange += new uc_QueryDate.DelegateChangeRange(_ucDateRange_changeRange);

            setDatePeriodItems();
            // Places the bar, the buttons and both date controls 20 px from the top.
            setTopControlsPos(starX, posY);

            // Moves below the top bar: 20 * 2 + 67 = 107, where 67 is the bar height.
            posY = posY * 2 + 67;

            #region 初始化側邊控制按鈕
            _LeftTaps = new S_LeftTaps();
            _LeftTaps.Location = new Point(0, posY);
            _LeftTaps.ClickTap += new S_LeftTaps.DelegateChange(_LeftTaps_ClickTap);
            // The unscaled position is kept so reloadSize can always rescale from this value
            // rather than from an already-scaled location.
            _leftTapsPos = _LeftTaps.Location;
            #endregion

            #region 初始化圖表控制按鈕
            // Read once here and used later by getChartImage to order exported images.
            _ParasOrderList = _LeftTaps.getParaOrder();

            // The initial active states follow _ChartType, which the constructor set to Trend, so
            // the left tab starts active.
            _TapL = new S_TapItem(S_TapItem.TapEnum.TapL, (_ChartType == ChartTypeEnum.Trend ? true : false));
            _TapR = new S_TapItem(S_TapItem.TapEnum.TapR, (_ChartType == ChartTypeEnum.StandardDay ? true : false));
            _TapL.TabChange += new S_TapItem.DelegateClick(_TapL_TabChange);
            _TapR.TabChange += new S_TapItem.DelegateClick(_TapR_TabChange);
            _TapL.Location = new Point(150, posY);
            // The right tab overlaps the left tab by one pixel so their borders merge.
            _TapR.Location = new Point(_TapL.Location.X + _TapL.Width - 1, posY);
            #endregion

            // The chart panel starts one pixel above the tabs' bottom edge, so the tabs and the
            // panel border touch.
            posY = posY + _TapL.Size.Height - 1;

            P_ChartResult.Location = new Point(150, posY);
            P_ChartResult.AutoScroll = false;

            // The table shares the chart panel's top edge but aligns with the top bar's left edge.
            _StatisticTable.Location = new Point(pb_Bar.Location.X, posY);

            this.Controls.Add(_LeftTaps);
            this.Controls.Add(_TapL);
            this.Controls.Add(_TapR);
            #endregion
        }

        /// <summary>
        /// 設定顯示內容
        /// </summary>
        private void setControlsText() {
            // Refreshes localized texts from MainForm.rm on every loadControls, so a language
            // change made elsewhere shows up when the page is loaded again.
            setDatePeriodContent();
            toolTip1.SetToolTip(pb_Chart, MainForm.rm.GetString("S_Chart"));
            toolTip1.SetToolTip(pb_Statistics, MainForm.rm.GetString("S_Table"));

            _TapR.changeContent();
            _TapL.changeContent();
        }

        /// <summary>
        /// 時間範圍改變時重新載入頁面
        /// </summary>
        private void Reply() {
            // Invoked by the custom range control; does a full page reload rather than just a data
            // re-query.
            loadControls();
        }

        /// <summary>
        /// 點選了左方參數項
        /// </summary>
        /// <param name="item">點選項</param>
        private void _LeftTaps_ClickTap(SoftwareDefined.LeftTapEnum item) {
            // The Menu entry is not an indicator. It opens the filter dialog modally, and only an
            // OK result reloads the page, so the new filter settings take effect.
            if (item == SoftwareDefined.LeftTapEnum.Menu) {
                form_L_Filter = new L_Filter(false);
                form_L_Filter.TopLevel = true;
                form_L_Filter.StartPosition = FormStartPosition.CenterParent;
                form_L_Filter.setValue();

                form_L_Filter.ShowDialog();
                if (form_L_Filter.DialogResult == DialogResult.OK) {
                    loadControls();
                }
            }
            else {
                // Any other entry becomes the active indicator. Only that indicator's chart is
                // rebuilt and shown, with no full reload.
                _ActiveParaType = item;
                changeQueryOneParaData();
                showResult();
            }
        }

        /// <summary>
        /// A preset range change re-queries every chart of the current type, or the table.
        /// </summary>
        private void _ucDateRange_changeRange() {
            changeQueryData();
        }

        private void _ucDateRangeCustom_changeRange() {
            // Stores Custom as the saved period, so a later loadControls or changeDateRange keeps
            // treating the range as custom.
            Properties.Settings.Default.DatePeriod = Convert.ToByte(DatePeriedEnum.Custom);
            changeQueryData();
        }

        /// <summary>
        /// 設定匯出報表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_Print(object sender, EventArgs e) {
            // Remembers the current page so _L_Export_change2DataDisplay can return to it.
            _BeforeExportQueryType = _nowQueryType;
            _nowQueryType = StatisticsTypeEnum.Export;
            _L_Export.load();
            _L_Export.reloadSize();

            // Removed first so the export control is added only once and ends up as the newest
            // child.
            if (p_Export.Controls.Contains(_L_Export)) p_Export.Controls.Remove(_L_Export);
            p_Export.Controls.Add(_L_Export);

            // p_Export starts as a child of P_ChartResult. Adding it here re-parents it to this
            // control, so it is no longer hidden or cleared along with the chart panel.
            if (!this.Controls.Contains(p_Export)) {
                this.Controls.Add(p_Export);
            }
            // Positioned 15 px from the top through the scaling helper, then raised above every
            // other control.
            p_Export.Location = Public_Function.getReLocation(new Point(0, 15));
            p_Export.Visible = true;
            p_Export.BringToFront();
        }

        /// <summary>
        /// 設定日期範圍檢索項目
        /// </summary>
        private void setDatePeriodItems() {
            // Subscribes the period handler before the items are filled, so setSelect in
            // setDatePeriodContent can already raise it.
            uC_DatePeriod.select += new NewPCLink.General.UC_Combobox2.Select_Event(UC_DatePeriod_select);
            uC_DatePeriod.setFont(SoftwareDefined.font_L_18);
            uC_DatePeriod.setBackgroundImage(Properties.Resources.S_CustomRange);
            uC_DatePeriod.setBackground_Color(SoftwareDefined.color_SysBlack);
            setDatePeriodContent();
            // Cleared so changeDateRange recomputes a preset range from today, instead of keeping
            // the stored range as it does on a page reload.
            _bChangePage = false;
            changeDateRange();
        }

        /// <summary>
        /// 設定日期範圍檢索項目顯示內容
        /// </summary>
        internal void setDatePeriodContent() {
            // Rebuilt on every call so the labels follow the current language.
            uC_DatePeriod.Clear_All_Item();

            // Adds six entries with values "0" to "5". Labels come from resources S_DatePeriod_0
            // to S_DatePeriod_5, and UC_DatePeriod_select converts the value back to
            // DatePeriedEnum.
            for (int loop = 0; loop <= 5; loop++)
                uC_DatePeriod.addItem(MainForm.rm.GetString("S_DatePeriod_" + loop.ToString()), loop.ToString());
            // Preselects the saved period by its numeric string, which must match one of the
            // values added above.
            uC_DatePeriod.setSelect(Convert.ToByte(Properties.Settings.Default.DatePeriod).ToString());
        }
        #region 事件聯集區

        /// <summary>
        /// 日期範圍改變時呼叫
        /// </summary>
        /// <param name="select"></param>
        private void UC_DatePeriod_select(string select) {
            // The selected value string is the enum's numeric value, e.g. "3" becomes
            // (DatePeriedEnum)3.
            DatePeriedEnum saveItem = (DatePeriedEnum)Convert.ToByte(select);

            // Picking the period already shown does nothing, except Custom, which always refreshes
            // so the custom picker is shown and applied again.
            if (_nowDateType != saveItem || saveItem == DatePeriedEnum.Custom)
            {
                _nowDateType = saveItem;
                // Persisted as a byte so loadControls and the constructor restore it.
                Properties.Settings.Default.DatePeriod = (byte)_nowDateType;
                // Forces a fresh range computed from today for preset periods before the data is
                // re-queried.
                _bChangePage = false;
                changeDateRange();
                changeQueryData();
            }
        }
        #endregion

        #region 事件區
        #region Functions
        /// <summary>
        /// 改變檢索區間
        /// </summary>
        private void changeDateRange() {
            string sStart, sEnd, eStart, eEnd;
            DateTime startDate, enStart, startDate2, enStart2;
            bool bDSExist, bMSExist, bHaveData;
            DateTime fromDate, endDate;

            // Writes QueryFromDay and QueryEndDay in the settings, which Query_DailyRecords and
            // the charts then use. It also decides which of the two date controls is visible.
            switch (_nowDateType) {
                case DatePeriedEnum.Custom:
                    _ucDateRangeCustom.Visible = true;
                    _ucDateRange.Visible = false;
                    // The custom control handles its own range; nothing is computed here.
                    _ucDateRangeCustom.changeDateRange();
                    break;
                case DatePeriedEnum.ALL:
                    // For ALL, the range spans both measurement records and daily records of the
                    // current user. Each query reports whether it succeeded and returns the first
                    // and last date as strings.
                    bMSExist = MainForm._DBObj.Query_RecordsDate(RecordEnum.MRecords, Properties.Settings.Default.UserNo, out sStart, out sEnd);
                    bDSExist = MainForm._DBObj.Query_RecordsDate(RecordEnum.DailyRecords, Properties.Settings.Default.UserNo, out eStart, out eEnd);
                    // Both queries must succeed. If either fails, the else branch sets the range
                    // to today through today.
                    bHaveData = bMSExist && bDSExist;
                    fromDate = DateTime.Now;
                    endDate = DateTime.Now;
                    if (bHaveData) {
                        // When both queries succeed but return no dates, bHaveData becomes false
                        // and the stored range is left unchanged.
                        if (sStart == string.Empty && sEnd == string.Empty && eStart == string.Empty && eEnd == string.Empty) {
                            bHaveData = false;
                        }
                        else {
                            if (sStart != string.Empty && eStart != string.Empty) {
                                startDate = Convert.ToDateTime(sStart);
                                enStart = Convert.ToDateTime(eStart);
                                startDate2 = Convert.ToDateTime(sEnd);
                                enStart2 = Convert.ToDateTime(eEnd);
                                // Takes the earlier start and the later end. For example,
                                // measurements on day 3 to day 10 and daily records on day 1 to
                                // day 8 give day 1 to day 10.
                                fromDate = startDate < enStart ? startDate : enStart;
                                endDate = startDate2 > enStart2 ? startDate2 : enStart2;
                            }
                            else {
                                // Only one source has data. If both had starts the branch above
                                // would have run, so at most one of these two assignments applies.
                                // A non-empty start is expected to come with a non-empty end,
                                // since Convert.ToDateTime on an empty string throws.
                                if (sStart != string.Empty) {
                                    fromDate = Convert.ToDateTime(sStart);
                                    endDate = Convert.ToDateTime(sEnd);
                                }
                                if (eStart != string.Empty) {
                                    fromDate = Convert.ToDateTime(eStart);
                                    endDate = Convert.ToDateTime(eEnd);
                                }
                            }
                            Properties.Settings.Default.QueryFromDay = fromDate;
                            Properties.Settings.Default.QueryEndDay = endDate;
                        }
                    }
                    else {
                        Properties.Settings.Default.QueryFromDay = DateTime.Today;
                        Properties.Settings.Default.QueryEndDay = DateTime.Today;
                    }
                    _ucDateRangeCustom.Visible = false;
                    _ucDateRange.Visible = true;
                    _ucDateRange.changeDateRange();
                    break;
                default:
                    // On a page reload (_bChangePage true) the stored preset range is kept. Only
                    // an explicit period choice recomputes it as getFromDate(period) through today
                    // and saves the settings.
                    if (!_bChangePage) {
                        endDate = DateTime.Now.Date;
                        fromDate = Public_Function.getFromDate((DatePeriedEnum)Properties.Settings.Default.DatePeriod);
                        Properties.Settings.Default.QueryEndDay = endDate;
                        Properties.Settings.Default.QueryFromDay = fromDate;
                        Properties.Settings.Default.Save();
                    }
                    _ucDateRangeCustom.Visible = false;
                    _ucDateRange.Visible = true;
                    _ucDateRange.changeDateRange();
                    break;
            }   
        }

        /// <summary>
        /// 設定上方控制項座標
        /// </summary>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        private void setTopControlsPos(int startX, int startY) {
            // Buttons sit 9 px below the bar top and 10 px inside its left edge.
            int posY = startY + 9;
            int posX = startX + 10;
            // Leftover bar width, after the buttons, the combo box, the date control and 30 px of
            // margins, is halved and used as the gap between the statistics button and the period
            // combo. With the designer sizes: (1477 - 30 - 107 - 107 - 145 - 209 - date control
            // width) / 2.
            int over = Convert.ToInt32((pb_Bar.Width - 30 - pb_Chart.Width - pb_Statistics.Width - pb_Export.Width - _ucDateRange.Width - uC_DatePeriod.Width) / 2);
            pb_Bar.Location = new Point(startX, startY);
            pb_Chart.Location = new Point(posX, posY);

            pb_Statistics.Location = new Point(pb_Chart.Location.X + pb_Chart.Size.Width, posY);

            // The export button is right-aligned 10 px inside the bar's right edge.
            pb_Export.Location = new Point(startX + pb_Bar.Width - pb_Export.Width - 10, posY);

            uC_DatePeriod.Location = new Point(pb_Statistics.Location.X + pb_Statistics.Width + over, posY);
            _ucDateRange.Location = new Point(uC_DatePeriod.Location.X + uC_DatePeriod.Size.Width + 10, posY);
            // Both date controls share one position; only one is visible at a time.
            _ucDateRangeCustom.Location = new Point(uC_DatePeriod.Location.X + uC_DatePeriod.Size.Width + 10, posY);
            this.Controls.Add(_ucDateRangeCustom);
            this.Controls.Add(_ucDateRange);

            // Every position above is worked out in unscaled coordinates and only then passed
            // through the getReLocation and getReSize helpers, so the relative layout is computed
            // before scaling.
            pb_Bar.Location = Public_Function.getReLocation(pb_Bar.Location);
            pb_Bar.Size = Public_Function.getReSize(pb_Bar.Size);

            pb_Chart.Location = Public_Function.getReLocation(pb_Chart.Location);
            pb_Chart.Size = Public_Function.getReSize(pb_Chart.Size);

            pb_Statistics.Location = Public_Function.getReLocation(pb_Statistics.Location);
            pb_Statistics.Size = Public_Function.getReSize(pb_Statistics.Size);

            pb_Export.Location = Public_Function.getReLocation(pb_Export.Location);
            pb_Export.Size = Public_Function.getReSize(pb_Export.Size);

            uC_DatePeriod.Location = Public_Function.getReLocation(uC_DatePeriod.Location);
            uC_DatePeriod.Size = Public_Function.getReSize(uC_DatePeriod.Size);

            _ucDateRange.Location = Public_Function.getReLocation(_ucDateRange.Location);
            _ucDateRange.Size = Public_Function.getReSize(_ucDateRange.Size);

            _ucDateRangeCustom.Location = Public_Function.getReLocation(_ucDateRangeCustom.Location);
            _ucDateRangeCustom.Size = Public_Function.getReSize(_ucDateRangeCustom.Size);

            // The combo box is raised last, so it is topmost of the three.
            _ucDateRange.BringToFront();
            _ucDateRangeCustom.BringToFront();
            uC_DatePeriod.BringToFront();

        }
        #endregion

        private void pb_MouseEnter(object sender, EventArgs e) {

        }

        private void pb_MouseLeave(object sender, EventArgs e) {

        }

        /// <summary>
        /// 設定圖表/報表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_Click(object sender, EventArgs e) {
            // The chart and statistics buttons share this handler and are told apart by reference.
            // Any other sender leaves the page type unchanged.
            PictureBox pb = (PictureBox)sender;

            if (pb == pb_Chart) _nowQueryType = StatisticsTypeEnum.Chart;
            else if (pb == pb_Statistics) _nowQueryType = StatisticsTypeEnum.Statistics;
            changeTopBtnTypeUI();
            // Switching pages always does a full reload, including the date range and the first
            // indicator.
            loadControls();
        }
        #endregion


        /// <summary>
        /// 設定輸出範圍
        /// </summary>
        private void changeStatisticType() {
            if (this.Controls.Contains(_StatisticTable)) this.Controls.Add(_StatisticTable);

            // Chart shows the tabs and the chart panel. Statistics hides them, sizes the table to
            // 1512 x 600, queries it and adds it to this control. showResult has already removed
            // the table, so it stays absent in Chart mode.
            switch (_nowQueryType) {
                case StatisticsTypeEnum.Chart:  // 圖表分析
                    _LeftTaps.Visible = true;
                    _TapL.Visible = true;
                    _TapR.Visible = true;
                    P_ChartResult.Visible = true;
                    break;
                case StatisticsTypeEnum.Statistics: // 數值表格
                    _LeftTaps.Visible = false;
                    _TapL.Visible = false;
                    _TapR.Visible = false;
                    P_ChartResult.Visible = false;


                    _StatisticTable.set(1512, 600);
                    _StatisticTable.Query();
                    this.Controls.Add(_StatisticTable);
                    break;
            }
        }

        /// <summary>
        /// 根據使用者選擇，設定上方選項圖示狀態
        /// </summary>
        private void changeTopBtnTypeUI() {
            // Both buttons are reset to their inactive images first, so at most one is
            // highlighted. On the Export page neither is.
            pb_Chart.Image = Properties.Resources.S_Chart;
            pb_Statistics.Image = Properties.Resources.S_Statistics;

            switch (_nowQueryType) {
                case StatisticsTypeEnum.Chart:  // 圖表分析
                    pb_Chart.Image = Properties.Resources.S_Chart_Active;
                    break;
                case StatisticsTypeEnum.Statistics: // 數值表格
                    pb_Statistics.Image = Properties.Resources.S_Statistics_Active;
                    break;
            }
        }


        #region API

        /// <summary>
        /// The setter only stores the page type; nothing is shown or queried until loadControls
        /// runs.
        /// </summary>
        public StatisticsTypeEnum NowStatisticType {
            get { return _nowQueryType; }
            set {
                _nowQueryType = value;
            }
        }
        #endregion

        #region Public Function
        /// <summary>
        /// 設定顯示趨勢圖表 或 標準日圖表
        /// </summary>
        public ChartTypeEnum NowChartType {
            // Only stores the type and updates the tab visuals; no chart is rebuilt until a tab
            // change or loadControls.
            set {
                _ChartType = value;
                _TapL.SetActive();
                _TapR.SetUnActive();
            }
        }

        /// <summary>
        /// 載入控制項
        /// </summary>
        public void loadControls() {
            // Text first, so the localized period labels exist before setSelect below selects one.
            setControlsText();
            p_Export.Visible = false;
            // Marks this as a page reload, so changeDateRange keeps a stored preset range instead
            // of recomputing it from today.
            _bChangePage = true;
            // Re-read because the saved period may have changed while this page was not shown.
            _nowDateType = (DatePeriedEnum)Properties.Settings.Default.DatePeriod;
            uC_DatePeriod.setSelect(Convert.ToByte(Properties.Settings.Default.DatePeriod).ToString());
            // Must run before changeQueryOneParaData, because the daily-log queries and the charts
            // read the stored range.
            changeDateRange();
            changeTopBtnTypeUI();
            _LeftTaps.setUI();
            // Each reload restarts on the first indicator offered by the left taps.
            _ActiveParaType = _LeftTaps.FirstPara;
            changeQueryOneParaData();
            showResult();

            // Last, so controls added or shown above get rescaled too.
            reloadSize();

        }
        #endregion

        #region public_function (Reload UI)
        /// <summary>
        /// 儲存UI尺寸初始值
        /// </summary>
        private void saveUISize() {
            // The table is not yet in Controls at construction, so its starting geometry is
            // recorded separately; reloadSize later reads this Tag directly.
            _StatisticTable.Tag = new UI_info(_StatisticTable);
            foreach (Control c in this.Controls) {
                // Picture boxes stretch their images, so rescaled sizes scale the artwork instead
                // of cropping it.
                if (c is PictureBox)
                {
                    (((PictureBox)c)).SizeMode = PictureBoxSizeMode.StretchImage;
                    (((PictureBox)c)).BackgroundImageLayout = ImageLayout.Stretch;
                }

                // Stores the control's current location, size and font for reloadSize.
                UI_info uii = new UI_info(c);
                c.Tag = uii;
            }
        }

        /// <summary>
        /// 重新設定控制項尺寸與位置
        /// </summary>
        internal void reloadSize() {
            // Rescales every child from the geometry saved in its Tag, so repeated calls do not
            // compound scaling.
            foreach (Control c in this.Controls) {
                // The table and the BG trend chart are skipped here. The table gets only a
                // location update after the loop.
                if (c == _StatisticTable || c == _BGTrendChart)
                {
                    continue;
                }
                else if (c == _LeftTaps)
                {
                    // The left taps are repositioned from the unscaled point kept in initControls,
                    // not from a Tag.
                    _LeftTaps.Location = Public_Function.getReLocation(_leftTapsPos);
                }
                else
                {
                    UI_info rs = (UI_info)c.Tag;
                    // Controls without a UI_info Tag keep their geometry but can still rescale
                    // their inner layout below.
                    if (rs != null)
                    {
                        c.Location = Public_Function.getReLocation(rs.getLocalPoint());
                        c.Size = Public_Function.getReSize(rs.getSize());
                        c.Font = Public_Function.getReFont(rs.getFont());
                    }
                    // Composite controls also lay out their own children again.
                    if (c is NewPCLink.General.UC_Combobox2) {
                        ((NewPCLink.General.UC_Combobox2)c).reloadSize();
                    }
                    else if (c is uc_QueryDate) {
                        ((uc_QueryDate)c).reloadSize();
                    }
                    else if (c is uc_QueryDateCustom) {
                        ((uc_QueryDateCustom)c).reloadSize();
                    }
                    else if (c is S_TapItem) {
                        ((S_TapItem)c).reloadSize();
                    }
                    else if (c is G_Capture) {
                        ((G_Capture)c).reloadSize();
                    }
                }
            }
            // The table is only moved, not resized.
            _StatisticTable.Location = Public_Function.getReLocation(((UI_info)_StatisticTable.Tag).getLocalPoint());
        }
        #endregion

        #region 查詢資料與顯示
        /// <summary>
        /// 切換其中一個參數，重新查詢指定參數數值
        /// </summary>
        private void changeQueryOneParaData() {
            // Reloads the four daily-log lists on every call, then rebuilds only the active
            // indicator's chart of the current type. In Statistics mode it re-queries the table
            // instead; in Export mode only the lists are refreshed.
            setDailyList();
            switch (_nowQueryType) {
                case StatisticsTypeEnum.Chart:
                    if (_ChartType == ChartTypeEnum.Trend) setTrendChart();
                    else setStandardDayChart();
                    break;
                case StatisticsTypeEnum.Statistics:
                    _StatisticTable.set(1512, 600);
                    _StatisticTable.Query();
                    break;
            }
        }

        /// <summary>
        /// 設定趨勢圖表
        /// </summary>
        private void setTrendChart() {
            #region 查詢數值
            // Each chart gets the shared daily lists before it is built. Every chart except the
            // fallback one also re-reads its unit from settings, so a unit change takes effect.
            // Menu and unmatched values build nothing.
            switch (_ActiveParaType) {
                case SoftwareDefined.LeftTapEnum.BG:
                    // BG also needs setBGTag and the injection list, which the other trend charts
                    // do not receive.
                    _BGTrendChart.setBGTag();
                    _BGTrendChart._CarbsList = _CarbsList;
                    _BGTrendChart._ExerciseList = _ExerciseList;
                    _BGTrendChart._MedicineList = _MedicineList;
                    _BGTrendChart._InjectionList = _InjectionList;
                    _BGTrendChart.createBGChart();
                    _BGTrendChart.changeDailyShow();
                    break;
                case SoftwareDefined.LeftTapEnum.KET:
                    _KETTrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.KET_Unit;
                    _KETTrendChart._CarbsList = _CarbsList;
                    _KETTrendChart._ExerciseList = _ExerciseList;
                    _KETTrendChart._MedicineList = _MedicineList;
                    _KETTrendChart.createMPChart();
                    _KETTrendChart.changeDailyShow();
                    break;
                case SoftwareDefined.LeftTapEnum.TG:
                    _TGTrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.TG_Unit;
                    _TGTrendChart._CarbsList = _CarbsList;
                    _TGTrendChart._ExerciseList = _ExerciseList;
                    _TGTrendChart._MedicineList = _MedicineList;
                    _TGTrendChart.createMPChart();
                    _TGTrendChart.changeDailyShow();
                    break;
                case SoftwareDefined.LeftTapEnum.CHOL:
                    _CHOLTrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.CHOL_Unit;
                    _CHOLTrendChart._CarbsList = _CarbsList;
                    _CHOLTrendChart._ExerciseList = _ExerciseList;
                    _CHOLTrendChart._MedicineList = _MedicineList;
                    _CHOLTrendChart.createMPChart();
                    
                    _CHOLTrendChart.changeDailyShow();
                    break;
                case SoftwareDefined.LeftTapEnum.UA:
                    _UATrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.UA_Unit;
                    _UATrendChart._CarbsList = _CarbsList;
                    _UATrendChart._ExerciseList = _ExerciseList;
                    _UATrendChart._MedicineList = _MedicineList;
                    _UATrendChart.createMPChart();
                    _UATrendChart.changeDailyShow();
                    break;
                case SoftwareDefined.LeftTapEnum.LAC:
                    _LACTrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.LAC_Unit;
                    _LACTrendChart._CarbsList = _CarbsList;
                    _LACTrendChart._ExerciseList = _ExerciseList;
                    _LACTrendChart._MedicineList = _MedicineList;
                    _LACTrendChart.createMPChart();
                    _LACTrendChart.changeDailyShow();
                    break;
                case SoftwareDefined.LeftTapEnum.Non:
                    _NaNTrendChart._CarbsList = _CarbsList;
                    _NaNTrendChart._ExerciseList = _ExerciseList;
                    _NaNTrendChart._MedicineList = _MedicineList;
                    _NaNTrendChart.createMPChart();
                    _NaNTrendChart.changeDailyShow();
                    break;
            }
            #endregion
        }

        /// <summary>
        /// 設定標準日圖表
        /// </summary>
        private void setStandardDayChart() {
            // Standard-day charts receive no daily-log lists; BG also calls setBGTag before
            // building.
            switch (_ActiveParaType) {
                case SoftwareDefined.LeftTapEnum.BG:
                    _BG_SDChart.setBGTag();
                    _BG_SDChart.createSDDayChart();
                    break;
                case SoftwareDefined.LeftTapEnum.KET:
                    _KET_SDChart.createSDDayChart();
                    break;
                case SoftwareDefined.LeftTapEnum.TG:
                    _TG_SDChart.createSDDayChart();
                    break;
                case SoftwareDefined.LeftTapEnum.CHOL:
                    _CHOL_SDChart.createSDDayChart();
                    break;
                case SoftwareDefined.LeftTapEnum.UA:
                    _UA_SDChart.createSDDayChart();
                    break;
                case SoftwareDefined.LeftTapEnum.LAC:
                    _LAC_SDChart.createSDDayChart();
                    break;
                case SoftwareDefined.LeftTapEnum.Non:
                    _NaN_SDChart.createSDDayChart();
                    break;
            }
        }

        /// <summary>
        /// 重新查詢資料並顯示
        /// </summary>
        private void changeQueryData() {
            // Unlike changeQueryOneParaData, this rebuilds all seven charts of the current type
            // whether or not each indicator is enabled. Date changes and image export rely on
            // every chart being current.
            setDailyList();
            switch (_nowQueryType)
            {
                case StatisticsTypeEnum.Chart:
                    #region 查詢數值
                    // Each block picks the trend or standard-day variant with the same
                    // per-indicator steps as setTrendChart and setStandardDayChart.
                    if (_ChartType == ChartTypeEnum.Trend)
                    {
                        _BGTrendChart.setBGTag();
                        _BGTrendChart._CarbsList = _CarbsList;
                        _BGTrendChart._ExerciseList = _ExerciseList;
                        _BGTrendChart._MedicineList = _MedicineList;
                        _BGTrendChart._InjectionList = _InjectionList;
                        _BGTrendChart.createBGChart();
                        _BGTrendChart.changeDailyShow();
                        
                    }
                    else
                    {
                        _BG_SDChart.setBGTag();
                        _BG_SDChart.createSDDayChart();
                    }

                    if (_ChartType == ChartTypeEnum.Trend)
                    {
                        _CHOLTrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.CHOL_Unit;
                        _CHOLTrendChart._CarbsList = _CarbsList;
                        _CHOLTrendChart._ExerciseList = _ExerciseList;
                        _CHOLTrendChart._MedicineList = _MedicineList;
                        _CHOLTrendChart.createMPChart();
                        
                        _CHOLTrendChart.changeDailyShow();
                    }
                    else
                    {
                        _CHOL_SDChart.createSDDayChart();
                    }

                    if (_ChartType == ChartTypeEnum.Trend)
                    {
                        _TGTrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.TG_Unit;
                        _TGTrendChart._CarbsList = _CarbsList;
                        _TGTrendChart._ExerciseList = _ExerciseList;
                        _TGTrendChart._MedicineList = _MedicineList;
                        _TGTrendChart.createMPChart();
                        _TGTrendChart.changeDailyShow();
                        
                    }
                    else
                    {
                        _TG_SDChart.createSDDayChart();
                    }

                    if (_ChartType == ChartTypeEnum.Trend)
                    {
                        _KETTrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.KET_Unit;
                        _KETTrendChart._CarbsList = _CarbsList;
                        _KETTrendChart._ExerciseList = _ExerciseList;
                        _KETTrendChart._MedicineList = _MedicineList;
                        _KETTrendChart.createMPChart();
                        _KETTrendChart.changeDailyShow();
                    }
                    else
                    {
                        _KET_SDChart.createSDDayChart();
                    }

                    if (_ChartType == ChartTypeEnum.Trend)
                    {
                        _UATrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.UA_Unit;
                        _UATrendChart._CarbsList = _CarbsList;
                        _UATrendChart._ExerciseList = _ExerciseList;
                        _UATrendChart._MedicineList = _MedicineList;
                        _UATrendChart.createMPChart();
                        _UATrendChart.changeDailyShow();
                        
                    }
                    else _UA_SDChart.createSDDayChart();

                    if (_ChartType == ChartTypeEnum.Trend) {
                        _LACTrendChart.MPUnit = (UnitEnum)Properties.Settings.Default.LAC_Unit;
                        _LACTrendChart._CarbsList = _CarbsList;
                        _LACTrendChart._ExerciseList = _ExerciseList;
                        _LACTrendChart._MedicineList = _MedicineList;
                        _LACTrendChart.createMPChart();
                        _LACTrendChart.changeDailyShow();
                        
                    }
                    else
                    {
                        _LAC_SDChart.createSDDayChart();
                    }

                    // The fallback chart is rebuilt as well, so it is ready when no indicator is
                    // enabled.
                    if (_ChartType == ChartTypeEnum.Trend)
                    {
                        _NaNTrendChart._CarbsList = _CarbsList;
                        _NaNTrendChart._ExerciseList = _ExerciseList;
                        _NaNTrendChart._MedicineList = _MedicineList;
                        _NaNTrendChart.createMPChart();
                        _NaNTrendChart.changeDailyShow();
                        
                    }
                    else {
                        _NaN_SDChart.createSDDayChart();
                    }
                    #endregion
                    break;
                // The table mode rebuilds only the summary table; the charts keep their old data.
                case StatisticsTypeEnum.Statistics:
                    _StatisticTable.set(1512, 600);
                    _StatisticTable.Query();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 重新計算顯示坐標的上限值
        /// </summary>
        private void decideChartPos() {
            // Stacks the enabled indicators' charts vertically: the first at 10 px, each next one
            // 510 px of chart plus a 20 px gap lower.
            int posBase = 10;
            int countI = 0;
            int chartOver = 20; // 各圖表之間的間距
            int chartH = 510;

            // Cleared so the boundaries reflect only the current settings.
            _posList.Clear();
            if (Properties.Settings.Default.ActiveBG)
            {
                _BG_PosY = posBase + countI * (chartH + chartOver);
                // Each boundary sits halfway into the gap above its chart, i.e. 10 px above it.
                _posList.Add(_BG_PosY - chartOver / 2);
                countI++;
            }
            if (Properties.Settings.Default.ActiveKET)
            {
                _KET_PosY = posBase + countI * (chartH + chartOver);
                _posList.Add(_KET_PosY - chartOver / 2);
                countI++;
            }
            if (Properties.Settings.Default.ActiveCHOL)
            {
                _CHOL_PosY = posBase + countI * (chartH + chartOver);
                _posList.Add(_CHOL_PosY - chartOver / 2);
                countI++;
            }
            if (Properties.Settings.Default.ActiveTG)
            {
                _TG_PosY = posBase + countI * (chartH + chartOver);
                _posList.Add(_TG_PosY - chartOver / 2);
                countI++;
            }
            if (Properties.Settings.Default.ActiveUA)
            {
                _UA_PosY = posBase + countI * (chartH + chartOver);
                _posList.Add(_UA_PosY - chartOver / 2);
                countI++;
            }
            if (Properties.Settings.Default.ActiveLAC)
            {
                _LAC_PosY = posBase + countI * (chartH + chartOver);
                _posList.Add(_LAC_PosY - chartOver / 2);
                countI++;
            }
            // With nothing enabled, the fallback chart takes the first slot and _bNoParas tells
            // DailyChange to refresh it. For example, BG, KET and UA enabled give offsets 10, 540
            // and 1070, boundaries 0, 530 and 1060, and _maxHeight 1600. With none enabled, the
            // fallback sits at 10 and _maxHeight is 540.
            if (_posList.Count == 0) {
                _bNoParas = true;
                _NaN_PosY = posBase + countI * (chartH + chartOver);
                _posList.Add(_NaN_PosY - chartOver / 2);
                countI++;
            }
            else _bNoParas = false;
            _maxHeight = posBase + countI * (chartH + chartOver);
            // The panel's scroll range covers the full stack height.
            P_ChartResult.VerticalScroll.Maximum = _maxHeight;
            P_ChartResult.VerticalScroll.Minimum = 0;
        }

        /// <summary>
        /// 切換至趨勢圖表
        /// </summary>
        /// <param name="isActive"></param>
        public void _TapL_TabChange(bool isActive) {
            // A false isActive leaves _ChartType unchanged, but the current type is still saved
            // and the page refreshed.
            if (isActive) _ChartType = ChartTypeEnum.Trend;
            // Persisted as a byte in settings together with the other tab being deactivated, so
            // the two tabs stay mutually exclusive.
            Properties.Settings.Default.ChartType = (byte)_ChartType;
            _TapR.SetUnActive();
            changeQueryOneParaData();
            showResult();
        }

        /// <summary>
        /// 切換至標準日圖表
        /// </summary>
        /// <param name="isActive"></param>
        private void _TapR_TabChange(bool isActive) {
            // Mirror of _TapL_TabChange for the standard-day chart.
            if (isActive) _ChartType = ChartTypeEnum.StandardDay;
            Properties.Settings.Default.ChartType = (byte)_ChartType;
            _TapL.SetUnActive();
            changeQueryOneParaData();
            showResult();
        }

        /// <summary>
        /// 專案邊界繪製
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void P_ChartResult_Paint(object sender, PaintEventArgs e) {
            // Draws a 3 px solid border in S_lineColor on all four sides of the chart panel.
            ControlPaint.DrawBorder(e.Graphics, this.P_ChartResult.ClientRectangle, SoftwareDefined.S_lineColor, 3, ButtonBorderStyle.Solid, SoftwareDefined.S_lineColor, 3, ButtonBorderStyle.Solid, SoftwareDefined.S_lineColor, 3, ButtonBorderStyle.Solid, SoftwareDefined.S_lineColor, 3, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// 取得血糖Flag資訊
        /// </summary>
        private BGFilterTagClass getBGFilterTag() {
            // Returns a filter with all six BG tag categories enabled.
            BGFilterTagClass mTag = new BGFilterTagClass();
            mTag.bGen = true;
            mTag.bAC = true;
            mTag.bPC = true;
            mTag.bExercise = true;
            mTag.bBedTime = true;
            mTag.bFasting = true;
            return mTag;
        }

        /// <summary>
        /// 取得daily log 顯示資訊
        /// </summary>
        private void getDailyFilters() {
            // Copies the four daily-log visibility settings into _NowDailyShow.
            _NowDailyShow.bCarbs = Properties.Settings.Default.ActiveD_Carbs;
            _NowDailyShow.bExercise = Properties.Settings.Default.ActiveD_Exercise;
            _NowDailyShow.bMedicine = Properties.Settings.Default.ActiveD_Medicine;
            _NowDailyShow.bInjection = Properties.Settings.Default.ActiveD_Injection;
        }

        /// <summary>
        /// 根據daily log顯示資訊，重新呈現趨勢圖表
        /// </summary>
        private void DailyChange() {
            // Refreshes the daily-log overlays of the enabled trend charts only. The fallback
            // chart is refreshed only when decideChartPos has set _bNoParas.
            if (Properties.Settings.Default.ActiveBG) _BGTrendChart.changeDailyShow();
            if (Properties.Settings.Default.ActiveCHOL) _CHOLTrendChart.changeDailyShow();
            if (Properties.Settings.Default.ActiveTG) _TGTrendChart.changeDailyShow();
            if (Properties.Settings.Default.ActiveKET) _KETTrendChart.changeDailyShow();
            if (Properties.Settings.Default.ActiveUA) _UATrendChart.changeDailyShow();
            if (Properties.Settings.Default.ActiveLAC) _LACTrendChart.changeDailyShow();
            if (_bNoParas) _NaNTrendChart.changeDailyShow();
        }

        #region 畫面顯示(右方按鈕部份)
        /// <summary>
        /// 讀取並顯示主區塊圖表/標準日圖表/數值彙總表
        /// </summary>
        private void showResult() {
            // On the Export page, the export panel is reopened instead of showing charts, for
            // example after a tab change while exporting.
            if (_nowQueryType == StatisticsTypeEnum.Export)
            {
                pb_Print(this, null);
            }
            else
            {
                // Removes the table and empties the chart panel first, so exactly one result is
                // added back.
                if (this.Controls.Contains(_StatisticTable)) this.Controls.Remove(_StatisticTable);
                P_ChartResult.Controls.Clear();
                changeStatisticType();
                // The chart is added to the panel even in Statistics mode, where
                // changeStatisticType has just hidden that panel.
                if (_ChartType == ChartTypeEnum.Trend) showTrendChart();
                else showStandardDayChart();
            }
        }

        /// <summary>
        /// 設定趨勢圖表
        /// </summary>
        private void showTrendChart() {
            // The active indicator's single chart is placed at (10, 10) inside the panel. Menu or
            // unmatched values leave the panel empty.
            int posY = 10;
            switch (_ActiveParaType) {
                case SoftwareDefined.LeftTapEnum.BG:
                    _BGTrendChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_BGTrendChart);
                    break;
                case SoftwareDefined.LeftTapEnum.KET:
                    _KETTrendChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_KETTrendChart);
                    break;
                case SoftwareDefined.LeftTapEnum.TG:
                    _TGTrendChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_TGTrendChart);
                    break;
                case SoftwareDefined.LeftTapEnum.UA:
                    _UATrendChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_UATrendChart);
                    break;
                case SoftwareDefined.LeftTapEnum.CHOL:
                    _CHOLTrendChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_CHOLTrendChart);
                    break;
                case SoftwareDefined.LeftTapEnum.LAC:
                    _LACTrendChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_LACTrendChart);
                    break;
                case SoftwareDefined.LeftTapEnum.Non:
                    _NaNTrendChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_NaNTrendChart);
                    break;
            }
        }

        /// <summary>
        /// 設定標準日圖表
        /// </summary>
        private void showStandardDayChart() {
            // Same placement rules as showTrendChart, using the standard-day charts.
            int posY = 10;
            switch (_ActiveParaType)
            {
                case SoftwareDefined.LeftTapEnum.BG:
                    _BG_SDChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_BG_SDChart);

                    break;
                case SoftwareDefined.LeftTapEnum.KET:
                    _KET_SDChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_KET_SDChart);
                    break;
                case SoftwareDefined.LeftTapEnum.TG:
                    _TG_SDChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_TG_SDChart);
                    break;
                case SoftwareDefined.LeftTapEnum.UA:
                    _UA_SDChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_UA_SDChart);

                    break;
                case SoftwareDefined.LeftTapEnum.CHOL:
                    _CHOL_SDChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_CHOL_SDChart);
                    break;
                case SoftwareDefined.LeftTapEnum.LAC:
                    _LAC_SDChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_LAC_SDChart);

                    break;
                case SoftwareDefined.LeftTapEnum.Non:
                    _NaN_SDChart.Location = new Point(10, posY);
                    P_ChartResult.Controls.Add(_NaN_SDChart);

                    break;
            }
        }
        #endregion

        #region Daily List Control

        /// <summary>
        /// 設定daily log資訊
        /// </summary>
        private void setDailyList() {
            // Four database queries, each over the range stored in settings, so changeDateRange
            // must have run first to query the intended period.
            _CarbsList = Query_DailyRecords(DailyTypeEnum.Carbs);
            _ExerciseList = Query_DailyRecords(DailyTypeEnum.Exercise);
            _InjectionList = Query_DailyRecords(DailyTypeEnum.Insulin_Injection);
            _MedicineList = Query_DailyRecords(DailyTypeEnum.Medicine);
        }

        /// <summary>
        /// 查詢指定日誌資料
        /// </summary>
        /// <param name="mType">日誌類型</param>
        /// <returns></returns>
        private List<DailyRecords> Query_DailyRecords(DailyTypeEnum mType) {
            // Always returns a list: an empty one when the query yields null or no rows.
            DataTable result;
            List<DailyRecords> backrecords = new List<DailyRecords>();

            backrecords.Clear();

            // Filters by the current user, the log type and the stored From/End days.
            result = MainForm._DBObj.Query_DailyRecords(Properties.Settings.Default.UserNo, mType, Properties.Settings.Default.QueryFromDay, Properties.Settings.Default.QueryEndDay);

            if (result != null && result.Rows.Count > 0) {
                DailyRecords newRec;

                for (int loop = 0; loop < result.Rows.Count; loop++) {
                    newRec = new DailyRecords();
                    // Date and time are kept as strings exactly as read.
                    newRec.mDate = (result.Rows[loop]["mDate"].ToString());
                    newRec.mTime = (result.Rows[loop]["mTime"].ToString());
                    // DailyType and mValue are converted without a DBNull check, so the query is
                    // expected to return them filled.
                    newRec.dailyType = (DailyTypeEnum)Convert.ToByte(result.Rows[loop]["DailyType"]);
                    newRec.mValue = Convert.ToSingle(result.Rows[loop]["mValue"]);
                    // Optional columns stay at their default when the database value is DBNull.
                    if (!(result.Rows[loop]["InjectType"] is DBNull)) newRec.injectType = (InjectionTypeEnum)Convert.ToByte(result.Rows[loop]["InjectType"]);
                    if (!(result.Rows[loop]["MedicationName"] is DBNull)) newRec.medicationType = (result.Rows[loop]["MedicationName"].ToString());
                    if (!(result.Rows[loop]["ExerciseMode"] is DBNull)) newRec.exerciseTyp = (ExerciseTypeEnum)Convert.ToByte(result.Rows[loop]["ExerciseMode"]);
                    // A DBNull note becomes an empty string through ToString.
                    newRec.memo = result.Rows[loop]["Notes"].ToString();
                    backrecords.Add(newRec);
                }
            }

            return backrecords;
        }
        #endregion

        #region AP98669-解決切換圖表時發生閃爍的問題(拿掉_ChartResult的D.B、繪製時讓圖表暫停)
        protected override CreateParams CreateParams
        {
            //AP98765
            get {
                // The base parameters are kept and one extended-style bit is OR'ed in, so other
                // styles set by the base class survive.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // 解決畫面顯示時閃爍的問題
                return cp;
            }
        }
        #endregion

        #region API
        /// <summary>
        /// 清除記憶體
        /// </summary>
        /// <param name="disposing"></param>

        protected override void Dispose(bool disposing) {
            // Only the designer container (which holds the tooltip) is disposed here. The base
            // call then releases the control and its child controls.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Designer
        /// <summary>
        /// Container that owns designer components such as the tooltip, and is disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Tooltip texts for the chart and statistics buttons are set in setControlsText from
        /// localized resources.
        /// </summary>
        private ToolTip toolTip1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.P_ChartResult = new System.Windows.Forms.Panel();
            this.p_Export = new System.Windows.Forms.Panel();
            this.pb_Export = new System.Windows.Forms.PictureBox();
            this.pb_Statistics = new System.Windows.Forms.PictureBox();
            this.pb_Chart = new System.Windows.Forms.PictureBox();
            this.pb_Bar = new System.Windows.Forms.PictureBox();
            this.g_Capture1 = new NewPCLink.General.G_Capture();
            this.uC_DatePeriod = new NewPCLink.General.UC_Combobox2();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.P_ChartResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Export)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Statistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Bar)).BeginInit();
            this.SuspendLayout();
            // 
            // P_ChartResult
            // 
            this.P_ChartResult.BackColor = System.Drawing.Color.Transparent;
            this.P_ChartResult.Controls.Add(this.p_Export);
            this.P_ChartResult.Location = new System.Drawing.Point(218, 123);
            this.P_ChartResult.Name = "P_ChartResult";
            this.P_ChartResult.Size = new System.Drawing.Size(1520, 589);
            this.P_ChartResult.TabIndex = 0;
            this.P_ChartResult.Paint += new System.Windows.Forms.PaintEventHandler(this.P_ChartResult_Paint);
            // 
            // p_Export
            // 
            this.p_Export.BackColor = System.Drawing.Color.Transparent;
            this.p_Export.Location = new System.Drawing.Point(62, 34);
            this.p_Export.Name = "p_Export";
            this.p_Export.Size = new System.Drawing.Size(960, 489);
            this.p_Export.TabIndex = 14;
            // 
            // pb_Export
            // 
            this.pb_Export.BackColor = System.Drawing.Color.Black;
            this.pb_Export.Image = global::NewPCLink.Properties.Resources.S_Export_Active;
            this.pb_Export.Location = new System.Drawing.Point(1095, 13);
            this.pb_Export.Margin = new System.Windows.Forms.Padding(0);
            this.pb_Export.Name = "pb_Export";
            this.pb_Export.Size = new System.Drawing.Size(145, 49);
            this.pb_Export.TabIndex = 13;
            this.pb_Export.TabStop = false;
            this.pb_Export.Click += new System.EventHandler(this.pb_Print);
            this.pb_Export.MouseEnter += new System.EventHandler(this.pb_MouseEnter);
            this.pb_Export.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            // 
            // pb_Statistics
            // 
            this.pb_Statistics.BackColor = System.Drawing.Color.Black;
            this.pb_Statistics.Image = global::NewPCLink.Properties.Resources.S_Statistics;
            this.pb_Statistics.Location = new System.Drawing.Point(360, 13);
            this.pb_Statistics.Margin = new System.Windows.Forms.Padding(0);
            this.pb_Statistics.Name = "pb_Statistics";
            this.pb_Statistics.Size = new System.Drawing.Size(107, 49);
            this.pb_Statistics.TabIndex = 11;
            this.pb_Statistics.TabStop = false;
            this.pb_Statistics.Click += new System.EventHandler(this.pb_Click);
            this.pb_Statistics.MouseEnter += new System.EventHandler(this.pb_MouseEnter);
            this.pb_Statistics.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            // 
            // pb_Chart
            // 
            this.pb_Chart.BackColor = System.Drawing.Color.Black;
            this.pb_Chart.Image = global::NewPCLink.Properties.Resources.S_Chart;
            this.pb_Chart.Location = new System.Drawing.Point(237, 13);
            this.pb_Chart.Margin = new System.Windows.Forms.Padding(0);
            this.pb_Chart.Name = "pb_Chart";
            this.pb_Chart.Size = new System.Drawing.Size(107, 49);
            this.pb_Chart.TabIndex = 10;
            this.pb_Chart.TabStop = false;
            this.pb_Chart.Click += new System.EventHandler(this.pb_Click);
            this.pb_Chart.MouseEnter += new System.EventHandler(this.pb_MouseEnter);
            this.pb_Chart.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            // 
            // pb_Bar
            // 
            this.pb_Bar.Image = global::NewPCLink.Properties.Resources.S_bar;
            this.pb_Bar.Location = new System.Drawing.Point(100, 3);
            this.pb_Bar.Name = "pb_Bar";
            this.pb_Bar.Size = new System.Drawing.Size(1477, 67);
            this.pb_Bar.TabIndex = 2;
            this.pb_Bar.TabStop = false;
            // 
            // g_Capture1
            // 
            this.g_Capture1.Location = new System.Drawing.Point(1776, 626);
            this.g_Capture1.Name = "g_Capture1";
            this.g_Capture1.Size = new System.Drawing.Size(85, 88);
            this.g_Capture1.TabIndex = 14;
            // 
            // uC_DatePeriod
            // 
            this.uC_DatePeriod.BackColor = System.Drawing.Color.Transparent;
            this.uC_DatePeriod.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.uC_DatePeriod.Location = new System.Drawing.Point(482, 13);
            this.uC_DatePeriod.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.uC_DatePeriod.Name = "uC_DatePeriod";
            this.uC_DatePeriod.Size = new System.Drawing.Size(209, 185);
            this.uC_DatePeriod.TabIndex = 1;
            // 
            // StatisticsMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.g_Capture1);
            this.Controls.Add(this.pb_Export);
            this.Controls.Add(this.pb_Statistics);
            this.Controls.Add(this.pb_Chart);
            this.Controls.Add(this.uC_DatePeriod);
            this.Controls.Add(this.P_ChartResult);
            this.Controls.Add(this.pb_Bar);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StatisticsMain";
            this.Size = new System.Drawing.Size(1890, 725);
            this.P_ChartResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Export)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Statistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Bar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Flags

        /// <summary>
        /// 是否未有任何生理指標
        /// </summary>
        private bool _bNoParas;

        /// <summary>
        /// 是否有切換過頁面
        /// </summary>
        private bool _bChangePage;

        /// <summary>
        /// 日期範圍的類型
        /// </summary>
        private DatePeriedEnum _nowDateType;
        #endregion

    }
}
