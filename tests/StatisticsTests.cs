/*
 * Tests the statistics page against one shared database copy that the static constructor fills
 * once: a user "Stat" with target ranges, thirteen meter readings and four diary rows. Setup
 * writes this user and a fixed set of filters, units and query dates into MainForm's statics and
 * Settings.Default. Open then hosts a new StatisticsMain in a shown form on the trend chart. The
 * tests click tiles or call private handlers by reflection and check chart point counts, table
 * cells and the saved query dates, while WithDialog acts on modal dialogs that would otherwise
 * block. The last three tests call Public_Function's target, deviation and date helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NewMSChart.DataDefine;
using NewMSChart.Define;
using NewPCLink;
using NewPCLink.General;
using NewPCLink.HOME;
using NewPCLink.Properties;
using NewPCLink.Statistics;
using Xunit;
using static Tests.Helpers;


namespace Tests
{
    // The statistics page (StatisticsMain as MainForm creates it) on a copy of the built database with one user's
    // readings of 1-5 March 2024: BG with several tags, an out-of-range HI and a control reading, ketone, cholesterol
    // and diary entries.
    [Collection("Statistics")]
    public class StatisticsTests
    {
        /// <summary>
        /// Shared by every test in the class; the rows are written once, and each test resets only
        /// the settings around them.
        /// </summary>
        static DataBase _db;
        static int _user;
        static stUserProfile _profile;

        static StatisticsTests()
        {
            LoadFontAndTexts();
            string file = CopyOfBuilt();
            _db = OpenDatabase(file);
            // Target ranges used by every status check below: General and before meal 70-130,
            // after meal 70-140, fasting 70-100, bedtime 90-150, cholesterol 100-200, ketone
            // 0.1-0.6 mmol/L.
            _db.UserProfile_add(new stUserProfile { UserID = "Stat", Birthday = new DateTime(1980, 5, 17), TG_BGGen_Lo = 70, TG_BGGen_Hi = 130,
                TG_BGAC_Lo = 70, TG_BGAC_Hi = 130, TG_BGPC_Lo = 70, TG_BGPC_Hi = 140, TG_BGFast_Lo = 70, TG_BGFast_Hi = 100, TG_BGBedTime_Lo = 90, TG_BGBedTime_Hi = 150,
                TG_BGExercise_Lo = 70, TG_BGExercise_Hi = 130, TG_CHOL_Lo = 100, TG_CHOL_Hi = 200, TG_KT_Lo = 0.1m, TG_KT_Hi = 0.6m, TG_Lac_Lo = 0.3m, TG_Lac_Hi = 2.4m, KTUnit = UnitEnum.mmol_L });
            // The user number the database assigned is looked up by name, and the profile is read
            // back so it holds what was actually stored.
            _user = _db.FindUserNo("Stat");
            _profile = _db.getUserProfile(_user.ToString());
            // Para "0" rows are blood glucose; meter and PC tags decide which target range
            // applies, as the chart and table checks below show.
            Reading(file, "2024.03.01", "08:00:00", "0", 95, 0);
            Reading(file, "2024.03.01", "12:00:00", "0", 180, 2);
            Reading(file, "2024.03.02", "08:10:00", "0", 60, 1);
            Reading(file, "2024.03.02", "22:00:00", "0", 120, 5);
            Reading(file, "2024.03.03", "08:30:00", "0", 110, 6);
            Reading(file, "2024.03.04", "08:20:00", "0", 100, 0);
            // A PC tag set here overrides the meter's tag: the checks treat this 130 as before
            // meal rather than General.
            Reading(file, "2024.03.05", "09:00:00", "0", 130, 0, 1);
            // Marked with value range "2", so the chart and table leave it out (the HI reading).
            Reading(file, "2024.03.03", "12:00:00", "0", 600, 0, 0, "2");
            // The checks count this row out of every glucose result (the control reading).
            Reading(file, "2024.03.05", "08:40:00", "0", 100, 3);
            // The two "7" rows are the ketone readings and the two "9" rows the cholesterol ones,
            // as the ketone chart and table checks show.
            Reading(file, "2024.03.02", "07:00:00", "7", 15, 0);
            Reading(file, "2024.03.04", "07:00:00", "7", 30, 0);
            Reading(file, "2024.03.01", "09:00:00", "9", 180, 0);
            Reading(file, "2024.03.04", "09:00:00", "9", 250, 0);
            // Four diary rows, one per DailyType; the trend charts show them as marker series in
            // _Daily.
            Sql(file, "INSERT INTO DailyRecords(UserNo,mDate,mTime,DailyType,mValue,InjectType,MedicationName,ExerciseMode) VALUES"
                + "(@p0,'2024.03.01','07:50:00','1',45,NULL,NULL,NULL),(@p0,'2024.03.02','18:00:00','2',30,NULL,NULL,'1'),"
                + "(@p0,'2024.03.03','08:00:00','4',1,NULL,'Metformin',NULL),(@p0,'2024.03.01','07:55:00','3',4,'0',NULL,NULL)", _user);
        }

        // One of the user's meter readings: date, time, parameter type, value, meter tag, PC tag and value range.
        static void Reading(string file, string date, string time, string para, int value, int meterTag, int pcTag = 0, string range = "0")
        {
            Sql(file, "INSERT INTO MRecords(UserNo,mDate,mTime,MeterType,Para1Type,Para1Value,MeterTag,PCTag,OmitTag,ValueRange,SN)"
                + " VALUES(@p0,@p1,@p2,'0',@p3,@p4,@p5,@p6,'0',@p7,'4289A00000000001')", _user, date, time, para, value.ToString(), meterTag.ToString(), pcTag.ToString(), range);
        }

        // MainForm's state for this user, all tests and diary entries on, mg/dL (ketone mmol/L), range 1-5 March.
        static void Setup()
        {
            // Every test calls this first, because an earlier test may have switched filters off
            // or changed the period and dates in the shared Settings.Default.
            MainForm._DBObj = _db;
            MainForm._sysDefine = _db.Query_SysDefine();
            MainForm._User_Profile = _profile;
            Settings s = Settings.Default;
            s.UserNo = _user;
            s.BG_Unit = s.CHOL_Unit = s.TG_Unit = 0;
            s.KET_Unit = s.LAC_Unit = 1;
            s.ActiveBG = s.ActiveKET = s.ActiveCHOL = s.ActiveTG = s.ActiveUA = s.ActiveLAC = true;
            s.ActiveD_Carbs = s.ActiveD_Exercise = s.ActiveD_Medicine = s.ActiveD_Injection = true;
            s.BGFilter_Gen = s.BGFilter_AC = s.BGFilter_PC = s.BGFilter_Fasting = s.BGFilter_Exercise = s.BGFilter_Bedtime = true;
            // A custom period spanning the five days of readings, so all of them fall inside the
            // query.
            s.DatePeriod = (byte)DatePeriedEnum.Custom;
            s.QueryFromDay = new DateTime(2024, 3, 1);
            s.QueryEndDay = new DateTime(2024, 3, 5);
        }

        // The page as MainForm shows it: created, put in a shown window, switched to the trend chart and loaded.
        static StatisticsMain Open(Form host)
        {
            Setup();
            // The page is added to a shown 1920-wide host before loading, and the chart type is
            // chosen before loadControls, which the first test checks puts the BG trend chart in
            // P_ChartResult.
            StatisticsMain sm = new StatisticsMain();
            host.Size = new Size(1920, 900);
            host.Controls.Add(sm);
            host.Show();
            sm.NowStatisticType = StatisticsTypeEnum.Chart;
            sm.NowChartType = ChartTypeEnum.Trend;
            sm.loadControls();
            return sm;
        }

        // Runs a modal step and, while its dialog is open, hands the dialog of type T to act (which closes it).
        static void WithDialog<T>(Action open, Action<T> act) where T : Form
        {
            // Polls every 100 ms; open() blocks in the modal loop, where the tick still fires. The
            // timer stops before act so a dialog is never handed over twice, and act must close it
            // for open() to return. The Stop after open() covers a dialog that never appeared.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Visible) { t.Stop(); act((T)f); return; }
            };
            t.Start();
            open();
            t.Stop();
        }

        static int[] Counts(S_MPTrendChart c)
        {
            // The three series hold points below, within and above target, e.g. {1, 4, 2}.
            return new[] { c._Points[0].Points.Count, c._Points[1].Points.Count, c._Points[2].Points.Count };
        }

        static S_LeftItem LeftItem(StatisticsMain sm, int index)
        {
            // The left tabs in order: the filter menu first, then one tile per enabled test.
            return (S_LeftItem)Field<S_LeftTaps>(sm, "_LeftTaps").Controls[index];
        }

        [Fact]
        public void TrendChart_ShowsReadingsByTargetStatusAndDiaryMarkersByTheirFilter()
        {
            using (Form host = new Form())
            {
                StatisticsMain sm = Open(host);
                S_BGTrendChart bg = Field<S_BGTrendChart>(sm, "_BGTrendChart");
                Assert.Same(bg, Field<Panel>(sm, "P_ChartResult").Controls[0]);
                // below: 60 (AC); in: 95, 120 (bedtime), 100, 130 (AC by the user's tag); above: 180 (PC), 110 (fasting); HI and control left out
                Assert.Equal(new[] { 1, 4, 2 }, Counts(bg));
                // Above-target points come in time order: 180 after meal, then 110 against the
                // fasting limit of 100.
                Assert.Equal(110, bg._Points[2].Points[1].Y);
                Assert.True(bg._Daily[0].Points.Count == 1 && bg._Daily[0].IsVisible && bg._Daily[3].Points.Count == 1 && bg._Daily[3].IsVisible);
                // changeDailyShow only hides the carbs series; the chart is not reloaded.
                Settings.Default.ActiveD_Carbs = false;
                bg.changeDailyShow();
                Assert.False(bg._Daily[0].IsVisible);

                Click(LeftItem(sm, 2).Controls[0]);     // ParasOrder A01A02...: Menu, BG, KET
                S_MPTrendChart ket = Field<S_MPTrendChart>(sm, "_KETTrendChart");
                Assert.Same(ket, Field<Panel>(sm, "P_ChartResult").Controls[0]);
                Assert.Equal(new[] { 0, 1, 1 }, Counts(ket));       // 0.5 and 1.0 mmol/L against 0.1-0.6
                Assert.Equal(1.0, ket._Points[2].Points[0].Y, 3);
                Assert.False(ket._Daily[3].IsVisible);              // no insulin markers on the other tests
            }
        }

        [Fact]
        public void TagTile_HidesThatTagsReadings()
        {
            using (Form host = new Form())
            {
                StatisticsMain sm = Open(host);
                S_BGTrendChart bg = Field<S_BGTrendChart>(sm, "_BGTrendChart");
                // Controls[1] of the BG chart is the before-meal tile; clicking it clears the
                // filter and redraws at once.
                S_TagItem ac = (S_TagItem)bg.Controls[1];
                Call(ac, "pb_Img_Click", ac, EventArgs.Empty);
                Assert.False(Settings.Default.BGFilter_AC);
                Assert.Equal(new[] { 0, 3, 2 }, Counts(bg));       // 60 (AC) and 130 (user tag AC over meter tag General) gone
                // The same effect without a click: turning off the fasting filter and rebuilding
                // drops only 110 from above target.
                Settings.Default.BGFilter_AC = true;
                Settings.Default.BGFilter_Fasting = false;
                bg.setBGTag();
                bg.createBGChart();
                Assert.Equal(new[] { 1, 4, 1 }, Counts(bg));
            }
        }

        [Fact]
        public void StandardDay_FoldsTheDaysOntoHourSlotsWithAverageSDAndCount()
        {
            using (Form host = new Form())
            {
                StatisticsMain sm = Open(host);
                // The first right-hand tab switches the result to the standard-day chart.
                Click(Field<S_TapItem>(sm, "_TapR").Controls[0]);
                S_MPStandardDay sd = Field<S_MPStandardDay>(sm, "_BG_SDChart");
                Assert.Same(sd, Field<Panel>(sm, "P_ChartResult").Controls[0]);
                // 8 o'clock on four days: 95, 60, 110, 100 -> 91.25, population SD 18.83
                Assert.Equal(4, sd._Slots[8].Amount);
                Assert.Equal(91.25, sd._Slots[8].Avg, 2);
                Assert.Equal(18.83, sd._Slots[8].SD, 2);
                // Row 0 holds each hour's rounded average and row 1 its rounded SD; row 2 holds
                // the count, so 3 o'clock, with no readings, shows 0.
                Assert.Equal("91", sd.dgv_Slots.Rows[0].Cells[8].Value);
                Assert.Equal("19", sd.dgv_Slots.Rows[1].Cells[8].Value);
                Assert.Equal("0", sd.dgv_Slots.Rows[1].Cells[22].Value);   // one reading (22:00, 120): SD 0
                Assert.Equal("0", sd.dgv_Slots.Rows[2].Cells[3].Value);
            }
        }

        [Fact]
        public void StatisticsTable_BGByTagAndTheOtherTests()
        {
            using (Form host = new Form())
            {
                StatisticsMain sm = Open(host);
                // The table is added to the page's own controls rather than to P_ChartResult.
                Call(sm, "pb_Click", Field<PictureBox>(sm, "pb_Statistics"), EventArgs.Empty);
                S_StatisticTable table = Field<S_StatisticTable>(sm, "_StatisticTable");
                Assert.True(sm.Controls.Contains(table));
                DataGridView bg = Field<H_dataGridView>(table, "dgv_BG").dataGridView1;
                // All: 95, 180, 60, 120, 110, 100, 130 -> 113.6, SD 33.5
                string[] all = { "114", "34", "7", "29%(2)", "57%(4)", "14%(1)" };
                // Rows 4 to 6 count above, within and below target by each reading's own tag: 180
                // and 110 above (2 of 7 = 29%), 60 below (1 of 7 = 14%), the other four within
                // (57%).
                for (int r = 0; r < all.Length; r++) Assert.Equal(all[r], bg.Rows[r + 1].Cells[1].Value);
                // Column 7 is bedtime: average 120, SD 0, count 1.
                Assert.Equal(new object[] { "Bedtime", "120", "0", "1" }, new[] { bg.Rows[0].Cells[7].Value, bg.Rows[1].Cells[7].Value, bg.Rows[2].Cells[7].Value, bg.Rows[3].Cells[7].Value });
                // Before meal: 60 and 130 (the user's tag over the meter's)
                Assert.Equal(new object[] { "Before meal", "95", "35", "2" }, new[] { bg.Rows[0].Cells[3].Value, bg.Rows[1].Cells[3].Value, bg.Rows[2].Cells[3].Value, bg.Rows[3].Cells[3].Value });

                // Page 2 shows the grid for the other tests.
                PictureBox page2 = Field<PictureBox>(table, "pb_Page2");
                Assert.True(page2.Visible);
                Call(table, "pb_Page_Click", page2, EventArgs.Empty);
                H_dataGridView mp = Field<H_dataGridView>(table, "dgv_MP");
                Assert.True(mp.Visible);
                // columns KET, CHOL, TG, UA, LAC; cholesterol 180 and 250 against 100-200
                Assert.Equal(new object[] { "Cholesterol", "215", "35", "2", "50%(1)", "50%(1)", "0%(0)" }, new[] { 0, 1, 2, 3, 4, 5, 6 }.Select(r => mp.dataGridView1.Rows[r].Cells[2].Value));
            }
        }

        [Fact]
        public void DatePeriods_PresetStepAllAndCustomRange()
        {
            using (Form host = new Form())
            {
                StatisticsMain sm = Open(host);
                // Period "0" ends today and starts six days earlier, seven days inclusive;
                // Previous moves the range back by the same seven days.
                Call(sm, "UC_DatePeriod_select", "0");
                Assert.Equal((DateTime.Today.AddDays(-6), DateTime.Today), (Settings.Default.QueryFromDay, Settings.Default.QueryEndDay));
                Click(Field<uc_QueryDate>(sm, "_ucDateRange").l_Previous);
                Assert.Equal((DateTime.Today.AddDays(-13), DateTime.Today.AddDays(-7)), (Settings.Default.QueryFromDay, Settings.Default.QueryEndDay));
                // Export writes the stepped range, which stays saved when the page comes back.
                Environment.SetEnvironmentVariable("XDG_DOWNLOAD_DIR", Temp.Folder());
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                Click(Field<PictureBox>(sm, "pb_Export"));
                NewPCLink.LogBook.L_Export export = Field<NewPCLink.LogBook.L_Export>(sm, "_L_Export");
                // Starting the export raises a modal message box, which is closed; the file name
                // ends with the stepped range as yyyyMMdd-yyyyMMdd.xlsx.
                WithDialog<H_MessageBox>(() => Click(Field<PictureBox>(export, "pb_Right")), d => d.Close());
                Assert.EndsWith(DateTime.Today.AddDays(-13).ToString("yyyyMMdd") + "-" + DateTime.Today.AddDays(-7).ToString("yyyyMMdd") + ".xlsx", Field<NewPCLink.LogBook.L_ExportTab>(export, "_CSV").fileName);
                Click(Field<PictureBox>(export, "pb_Back"));
                Assert.Equal((DateTime.Today.AddDays(-13), DateTime.Today.AddDays(-7)), (Settings.Default.QueryFromDay, Settings.Default.QueryEndDay));

                // Period "5" spans the first to the last reading day.
                Call(sm, "UC_DatePeriod_select", "5");
                Assert.Equal((new DateTime(2024, 3, 1), new DateTime(2024, 3, 5)), (Settings.Default.QueryFromDay, Settings.Default.QueryEndDay));

                // Period "4" swaps the stepper for the custom picker.
                Call(sm, "UC_DatePeriod_select", "4");
                uc_QueryDateCustom custom = Field<uc_QueryDateCustom>(sm, "_ucDateRangeCustom");
                Assert.True(custom.Visible && !Field<uc_QueryDate>(sm, "_ucDateRange").Visible);
                custom.dtp_From.Value = new DateTime(2024, 3, 2);
                custom.dtp_End.Value = new DateTime(2024, 3, 3);
                // OK applies the range and reloads the chart: 60 below, 120 within, 110 above. The
                // HI 600 is left out and the ketone 15 is not glucose.
                custom.b_OK.PerformClick();
                Assert.Equal((new DateTime(2024, 3, 2), new DateTime(2024, 3, 3)), (Settings.Default.QueryFromDay, Settings.Default.QueryEndDay));
                Assert.Equal(new[] { 1, 1, 1 }, Counts(Field<S_BGTrendChart>(sm, "_BGTrendChart")));   // 60, 120, 110

                // A start after the end is refused with a tick message box; the saved range stays,
                // and the From picker is set back to its previous value.
                custom.dtp_From.Value = new DateTime(2024, 3, 4);      // end before start: refused
                WithDialog<G_Tick_MessageBox>(() => custom.b_OK.PerformClick(), d => d.Close());
                Assert.Equal((new DateTime(2024, 3, 2), new DateTime(2024, 3, 3)), (Settings.Default.QueryFromDay, Settings.Default.QueryEndDay));
                Assert.Equal(new DateTime(2024, 3, 2), custom.dtp_From.Value);
            }
        }

        [Fact]
        public void FilterDialog_OKStoresTheChoiceAndReloadsTheTabs()
        {
            using (Form host = new Form())
            {
                StatisticsMain sm = Open(host);
                // Seven tabs: the menu plus one for each of the six enabled tests.
                Assert.Equal(7, Field<S_LeftTaps>(sm, "_LeftTaps").Controls.Count);
                // Clicking the menu tile opens the filter dialog modally; the act unchecks ketone
                // and exercise and confirms.
                WithDialog<NewPCLink.LogBook.L_Filter>(() => Click(LeftItem(sm, 0).Controls[0]), f =>
                {
                    Assert.True(f._Items[SoftwareDefined.LeftFilterEnum.KET].Checked);
                    f._Items[SoftwareDefined.LeftFilterEnum.KET].Checked = false;
                    f._Items[SoftwareDefined.LeftFilterEnum.Exercise].Checked = false;
                    f.b_OK.PerformClick();
                });
                // OK stores exactly the changed choices, drops the ketone tab and hides the
                // exercise markers.
                Assert.False(Settings.Default.ActiveKET || Settings.Default.ActiveD_Exercise);
                Assert.True(Settings.Default.ActiveCHOL && Settings.Default.ActiveD_Carbs);
                Assert.Equal(6, Field<S_LeftTaps>(sm, "_LeftTaps").Controls.Count);
                Assert.False(Field<S_BGTrendChart>(sm, "_BGTrendChart")._Daily[1].IsVisible);

                // Cancel keeps the stored settings even though a box was unchecked.
                WithDialog<NewPCLink.LogBook.L_Filter>(() => Click(LeftItem(sm, 0).Controls[0]), f =>
                {
                    f._Items[SoftwareDefined.LeftFilterEnum.CHOL].Checked = false;
                    f.CancelButton.PerformClick();
                });
                Assert.True(Settings.Default.ActiveCHOL);
            }
        }

        [Fact]
        public void ChartImages_OnePerEnabledParameterInTabOrder()
        {
            using (Form host = new Form())
            {
                StatisticsMain sm = Open(host);
                // Turned off after loading, yet the images follow the current settings: five for
                // BG, KET, CHOL, TG and LAC.
                Settings.Default.ActiveUA = false;
                List<MemoryStream> trend = sm.getChartImage(ChartTypeEnum.Trend);
                Assert.Equal(5, trend.Count);
                // The first image is the BG trend chart at its on-screen size.
                using (Image img = Image.FromStream(trend[0]))
                    Assert.Equal(Field<S_BGTrendChart>(sm, "_BGTrendChart").zg.Size, img.Size);
                List<MemoryStream> sd = sm.getChartImage(ChartTypeEnum.StandardDay);
                Assert.Equal(5, sd.Count);
                // Building the images leaves the page on its chart view.
                Assert.Equal(StatisticsTypeEnum.Chart, sm.NowStatisticType);
            }
        }

        [Fact]
        public void TargetStatus_AtTheLimitsAndByTag()
        {
            // Setup makes this user's profile current; the limits below are its targets.
            Setup();
            // Both limits count as in range: 70 and 130 are Default, 69 is Low and 131 is High.
            Assert.Equal(RangeEnum.Default, Public_Function.GetTGStatus(MPParaTypeEnum.BG, 70, BGTagEnum.General));
            Assert.Equal(RangeEnum.Low, Public_Function.GetTGStatus(MPParaTypeEnum.BG, 69, BGTagEnum.General));
            Assert.Equal(RangeEnum.Default, Public_Function.GetTGStatus(MPParaTypeEnum.BG, 130, BGTagEnum.General));
            Assert.Equal(RangeEnum.High, Public_Function.GetTGStatus(MPParaTypeEnum.BG, 131, BGTagEnum.General));
            // The tag picks the range: 135 is above the before-meal limit of 130 but within the
            // after-meal limit of 140.
            Assert.Equal(RangeEnum.High, Public_Function.GetTGStatus(MPParaTypeEnum.BG, 135, BGTagEnum.AC));
            Assert.Equal(RangeEnum.Default, Public_Function.GetTGStatus(MPParaTypeEnum.BG, 135, BGTagEnum.PC));
            Assert.Equal(RangeEnum.Default, Public_Function.GetTGStatus(MPParaTypeEnum.KET, 18, BGTagEnum.General));   // 0.6 mmol/L
            Assert.Equal(RangeEnum.High, Public_Function.GetTGStatus(MPParaTypeEnum.KET, 20, BGTagEnum.General));      // 0.7 mmol/L
            Assert.Equal(RangeEnum.Default, Public_Function.GetTGStatus(MPParaTypeEnum.LAC, 15, BGTagEnum.General));   // 1.7 mmol/L against 0.3-2.4
            Assert.Equal(RangeEnum.High, Public_Function.GetTGStatus(MPParaTypeEnum.LAC, 23, BGTagEnum.General));      // 2.6 mmol/L
        }

        [Fact]
        public void StandardDeviation_OfNoneOneAndSeveralReadings()
        {
            double sd, avg;
            // No values returns false. One value gives SD 0 and that value as average.
            Assert.False(Public_Function.getStandardDeviation2(new List<double>(), out sd, out avg));
            Assert.True(Public_Function.getStandardDeviation2(new List<double> { 120 }, out sd, out avg));
            Assert.Equal((0.0, 120.0), (sd, avg));
            // The spread is the population form: for 2, 4, 6 the mean is 4, variance (4+0+4)/3 =
            // 2.667, SD 1.633.
            Assert.True(Public_Function.getStandardDeviation2(new List<double> { 2, 4, 6 }, out sd, out avg));
            Assert.Equal(1.633, sd, 3);
            // Percentage of the total, rounded, with the count in brackets: 2 of 3 gives 67%(2); a
            // zero total gives 0%(0) instead of dividing by zero.
            Assert.Equal("67%(2)", Public_Function.getTargetResult(3, 2));
            Assert.Equal("0%(0)", Public_Function.getTargetResult(0, 0));
        }

        [Fact]
        public void PeriodDates_EndTodayAndStepByThePeriod()
        {
            // Periods end today and count it: seven days start six days back, three months start
            // the day after the same date three months ago.
            Assert.Equal(DateTime.Today.AddDays(-6), Public_Function.getFromDate(DatePeriedEnum.seven_day));
            Assert.Equal(DateTime.Today.AddMonths(-3).AddDays(1), Public_Function.getFromDate(DatePeriedEnum.three_month));
            // A month-long period that starts on the 15th ends on the 14th of the next month.
            Assert.Equal(new DateTime(2024, 2, 14), Public_Function.getEndDate(DatePeriedEnum.one_month, new DateTime(2024, 1, 15)));
            Setup();
            Settings.Default.DatePeriod = (byte)DatePeriedEnum.fourteen_day;
            Settings.Default.QueryFromDay = new DateTime(2024, 3, 1);
            // Next moves a fourteen-day range starting on the 1st to days 15 through 28 of that
            // month.
            Public_Function.getActionFromDate(SoftwareDefined.QueryActionEnum.Next);
            Assert.Equal((new DateTime(2024, 3, 15), new DateTime(2024, 3, 28)), (Settings.Default.QueryFromDay, Settings.Default.QueryEndDay));
        }
    }
}
