// The logbook page: a bar with New log, the period and Export over the list of the period's records, and one
// sub-page at a time in its place (new log, edit a reading, edit a diary entry, export, bolus calculator); each
// sub-page's back arrow returns to the list, queried again.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using L_Logbook;
using NewMSChart.Define;
using NewPCLink.General;
using NewPCLink.Properties;
using NewPCLink.Setting;
using NewPCLink.Statistics;

namespace NewPCLink.LogBook
{
    /// <summary>
    /// A UserControl holding the list panel, the four sub-page controls and the diary editor panel
    /// as direct children, of which showPage leaves exactly one visible; the stored period
    /// (Settings.Default.DatePeriod) and the stored query range (QueryFromDay, QueryEndDay) drive
    /// what the list shows.
    /// </summary>
    public class L_LogBook_Main : UserControl
    {
        /// <summary>
        /// Raised by _Bolus_ToBolus after the list has been put back in view, so the holder of this
        /// page can move on to the bolus settings.
        /// </summary>
        internal delegate void go2BolusSetup_Event();
        internal event go2BolusSetup_Event go2BolusSetup;

        private Panel p_List;
        private PictureBox pb_Bar;
        private Label lb_NewLog;
        private UC_Combobox2 uC_DatePeriod;
        private uc_QueryDate _ucDateRange;
        private PictureBox pb_Export;
        private L_LogList _LogList;

        private L_Edit _Edit;
        private L_NewLog_P _NewLog;
        private L_Export _Export;
        private ST_Log_Bolus _Bolus;

        // The diary entry editor: an L_NewLog_P_Item of the entry's type between a back arrow and OK.
        private Panel p_EditDaily;
        private PictureBox pb_DailyBack;
        private Label lb_DailyTitle;
        private PictureBox pb_DailyOK;
        private L_NewLog_P_Item _DailyItem;

        /// <summary>
        /// The page last passed to showPage; reloadPage rescales only this one.
        /// </summary>
        private Control _NowPage;
        /// <summary>
        /// The record last opened by _LogList_editLog; _Edit_go2Bolus reads its RowValue, so it
        /// must be set before the edit page can raise go2Bolus.
        /// </summary>
        private Log_Records _EditRecord;
        /// <summary>
        /// Set only while loadControls selects the stored period, so that a select event raised by
        /// setSelect does not save and rebuild the page again from inside loadControls.
        /// </summary>
        private bool _Loading;
        // True while the page is only shown again: changeDateRange keeps a stored preset range (stepped here or on
        // Statistics); false when the page is made and when a period is chosen, so its range ends today.
        private bool _bChangePage;

        public L_LogBook_Main()
        {
            BackColor = Color.Transparent;
            Size = new Size(1890, 729);

            // The list panel covers the whole page; its children are rescaled one by one through
            // saveUISize and reloadSize.
            p_List = new Panel { Location = new Point(0, 0), Size = Size };
            pb_Bar = new PictureBox { Image = Resources.S_bar, Location = new Point(206, 20), Size = new Size(1477, 67) };
            lb_NewLog = new Label { AutoSize = false, Location = new Point(216, 29), Size = new Size(145, 49), TextAlign = ContentAlignment.MiddleCenter, Font = SoftwareDefined.font_L_18, BackColor = SoftwareDefined.color_SysBlack, ForeColor = SoftwareDefined.color_white, Cursor = Cursors.Hand };
            uC_DatePeriod = new UC_Combobox2 { Location = new Point(381, 29), Size = new Size(300, 185) };
            _ucDateRange = new uc_QueryDate { Location = new Point(701, 29) };
            pb_Export = new PictureBox { Image = Resources.S_Export_Active, Location = new Point(1528, 29), Size = new Size(145, 49), Cursor = Cursors.Hand };
            _LogList = new L_LogList { Location = new Point(195, 107) };
            p_List.Controls.AddRange(new Control[] { uC_DatePeriod, lb_NewLog, _ucDateRange, pb_Export, _LogList, pb_Bar });
            // The period box is 185 high while the bar is 67, so its lower part overlaps the list;
            // bringing it to the front keeps that part drawn over the other children.
            uC_DatePeriod.BringToFront();

            uC_DatePeriod.setFont(SoftwareDefined.font_L_18);
            uC_DatePeriod.setBackgroundImage(Resources.S_CustomRange);
            uC_DatePeriod.setBackground_Color(SoftwareDefined.color_SysBlack);
            uC_DatePeriod.select += new UC_Combobox2.Select_Event(UC_DatePeriod_select);
            lb_NewLog.Click += new EventHandler(lb_NewLog_Click);
            pb_Export.Click += new EventHandler(pb_Export_Click);
            // A range stepped in the date control is already stored, so only the query is run
            // again here; the range is not recomputed.
            _ucDateRange.changeRange += new uc_QueryDate.DelegateChangeRange(showList);

            _Edit = new L_Edit { Location = new Point(0, 0) };
            _NewLog = new L_NewLog_P { Location = new Point(0, 0) };
            _Export = new L_Export { Location = new Point(47, 0) };
            _Bolus = new ST_Log_Bolus { Location = new Point(74, 40) };

            p_EditDaily = new Panel { Location = new Point(0, 0), Size = Size };
            pb_DailyBack = new PictureBox { Image = Resources.L_Previous, Location = new Point(33, 33), Size = Resources.L_Previous.Size, Cursor = Cursors.Hand };
            lb_DailyTitle = new Label { AutoSize = false, Location = new Point(0, 20), Size = new Size(1890, 60), TextAlign = ContentAlignment.MiddleCenter, Font = SoftwareDefined.font_B_36 };
            pb_DailyOK = new PictureBox { Image = Resources.H_ok_click, Location = new Point(830, 630), Size = Resources.H_ok_click.Size, Cursor = Cursors.Hand };
            p_EditDaily.Controls.AddRange(new Control[] { pb_DailyBack, lb_DailyTitle, pb_DailyOK });
            // Going back drops any change in the entry editor; loadControls shows the list and
            // queries it again.
            pb_DailyBack.Click += (s, e) => loadControls();
            pb_DailyOK.Click += new EventHandler(pb_DailyOK_Click);

            _LogList.editLog += new L_LogList.EditPage_Event(_LogList_editLog);
            _LogList.Filter += new L_LogList.Filter_Event(_LogList_Filter);
            _Edit.change2DataDisplay += new L_Edit.changePage_Event(loadControls);
            _Edit.go2Bolus += new L_Edit.changeBolus_Event(_Edit_go2Bolus);
            _NewLog.change2DataDisplay += new L_NewLog_P.changePage_Event(loadControls);
            _Export.change2DataDisplay += new L_Export.changePage_Event(loadControls);
            _Bolus.ToBolus += new ST_Log_Bolus.changePage_Event(_Bolus_ToBolus);

            // The sub-pages and the editor panel are added after p_List; all of them stay in
            // Controls, and only their visibility changes.
            Controls.AddRange(new Control[] { p_List, _Edit, _NewLog, _Export, _Bolus, p_EditDaily });
            // Each Tag is read back as a UI_info by reloadSize, so this runs after every child
            // exists and before any rescale; the diary item added later gets its own Tag in
            // _LogList_editLog.
            saveUISize();
            showPage(p_List);
            // _bChangePage is still false here, so a preset period gets a fresh range ending
            // today; from then on the flag stays true until a period is chosen.
            changeDateRange();
            _bChangePage = true;
        }

        /// <summary>
        /// Shows the list of the chosen period (MainForm calls it each time the logbook is shown).
        /// </summary>
        internal void loadControls()
        {
            // Texts and the six period items (values "0" to "5") are rebuilt on every show, so a
            // language change takes effect the next time the list is shown.
            lb_NewLog.Text = MainForm.rm.GetString("L_NewLog");
            uC_DatePeriod.Clear_All_Item();
            for (int loop = 0; loop <= 5; loop++)
                uC_DatePeriod.addItem(MainForm.rm.GetString("S_DatePeriod_" + loop.ToString()), loop.ToString());
            _Loading = true;
            uC_DatePeriod.setSelect(Settings.Default.DatePeriod.ToString());
            _Loading = false;
            // Runs after the period box is set and before the list is queried, so showList reads
            // the range this call stores.
            changeDateRange();
            // The range has been fixed for this show; later shows keep it unless a period is
            // chosen again.
            _bChangePage = true;
            showPage(p_List);
            reloadSize();
            showList();
        }

        private void showList()
        {
            // The stored range is queried afresh each time, and only the records that
            // L_Export.isActive accepts are passed to the list.
            _LogList.ShowData(L_Export.Query_Records(Settings.Default.QueryFromDay, Settings.Default.QueryEndDay).FindAll(L_Export.isActive));
            _LogList.ScrollBar2Fast();
        }

        /// <summary>
        /// Sets the query range of the stored period: the last days up to today when a period is chosen (else the stored
        /// range as kept), all records, or the custom range as kept.
        /// </summary>
        private void changeDateRange()
        {
            DateTime from, end;
            switch ((DatePeriedEnum)Settings.Default.DatePeriod)
            {
                // The custom range is kept exactly as the calendar stored it.
                case DatePeriedEnum.Custom:
                    break;
                case DatePeriedEnum.All:
                    // All records: the range runs from the earliest to the latest record time the
                    // database finds for the current user.
                    MainForm._DBObj.Find_MPRecords_DailyRecords_Max_Min_Time_forLogBook(Settings.Default.UserNo, out from, out end);
                    Settings.Default.QueryFromDay = from;
                    Settings.Default.QueryEndDay = end;
                    break;
                default:
                    // A preset period moves its range to end today only when the page is built or
                    // a period has just been chosen; a range stepped since then is kept.
                    if (_bChangePage)
                        break;
                    Settings.Default.QueryEndDay = DateTime.Now.Date;
                    Settings.Default.QueryFromDay = Public_Function.getFromDate((DatePeriedEnum)Settings.Default.DatePeriod);
                    break;
            }
            // The date control is refreshed from the stored range in every case, Custom included.
            _ucDateRange.changeDateRange();
        }

        private void UC_DatePeriod_select(string select)
        {
            if (_Loading)
                return;
            // The item value is the period index as text, e.g. "3" becomes DatePeriod 3.
            Settings.Default.DatePeriod = Convert.ToByte(select);
            if ((DatePeriedEnum)Settings.Default.DatePeriod == DatePeriedEnum.Custom)
            {
                G_MonthCalendar calendar = new G_MonthCalendar(Settings.Default.QueryFromDay, Settings.Default.QueryEndDay, true);
                // The range is stored only if the calendar reports one; if the dialog is closed
                // without a choice, the previous range stays and Custom is still saved as the
                // period.
                calendar.selectRange += (range) =>
                {
                    Settings.Default.QueryFromDay = range.Start.Date;
                    Settings.Default.QueryEndDay = range.End.Date;
                };
                calendar.ShowDialog();
            }
            Settings.Default.Save();
            // Clearing the flag makes the coming changeDateRange recompute a preset range up to
            // today; loadControls sets it back to true.
            _bChangePage = false;
            loadControls();
        }

        private void lb_NewLog_Click(object sender, EventArgs e)
        {
            // The form is loaded before it is shown, so it appears already filled.
            _NewLog.load();
            showPage(_NewLog);
        }

        private void pb_Export_Click(object sender, EventArgs e)
        {
            _Export.load();
            showPage(_Export);
        }

        private void _LogList_Filter()
        {
            L_Filter form_L_Filter = new L_Filter(true);
            form_L_Filter.TopLevel = true;
            form_L_Filter.StartPosition = FormStartPosition.CenterParent;
            form_L_Filter.setValue();
            form_L_Filter.ShowDialog();
            // Only an accepted filter reloads the list; a cancelled dialog leaves it as it was.
            if (form_L_Filter.DialogResult == DialogResult.OK)
                loadControls();
        }

        /// <summary>
        /// A meter reading opens the edit page, a diary entry the entry editor; a filler row (null) nothing.
        /// </summary>
        private void _LogList_editLog(Log_Records data)
        {
            if (data == null)
                return;
            _EditRecord = data;
            if (data.bIs_MRecord)
            {
                _Edit.setValue(data);
                showPage(_Edit);
                return;
            }
            // Each diary entry gets a new item of its own type; disposing the old one also takes
            // it out of the editor panel, so the panel holds one item at most.
            if (_DailyItem != null)
                _DailyItem.Dispose();
            _DailyItem = new L_NewLog_P_Item();
            _DailyItem.load((L_NewLog_P_Item.ItemEnum)(int)data.dailyType);
            // Centred across the editor panel, e.g. a panel 1890 wide and an item 800 wide give x
            // = (1890 - 800) / 2 = 545, at a fixed height of 150.
            _DailyItem.Location = new Point((p_EditDaily.Width - _DailyItem.Width) / 2, 150);
            // The Tag keeps the item's unscaled bounds, so this and later reloadSize calls can
            // scale it like the panel's other children.
            _DailyItem.Tag = new UI_info(_DailyItem);
            p_EditDaily.Controls.Add(_DailyItem);
            _DailyItem.reloadSize();
            lb_DailyTitle.Text = MainForm.rm.GetString("L_EditLog");
            showPage(p_EditDaily);
            // The entry's values are filled in last, once the item is sized and in view.
            _DailyItem.setValue(data);
        }

        private void pb_DailyOK_Click(object sender, EventArgs e)
        {
            // Input that fails mtbcheck yields null and shows the fail message without touching
            // the database; the editor stays open for correction.
            Log_Records data = _DailyItem.mtbcheck() ? _DailyItem.getValue() : null;
            // The list is reloaded only after a successful update; a failed update also leaves the
            // editor open.
            if (data != null && MainForm._DBObj.Update_DailyRecord(data))
            {
                new G_Tick_MessageBox(MainForm.rm.GetString("ST_Success"), true, 1, false).ShowDialog();
                loadControls();
            }
            else
                new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false).ShowDialog();
        }

        /// <summary>
        /// The bolus icon of a recent BG reading: the bolus calculator with that reading (mg/dL).
        /// </summary>
        private void _Edit_go2Bolus()
        {
            _Bolus.loadcheck();
            // The reading is handed to the calculator as text after loadcheck has prepared it.
            _Bolus.SetValue(_EditRecord.RowValue.ToString());
            showPage(_Bolus);
        }

        /// <summary>
        /// The calculator's back arrow leads to the bolus settings.
        /// </summary>
        private void _Bolus_ToBolus()
        {
            // The list is put back first, so the logbook shows its list when the user returns to
            // it from the bolus settings.
            showPage(p_List);
            if (go2BolusSetup != null)
                go2BolusSetup();
        }

        private void showPage(Control page)
        {
            // Set before reloadPage runs, so the page now shown is the one rescaled.
            _NowPage = page;
            foreach (Control c in Controls)
                c.Visible = c == page;
            page.BringToFront();
            reloadPage();
        }

        private void saveUISize()
        {
            // Captures each child's design-time bounds once; reloadSize scales from these values,
            // so repeated rescales do not compound.
            foreach (Control c in Controls)
                c.Tag = new UI_info(c);
            foreach (Panel p in new Panel[] { p_List, p_EditDaily })
                foreach (Control c in p.Controls)
                {
                    if (c is PictureBox)
                        ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    c.Tag = new UI_info(c);
                }
        }

        /// <summary>
        /// Rescales the page to the window (MainForm calls it at start-up too, before any data is shown).
        /// </summary>
        internal void reloadSize()
        {
            // Direct children get a new location and size but no font; the controls inside the two
            // panels also get a scaled font below.
            foreach (Control c in Controls)
            {
                UI_info ui = (UI_info)c.Tag;
                c.Location = Public_Function.getReLocation(ui.getLocalPoint());
                c.Size = Public_Function.getReSize(ui.getSize());
            }
            foreach (Panel p in new Panel[] { p_List, p_EditDaily })
                foreach (Control c in p.Controls)
                {
                    UI_info ui = (UI_info)c.Tag;
                    c.Location = Public_Function.getReLocation(ui.getLocalPoint());
                    c.Size = Public_Function.getReSize(ui.getSize());
                    c.Font = Public_Function.getReFont(ui.getFont());
                    // Composite controls lay out their own insides, so each is told to rescale
                    // after its bounds change.
                    if (c is UC_Combobox2)
                        ((UC_Combobox2)c).reloadSize();
                    else if (c is uc_QueryDate)
                        ((uc_QueryDate)c).reloadSize();
                    else if (c is L_LogList)
                        ((L_LogList)c).reloadSize();
                    else if (c is L_NewLog_P_Item)
                        ((L_NewLog_P_Item)c).reloadSize();
                }
            // The sub-page in view lays itself out to the new size last.
            reloadPage();
        }

        // Only the page in view is rescaled: the edit page refills itself from its record, which it has only once shown.
        private void reloadPage()
        {
            if (_NowPage == _Edit)
                _Edit.reloadSize();
            else if (_NowPage == _NewLog)
                _NewLog.reloadSize();
            else if (_NowPage == _Export)
                _Export.reloadSize();
            else if (_NowPage == _Bolus)
                _Bolus.reloadSize();
        }
    }
}
