/*
 * Exports a user's logbook records, profile, statistics and chart images for a chosen date range,
 * either as a workbook through L_ExportTab.setCSV or as a PDF report that MyLink builds from the
 * shared data set ds. Three rows of tab controls choose the format, the items and the period. The
 * period handlers work out From/End through Range and store them in Settings.Default. The export,
 * share and print handlers each call SaveCheck first: it builds the d_CSV/sName arrays for CSV or
 * refills ds for PDF, and the handler then passes the result on. load must run before any export,
 * because it creates the statistics page the chart images come from. saveUISize records every
 * control's layout once at construction so that reloadSize can rescale it later.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using NewMSChart.DataDefine;
using NewMSChart.General;
using NewMSChart.Define;
using System.Collections.Generic;
using TeldaLor.BLE_PcLink.Meter.Record;
using NewPCLink.Statistics;
using NewPCLink.General;
using NewPCLink.Properties;
using Microsoft.Office.Interop.Outlook;
using System.Drawing.Imaging;

namespace NewPCLink.LogBook
{
    /// <summary>
    /// Thirteen L_ExportTab controls sit in p_Export in three rows: two formats, five items and six
    /// periods. Each tab reports clicks through its TabChange event with an isActive flag, and the
    /// handlers below keep the other tabs of the same row in step.
    /// </summary>
    public class L_Export : UserControl
    {
        #region Init
        /// <summary>
        /// Format row. Each format handler switches the other format tab off and shows or hides the
        /// PDF-only items. The export buttons test _CSV.Typecheck() before _PDF.Typecheck(), so CSV
        /// is used if both report true.
        /// </summary>
        private L_ExportTab _CSV;
        private L_ExportTab _PDF;
        /// <summary>
        /// Item row. SaveCheck reads each item's checkItem(). _Trend and _Standard are visible only
        /// in the PDF layout, and _User is kept hidden but switched on whenever a format is chosen.
        /// </summary>
        private L_ExportTab _Logbook;
        private L_ExportTab _Trend;
        private L_ExportTab _Standard;
        private L_ExportTab _Statistics;
        private L_ExportTab _User;
        /// <summary>
        /// Period row. For each DatePeriod value it knows, Init switches on one period tab and
        /// switches off the other five, and every period handler switches off the other five.
        /// </summary>
        private L_ExportTab _OneWeek;
        private L_ExportTab _TwoWeek;
        private L_ExportTab _OneMonth;
        private L_ExportTab _ThreeMonth;
        private L_ExportTab _All;
        private L_ExportTab _Custom;

        /// <summary>
        /// Holds the chosen DatePeriedEnum value as an int, or -1 after a period tab reports
        /// isActive false. Range casts it to byte and writes it back to
        /// Settings.Default.DatePeriod.
        /// </summary>
        private int Format = 0;
        /// <summary>
        /// Set to true by every tab handler when its tab turns active. The tabs received its value
        /// at construction time, false, because a bool argument is passed by value.
        /// </summary>
        private bool b_Click = false;
        /// <summary>
        /// Records for the current From/End range. get_Records replaces it on every logbook export,
        /// and getvalue filters and sorts it.
        /// </summary>
        List<L_Logbook.Log_Records> MRecords = new List<L_Logbook.Log_Records>();
        
        /// <summary>
        /// Calendar dialog for the custom period. A new one is created, subscribed and shown
        /// modally each time _Custom becomes active.
        /// </summary>
        G_MonthCalendar _L_MonthCalendar = null;
        /// <summary>
        /// Created once, on the first Init. StandardDay and TrendChart take their chart images from
        /// it, so load must have run before a PDF export that includes charts.
        /// </summary>
        Statistics.StatisticsMain s = null;
        /// <summary>
        /// Tables built by the last SaveCheck. In PDF mode the builders fill ds and return tables
        /// without rows, so these hold data only after a CSV export; dt_TrendChart and dt_Standard
        /// are always empty tables.
        /// </summary>
        DataTable dt_UserProfile = null;
        DataTable dt_Logbook = null;
        DataTable dt_Statistic = null;
        DataTable dt_TrendChart = null;
        DataTable dt_Standard = null;
        /// <summary>
        /// Shared report data set. SaveCheck and the builders refill or clear its tables before
        /// each PDF export, mail or print, and MyLink receives the whole set; pb_Print_Click clears
        /// all of it afterwards.
        /// </summary>
        L_DataSet ds = new L_DataSet();

        /// <summary>
        /// Current export range. It is seeded from the settings when the control is built, then
        /// reassigned by Init, by Range, and by the out parameters of the all-records query.
        /// </summary>
        DateTime From = Settings.Default.QueryFromDay;
        DateTime End = Settings.Default.QueryEndDay;

        /// <summary>
        /// Parallel arrays filled by SaveCheck: sName[i] is the TableName of d_CSV[i]. Both are
        /// empty after a PDF run, because only the CSV branch adds to the lists.
        /// </summary>
        string[] sName = null;
        DataTable[] d_CSV = null; 

        private Panel p_Export;
        private PictureBox pb_Left;
        private PictureBox pb_Right;
        private PictureBox pb_Back;
        private Label l_Date;
        private Label l_Item;
        private Label l_Format;
        private Label l_Title;
        private Label l_DateRange;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The tabs must exist before they can be added to p_Export, so InitControls runs before
        /// the Add calls.
        /// </summary>
        public L_Export()
        {
            InitializeComponent();
            InitControls();
            
            p_Export.Controls.Add(_CSV);
            p_Export.Controls.Add(_PDF);
            p_Export.Controls.Add(_Logbook);
            p_Export.Controls.Add(_Trend);
            p_Export.Controls.Add(_Standard);
            p_Export.Controls.Add(_Statistics);
            p_Export.Controls.Add(_User);
            p_Export.Controls.Add(_OneWeek);
            p_Export.Controls.Add(_TwoWeek);
            p_Export.Controls.Add(_OneMonth);
            p_Export.Controls.Add(_ThreeMonth);
            p_Export.Controls.Add(_All);
            p_Export.Controls.Add(_Custom);

            // InitControls laid out the item row for PDF. These two lines move _Statistics into
            // the second slot and _User into the third, matching the CSV layout that Init selects.
            _Statistics.Location = new Point(_Logbook.Location.X + _CSV.Size.Width + 25, l_Item.Location.Y + 40);
            _User.Location = new Point(_Trend.Location.X + _CSV.Size.Width + 25, l_Item.Location.Y + 40);
            // Runs last so the UI_info snapshot includes every tab and records the CSV layout.
            // reloadSize scales from these stored values and casts each Tag to UI_info, so a
            // control added to either collection after this has no snapshot for it to read.
            saveUISize();
        }
        /// <summary>
        /// Entry point for showing the screen; all the per-visit resetting happens in Init.
        /// </summary>
        internal void load()
        {
            Init();
        }
        /// <summary>
        /// Every time the screen opens, the settings are reloaded and the layout is reset to CSV
        /// with the logbook and the (hidden) profile selected.
        /// </summary>
        private void Init()
        {
            // The saved range is reloaded on every visit, because the period tabs and the calendar
            // change these settings while the screen is in use.
            From = Settings.Default.QueryFromDay;
            End = Settings.Default.QueryEndDay;
            // The hidden statistics page resets a preset range to end today and saves it; the user's
            // range is put back.
            if (s == null)
            {
                s = new Statistics.StatisticsMain();
                Settings.Default.QueryFromDay = From;
                Settings.Default.QueryEndDay = End;
                Settings.Default.Save();
            }
            // Format must match the period tab switched on below, because Range reads Format, not
            // the tab state.
            Format = Settings.Default.DatePeriod;

            // CSV is selected because the item positions stored by the constructor are the CSV
            // layout.
            _CSV.SetActivate();
            _PDF.SetUnActivate();

            _Logbook.SetActivate();

            _Standard.SetUnActivate();
            _Statistics.SetUnActivate();
            _Trend.SetUnActivate();
            // The profile is hidden and always exported, as the format tabs set it.
            _User.SetActivate();

            // A DatePeriod value with no case here falls to default and leaves the period tabs as
            // they were.
            switch ((DatePeriedEnum)Settings.Default.DatePeriod)
            {
                case DatePeriedEnum.OneWeek:
                    _OneWeek.SetActivate();
                    _TwoWeek.SetUnActivate(); _OneMonth.SetUnActivate();
                    _ThreeMonth.SetUnActivate(); _Custom.SetUnActivate();
                    _All.SetUnActivate();
                    break;

                case DatePeriedEnum.TwoWeeks:
                    _TwoWeek.SetActivate();
                    _OneWeek.SetUnActivate(); _OneMonth.SetUnActivate();
                    _ThreeMonth.SetUnActivate(); _Custom.SetUnActivate();
                    _All.SetUnActivate();
                    break;

                case DatePeriedEnum.OneMonth:
                    _OneMonth.SetActivate();
                    _OneWeek.SetUnActivate(); _TwoWeek.SetUnActivate();
                    _ThreeMonth.SetUnActivate(); _Custom.SetUnActivate();
                    _All.SetUnActivate();
                    break;

                case DatePeriedEnum.ThreeMonths:
                    _ThreeMonth.SetActivate();
                    _OneWeek.SetUnActivate(); _TwoWeek.SetUnActivate();
                    _OneMonth.SetUnActivate(); _Custom.SetUnActivate();
                    _All.SetUnActivate();
                    break;

                case DatePeriedEnum.Custom:
                    _Custom.SetActivate();
                    _OneWeek.SetUnActivate(); _TwoWeek.SetUnActivate();
                    _OneMonth.SetUnActivate(); _ThreeMonth.SetUnActivate();
                    _All.SetUnActivate();
                    break;
                case DatePeriedEnum.All:
                    _All.SetActivate();
                    _OneWeek.SetUnActivate(); _TwoWeek.SetUnActivate();
                    _OneMonth.SetUnActivate(); _ThreeMonth.SetUnActivate();
                    _Custom.SetUnActivate();
                    break;
                default: break;
            }
            // Hides the PDF-only items and the profile. _User stays active while hidden, so
            // SaveCheck still includes the profile.
            _Trend.SetnVisable();
            _Standard.SetnVisable();
            _User.SetnVisable();

            // _Statistics now shares the hidden _Trend slot, so it is raised to the top of the
            // z-order.
            _Statistics.BringToFront();

            // The label shows the range as (From ~ End), with each end formatted by
            // Public_Function.getDateTrans.
            if (Settings.Default.DateFormat == "0")
            {
                l_DateRange.Text = "(" + Public_Function.getDateTrans(From) + " ~ " + Public_Function.getDateTrans(End) + ")";
            }
            else
            {
                l_DateRange.Text = "(" + Public_Function.getDateTrans(From) + " ~ " + Public_Function.getDateTrans(End) + ")";
            }
        }
        /// <summary>
        /// Places the three section labels at fixed fractions of p_Export's height. With the
        /// designer height of 502, (502 - 20) / 3 is 160 in integer division, so l_Item goes to y
        /// 170 and l_Date to 160 * 2 + 10 + 30 = 360. It then creates the tabs and chains each row
        /// from its label, one tab width plus 25 apart.
        /// </summary>
        private void InitControls()
        {
            //ST_Export - Export
            l_Type(l_Title, MainForm.rm.GetString("ST_Export"), SoftwareDefined.font_B_36, 266, 20);
            //ST_ExtFormat - 輸出格式
            l_Type(l_Format, MainForm.rm.GetString("ST_ExtFormat"), SoftwareDefined.font_B_20, 35, 10);
            //ST_ExItem - 輸出項目
            l_Type(l_Item, MainForm.rm.GetString("ST_ExItem"), SoftwareDefined.font_B_20, 35, (p_Export.Size.Height - 20) / 3 + 10);
            //ST_ExDate - 日期範圍
            l_Type(l_Date, MainForm.rm.GetString("ST_ExDate"), SoftwareDefined.font_B_20, 35, (p_Export.Size.Height - 20) / 3 * 2 + 10 + 30);
            
            // Puts the range text just right of the autosized l_Date label and 5 pixels lower.
            // reloadSize repeats this because l_Date moves and resizes there.
            l_DateRange.Location = new Point(l_Date.Location.X + l_Date.Size.Width, l_Date.Location.Y + 5);
            l_DateRange.Font = SoftwareDefined.font_L_14;

            //Share
            pb_Left.Image = Properties.Resources.l_nShare;
            // Each picture box takes the natural size of its image. saveUISize later sets
            // StretchImage so that a scaled size stretches the image.
            pb_Left.Size = new Size(pb_Left.Image.Size.Width, pb_Left.Image.Size.Height);
            //Export
            pb_Right.Image = Properties.Resources.l_Export;
            pb_Right.Size = new Size(pb_Right.Image.Size.Width, pb_Right.Image.Size.Height);
            pb_Back.Image = Properties.Resources.L_Previous;
            pb_Back.Size = new Size(pb_Back.Image.Size.Width, pb_Back.Image.Size.Height);
            // Replaces the back button's designer location.
            pb_Back.Location = new Point(33, 33);

            #region Format - CSV PDF
            // Every step in all three rows uses _CSV.Size.Width, so the row spacing holds only
            // while all tabs share that width.
            _CSV = new L_ExportTab(L_ExportTab.TabEnum.CSV, b_Click);
            _PDF = new L_ExportTab(L_ExportTab.TabEnum.PDF, b_Click);

            _CSV.TabChange += new L_ExportTab.DelegateClick(this._CSV_TabChange);
            _PDF.TabChange += new L_ExportTab.DelegateClick(this._PDF_TabChange);

            _CSV.Location = new Point(l_Format.Location.X, l_Format.Location.Y + 40);
            // Example: with l_Format at x 35 and a tab width of 150, _CSV sits at x 35 and _PDF at
            // 35 + 150 + 25 = 210, both 40 pixels below the label.
            _PDF.Location = new Point(_CSV.Location.X + _CSV.Size.Width + 25, l_Format.Location.Y + 40);

            _CSV.BringToFront();
            _PDF.BringToFront();
            #endregion

            #region Items
            _Logbook = new L_ExportTab(L_ExportTab.TabEnum.Logbook, b_Click);
            _Trend = new L_ExportTab(L_ExportTab.TabEnum.Trend, b_Click);
            _Standard = new L_ExportTab(L_ExportTab.TabEnum.Standard, b_Click);
            _Statistics = new L_ExportTab(L_ExportTab.TabEnum.Statistics, b_Click);
            _User = new L_ExportTab(L_ExportTab.TabEnum.User, b_Click);

            _Logbook.TabChange += new L_ExportTab.DelegateClick(this._LogBook_TabChange);
            _Trend.TabChange += new L_ExportTab.DelegateClick(this._Trend_TabChange);
            _Standard.TabChange += new L_ExportTab.DelegateClick(this._Standard_TabChange);
            _Statistics.TabChange += new L_ExportTab.DelegateClick(this._Statistics_TabChange);
            _User.TabChange += new L_ExportTab.DelegateClick(this._User_TabChange);

            _Logbook.Location = new Point(l_Item.Location.X, l_Item.Location.Y + 40);
            // PDF order of the item row is Logbook, Trend, Standard, Statistics, User, each one
            // _CSV width plus 25 to the right of the one before.
            _Trend.Location = new Point( _Logbook.Location.X + _CSV.Size.Width + 25,  l_Item.Location.Y + 40);
            _Standard.Location = new Point(_Trend.Location.X + _CSV.Size.Width + 25, l_Item.Location.Y + 40);
            _Statistics.Location = new Point(_Standard.Location.X + _CSV.Size.Width + 25, l_Item.Location.Y + 40);
            _User.Location = new Point(_Statistics.Location.X + _CSV.Size.Width + 25, l_Item.Location.Y + 40);
            #endregion

            #region DatePeriod
            _OneWeek = new L_ExportTab(L_ExportTab.TabEnum.OneWeek, b_Click);
            _TwoWeek = new L_ExportTab(L_ExportTab.TabEnum.TwoWeek, b_Click);
            _OneMonth = new L_ExportTab(L_ExportTab.TabEnum.OneMonth, b_Click);
            _ThreeMonth = new L_ExportTab(L_ExportTab.TabEnum.ThreeMonth, b_Click);
            _All = new L_ExportTab(L_ExportTab.TabEnum.All, b_Click);
            _Custom = new L_ExportTab(L_ExportTab.TabEnum.Custom, b_Click); 

            _OneWeek.TabChange += new L_ExportTab.DelegateClick(this._OneWeek_TabChange);
            _TwoWeek.TabChange += new L_ExportTab.DelegateClick(this._TwoWeek_TabChange);
            _OneMonth.TabChange += new L_ExportTab.DelegateClick(this._OneMonth_TabChange);
            _ThreeMonth.TabChange += new L_ExportTab.DelegateClick(this._ThreeMonth_TabChange);
            this._All.TabChange += new L_ExportTab.DelegateClick(this._All_TabChange);
            _Custom.TabChange += new L_ExportTab.DelegateClick(this._Custom_TabChange);

            _OneWeek.Location = new Point(l_Date.Location.X, l_Date.Location.Y + 40);
            _TwoWeek.Location = new Point(_OneWeek.Location.X + _CSV.Size.Width + 25, l_Date.Location.Y + 40);
            _OneMonth.Location = new Point(_TwoWeek.Location.X + _CSV.Size.Width + 25, l_Date.Location.Y + 40);
            _ThreeMonth.Location = new Point(_OneMonth.Location.X + _CSV.Size.Width + 25, l_Date.Location.Y + 40);
            this._All.Location = new Point(_ThreeMonth.Location.X + _CSV.Size.Width + 25, l_Date.Location.Y + 40);
            _Custom.Location = new Point(_All.Location.X + _CSV.Size.Width + 25, l_Date.Location.Y + 40);
            #endregion

            // These are the two tabs that move onto other tabs' slots when the format changes, so
            // they are kept on top.
            _Statistics.BringToFront();
            _User.BringToFront();
        }
        /// <summary>
        /// Refreshes only the four section texts, for reloadSize; Init and Range rebuild the date
        /// range text.
        /// </summary>
        private void setLabel()
        {
            l_Title.Text = MainForm.rm.GetString("ST_Export");
            l_Format.Text = MainForm.rm.GetString("ST_ExtFormat");
            l_Item.Text = MainForm.rm.GetString("ST_ExItem");
            l_Date.Text = MainForm.rm.GetString("ST_ExDate");
        }
        #endregion

        #region Event
        #region Tab
        //Format
        private void _CSV_TabChange(bool isActive)
        {
            // Switches to the CSV layout: Trend and Standard hidden, the profile hidden but
            // active, and Statistics moved into the second slot. The PDF tab is switched off even
            // when this call reports isActive false.
            if (isActive) b_Click = true;
            _PDF.SetUnActivate();

            _Trend.SetnVisable();
            _Standard.SetnVisable();
            _User.SetnVisable();
            _User.SetActivate();

            // The 25 and 40 offsets pass through Public_Function.getReSizeLength, in step with the
            // scaled positions that reloadSize gives the tabs.
            _Statistics.Location = new Point(_Logbook.Location.X + _CSV.Size.Width + Public_Function.getReSizeLength(25), l_Item.Location.Y + Public_Function.getReSizeLength(40));
            _User.Location = new Point(_Trend.Location.X + _CSV.Size.Width + Public_Function.getReSizeLength(25), l_Item.Location.Y + Public_Function.getReSizeLength(40));
        }
        /// <summary>
        /// Switches to the PDF layout: Trend and Standard shown in slots two and three, Statistics
        /// in slot four, and the hidden, active profile in slot five.
        /// </summary>
        private void _PDF_TabChange(bool isActive)
        {
            if (isActive) b_Click = true;

            _CSV.SetUnActivate();

            _Trend.SetVisable();
            _Standard.SetVisable();
            _User.SetnVisable();
            _User.SetActivate();

            _Statistics.Location = new Point(_Standard.Location.X + _CSV.Size.Width + Public_Function.getReSizeLength(25), l_Item.Location.Y + Public_Function.getReSizeLength(40));
            _User.Location = new Point(_Statistics.Location.X + _CSV.Size.Width + Public_Function.getReSizeLength(25), l_Item.Location.Y + Public_Function.getReSizeLength(40));
        }

        //Items
        private void _LogBook_TabChange(bool isActive)  //logbook
        {
            // Item tabs keep their own checked state, which SaveCheck reads later through
            // checkItem(); these handlers only record the click.
            if (isActive) b_Click = true;
        }
        private void _Trend_TabChange(bool isActive)    //trend
        {
            if (isActive) b_Click = true;
        }
        private void _Standard_TabChange(bool isActive) //standard
        {
            if (isActive) b_Click = true;
        }
        private void _Statistics_TabChange(bool isActive) //statistics
        {
            if (isActive) b_Click = true;
        }
        private void _User_TabChange(bool isActive)//userinfo
        {
            if (isActive) b_Click = true;
        }

        //Range
        private void _OneWeek_TabChange(bool isActive)
        {
            // Each period handler stores its period in Format and in Settings.Default.DatePeriod,
            // works out From/End through Range, and always switches off the other period tabs.
            // When the tab reports isActive false, Format becomes -1 and Range is not called, so
            // From/End keep the last range.
            if (isActive)
            {
                b_Click = true;
                Format = (int)DatePeriedEnum.OneWeek;
                Settings.Default.DatePeriod = (byte)DatePeriedEnum.OneWeek;
                Range();
            }
            else Format = -1;

            _TwoWeek.SetUnActivate(); _OneMonth.SetUnActivate(); 
            _ThreeMonth.SetUnActivate(); _All.SetUnActivate();
            _Custom.SetUnActivate();
        }
        private void _TwoWeek_TabChange(bool isActive)
        {
            if (isActive)
            {
                b_Click = true;
                Format = (int)DatePeriedEnum.TwoWeeks;
                Settings.Default.DatePeriod = (byte)DatePeriedEnum.TwoWeeks;
                Range();
            }
            else Format = -1;

            _OneWeek.SetUnActivate(); _OneMonth.SetUnActivate();
            _ThreeMonth.SetUnActivate(); _All.SetUnActivate();
            _Custom.SetUnActivate();
        }
        private void _OneMonth_TabChange(bool isActive)
        {
            if (isActive)
            {
                b_Click = true;
                Format = (int)DatePeriedEnum.OneMonth;
                Settings.Default.DatePeriod = (byte)DatePeriedEnum.OneMonth;
                Range();
            }
            else Format = -1;

            _OneWeek.SetUnActivate(); _TwoWeek.SetUnActivate();
            _ThreeMonth.SetUnActivate(); _All.SetUnActivate();
            _Custom.SetUnActivate();
        }
        private void _ThreeMonth_TabChange(bool isActive)
        {
            if (isActive)
            {
                b_Click = true;
                Format = (int)DatePeriedEnum.ThreeMonths;
                Settings.Default.DatePeriod = (byte)DatePeriedEnum.ThreeMonths;
                Range();
            }
            else Format = -1;

            _OneWeek.SetUnActivate(); _TwoWeek.SetUnActivate();
            _OneMonth.SetUnActivate(); _All.SetUnActivate();
            _Custom.SetUnActivate();
        }
        /// <summary>
        /// For All, Range replaces From/End with the earliest and latest record times the database
        /// reports for the user.
        /// </summary>
        private void _All_TabChange(bool isActive)
        {
            if (isActive)
            {
                b_Click = true;
                Format = (int)DatePeriedEnum.All;
                Settings.Default.DatePeriod = (byte)DatePeriedEnum.All;
                Range();
            }
            else Format = -1;

            _OneWeek.SetUnActivate(); _TwoWeek.SetUnActivate();
            _OneMonth.SetUnActivate(); _ThreeMonth.SetUnActivate();
            _Custom.SetUnActivate();
        }
        /// <summary>
        /// Unlike the preset periods, Custom opens the calendar first. The dialog is modal, so
        /// _Canlendar_selectRange has stored any chosen range in the settings before Range reads
        /// them back; if no range is chosen, the previously saved range is used.
        /// </summary>
        private void _Custom_TabChange(bool isActive)
        {
            if (isActive)
            {
                b_Click = true;
                Format = (int)DatePeriedEnum.Custom;
                _L_MonthCalendar = new G_MonthCalendar(Settings.Default.QueryFromDay, Settings.Default.QueryEndDay, true);
                _L_MonthCalendar.selectRange += new G_MonthCalendar.DelegateSelectRange(this._Canlendar_selectRange);
                _L_MonthCalendar.ShowDialog();
                
                Settings.Default.DatePeriod = (byte)DatePeriedEnum.Custom;
                Range();
            }
            else Format = -1;

            _OneWeek.SetUnActivate(); _TwoWeek.SetUnActivate();
            _OneMonth.SetUnActivate(); _ThreeMonth.SetUnActivate();
            _All.SetUnActivate();
        }

        /// <summary>
        /// Only the date parts of the selection are kept, so the time of day is dropped.
        /// </summary>
        void _Canlendar_selectRange(SelectionRange mRange)
        {
            Settings.Default.QueryFromDay = mRange.Start.Date;
            Settings.Default.QueryEndDay = mRange.End.Date;
        }
        #endregion
        
        #region pb
        /// <summary>
        /// Gathers the chosen items for export. In CSV mode it builds one table per checked item in
        /// the order profile, logbook, statistics, which becomes the order of d_CSV and sName. In
        /// PDF mode it fills or clears the ds tables instead. The export, share and print handlers
        /// all call it first.
        /// </summary>
        private void SaveCheck()
        {
            // Export button, check items selected by LogBook side
            List<DataTable> DataTableList = new List<DataTable>();
            List<string> nameList = new List<string>();

            if (_CSV.Typecheck())
            {
                if (_User.checkItem())
                {
                    dt_UserProfile = ProfileDataTable("CSV");
                    DataTableList.Add(dt_UserProfile);
                    nameList.Add(dt_UserProfile.TableName);
                }
                
                if (_Logbook.checkItem())
                {
                    dt_Logbook = getvalue("CSV");
                    DataTableList.Add(dt_Logbook);
                    nameList.Add(dt_Logbook.TableName);
                }

                if (_Statistics.checkItem())
                {
                    dt_Statistic = StatisticsTable("CSV");
                    DataTableList.Add(dt_Statistic);
                    nameList.Add(dt_Statistic.TableName);
                }
            }
            if (_PDF.Typecheck())
            {
                if (_Logbook.checkItem())
                {
                    dt_Logbook = getvalue("PDF");
                    // DateRange writes the range row only when the logbook is included; otherwise
                    // the range table is cleared together with the logbook table.
                    DateRange();
                }
                else
                {
                    // Unchecked items clear their ds tables, so data from an earlier export in the
                    // same session does not appear in this report.
                    ds.ds_LogBook.Clear();
                    ds.ds_CustomRange.Clear();
                }

                if (_User.checkItem())
                {
                    dt_UserProfile = ProfileDataTable("PDF");
                }
                else
                {
                    ds.ds_UserProfile.Clear();
                }

                if (_Statistics.checkItem())
                {
                    dt_Statistic = StatisticsTable("PDF");
                }
                else
                {
                    ds.ds_Statistics_BP.Clear();
                    ds.ds_Statistics_MP.Clear();
                }
                
                if (_Trend.checkItem())
                {
                    dt_TrendChart = TrendChart();
                }
                else
                {
                    ds.ds_Trend.Rows.Clear();
                }

                if (_Standard.checkItem())
                {
                    dt_Standard = StandardDay();
                }
                else
                {
                    ds.ds_StandardDay.Rows.Clear();
                }
            }
            // In PDF mode nothing was added to the lists, so both arrays are empty and the loop
            // below does nothing.
            d_CSV = DataTableList.ToArray();
            sName = nameList.ToArray();

            for (int i = 0; i < d_CSV.Count(); i++)
            {
                if (d_CSV.Count() != 0 && d_CSV[i].Rows.Count == 0)
                {
                    // A table without rows gets one row whose first cell is a space, so no table
                    // handed to setCSV is empty; the other cells of that row stay empty.
                    d_CSV[i].Rows.Add(" ");
                }
            }   
        }
        /// <summary>
        /// Export button. CSV goes through _CSV.setCSV in SaveFile mode and then uses
        /// _CSV.fileName. PDF is rendered by MyLink and copied into the Downloads folder.
        /// </summary>
        private void pb_Right_Click(object sender, EventArgs e)
        {
            //Export
            SaveCheck();

            if (_CSV.Typecheck())
            {
                switch (_CSV.setCSV(d_CSV, sName, L_ExportTab.ExportType.SaveFile, From, End))
                {
                    case L_ExportTab.ExportStatus.Success:
                        // When Public_Function.check_Excel_exist() returns false, a message with
                        // the file name is shown and Explorer opens the Downloads folder. When it
                        // returns true, Process.Start opens the file with its associated program.
                        if (!Public_Function.check_Excel_exist())  //檢查Excel安裝
                        {
                            string Msg = MainForm.rm.GetString("ST_ExportSuccess") + "\n" + _CSV.fileName;
                            HOME.H_MessageBox H_MB = new HOME.H_MessageBox(Msg);
                            H_MB.StartPosition = FormStartPosition.Manual;
                            // Centres the message box over MainForm.Default: x is the form's X
                            // plus (form width - box width) / 2, and y is worked out the same way.
                            H_MB.Location = new Point(MainForm.Default.Location.X + (MainForm.Default.Size.Width - H_MB.Size.Width) / 2,
                                MainForm.Default.Location.Y + (MainForm.Default.Size.Height - H_MB.Size.Height) / 2);
                            H_MB.ShowDialog();
                            Process.Start("explorer.exe", Public_Function.GetDownloadsPath());
                        }
                        else Process.Start(_CSV.fileName);
                        break;
                    case L_ExportTab.ExportStatus.Fail:
                        G_Tick_MessageBox G_D_Error = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false);
                        G_D_Error.ShowDialog();
                        break;
                    // Cancel and FileIsOpen show nothing here.
                    case L_ExportTab.ExportStatus.Cancel: break;
                    case L_ExportTab.ExportStatus.FileIsOpen: break;
                }
            }
            else if (_PDF.Typecheck())
            {
                // Any exception while naming, creating, copying or opening the PDF shows the
                // generic failure message.
                try
                {
                    // 取得下載資料夾的路徑
                    string downloadsPath = Public_Function.GetDownloadsPath();

                    //定義新的 PDF 檔名
                    string newPdfFileName = Path.Combine(downloadsPath, "SolleNor_Export_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf");

                    // 設置表格標題
                    ds.ds_UserProfile.NameColumn.Caption = MainForm.rm.GetString("U_basic_name");

                    // 創建 PDF 報告並複製到下載資料夾
                    MyLink myLink = new MyLink(ds, true);
                    // The new name is a fixed prefix plus a 14-digit timestamp to the second, and
                    // overwrite is true, so a second export within the same second replaces the
                    // first copy. The source is read from the temp folder under myLink.fileName
                    // with a .pdf extension.
                    File.Copy(Path.GetTempPath() + myLink.fileName + ".pdf", newPdfFileName, true);

                    // 打開儲存的 PDF 檔案
                    Process.Start(newPdfFileName);
                }
                catch
                {
                    G_Tick_MessageBox G_D_Error = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false);
                    G_D_Error.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Sets a label's text, font and position in one call.
        /// </summary>
        private void l_Type(
            Label l,
            string s,
            Font f,
            int x,
            int y)
        {
            l.Text = s;
            l.Font = f;
            l.Location = new Point(x, y);
        }

        /// <summary>
        /// Share button. It creates an Outlook mail item through COM interop and attaches the
        /// export. If Outlook cannot be created, or anything else in the try block throws, it opens
        /// a bare mailto: address with the default mail program instead, with no attachment.
        /// </summary>
        private void pb_Left_Click(object sender, EventArgs e)
        {
            #region send mail
            //Email
            try
            {
                Microsoft.Office.Interop.Outlook.Application Outlook_Mail = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                _MailItem _Email = (_MailItem)Outlook_Mail.CreateItem(OlItemType.olMailItem);
                _Email.To = "";


                // SaveCheck runs after the Outlook objects are created, so a machine without
                // Outlook reaches the mailto fallback before any data is gathered.
                SaveCheck();
                
                if (_CSV.Typecheck())
                {
                    L_ExportTab.ExportStatus ES = _CSV.setCSV(d_CSV, sName, L_ExportTab.ExportType.SendMail, From, End);
                 
                    if (ES == L_ExportTab.ExportStatus.Success)
                    {
                        // The attachment path is the temp folder plus _CSV.fileName plus .xlsx. In
                        // SendMail mode fileName is therefore used as a bare name, while
                        // pb_Right_Click opens fileName directly.
                        _Email.Attachments.Add(Path.GetTempPath() + _CSV.fileName + ".xlsx");
                        // If Outlook cannot display the message, the default mail program opens an
                        // empty mailto: message instead, and the attachment is not carried over.
                        try
                        {
                            _Email.Display(Type.Missing);
                        }
                        catch
                        {
                            Process Default_Mail = new Process();
                            string mailToURL = "mailto:?";
                            Default_Mail.StartInfo.FileName = mailToURL;
                            Default_Mail.Start();
                        }
                    }
                    else if (ES == L_ExportTab.ExportStatus.Fail)
                    {
                        G_Tick_MessageBox G_D_Error = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false);
                        G_D_Error.ShowDialog();
                    }
                }//CSV
                else if (_PDF.Typecheck())
                {
                    // The PDF branch has no inner fallback, so a failure here goes to the outer
                    // catch.
                    MyLink M_L = new MyLink(ds, true);
                    _Email.Attachments.Add(Path.GetTempPath() + M_L.fileName + ".pdf");
                    _Email.Display(Type.Missing);
                }
            }
            catch (System.Exception)
            {
                Process Default_Mail = new Process();
                string mailToURL = "mailto:?";
                Default_Mail.StartInfo.FileName = mailToURL;
                Default_Mail.Start();
            }
            #endregion
        }

        /// <summary>
        /// Print handler. CSV opens the temp workbook with its associated program; PDF shows the
        /// MyLink window modally, then clears all of ds and disposes the window.
        /// </summary>
        private void pb_Print_Click(object sender, EventArgs e)
        {
            SaveCheck();
            
            if (_CSV.Typecheck())
            {
                L_ExportTab.ExportStatus ES = _CSV.setCSV(d_CSV, sName, L_ExportTab.ExportType.Print, From, End);
                if (ES == L_ExportTab.ExportStatus.Success)
                {
                    Process.Start(Path.GetTempPath() + _CSV.fileName + ".xlsx");
                }
                else if (ES == L_ExportTab.ExportStatus.Fail)
                {
                    G_Tick_MessageBox G_D_Error = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false);
                    G_D_Error.ShowDialog();
                }
            }//CSV
            else if (_PDF.Typecheck())
            {
                try
                {
                    ds.ds_UserProfile.NameColumn.Caption = MainForm.rm.GetString("U_basic_name");

                    MyLink M_L = new MyLink(ds, false);
                    M_L.ShowDialog();
                    // ds.Clear empties every table in the data set, so the next PDF operation
                    // depends on SaveCheck refilling it.
                    ds.Clear();
                    M_L.Dispose();
                }
                catch
                {
                    G_Tick_MessageBox G_D_Error = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false);
                    G_D_Error.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Raises change2DataDisplay. A handler must be attached first, because Invoke on an event
        /// with no subscribers throws NullReferenceException.
        /// </summary>
        private void pb_Back_Click(object sender, EventArgs e)
        {
            //Change panal
            change2DataDisplay.Invoke();
        }
        #endregion
        #endregion
        
        #region private function
        /// <summary>
        /// Builds the logbook rows and reloads the records from the database each time through
        /// get_Records. For "CSV" it returns a nine-column table. For any other value it fills
        /// ds.ds_LogBook with eight values per row and returns the same table without rows.
        /// </summary>
        private DataTable getvalue(string s)    //sting : export to csv, pdf
        {
            get_Records();

            // Cleared before filling so that repeated PDF exports do not add up rows.
            ds.ds_LogBook.Rows.Clear();

            // Only records whose type passes isActive are kept. FindAll builds a new list, so
            // MRecords itself is left unfiltered.
            List<L_Logbook.Log_Records> FilteredRecords = MRecords.FindAll(isActive);

            DataTable BPM = new DataTable();
            if (!ds.Tables.Contains("Test")) ds.Tables.Add("Test");
            BPM.TableName = MainForm.rm.GetString("F_LogBook");

            //logbook
            BPM.Columns.Add(MainForm.rm.GetString("H_Date"),       typeof(string));//Date
            BPM.Columns.Add(MainForm.rm.GetString("H_Time"),       typeof(string));//Time
            BPM.Columns.Add(MainForm.rm.GetString("H_Category"),   typeof(string));//Category
            // Value is the only column added without a type, so it takes the DataColumn default,
            // which is string as well.
            BPM.Columns.Add(MainForm.rm.GetString("H_Value")); //Value
            BPM.Columns.Add(MainForm.rm.GetString("ST_Unit"),      typeof(string));//Unit
            BPM.Columns.Add(MainForm.rm.GetString("L_Marker"),     typeof(string));//Marker
            BPM.Columns.Add(MainForm.rm.GetString("L_Detail"),     typeof(string));//Detail Type
            BPM.Columns.Add(MainForm.rm.GetString("L_Medicine"),   typeof(string));//Medicine
            BPM.Columns.Add(MainForm.rm.GetString("L_Comments"),   typeof(string));//Comments

            //排序，新日期的在最前面
            FilteredRecords.Sort((x, y) => -x.dateTime.CompareTo(y.dateTime));

            string Data_Type;      //數據種類 血糖...
            string Data_Unit;      //數據單位 mmol/mg/dL
            // The sort above negates CompareTo, which reverses the order, so both CSV and PDF rows
            // run from newest to oldest.
            foreach (var dt in FilteredRecords)
            {
                Data_Type = dt.sParameterType;
                Data_Unit = dt.sParameterUnit;
     
                string Data_Date_f;       //數據日期
                string Data_Time_f;       //數據時間

                Data_Time_f = Public_Function.getTimeTrans(dt.dateTime);

                // Setting "0" gives month/day/year and any other value gives day/month/year. For
                // day 7 of month 3 that is 03/07 or 07/03, followed by the full year.
                if (Settings.Default.DateFormat == "0")
                {
                    Data_Date_f = dt.dateTime.Month.ToString("00") + "/" + dt.dateTime.Day.ToString("00") + "/" + dt.dateTime.Year.ToString();
                }
                else
                {
                    Data_Date_f = dt.dateTime.Day.ToString("00") + "/" + dt.dateTime.Month.ToString("00") + "/" + dt.dateTime.Year.ToString();
                }

                // 批次資料(11)與測試條檢查(6)
                if (11 == (Byte)dt.iParameterType || 6  == (Byte)dt.iParameterType)
                {
                    // This check comes after the filter, so these two types are dropped even when
                    // isActive lets them through.
                    continue;
                }
                
                // FindType returns null for tags it does not list, which leaves the Marker cell
                // empty.
                string Marker_f = FindType(dt.MeterTag, dt.PCTag, dt.OmitTag);
                string Value_f = string.Empty;

                if (dt.bIs_MRecord)
                {
                    // ValueRange "0" writes a number, "1" writes the low text, and any other value
                    // writes the high text. Tracing "1": the high text is appended first and then
                    // replaced, so only the low text remains.
                    if (dt.ValueRange != "0")
                    {
                        Value_f += MainForm.rm.GetString("H_hi");
                        if (dt.ValueRange == "1") Value_f = MainForm.rm.GetString("H_lo");
                    }
                    else
                    {
                        //count, mgdl, mmol, rate
                        float f;
                        // The stored integer RowValue is converted by
                        // UnitConversion.MP_MeterValueToOthers into the unit that
                        // Public_Function.ParameterUnit2UnitEnum picks for this parameter type.
                        // float.ToString() then writes it in the current culture's format.
                        UnitConversion.MP_MeterValueToOthers((MPParaTypeEnum)(byte)dt.iParameterType, Public_Function.ParameterUnit2UnitEnum(dt.iParameterType), Convert.ToInt32(dt.RowValue), out f);
                        Value_f += f.ToString();
                    }
                }
                else
                {
                    // Diary entries already carry their value as a float and are written without
                    // conversion.
                    Value_f += dt.DailyValue.ToString();
                }

                #region detail type(last col)
                string Data_Detail_type_f = string.Empty;
                string Data_Detail_1_f = string.Empty; //Detail_Medicine
                // Exercise and injection get a subtype text looked up by a key built from the
                // enum's byte value; for value 2 that is "L_Exercise_" followed by "2". Injection
                // and medicine also carry the medication name, and other diary types leave both
                // strings empty.
                switch (dt.dailyType)
                {
                    case DailyTypeEnum.D_Exercise:
                        Data_Detail_type_f = MainForm.rm.GetString("L_Exercise_" + Convert.ToByte(dt.exerciseTyp).ToString());
                        break;
                    case DailyTypeEnum.D_Injection:
                        Data_Detail_type_f = MainForm.rm.GetString("L_Injection_" + Convert.ToByte(dt.injectType).ToString());
                        Data_Detail_1_f = dt.medicationName;
                        break;
                    case DailyTypeEnum.D_Medcine:
                        Data_Detail_1_f = dt.medicationName;
                        break;
                }
                #endregion

                // CSV keeps the subtype in its own Detail column, so every CSV row has the same
                // nine values in the same order, whatever the diary type.
                if (s == "CSV")
                {
                    if (Data_Detail_type_f != string.Empty || Data_Detail_1_f != string.Empty)
                    {
                        if (dt.dailyType == DailyTypeEnum.D_Injection)
                            BPM.Rows.Add(Data_Date_f, Data_Time_f, Data_Type, Value_f, Data_Unit, Marker_f, Data_Detail_type_f, Data_Detail_1_f, dt.sNote);
                        else if (dt.dailyType == DailyTypeEnum.D_Medcine)
                            BPM.Rows.Add(Data_Date_f, Data_Time_f, Data_Type, Value_f, Data_Unit, Marker_f, Data_Detail_type_f, Data_Detail_1_f, dt.sNote);
                        else
                            BPM.Rows.Add(Data_Date_f, Data_Time_f, Data_Type, Value_f, Data_Unit, Marker_f, Data_Detail_type_f, Data_Detail_1_f, dt.sNote);
                    }
                    else BPM.Rows.Add(Data_Date_f, Data_Time_f, Data_Type, Value_f, Data_Unit, Marker_f, Data_Detail_type_f, Data_Detail_1_f, dt.sNote);
                }
                else
                {
                    // PDF rows have no Detail column. For injection and exercise the subtype is
                    // joined to the category after a line break; medicine keeps the plain
                    // category, because its subtype string is empty.
                    if (Data_Detail_type_f != string.Empty || Data_Detail_1_f != string.Empty)
                    {
                        if (dt.dailyType == DailyTypeEnum.D_Injection)
                            ds.ds_LogBook.Rows.Add(Data_Date_f, Data_Time_f, Data_Type + "\n" + Data_Detail_type_f, Value_f, Data_Unit, Marker_f, Data_Detail_1_f, dt.sNote);
                        else if (dt.dailyType == DailyTypeEnum.D_Medcine)
                            ds.ds_LogBook.Rows.Add(Data_Date_f, Data_Time_f, Data_Type, Value_f, Data_Unit, Marker_f, Data_Detail_1_f, dt.sNote);
                        else
                            ds.ds_LogBook.Rows.Add(Data_Date_f, Data_Time_f, Data_Type + "\n" + Data_Detail_type_f, Value_f, Data_Unit, Marker_f, Data_Detail_1_f, dt.sNote);
                        //注射方式原本沒有\n,為了pdf表格能夠壓的比較好，因此將血糖一併換行
                    }
                    else ds.ds_LogBook.Rows.Add(Data_Date_f, Data_Time_f, Data_Type, Value_f, Data_Unit, Marker_f, Data_Detail_1_f, dt.sNote);
                }
            }
            // For the PDF call this table has columns but no rows; the data is in ds.ds_LogBook.
            return BPM;
        }
        /// <summary>
        /// Whether a record is shown: its parameter or diary type is ticked in the filter (the logbook list uses it too).
        /// </summary>
        internal static bool isActive(L_Logbook.Log_Records record)
        {
            // Anything not matched below stays false, so sensor types, parameter types with no
            // case and diary types with no case are never shown.
            bool isSettingEnabled = false;

            if (record.bIs_MRecord)
            {
                // A meter record must pass Public_Function.isShow for its parameter type before
                // the per-parameter setting is checked.
                if (!Public_Function.isShow(record.iParameterType)) return false;

                // iParameterType is mapped onto BloodParameter2 by its integer value.
                // Enum.ToObject also accepts values with no named member, and those match no case.
                switch ((BloodParameter2)Enum.ToObject(typeof(BloodParameter2), record.iParameterType))
                {
                    case BloodParameter2.CHOL: if (Settings.Default.ActiveCHOL) isSettingEnabled = true; break;
                    case BloodParameter2.BG: if (Settings.Default.ActiveBG) isSettingEnabled = true; break;
                    case BloodParameter2.KET: if (Settings.Default.ActiveKET) isSettingEnabled = true; break;
                    case BloodParameter2.LAC: if (Settings.Default.ActiveLAC) isSettingEnabled = true; break;
                    case BloodParameter2.TG: if (Settings.Default.ActiveTG) isSettingEnabled = true; break;
                    case BloodParameter2.UA: if (Settings.Default.ActiveUA) isSettingEnabled = true; break;
                    case BloodParameter2.BG_Sensor: break; //不出現
                    case BloodParameter2.ISIG_Sensor: break; //不出現
                }
            }
            else
            {
                // Diary records are matched only by dailyType; the meter-record settings play no
                // part.
                switch ((DailyTypeEnum)Enum.ToObject(typeof(DailyTypeEnum), record.dailyType))
                {
                    case DailyTypeEnum.A1C: if (Settings.Default.ActiveA1C) isSettingEnabled = true; break;
                    case DailyTypeEnum.D_Carb: if (Settings.Default.ActiveD_Carbs) isSettingEnabled = true; break;
                    case DailyTypeEnum.D_Exercise: if (Settings.Default.ActiveD_Exercise) isSettingEnabled = true; break;
                    case DailyTypeEnum.D_Injection: if (Settings.Default.ActiveD_Injection) isSettingEnabled = true; break;
                    case DailyTypeEnum.D_Medcine: if (Settings.Default.ActiveD_Medicine) isSettingEnabled = true; break;
                }
            }
            return isSettingEnabled;
        }
        /// <summary>
        /// Picks the marker text. A non-zero PC tag is used in place of the meter tag, and OmitTag
        /// replaces either one with the omit text.
        /// </summary>
        private string FindType(int meterTag, int pCTag, bool OmitTag)
        {
            string Marker_Type = null;
            // Both tags are cast through byte first, so only the low 8 bits select the enum value;
            // 257, for example, is read as 1.
            BGTagEnum MBG = (BGTagEnum)(byte)meterTag;
            BGTagEnum PCBG = (BGTagEnum)(byte)pCTag;

            if (pCTag != 0)
            {
                switch (PCBG)
                {
                    case BGTagEnum.AC: Marker_Type = MainForm.rm.GetString("L_AC"); break;    //餐前
                    case BGTagEnum.PC: Marker_Type = MainForm.rm.GetString("L_PC"); break;    //餐後
                    case BGTagEnum.QC: Marker_Type = MainForm.rm.GetString("L_QC"); break;    //隨機
                    case BGTagEnum.Exercise: Marker_Type = MainForm.rm.GetString("S_Exercise"); break;
                    case BGTagEnum.Bedtime: Marker_Type = MainForm.rm.GetString("L_BedTime"); break;  //睡前
                    case BGTagEnum.Fasting: Marker_Type = MainForm.rm.GetString("L_Fasting"); break;  //空腹
                }
            }
            else
            {
                switch (MBG)
                {
                    case BGTagEnum.AC: Marker_Type = MainForm.rm.GetString("L_AC"); break;    //餐前
                    case BGTagEnum.PC: Marker_Type = MainForm.rm.GetString("L_PC"); break;    //餐後
                    case BGTagEnum.QC: Marker_Type = MainForm.rm.GetString("L_QC"); break;    //隨機
                    case BGTagEnum.Exercise: Marker_Type = MainForm.rm.GetString("S_Exercise"); break;
                    case BGTagEnum.Bedtime: Marker_Type = MainForm.rm.GetString("L_BedTime"); break;  //睡前
                    case BGTagEnum.Fasting: Marker_Type = MainForm.rm.GetString("L_Fasting"); break;  //空腹
                }
            }
            
            if (OmitTag)
            {
                Marker_Type = MainForm.rm.GetString("L_Omit");   //不列入統計
            }
            // Null when no listed tag matched and OmitTag is false.
            return Marker_Type;
        }
        /// <summary>
        /// Works out From/End from Format and saves them to the settings, then refreshes the range
        /// label. Callers set Format first, and Range writes it back to Settings.Default.DatePeriod
        /// as a byte.
        /// </summary>
        private void Range()
        {
            Settings.Default.DatePeriod = (byte)Format;
            if ((byte)Format == (int)DatePeriedEnum.All)
            {
                // Out parameters must be assigned by the callee, so From/End take whatever the
                // query wrote even when it returns false; only a true result copies them into the
                // settings.
                if (MainForm._DBObj.Find_MPRecords_DailyRecords_Max_Min_Time_forLogBook(Settings.Default.UserNo, out From, out End))
                {
                    Settings.Default.QueryFromDay = From;
                    Settings.Default.QueryEndDay = End;
                }
            }
            else if ((byte)Format == (int)DatePeriedEnum.Custom)
            {
                // For Custom the calendar has already written the settings, so they are read here,
                // not written.
                From = Settings.Default.QueryFromDay;
                End = Settings.Default.QueryEndDay;
            }
            else
            {
                // Preset periods end at the start of today. Public_Function.getFromDate supplies
                // the start for the period just saved in the settings.
                End = DateTime.Now.Date;
                From = Public_Function.getFromDate((DatePeriedEnum)Settings.Default.DatePeriod);
                Settings.Default.QueryFromDay = From;
                Settings.Default.QueryEndDay = End;
            }

            // Builds the same label text that Init builds.
            if (Settings.Default.DateFormat == "0")
            {
                l_DateRange.Text = "(" + Public_Function.getDateTrans(From) + " ~ " + Public_Function.getDateTrans(End) + ")";
            }
            else
            {
                l_DateRange.Text = "(" + Public_Function.getDateTrans(From) + " ~ " + Public_Function.getDateTrans(End) + ")";
            }
        }
        /// <summary>
        /// Both lists are rebuilt from scratch each time, for the range shown in `From`/`End` (the
        /// saved range, or the period tab chosen since).
        /// </summary>
        private void get_Records()
        {
            // Clear empties the old list object before the field is pointed at the new list that
            // Query_Records returns.
            MRecords.Clear();
            MRecords = Query_Records(From, End);
        }

        /// <summary>
        /// The meter readings and diary entries of the user between From and End (the logbook list uses it too).
        /// </summary>
        internal static List<L_Logbook.Log_Records> Query_Records(DateTime From, DateTime End)
        {
            // Static, so it needs no instance; it takes the user number from
            // Settings.Default.UserNo and returns the meter readings first, then the diary
            // entries, unsorted.
            List<L_Logbook.Log_Records> MRecords = new List<L_Logbook.Log_Records>();

            L_Logbook.Log_Records record;
            DataTable dt = MainForm._DBObj.Query_MPRecords_forLogBook(Settings.Default.UserNo, From, End);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    record = new L_Logbook.Log_Records();
                    record.bIs_MRecord = true;

                    record.RecNo = Convert.ToInt32(dt.Rows[i]["RecNo"].ToString());
                    // Para1Type is stored as hexadecimal text, so "1A" parses to 26. The
                    // ToString/ToInt32 round trip before ParameterType2String leaves that number
                    // unchanged.
                    record.iParameterType = Convert.ToInt32(dt.Rows[i]["Para1Type"].ToString(), 16);
                    record.sParameterType = Public_Function.ParameterType2String(Convert.ToInt32(record.iParameterType.ToString()));

                    string Tag = dt.Rows[i]["MeterTag"].ToString();
                    // An empty tag column becomes BG_NoTag; any other text must parse as an
                    // integer, or Convert.ToInt32 throws.
                    if (Tag == "") record.MeterTag = (int)BGTagEnum.BG_NoTag;
                    else record.MeterTag = Convert.ToInt32(Tag);

                    Tag = dt.Rows[i]["PCTag"].ToString();
                    if (Tag == "") record.PCTag = (int)BGTagEnum.BG_NoTag;
                    else record.PCTag = Convert.ToInt32(Tag);

                    record.RowValue = Convert.ToInt32(dt.Rows[i]["Para1Value"]);
                    // Only a stored value of 1 marks a reading as omitted; any other number gives
                    // false.
                    record.OmitTag = Convert.ToInt32(dt.Rows[i]["OmitTag"]) == 1 ? true : false;
                    MPParaTypeEnum MP= (MPParaTypeEnum)(Byte)record.iParameterType;
                    record.sParameterUnit = Public_Function.getMPUnit(MP);
                    record.sNote = dt.Rows[i]["Notes"].ToString();
                    // Date and time are stored in separate columns and combined by
                    // Public_Function.Convert2DT.
                    record.dateTime = Public_Function.Convert2DT(dt.Rows[i]["mDate"].ToString(), dt.Rows[i]["mTime"].ToString());
                    record.ValueRange = dt.Rows[i]["ValueRange"].ToString();
                    MRecords.Add(record);
                }
            }

            // Diary entries for the same user and range are appended after the meter readings in
            // the same list.
            dt = MainForm._DBObj.Query_DailyRecords_forLogBook(Settings.Default.UserNo, From, End);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    record = new L_Logbook.Log_Records();
                    record.bIs_MRecord = false;

                    record.RecNo = Convert.ToInt32(dt.Rows[i]["DRecNo"].ToString());
                    // DailyType is read as a byte and cast to DailyTypeEnum. Diary records have no
                    // meter or PC tag, so both are set to BG_NoTag.
                    record.dailyType = (DailyTypeEnum)Convert.ToByte(dt.Rows[i]["DailyType"]);
                    record.sParameterType = Public_Function.DailyType2String(record.dailyType);
                    record.sParameterUnit = Public_Function.Daily_Unit2String(record.dailyType);
                    record.MeterTag = (int)BGTagEnum.BG_NoTag;
                    record.PCTag = (int)BGTagEnum.BG_NoTag;
                    record.DailyValue = Convert.ToSingle(dt.Rows[i]["mValue"]);
                    // Each subtype column may be DBNull; in that case the record keeps the field's
                    // default value.
                    if (!(dt.Rows[i]["InjectType"] is DBNull))
                        record.injectType = (InjectionTypeEnum)Convert.ToByte(dt.Rows[i]["InjectType"]);
                    if (!(dt.Rows[i]["MedicationName"] is DBNull))
                        record.medicationName = dt.Rows[i]["MedicationName"].ToString();
                    if (!(dt.Rows[i]["ExerciseMode"] is DBNull))
                        record.exerciseTyp = (ExerciseTypeEnum)Convert.ToByte(dt.Rows[i]["ExerciseMode"]);
                    record.sNote = dt.Rows[i]["Notes"].ToString();
                    record.dateTime = Public_Function.Convert2DT(dt.Rows[i]["mDate"].ToString(), dt.Rows[i]["mTime"].ToString());
                    MRecords.Add(record);
                }
            }       
            return MRecords;
        }
        /// <summary>
        /// Builds the single profile row. For "CSV" the row goes into the returned six-column
        /// table; otherwise it goes into ds.ds_UserProfile, and the returned table has columns but
        /// no rows.
        /// </summary>
        public DataTable ProfileDataTable(string s)
        {
            // Cleared in both modes so a repeated PDF export still holds exactly one profile row.
            ds.ds_UserProfile.Rows.Clear();
            DataTable dt = new DataTable();
            dt.TableName = MainForm.rm.GetString("U_UserProfile");
            stUserProfile UserProfile = MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString());
            #region all columns
            dt.Columns.Add(MainForm.rm.GetString("U_basic_name"), typeof(string));
            dt.Columns.Add(MainForm.rm.GetString("U_basic_Birthday"), typeof(string));
            dt.Columns.Add(MainForm.rm.GetString("U_basic_Height"), typeof(string));    //身高height
            dt.Columns.Add(MainForm.rm.GetString("U_basic_Weight"), typeof(string));    //体重weight
            dt.Columns.Add(MainForm.rm.GetString("U_basic_Gender"), typeof(string));
            dt.Columns.Add(MainForm.rm.GetString("L_Comments"), typeof(string));
            #endregion
            string Data_Date;
            string Height = "", Weight = "";
            // A missing height or weight leaves empty text, so the cell holds only a space and the
            // unit; a HeightUnit of "cm" gives " cm".
            if (UserProfile.Height.HasValue) Height = ((float)UserProfile.Height.Value).ToString();
            if (UserProfile.Weight.HasValue) Weight = ((float)UserProfile.Weight.Value).ToString();
            
            Data_Date = Public_Function.getDateTrans(UserProfile.Birthday);

            eGender Gender = UserProfile.Gender;
            String User_G = "";
            // A gender value not listed here leaves the cell empty.
            switch (Gender)
            {
                case eGender.Male: User_G = MainForm.rm.GetString("U_basic_Male"); break;
                case eGender.Female: User_G = MainForm.rm.GetString("U_basic_Female"); break;
                case eGender.Unspecified: User_G = MainForm.rm.GetString("U_basic_Unspecified"); break;
            }
                    
            if (s == "CSV")
            {
                dt.Rows.Add(UserProfile.UserID       //name
                                , Data_Date     //birth
                                , Height + " " + UserProfile.HeightUnit     //Height
                                , Weight + " " + UserProfile.WeightUnit   //Weight
                                , User_G         //Gender
                                , UserProfile.Notes); 
            }
            else
            {
                ds.ds_UserProfile.Rows.Add(UserProfile.UserID       //name
                                , Data_Date     //birth
                                , Height + " " + UserProfile.HeightUnit     //Height
                                , Weight + " " + UserProfile.WeightUnit   //Weight
                                , User_G         //Gender
                                , UserProfile.Notes); 
            }
            return dt;
        }

        /// <summary>
        /// Writes the range as one text row into ds.ds_CustomRange and returns an empty table. It
        /// reads Settings.Default, not the From/End fields.
        /// </summary>
        public DataTable DateRange()
        {
            ds.ds_CustomRange.Rows.Clear();
            DataTable dt = new DataTable();

            ds.ds_CustomRange.Rows.Add(Public_Function.getDateTrans(Settings.Default.QueryFromDay) + " ~ " + Public_Function.getDateTrans(Settings.Default.QueryEndDay));

            return dt;
        }

        /// <summary>
        /// Adds one row per chart image to ds.ds_StandardDay, each stored as BMP bytes, and returns
        /// an empty table. s must already exist, so Init has to have run.
        /// </summary>
        public DataTable StandardDay()
        {
            ds.ds_StandardDay.Rows.Clear();
            DataTable dt = new DataTable();

            // An empty list leaves ds_StandardDay with no rows after the clear above.
            List<MemoryStream> Images = s.getChartImage(ChartTypeEnum.StandardDay);
            if (Images.Count != 0)
            {
                foreach (var image in Images)
                {
                    ds.ds_StandardDay.Rows.Add(imageToByteArray(Image.FromStream(image)));
                }
            }
            return dt;
        }

        /// <summary>
        /// Same as StandardDay, for the trend chart images, into ds.ds_Trend.
        /// </summary>
        public DataTable TrendChart()
        {
            ds.ds_Trend.Rows.Clear();
            DataTable dt = new DataTable();

            List<MemoryStream> Images = s.getChartImage(ChartTypeEnum.Trend);
            if (Images.Count != 0)
            {
                foreach (var image in Images)
                {
                    ds.ds_Trend.Rows.Add(imageToByteArray(Image.FromStream(image)));
                }
            }
            return dt;
        }
        /// <summary>
        /// Builds an Image from bytes by wrapping them in a MemoryStream, which is disposed when
        /// the using block ends.
        /// </summary>
        public Image ConvertByteArrayToImage(byte[] byteArrayIn)
        {
            using (var memStream = new MemoryStream(byteArrayIn))
            {
                return Image.FromStream(memStream);
            }
        }
        /// <summary>
        /// Encodes an image as BMP bytes, the form in which chart rows are stored in ds.
        /// </summary>
        public byte[] imageToByteArray(Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, ImageFormat.Bmp);
            return ms.ToArray();
        }

        /// <summary>
        /// Runs S_BG_Table's calculation and converts its string grid. For "CSV" the returned
        /// table, named Statistics, holds the data; otherwise the grid fills ds.ds_Statistics_BP
        /// and an empty table is returned.
        /// </summary>
        public DataTable StatisticsTable(string s)
        {
            DataTable T_Statistics_Table = new DataTable();
            DataTable BG_DataTable = new DataTable();
            S_BG_Table BG_Table = new S_BG_Table();

            BG_Table.CalculateTableData();

            #region BloodGlucose Measues
            // Row 0 of the grid becomes the column headers; ArrayToDataTable.Convert does the
            // mapping.
            BG_DataTable = ArrayToDataTable.Convert(BG_Table.GetResult());
            #endregion

            if (s == "CSV")
            {
                T_Statistics_Table = BG_DataTable;
                T_Statistics_Table.TableName = "Statistics";
            }
            else
            {
                ArrayToDataTable.ConverttoDataSet(BG_Table.GetResult(), ds.ds_Statistics_BP);
            }
            return T_Statistics_Table;
        }
        /// <summary>
        /// Puts two tables side by side: dt1's columns, then dt2's, with as many rows as the longer
        /// table. Example: dt1 with 3 rows and dt2 with 5 gives 5 rows, and in the last two only
        /// dt2's cells are filled. Two footer rows follow.
        /// </summary>
        private static DataTable MergeTables(DataTable dt1, DataTable dt2)
        {
            DataTable dt3 = new DataTable();
            dt3 = dt1.Clone();


            foreach (DataColumn column in dt2.Columns)
            {
                try
                {
                    dt3.Columns.Add(column.ColumnName);
                }
                catch
                {
                    // A name already taken makes Add throw DuplicateNameException; the exception
                    // is caught here, and the name gets a trailing space instead.
                    dt3.Columns.Add(column.ColumnName + " ");
                }
            }
            //add up rows, using the longer one
            int rowCount = 0;
            if (dt1.Rows.Count > dt2.Rows.Count)
            {
                rowCount = dt1.Rows.Count;
            }
            else
            {
                rowCount = dt2.Rows.Count;
            }
            for (int index = 0; index < rowCount; index++)
            {
                DataRow newRow = dt3.NewRow();
                if (index < dt1.Rows.Count)
                {
                    for (int i = 0; i < dt1.Columns.Count; i++)
                    {
                        newRow[i] = dt1.Rows[index][i];
                    }
                }
                if (index < dt2.Rows.Count)
                {
                    // Index i runs over dt3's right-hand columns; subtracting dt1's column count
                    // maps it back to the matching dt2 column.
                    for (int i = dt1.Columns.Count; i < dt2.Columns.Count + dt1.Columns.Count; i++)
                    {
                        newRow[i] = dt2.Rows[index][i - dt1.Columns.Count];
                    }
                }
                dt3.Rows.Add(newRow);
            }

            /*沒有一條線，看不出有table的存在，多加一行*/
            dt3.Rows.Add(new Object[] { "" });
            // The footer row supplies fifteen values, with the unit text in the second cell. dt3
            // needs at least fifteen columns, or Rows.Add throws ArgumentException.
            dt3.Rows.Add(new Object[] { "", "BZ: " + Public_Function.getMPUnit(MPParaTypeEnum.BG), "", "", "", "", "", "", "", "", "", "", "", "", "" });
            return dt3;
        }
        #region Data Transfer Class
        /// <summary>
        /// Turns a two-dimensional string grid into table rows; in both methods, row 0 of the grid
        /// is the header row.
        /// </summary>
        class ArrayToDataTable
        {
            /// <summary>
            /// Example: a 3 by 2 grid gives two columns named by its header cells, plus an extra
            /// column named with a single space, and two data rows. Null cells become a space, and
            /// the extra column stays empty.
            /// </summary>
            public static DataTable Convert(string[,] Arrays)
            {
                DataTable In_DataTable = new DataTable();
                In_DataTable.Rows.Clear();

                for (int i = 0; i < Arrays.GetLength(1); i++)
                {
                    In_DataTable.Columns.Add((Arrays[0, i]), typeof(string));
                }
                In_DataTable.Columns.Add(" ");
                for (int i = 1; i < Arrays.GetLength(0); i++)
                {
                    DataRow dr = In_DataTable.NewRow();
                    for (int j = 0; j < Arrays.GetLength(1); j++)
                    {
                        if (Arrays[i, j] == null)
                        {
                            dr[j] = " ";
                        }
                        else
                        {
                            dr[j] = Arrays[i, j].ToString();
                        }
                    }
                    In_DataTable.Rows.Add(dr);
                }
                return In_DataTable;
            }

            /// <summary>
            /// Clears an existing table and fills it by column position. dt must have at least as
            /// many columns as the grid, and the header row is not copied.
            /// </summary>
            public static DataTable ConverttoDataSet(string[,] Arrays, DataTable dt)
            {
                dt.Rows.Clear();
                for (int i = 1; i < Arrays.GetLength(0); i++)
                {
                    DataRow dr = dt.NewRow();
                    for (int j = 0; j < Arrays.GetLength(1); j++)
                    {
                        if (Arrays[i, j] == null)
                        {
                            dr[j] = " ";
                        }
                        else
                        {
                            dr[j] = Arrays[i, j].ToString();
                        }
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// 設定尺寸比例
        /// </summary>
        private void saveUISize()
        {
            // The UI_info snapshots live in each control's Tag, and reloadSize casts Tag back to
            // UI_info, so Tag must not be used for anything else on these controls.
            this.Tag = new UI_info(this);
            p_Export.Tag = new UI_info(p_Export);

            // Picture boxes are set to stretch so the image fills the box at any scaled size.
            foreach (Control c in Controls)
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info info = new UI_info(c);
                c.Tag = info;
            }
            // The tabs and labels inside p_Export get their own snapshots, with positions relative
            // to the panel.
            foreach (Control c in p_Export.Controls)
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info info = new UI_info(c);
                c.Tag = info;
            }
        }
        /// <summary>
        /// 重新載入UI比例尺寸
        /// </summary>
        internal void reloadSize()
        {
            // Each control is set from its stored snapshot, not from its current size and
            // position.
            setLabel();
            p_Export.Size = Public_Function.getReSize(((UI_info)p_Export.Tag).getSize());
            p_Export.Location = Public_Function.getReLocation(((UI_info)p_Export.Tag).getLocalPoint());

            foreach (Control c in p_Export.Controls)
            {
                UI_info info = (UI_info)c.Tag;
                // Tabs rescale their own content first, then get their position, size and font set
                // like every other child.
                if (c is L_ExportTab)
                {
                    ((L_ExportTab)c).reloadSize();
                }
                c.Location = Public_Function.getReLocation(info.getLocalPoint());
                c.Size = Public_Function.getReSize(info.getSize());
                c.Font = Public_Function.getReFont(info.getFont());
            }
            foreach (Control c in Controls)
            {
                UI_info info = (UI_info)c.Tag;
                c.Location = Public_Function.getReLocation(info.getLocalPoint());
                c.Size = Public_Function.getReSize(info.getSize());
                c.Font = Public_Function.getReFont(info.getFont());
            }
            // Keeps the centred title at least as wide as the rescaled panel.
            l_Title.MinimumSize = new Size(p_Export.Width, 0);
            // Recomputed after l_Date is rescaled, because the range text is placed at l_Date's
            // right edge.
            l_DateRange.Location = new Point(l_Date.Location.X + l_Date.Size.Width, l_Date.Location.Y + 5);
        }

        #region page change event
        /// <summary>
        /// pb_Back_Click raises change2DataDisplay; the event carries no arguments.
        /// </summary>
        internal delegate void changePage_Event();
        internal event changePage_Event change2DataDisplay;
        #endregion

        #region 避免工具提示顯示過久
        /// <summary>
        /// Each time a window handle is created, bit 0x02000000 is cleared from the Style value
        /// that the base class returns.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ParamsCR = base.CreateParams;
                ParamsCR.Style &= ~0x02000000;
                return ParamsCR;
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// The tabs and labels are child controls, so the base Control.Dispose disposes them
        /// together with this control.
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
        /// Designer layout at a design size of 1795 by 728. InitControls then replaces all label
        /// texts and most positions, and reloadSize rescales from the values that saveUISize
        /// records.
        /// </summary>
        private void InitializeComponent()
        {
            l_Title = new Label();
            pb_Back = new PictureBox();
            pb_Right = new PictureBox();
            pb_Left = new PictureBox();
            p_Export = new Panel();
            l_DateRange = new Label();
            l_Date = new Label();
            l_Item = new Label();
            l_Format = new Label();
            ((System.ComponentModel.ISupportInitialize)pb_Back).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pb_Right).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pb_Left).BeginInit();
            p_Export.SuspendLayout();
            this.SuspendLayout();
            // l_Title
            l_Title.AutoSize = true;
            l_Title.Location = new Point(266, 40);
            l_Title.MinimumSize = new Size(1462, 0);
            l_Title.Name = "l_Title";
            l_Title.Size = new Size(1462, 12);
            l_Title.TabIndex = 4;
            l_Title.Text = "label1";
            l_Title.TextAlign = ContentAlignment.TopCenter;
            // pb_Back
            pb_Back.Location = new Point(53, 40);
            pb_Back.Name = "pb_Back";
            pb_Back.Size = new Size(57, 43);
            pb_Back.TabIndex = 3;
            pb_Back.TabStop = false;
            pb_Back.Click += new EventHandler(this.pb_Back_Click);
            // pb_Right
            pb_Right.Location = new Point(1011, 628);
            pb_Right.Name = "pb_Right";
            pb_Right.Size = new Size(221, 90);
            pb_Right.TabIndex = 2;
            pb_Right.TabStop = false;
            pb_Right.Click += new EventHandler(this.pb_Right_Click);
            // pb_Left
            pb_Left.Location = new Point(765, 628);
            pb_Left.Name = "pb_Left";
            pb_Left.Size = new Size(221, 90);
            pb_Left.TabIndex = 1;
            pb_Left.TabStop = false;
            pb_Left.Click += new EventHandler(this.pb_Left_Click);
            // p_Export
            p_Export.BackgroundImage = Properties.Resources.L_ExportPanel;
            p_Export.BackgroundImageLayout = ImageLayout.Stretch;
            p_Export.Controls.Add(l_DateRange);
            p_Export.Controls.Add(l_Date);
            p_Export.Controls.Add(l_Item);
            p_Export.Controls.Add(l_Format);
            p_Export.Location = new Point(268, 88);
            p_Export.Margin = new Padding(0);
            p_Export.Name = "p_Export";
            p_Export.Size = new Size(1462, 502);
            p_Export.TabIndex = 0;
            // l_DateRange
            l_DateRange.AutoSize = true;
            l_DateRange.BackColor = Color.White;
            l_DateRange.Location = new Point(445, 299);
            l_DateRange.Name = "l_DateRange";
            l_DateRange.Size = new Size(33, 12);
            l_DateRange.TabIndex = 9;
            l_DateRange.Text = "label1";
            // l_Date
            l_Date.AutoSize = true;
            l_Date.BackColor = Color.White;
            l_Date.Location = new Point(40, 257);
            l_Date.Name = "l_Date";
            l_Date.Size = new Size(33, 12);
            l_Date.TabIndex = 7;
            l_Date.Text = "label4";
            // l_Item
            l_Item.AutoSize = true;
            l_Item.BackColor = Color.White;
            l_Item.Location = new Point(40, 152);
            l_Item.Name = "l_Item";
            l_Item.Size = new Size(33, 12);
            l_Item.TabIndex = 6;
            l_Item.Text = "label3";
            // l_Format
            l_Format.AutoSize = true;
            l_Format.BackColor = Color.White;
            l_Format.Location = new Point(40, 54);
            l_Format.Name = "l_Format";
            l_Format.Size = new Size(33, 12);
            l_Format.TabIndex = 5;
            l_Format.Text = "label2";
            // L_Export
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(l_Title);
            this.Controls.Add(pb_Back);
            this.Controls.Add(pb_Right);
            this.Controls.Add(pb_Left);
            this.Controls.Add(p_Export);
            this.Name = "L_Export";
            this.Size = new Size(1795, 728);
            ((System.ComponentModel.ISupportInitialize)pb_Back).EndInit();
            ((System.ComponentModel.ISupportInitialize)pb_Right).EndInit();
            ((System.ComponentModel.ISupportInitialize)pb_Left).EndInit();
            p_Export.ResumeLayout(false);
            p_Export.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
