/*
 * Drives the logbook page through its list, edit, new-entry and export screens, checking what each
 * shows, what reaches the database and which files are written. xUnit builds a new instance for
 * every test, so the constructor gives each test its own database copy and resets the static state
 * the page reads: MainForm's database, profile, reference values and language, and
 * Settings.Default. Readings go in through MRecords_Insert, and diary entries through the page or
 * Insert_DailyRecord. Private controls are reached with Field and handlers invoked with Call.
 * Modal dialogs are closed by a UI-thread timer in Dialogs, so the calls that show them return.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NewPCLink;
using NewPCLink.General;
using NewPCLink.LogBook;
using NewPCLink.Properties;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    // The logbook page as MainForm creates it (L_LogBook_Main with its list, edit, new-log and export pages) on a copy
    // of the built database with one user's records.
    [Collection("LogBook")]
    public class LogBookTests
    {
        /// <summary>
        /// The number the database gave the one profile; readings and diary entries are stored
        /// under it.
        /// </summary>
        int user;

        public LogBookTests()
        {
            LoadFontAndTexts();
            // The expected list texts and dates below are those of this language.
            MainForm.APPLang = "en";
            DataBase db = OpenDatabase(CopyOfBuilt());
            MainForm._DBObj = db;
            MainForm._sysDefine = db.Query_SysDefine();
            // The reference values the edit page shows next to a reading.
            MainForm._stReferenceValue = db.getReferenceValue(1);
            db.UserProfile_add(new stUserProfile { UserID = "Ann", Birthday = new DateTime(1980, 5, 17), Height = 170f, TG_BGGen_Lo = 70, TG_BGGen_Hi = 180, TG_BGAC_Lo = 70, TG_BGAC_Hi = 130, TG_BGPC_Lo = 70, TG_BGPC_Hi = 180 });
            user = db.FindUserNo("Ann");
            MainForm._User_Profile = db.getUserProfile(user.ToString());
            Settings s = Settings.Default;
            s.UserNo = user;
            // DateFormat "0" and TimeFormat "0" give the MM/dd/yyyy dates and 24-hour times the
            // tests expect. DatePeriod 0 makes the list show the last seven days, and ActiveBolus
            // lets a recent reading offer the bolus calculator.
            s.DateFormat = "0"; s.TimeFormat = "0"; s.BG_Unit = 0; s.CHOL_Unit = 0; s.ActiveQC = false; s.ActiveBolus = true;
            s.DatePeriod = 0;
            // Every category is ticked, so no filter hides a record unless a test unticks one.
            s.ActiveBG = s.ActiveKET = s.ActiveCHOL = s.ActiveTG = s.ActiveUA = s.ActiveLAC = true;
            s.ActiveA1C = s.ActiveD_Carbs = s.ActiveD_Exercise = s.ActiveD_Medicine = s.ActiveD_Injection = true;
        }

        void Reading(DateTime t, string value, int para = 0, string tag = "0")
        {
            // The date is stored as yyyy.MM.dd and the time with its seconds set to zero. para 9
            // is cholesterol, tag "3" marks control solution, and the insert must report success.
            Assert.True(MainForm._DBObj.MRecords_Insert(new List<stMRecords> { new stMRecords { UserNo = user, mDate = t.ToString("yyyy.MM.dd"), mTime = t.ToString("HH:mm:00"), iPara1Type = para, Para1Value = value, MeterTag = tag, LastImport = eLastImport.Last_Import, SN = "4289A00000000001" } }, false));
        }

        // Closes each modal dialog as it opens (run while a job shows one) and keeps its texts.
        static List<string> Dialogs(Action job)
        {
            List<string> seen = new List<string>();
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += (o, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    seen.Add(Texts(f));
                    f.Close();
                }
            };
            closer.Start();
            try { job(); }
            finally { closer.Dispose(); }
            return seen;
        }

        static string Texts(Control c)
        {
            // A control's own text, then its children's texts, recursively, all joined by spaces.
            return c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(Texts));
        }

        static void DoubleClickRow(L_LogBook_Main page, int row)
        {
            L_LogList list = Field<L_LogList>(page, "_LogList");
            // Column 1 and the given index, counted from the top of the grid; the newest record is
            // row 0.
            Call(list, "DataGridView1_CellDoubleClick", Grid(page), new DataGridViewCellEventArgs(1, row));
        }

        static System.Data.DataRow Stored(int user)
        {
            // Takes the first row for yesterday to today; the tests that call it store a single
            // reading.
            return MainForm._DBObj.Query_MPRecords_forLogBook(user, DateTime.Today.AddDays(-1), DateTime.Today).Rows[0];
        }

        static L_NewLog_P_Item Item(L_LogBook_Main page, string name)
        {
            return Field<L_NewLog_P_Item>(Field<L_NewLog_P>(page, "_NewLog"), name);
        }

        static void Fill(L_NewLog_P_Item item, string value, string name = null, DateTime? when = null, string ampm = null)
        {
            // Every null argument leaves that field as the item has it. The date and the time both
            // come from when.
            Field<UC_MultipleTexbox>(item, "utb_Type").setValue(value);
            if (name != null) Field<UC_MultipleTexbox>(item, "utb_NO4").setValue(name);
            if (when.HasValue)
            {
                Field<MaskedDateTextBox>(item, "mtb_Date").DateValue = when;
                Field<MaskedTimeTextBox>(item, "maskedTimeTextBox1").DateValue = when;
            }
            if (ampm != null) Field<MaskedTextBox>(item, "mtb_symbol").Text = ampm;
        }

        static List<string> Diary(int user)
        {
            // One string per entry, its columns joined by spaces, so an empty column leaves two
            // spaces in a row.
            return MainForm._DBObj.Query_DailyRecords_forLogBook(user, DateTime.Today.AddYears(-1), DateTime.Today).Rows.Cast<System.Data.DataRow>()
                .Select(r => string.Join(" ", new[] { "mDate", "mTime", "DailyType", "mValue", "InjectType", "MedicationName", "ExerciseMode", "Notes" }.Select(c => r[c]))).ToList();
        }

        // The page as MainForm makes it: created, rescaled at start-up, then shown with loadControls.
        static L_LogBook_Main Page()
        {
            L_LogBook_Main page = new L_LogBook_Main();
            page.reloadSize();
            page.loadControls();
            return page;
        }

        static DataGridView Grid(L_LogBook_Main page)
        {
            return Field<NewPCLink.HOME.H_dataGridView>(Field<L_LogList>(page, "_LogList"), "uC_dataGridView1").dataGridView1;
        }

        // Date, time, category, value, unit of each record row, top to bottom.
        static List<string> Rows(L_LogBook_Main page)
        {
            // Only rows whose cell 8 has a Tag are records. Cells 1, 2, 3, 5 and 6 hold date,
            // time, category, value and unit.
            return Grid(page).Rows.Cast<DataGridViewRow>().Where(r => r.Cells[8].Tag != null)
                .Select(r => string.Join(" ", new[] { 1, 2, 3, 5, 6 }.Select(i => r.Cells[i].Value))).ToList();
        }

        [Fact]
        public void List_ShowsThePeriodsRecordsNewestFirstInTheUsersUnits()
        {
            DateTime today = DateTime.Today;
            Reading(today.AddHours(8), "100");
            Reading(today.AddHours(9), "180", 9);                   // cholesterol
            Reading(today.AddDays(-2).AddHours(7), "250");
            Reading(today.AddDays(-30), "90");                      // outside the last 7 days
            L_LogBook_Main page = Page();
            // Today's two readings come first, newest first, then the one from two days ago; the
            // one 30 days old falls outside the period.
            Assert.Equal(new[] {
                today.ToString("MM/dd/yyyy") + " 09:00 CHOL 180 mg/dL",
                today.ToString("MM/dd/yyyy") + " 08:00 BZ 100 mg/dL",
                today.AddDays(-2).ToString("MM/dd/yyyy") + " 07:00 BZ 250 mg/dL" }, Rows(page));
            // Row 2 is the 250 reading.
            Assert.Equal(MainForm.rm.GetString("L_Ketone_warning"), Grid(page).Rows[2].Cells[4].ToolTipText);   // BG above 240
        }

        // The period's arrows step the list back and forward by the period; for All they are hidden.
        [Fact]
        public void List_PeriodArrowsStepByThePeriod_AndHideForAll()
        {
            Reading(DateTime.Today.AddHours(8), "100");
            Reading(DateTime.Today.AddDays(-8).AddHours(8), "120");
            L_LogBook_Main page = Page();
            NewPCLink.Statistics.uc_QueryDate steps = Field<NewPCLink.Statistics.uc_QueryDate>(page, "_ucDateRange");
            // Previous steps back one week, so only the reading from eight days ago is listed.
            Click(steps.l_Previous);
            Assert.Equal(new[] { DateTime.Today.AddDays(-8).ToString("MM/dd/yyyy") + " 08:00 BZ 120 mg/dL" }, Rows(page));
            DoubleClickRow(page, 0);                                                    // edit the reading, back, shown again
            // The edit page's back arrow, followed by loadControls as when the page is shown
            // again, keeps the stepped week of -13 to -7 days.
            Click(Field<PictureBox>(Field<L_Edit>(page, "_Edit"), "pictureBox1"));
            page.loadControls();
            Assert.Equal(DateTime.Today.AddDays(-13).ToString("MM/dd/yyyy") + " ~ " + DateTime.Today.AddDays(-7).ToString("MM/dd/yyyy"), Field<Label>(steps, "l_Range").Text);
            Click(steps.l_Next);
            Assert.Equal(new[] { DateTime.Today.ToString("MM/dd/yyyy") + " 08:00 BZ 100 mg/dL" }, Rows(page));
            Click(steps.l_Previous);
            // Period "5" lists both readings and hides both arrows.
            Call(page, "UC_DatePeriod_select", "0");                                    // a chosen period ends today
            Assert.Equal(new[] { DateTime.Today.ToString("MM/dd/yyyy") + " 08:00 BZ 100 mg/dL" }, Rows(page));
            Call(page, "UC_DatePeriod_select", "5");
            Assert.Equal(2, Rows(page).Count);
            Assert.False(steps.l_Previous.Visible || steps.l_Next.Visible);
        }

        // Past ten rows the list's own scroll bar (or the wheel) brings the older records into view.
        [Fact]
        public void List_ScrollBarShowsTheOlderRecords()
        {
            // Twelve readings, a minute apart, valued 100 to 111.
            for (int i = 0; i < 12; i++)
                Reading(DateTime.Today.AddMinutes(i), (100 + i).ToString());
            L_LogBook_Main page = Page();
            // Scrolling to 100 shows the oldest ten of the twelve: newest first, the top visible
            // row is the third newest, 109.
            Field<NewPCLink.HOME.H_ScrollBar>(Field<L_LogList>(page, "_LogList"), "uC_ScrollBar1").Value = 100;
            Assert.Equal("109", Grid(page).Rows[Grid(page).Rows.GetFirstRow(DataGridViewElementStates.Visible)].Cells[5].Value);
        }

        // The Category header opens the filter; what it leaves ticked is listed.
        [Fact]
        public void List_CategoryHeaderOpensTheFilter_AndOnlyTheTickedCategoriesAreListed()
        {
            Reading(DateTime.Today.AddHours(8), "100");
            Reading(DateTime.Today.AddHours(9), "180", 9);
            L_LogBook_Main page = Page();
            Timer filter = new Timer { Interval = 50 };
            // The filter dialog is found among the open forms, and cholesterol is unticked there
            // before OK is clicked.
            filter.Tick += (o, e) =>
            {
                foreach (L_Filter f in Application.OpenForms.OfType<L_Filter>().ToList())
                {
                    f._Items[SoftwareDefined.LeftFilterEnum.CHOL].Checked = false;
                    f.b_OK.PerformClick();
                }
            };
            filter.Start();
            // A left click on the header of column 3, the category, with row -1 for the header
            // row, opens the filter; the call returns once the filter closes.
            Call(Grid(page), "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(3, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
            filter.Dispose();
            // The untick is kept in the settings.
            Assert.False(Settings.Default.ActiveCHOL);
            Assert.Equal(new[] { DateTime.Today.ToString("MM/dd/yyyy") + " 08:00 BZ 100 mg/dL" }, Rows(page));
        }
        [Fact]
        public void EditReading_MarkerOmitAndNoteAreSavedAndShownAgain_WithReferenceValues()
        {
            Reading(DateTime.Today.AddHours(7), "95");
            L_LogBook_Main page = Page();
            DoubleClickRow(page, 0);
            L_Edit edit = Field<L_Edit>(page, "_Edit");
            Assert.True(edit.Visible);
            // The reference appears both in the label and in the info dialog the icon opens.
            Assert.Contains("Fasting: 70-99 mg/dL", Field<Label>(edit, "lab_Reference").Text);
            Assert.Contains("Fasting: 70-99 mg/dL", Assert.Single(Dialogs(() => Click(Field<PictureBox>(edit, "pictureBoxInfo")))));
            L_Edit_Group1 group = Field<L_Edit_Group1>(edit, "uC_Edit_Group11");
            Click(Field<PictureBox>(group, "pb_3"));        // after meal
            Click(Field<PictureBox>(group, "pb_1"));        // omit
            Field<L_Edit_Group2>(edit, "uC_Edit_Group21").setValue("after lunch");
            Assert.Contains(MainForm.rm.GetString("ST_Success"), Assert.Single(Dialogs(() => Click(Field<PictureBox>(edit, "pictureBox2")))));
            Assert.False(edit.Visible);
            System.Data.DataRow row = Stored(user);
            // pb_3 is stored as PCTag "2", and pb_1 as OmitTag "1".
            Assert.Equal(new object[] { "2", "1", "after lunch" }, new object[] { row["PCTag"].ToString(), row["OmitTag"].ToString(), row["Notes"].ToString() });
            DoubleClickRow(page, 0);                        // shown again as saved
            Assert.Equal("after lunch", Field<L_Edit_Group2>(edit, "uC_Edit_Group21").getValue());
            bool omit = false; int tag = 0;
            // The group hands its state back through ref arguments.
            group.getValue(ref omit, ref tag);
            Assert.True(omit && tag == 2);
        }

        [Fact]
        public void BolusIcon_OnARecentReadingOpensTheCalculatorWithItsValue_AndItsBackArrowTheBolusSettings()
        {
            // Newest first, so row 0 is the reading from ten minutes ago (150) and row 1 the one
            // from three hours ago (160).
            Reading(DateTime.Now.AddMinutes(-10), "150");
            Reading(DateTime.Now.AddHours(-3), "160");
            L_LogBook_Main page = Page();
            bool setup = false;
            page.go2BolusSetup += () => setup = true;
            DoubleClickRow(page, 1);
            L_Edit_Group1 group = Field<L_Edit_Group1>(Field<L_Edit>(page, "_Edit"), "uC_Edit_Group11");
            Assert.False(Field<PictureBox>(group, "pb_Bolus").Visible);     // three hours old
            DoubleClickRow(page, 0);
            PictureBox bolus = Field<PictureBox>(group, "pb_Bolus");
            Assert.True(bolus.Visible);
            Click(bolus);
            NewPCLink.Setting.ST_Log_Bolus calculator = Field<NewPCLink.Setting.ST_Log_Bolus>(page, "_Bolus");
            Assert.True(calculator.Visible);
            Assert.Equal("150", Field<UC_MultipleTexbox>(calculator, "utb_Current").getValue());
            // The calculator's back arrow raises go2BolusSetup on the page.
            Click(Field<PictureBox>(calculator, "pb_Back"));
            Assert.True(setup);
        }
        [Fact]
        public void NewLog_EveryCategoryIsStoredWithDateTimeValueTypeAndNote_AndListed()
        {
            L_LogBook_Main page = Page();
            Click(Field<Label>(page, "lb_NewLog"));
            Assert.True(Field<L_NewLog_P>(page, "_NewLog").Visible);
            DateTime d = DateTime.Today.AddDays(-1);
            // Five categories at five different times on the same day.
            Fill(Item(page, "_FoodItem"), "45", null, d.AddHours(7).AddMinutes(45));
            Call(Item(page, "_FoodItem"), "comment", "toast");
            Fill(Item(page, "_ExerciseItem"), "30", null, d.AddHours(18));
            Fill(Item(page, "_MedicationItem"), "2", "Metformin", d.AddHours(8));
            Fill(Item(page, "_InjectionItem"), "6", "Rapid", d.AddHours(12));
            Fill(Item(page, "_HbA1cItem"), "6.5", null, d.AddHours(9));
            Assert.Contains(MainForm.rm.GetString("ST_Success"), Assert.Single(Dialogs(() => Click(Field<PictureBox>(Field<L_NewLog_P>(page, "_NewLog"), "pb_OK")))));
            string day = d.ToString("yyyy.MM.dd");
            // The diary comes back in time order. Its type numbers are 1 food, 4 medication, 0
            // HbA1c, 3 injection and 2 exercise, and doubled spaces from empty columns are
            // collapsed before comparing.
            Assert.Equal(new[] {
                day + " 07:45:00 1 45  toast", day + " 08:00:00 4 2 Metformin ", day + " 09:00:00 0 6.5  ",
                day + " 12:00:00 3 6 0 Rapid ", day + " 18:00:00 2 30  1 " }, Diary(user).Select(r => r.Replace("  ", " ")).ToArray());
            Assert.True(Field<Panel>(page, "p_List").Visible);
            Assert.Equal(5, Rows(page).Count);
            // The list is newest first, so the 07:45 food entry is the last of the five rows.
            Assert.Contains(d.ToString("MM/dd/yyyy") + " 07:45 " + NewPCLink.General.Public_Function.DailyType2String(NewMSChart.DataDefine.DailyTypeEnum.Carbs) + " 45", Rows(page)[4]);
        }
        [Fact]
        public void NewLog_APartlyFilledEntryOrOneWithABadTimeIsRefusedWithItsMessage_AndNothingStored()
        {
            // Twelve-hour time, so every entry also needs a valid AM or PM.
            Settings.Default.TimeFormat = "1";
            L_LogBook_Main page = Page();
            Click(Field<Label>(page, "lb_NewLog"));
            L_NewLog_P newLog = Field<L_NewLog_P>(page, "_NewLog");
            Assert.Contains(MainForm.rm.GetString("ST_Fail"), Assert.Single(Dialogs(() => Click(Field<PictureBox>(newLog, "pb_OK")))));   // nothing filled
            // A complete food entry is refused too, along with the injection that lacks its name;
            // nothing is stored.
            Fill(Item(page, "_FoodItem"), "45");
            Fill(Item(page, "_InjectionItem"), "6");                                                                                 // no insulin name
            Assert.Contains(MainForm.rm.GetString("ST_Fail"), Assert.Single(Dialogs(() => Click(Field<PictureBox>(newLog, "pb_OK")))));
            Assert.Empty(Diary(user));
            Assert.True(newLog.Visible);
            Assert.False(Item(page, "_InjectionItem").BlankCheck());
            // "XY" is neither AM nor PM.
            Fill(Item(page, "_InjectionItem"), "6", "Rapid", null, "XY");                                                           // complete, but neither AM nor PM
            Assert.Contains(MainForm.rm.GetString("ST_Fail"), Assert.Single(Dialogs(() => Click(Field<PictureBox>(newLog, "pb_OK")))));
            Assert.Empty(Diary(user));
            Assert.False(Field<bool>(Field<UC_MultipleTexbox>(Item(page, "_ExerciseItem"), "utb_Type"), "_Error"));                 // untouched: not marked blank
        }

        [Fact]
        public void TwelveHourTime_IsStoredIn24Hours_AndReadBackWhenADiaryEntryIsEdited()
        {
            Settings.Default.TimeFormat = "1";
            L_LogBook_Main page = Page();
            Click(Field<Label>(page, "lb_NewLog"));
            DateTime d = DateTime.Today.AddDays(-1);
            L_NewLog_P_Item food = Item(page, "_FoodItem"), exercise = Item(page, "_ExerciseItem");
            Fill(food, "45", null, d.AddHours(15).AddMinutes(15), MainForm.rm.GetString("H_PM"));
            // 15:15 with PM shows as 03:15.
            Assert.Equal("03:15", Field<MaskedTimeTextBox>(food, "maskedTimeTextBox1").Text);
            Fill(exercise, "30", null, d);
            Call(exercise, "selecttime", d.AddMinutes(5));    // the picker's 00:05
            Assert.Equal("12:05 " + MainForm.rm.GetString("H_AM"), Field<MaskedTimeTextBox>(exercise, "maskedTimeTextBox1").Text + " " + Field<MaskedTextBox>(exercise, "mtb_symbol").Text);
            Dialogs(() => Click(Field<PictureBox>(Field<L_NewLog_P>(page, "_NewLog"), "pb_OK")));
            // Substring(10, 12) takes the time and type after the ten-character date. The exercise
            // entry at 00:05 comes first in time order.
            Assert.Equal(new[] { " 00:05:00 2 ", " 15:15:00 1 " }, Diary(user).Select(r => r.Substring(10, 12)).ToArray());
            List<string> rows = Rows(page);
            // The list is newest first, so row 0 is the 15:15 food entry, shown in 12-hour time.
            Assert.Contains("03:15 " + MainForm.rm.GetString("H_PM"), rows[0]);
            DoubleClickRow(page, 0);                                // the food entry, edited: 03:15 PM -> 02:30 PM, 45 -> 50 g
            Assert.True(Field<Panel>(page, "p_EditDaily").Visible);
            L_NewLog_P_Item edit = Field<L_NewLog_P_Item>(page, "_DailyItem");
            Assert.Equal("45", Field<UC_MultipleTexbox>(edit, "utb_Type").getValue());
            // The time text is set directly, and Fill then sets the value and PM, so 02:30 PM is
            // stored as 14:30.
            Field<MaskedTimeTextBox>(edit, "maskedTimeTextBox1").Text = "02:30";
            Fill(edit, "50", null, null, MainForm.rm.GetString("H_PM"));
            Assert.Contains(MainForm.rm.GetString("ST_Success"), Assert.Single(Dialogs(() => Click(Field<PictureBox>(page, "pb_DailyOK")))));
            Assert.StartsWith(d.ToString("yyyy.MM.dd") + " 14:30:00 1 50 ", Diary(user)[1]);
            Settings.Default.TimeFormat = "0";
            DoubleClickRow(page, 1);                                // the exercise entry keeps its type when saved again
            Dialogs(() => Click(Field<PictureBox>(page, "pb_DailyOK")));
            // Saved again in 24-hour time, the exercise entry still ends with its mode, " 1 ".
            Assert.EndsWith(" 1 ", Diary(user)[0]);
        }
        // The export page from the list: the records of the period as an .xlsx in the Downloads folder, which is then
        // shown; the mail of the share button carries it.
        [Fact]
        public void Export_WritesTheChosenRecordsToAnXlsxInDownloads_AndShareMailsIt()
        {
            string dir = Temp.Folder();
            // These variables redirect the Downloads folder, the shell log and the mail outbox
            // into the test's temp folder.
            Environment.SetEnvironmentVariable("XDG_DOWNLOAD_DIR", Path.Combine(dir, "Downloads"));
            Environment.SetEnvironmentVariable("SHELL_LOG", Path.Combine(dir, "shell.log"));
            Environment.SetEnvironmentVariable("OUTLOOK_OUTBOX", Path.Combine(dir, "outbox"));
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            DateTime t = DateTime.Today.AddHours(8);
            Reading(t, "120");
            // Control-solution readings are left out while ActiveQC is false, and unticked
            // cholesterol is left out too.
            Reading(t.AddMinutes(5), "110", 0, "3");            // control solution
            Reading(t.AddMinutes(10), "190", 9);                 // cholesterol, not ticked
            MainForm._DBObj.Insert_DailyRecord(new DataBase.Daily { UserNo = user, mDate = t.ToString("yyyy.MM.dd"), mTime = "07:00:00", DailyType = "2", mValue = 30, ExerciseMode = "2", Notes = "" });
            Settings.Default.ActiveCHOL = false;
            L_LogBook_Main page = Page();
            Click(Field<PictureBox>(page, "pb_Export"));
            L_Export export = Field<L_Export>(page, "_Export");
            Assert.True(export.Visible);
            // The export's single dialog names the Downloads folder the file went to.
            Assert.Contains(Path.Combine(dir, "Downloads"), Assert.Single(Dialogs(() => Click(Field<PictureBox>(export, "pb_Right")))));
            // Waits up to ten seconds, in 100 ms steps, for the shell log to appear.
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(dir, "shell.log")); i++) System.Threading.Thread.Sleep(100);   // the explorer stand-in
            Assert.Equal("explorer " + Path.Combine(dir, "Downloads"), File.ReadAllText(Path.Combine(dir, "shell.log")).Trim());
            string xlsx = Assert.Single(Directory.GetFiles(Path.Combine(dir, "Downloads"), "*.xlsx"));
            using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(xlsx)))
            {
                Assert.Equal(new[] { MainForm.rm.GetString("U_UserProfile"), MainForm.rm.GetString("F_LogBook") }, package.Workbook.Worksheets.Select(w => w.Name).ToArray());
                Assert.Equal("Ann", package.Workbook.Worksheets[1].Cells[2, 1].Text);
                var log = package.Workbook.Worksheets[2];
                // Row 1 holds the header and row 2 the 08:00 reading; row 4 is empty, so the sheet
                // has two data rows.
                Assert.Equal(new[] { MainForm.rm.GetString("H_Date"), t.ToString("MM/dd/yyyy"), "" }, new[] { log.Cells[1, 1].Text, log.Cells[2, 1].Text, log.Cells[4, 1].Text });
                Assert.Equal("08:00 BZ 120 mg/dL", string.Join(" ", Enumerable.Range(2, 4).Select(c => log.Cells[2, c].Text)));
                // Row 3 is the 07:00 exercise entry, its mode given as text.
                Assert.Equal(MainForm.rm.GetString("L_Exercise_2"), log.Cells[3, 7].Text);        // the exercise entry's type as text
            }
            Settings.Default.ActiveQC = true;                    // control readings shown: exported too
            Dialogs(() => Click(Field<PictureBox>(export, "pb_Left")));
            string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(dir, "outbox"), "*.eml")));
            string name = Path.GetFileName(xlsx);
            Assert.Contains("filename=\"" + name + "\"", mail);
            string attached = Path.Combine(dir, "attached.xlsx");
            // Cuts the attachment's base64 body, from after its header and blank line up to the
            // first '-', which starts the MIME boundary and cannot occur in base64; the line
            // breaks between are skipped by the decoder.
            File.WriteAllBytes(attached, Convert.FromBase64String(mail.Split(new[] { "filename=\"" + name + "\"\r\n\r\n" }, StringSplitOptions.None)[1].Split('-')[0]));
            using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(attached)))
                Assert.Equal(new[] { "08:05", "08:00" }, new[] { package.Workbook.Worksheets[2].Cells[2, 2].Text, package.Workbook.Worksheets[2].Cells[3, 2].Text });
        }

        // The export page's PDF: the report of the period with the profile, the statistics and the charts, written to the
        // Downloads folder (Mono then cannot open it with its program, README).
        [Fact]
        public void Export_WritesThePdfReportToDownloads()
        {
            string downloads = Path.Combine(Temp.Folder(), "Downloads");
            Environment.SetEnvironmentVariable("XDG_DOWNLOAD_DIR", downloads);
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Reading(DateTime.Today.AddHours(8), "120");
            L_LogBook_Main page = Page();
            (Settings.Default.QueryFromDay, Settings.Default.QueryEndDay) = (DateTime.Today.AddDays(-40), DateTime.Today.AddDays(-34));   // a week viewed earlier
            Click(Field<PictureBox>(page, "pb_Export"));
            L_Export export = Field<L_Export>(page, "_Export");
            // Chooses the PDF format, the statistics, trend and standard parts, and a one-month
            // range.
            foreach (string item in new[] { "_PDF", "_Statistics", "_Trend", "_Standard", "_OneMonth" })
                Click(Field<L_ExportTab>(export, item));
            Dialogs(() => Click(Field<PictureBox>(export, "pb_Right")));
            string pdf = Assert.Single(Directory.GetFiles(downloads, "*.pdf"));
            using (var document = PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                Assert.True(document.PageCount >= 2, "the report and its charts");
            // The range used is one month ending today, not the earlier week stored in the
            // settings.
            DateTime from = Public_Function.getFromDate(NewMSChart.Define.DatePeriedEnum.OneMonth);
            Assert.Equal(Public_Function.getDateTrans(from) + " ~ " + Public_Function.getDateTrans(DateTime.Today), Field<L_DataSet>(export, "ds").ds_CustomRange.Rows[0][0]);
        }
    }
}
