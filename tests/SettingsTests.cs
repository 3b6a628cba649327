/*
 * Drives the settings page ST_Main through its pages the way a user does. Start repeats MainForm's
 * startup on a fresh database copy with one user, Ann, hosts ST_Main in a shown form and builds
 * its controls. From there the tests click tabs and buttons with Helpers.Click, type into
 * UC_MultipleTexbox boxes and read private fields by reflection. Results are checked in the
 * database through MainForm._DBObj and in Settings.Default, both static, and each Start replaces
 * or overwrites them. Dialogs answers the message boxes and file dialogs a click opens by polling
 * the open forms on a WinForms timer while the click runs. The TeleHealth test starts a local
 * gateway process with python3 and uploads to it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NewPCLink;
using NewPCLink.General;
using NewPCLink.Properties;
using NewPCLink.Setting;
using Xunit;
using static Tests.Helpers;


namespace Tests
{
    // The settings page (ST_Main) and its pages as MainForm creates them, on a copy of the built database with one user.
    public class SettingsTests
    {
        /// <summary>
        /// Covers instance members of every access. It is used to find the dialog's owner field and
        /// the private Select_BG method.
        /// </summary>
        static readonly BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static SettingsTests()
        {
            LoadFontAndTexts();
        }

        // What MainForm does at start (database, system definition, software settings, chosen user), then the settings page.
        static ST_Main Start(bool bolus = true, bool import = true, bool cloud = true)
        {
            // The pages read the database and the system definition through these MainForm
            // statics, so they must be set before ST_Main is created.
            DataBase db = OpenDatabase(CopyOfBuilt());
            MainForm._DBObj = db;
            MainForm._sysDefine = db.Query_SysDefine();
            Settings s = Settings.Default;
            (s.ActiveBolus, s.ActiveImport, s.ActiveCloud, s.BG_Unit, s.DateFormat, s.TimeFormat, s.LangNo, s.ActiveQC) = (bolus, import, cloud, (byte)0, "0", "0", 1, false);
            var user = new stUserProfile { UserID = "Ann", Birthday = new DateTime(1980, 5, 17) };   // system target ranges, as U_AddNewUser sets them
            // Copies each system target-range field into the stUserProfile field of the same name,
            // with "Fasting" renamed to "Fast". A field with no match is skipped by the ?., which
            // is why Ann's glucose low starts at 70.
            foreach (FieldInfo f in typeof(SysDefineClass.TargetRangeDV).GetFields())
                typeof(stUserProfile).GetField(f.Name.Replace("Fasting", "Fast"))?.SetValue(user, f.GetValue(MainForm._sysDefine.SysDefineTargetRange));
            db.UserProfile_add(user);
            // Ann becomes the chosen user that every page saves to.
            s.UserNo = db.FindUserNo("Ann");
            ST_Main st = new ST_Main();
            Form host = new Form { Size = new Size(1920, 1080) };          // MainForm's panel1
            host.Controls.Add(st);
            host.Show();
            // loadControls runs only after the page is inside a shown form; it builds the tabs and
            // the first page.
            st.loadControls();
            return st;
        }

        // A choice in a drop-down list as the user makes it.
        static void Choose(UC_Combobox2 c, string key)
        {
            // setSelect only changes the shown key. The private select delegate is what the
            // control calls on a user's choice, so invoking it runs the page's handler; if no
            // handler is attached, only the shown key changes.
            c.setSelect(key);
            Field<Delegate>(c, "select")?.DynamicInvoke(key);
        }

        static void Type(Control page, string box, string value) => Field<UC_MultipleTexbox>(page, box).setValue(value);

        /// <summary>
        /// Reads the box's private _Error flag, which a page sets on a box whose value it refuses.
        /// </summary>
        static bool Red(Control page, string box) => Field<bool>(Field<UC_MultipleTexbox>(page, box), "_Error");

        // Runs the action and answers the dialogs it opens: message boxes are read and closed, a file dialog gets the file.
        static List<string> Dialogs(Action act, string file = null)
        {
            var texts = new List<string>();
            // A WinForms timer ticks on the UI thread, so it still fires while a modal dialog runs
            // its own message loop inside act. Each tick checks every visible form.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (f is MyLink_Update.G_Tick_MessageBox)
                    {
                        Label l2 = Field<Label>(f, "lb_Message2");
                        // Records the first message, followed by a colon and the second message
                        // when that label is visible, then closes the box so act can continue.
                        texts.Add(Field<Label>(f, "lb_Message").Text + (l2.Visible ? ":" + l2.Text : ""));
                        f.Close();
                    }
                    else if (f.GetType().GetField("owner", Any)?.GetValue(f) is FileDialog d)
                    {
                        Field<ComboBox>(d, "fileNameComboBox").Text = file;
                        Field<Button>(d, "openSaveButton").PerformClick();
                    }
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        /// <summary>
        /// Orders the tabs from top to bottom, so index 0 is the top tab. Tab names carry a
        /// four-character prefix, which the tests drop with Substring(4).
        /// </summary>
        static ST_TabItems[] Tabs(ST_Main st) => st.Controls.OfType<ST_TabItems>().OrderBy(t => t.Top).ToArray();

        /// <summary>
        /// p_Result holds exactly one control, the current page; Single throws if it holds none or
        /// several.
        /// </summary>
        static Control Page(ST_Main st) => Field<Panel>(st, "p_Result").Controls.Cast<Control>().Single();

        [Fact]
        public void Tabs_FollowTheFeatureSettingsAndOpenTheirPages()
        {
            ST_Main st = Start();
            Assert.Equal(new[] { "Target", "Display", "Bolus", "Manual", "TeleHealth", "About" }, Tabs(st).Select(t => t.Name.Substring(4)));
            // The page first shown is the target range, before any tab is clicked.
            Assert.IsType<ST_TargetRange>(Page(st));
            var pages = new[] { typeof(ST_Display), typeof(ST_Bolus), typeof(ST_Manual), typeof(ST_TeleHealth), typeof(ST_About), typeof(ST_TargetRange) };
            foreach (int i in new[] { 1, 2, 3, 4, 5, 0 })
            {
                Click(Tabs(st)[i]);
                // pages[(i + 5) % 6] maps tab i to its page: tab 1 gives pages[0], ST_Display, and
                // tab 0 gives pages[5], ST_TargetRange.
                Assert.Equal(pages[(i + 5) % 6], Page(st).GetType());
            }
            // After the last click, only the Target tab is marked active.
            Assert.Equal("Target", Tabs(st).Single(t => Field<bool>(t, "_isActive")).Name.Substring(4));

            st = Start(bolus: true, import: false, cloud: false);
            // With import and cloud off, the Manual and TeleHealth tabs are gone.
            Assert.Equal(new[] { "Target", "Display", "Bolus", "About" }, Tabs(st).Select(t => t.Name.Substring(4)));
        }

        [Fact]
        public void TargetRange_IsSavedConvertedAndRefusedOutsideTheRules()
        {
            ST_Main st = Start();
            ST_TargetRange tr = Field<ST_TargetRange>(st, "_TargetRange");
            Assert.Equal("70", Field<UC_MultipleTexbox>(tr, "utb_BG_L").getValue());
            Type(tr, "utb_BG_L", "80");
            Type(tr, "utb_BG_R", "140");
            Assert.Equal(new[] { "Saved successfully." }, Dialogs(() => Click(Field<PictureBox>(tr, "pb_Ok"))));
            stUserProfile u = MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString());
            // Saving in mg/dL also stores the mmol/L values: 80 becomes 4.4 and 140 becomes 7.8.
            Assert.Equal((80, 140, 4.4m, 7.8m), (u.TG_BGGen_Lo, u.TG_BGGen_Hi, u.TG_BGGen_Lo_1, u.TG_BGGen_Hi_1));

            // Select_BG is the handler behind the unit list. Calling it directly switches the page
            // without the combo box, and the two boxes are converted.
            var select = typeof(ST_TargetRange).GetMethod("Select_BG", Any);
            select.Invoke(tr, new object[] { "1" });                      // mmol/L
            Assert.Equal(("4.4", "7.8"), (Field<UC_MultipleTexbox>(tr, "utb_BG_L").getValue(), Field<UC_MultipleTexbox>(tr, "utb_BG_R").getValue()));
            Assert.Single(Dialogs(() => Click(Field<PictureBox>(tr, "pb_Ok"))));
            // Saving while the page shows mmol/L sets the program-wide BG_Unit to 1.
            Assert.Equal(1, Settings.Default.BG_Unit);
            select.Invoke(tr, new object[] { "0" });
            // Back in mg/dL, 7.8 becomes 141, not the 140 first typed, so each unit switch
            // converts the shown value again.
            Assert.Equal(("80", "141"), (Field<UC_MultipleTexbox>(tr, "utb_BG_L").getValue(), Field<UC_MultipleTexbox>(tr, "utb_BG_R").getValue()));

            Type(tr, "utb_BG_L", "150");                                  // low above high
            Assert.Equal(new[] { "Failed.:please correct the values marked in red" }, Dialogs(() => Click(Field<PictureBox>(tr, "pb_Ok"))));
            // With 150 over 141, the high box is the one marked red.
            Assert.True(Red(tr, "utb_BG_R"));
            Type(tr, "utb_BG_L", "10");                                   // under the system's 20 mg/dL
            Assert.Single(Dialogs(() => Click(Field<PictureBox>(tr, "pb_Ok"))));
            Assert.True(Red(tr, "utb_BG_L"));
            // The refused save left the stored low at the last saved 80.
            Assert.Equal(80, MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString()).TG_BGGen_Lo);

            Type(tr, "utb_BG_L", "");                                     // a cleared box: the unit list is refused
            Choose(Field<UC_Combobox2>(tr, "uC_BG"), "1");
            Assert.True(Red(tr, "utb_BG_L"));
            // The unit change is refused: the list keeps key "0", and the high box keeps 141
            // unconverted.
            Assert.Equal(("0", "141"), (Field<string>(Field<UC_Combobox2>(tr, "uC_BG"), "_SelectKey"), Field<UC_MultipleTexbox>(tr, "utb_BG_R").getValue()));
        }

        [Fact]
        public void TargetRange_UnitConversionsBothWays()
        {
            // Start sets the MainForm statics that a new ST_TargetRange needs. The to-mmol
            // converters are instance methods and the to-mg/dL ones are static.
            Start();
            var tr = new ST_TargetRange();
            // A round trip need not return the start value: 100 mg/dL gives 5.6, and 5.6 gives
            // back 101.
            Assert.Equal((5.6m, 101m), (tr.BGmgdLTommol(100), ST_TargetRange.BGmmolTomgdL(5.6m)));
            Assert.Equal((5.2m, 202m), (tr.CholemgdLTommol(200), ST_TargetRange.CholemmolTomgdL(5.2m)));
            Assert.Equal((297m, 5.0m), (tr.UAmgdLTommol(5.0m), ST_TargetRange.UAmmolTomgdL(297)));
            Assert.Equal((1.69m, 150m), (tr.TGmgdLTommol(150), ST_TargetRange.TGmmolTomgdL(1.69m)));
        }

        [Fact]
        public void Display_DateTimeFormatsQcAndLanguageRule()
        {
            ST_Main st = Start();
            // Tab 1 is Display.
            Click(Tabs(st)[1]);
            var d = (ST_Display)Page(st);
            Choose(Field<UC_Combobox2>(d, "uC_Date"), "1");
            Choose(Field<UC_Combobox2>(d, "uC_Time"), "1");
            // pb_QC toggles QC display, which Start left off, so this click turns it on.
            Click(Field<PictureBox>(d, "pb_QC"));
            Assert.Equal(new[] { "Saved successfully." }, Dialogs(() => Click(Field<PictureBox>(d, "pb_Ok"))));
            Assert.Equal(("1", "1", true), (Settings.Default.DateFormat, Settings.Default.TimeFormat, Settings.Default.ActiveQC));
            // Format "1" puts the day before the month and uses a 12-hour clock: 13:05 shows as
            // 01:05 PM.
            Assert.Equal("07/03/2024 01:05 PM", Public_Function.getDateTrans(new DateTime(2024, 3, 7, 13, 5, 0)) + " " + Public_Function.getTimeTrans(new DateTime(2024, 3, 7, 13, 5, 0)));
            string date = "", time = ""; int lang = 0; bool qc = false;
            // The same settings are also written to the database, with language 1 unchanged.
            MainForm._DBObj.Read_SoftwareSetting(ref date, ref time, ref lang, ref qc);
            Assert.Equal(("1", "1", 1, true), (date, time, lang, qc));
            // control-solution readings are listed only while QC display is on
            int no = Settings.Default.UserNo;
            MainForm._DBObj.MRecords_Insert(new List<stMRecords> { new stMRecords { UserNo = no, mDate = "2024.03.06", mTime = "08:00:00", Para1Value = "100", MeterTag = "3", LastImport = eLastImport.Last_Import } }, false);
            // While QC display is on, the tag "3" control-solution reading appears in the import
            // list.
            Assert.Single(MainForm._DBObj.getListImport(no));
            // A second click turns QC off again; after saving, the same reading is no longer
            // listed.
            Click(Field<PictureBox>(d, "pb_QC"));
            Dialogs(() => Click(Field<PictureBox>(d, "pb_Ok")));
            Assert.Empty(MainForm._DBObj.getListImport(no));
            // German offers only the 24-hour clock
            Choose(Field<UC_Combobox2>(d, "uC_Lang"), "2");
            // Choosing language 2 on the page, without saving, resets the page's time key to "0"
            // and leaves a single entry in the time list.
            Assert.Equal("0", Field<string>(d, "_Time"));
            Assert.Single(Field<List<string[]>>(Field<UC_Combobox2>(d, "uC_Time"), "_Items"));
        }

        // The calculator as the bolus page opens it; returns the recommended dose or the warning.
        static string Calculate(ST_Log_Bolus log, string bg, string carbs, string dose, int minutesAgo)
        {
            Type(log, "utb_Current", bg);
            Type(log, "utb_Intake", carbs);
            if (dose != null)                                                         // null: the previous dose as the calculator loaded it
            {
                Type(log, "utb_Dose", dose);
                // The dose time is set only with a typed dose, minutesAgo minutes before now.
                Field<DateTimePicker>(log, "picker_Time").Value = DateTime.Now.AddMinutes(-minutesAgo);
            }
            List<string> msg = Dialogs(() => Click(Field<PictureBox>(log, "pb_Calculate")));
            // A warning arrives as one message box. With no box, the result is the recommended
            // dose on the l_NeedDose label; more than one box makes Single throw.
            return msg.Count > 0 ? msg.Single() : Field<Label>(log, "l_NeedDose").Text;
        }

        [Fact]
        public void Bolus_SettingsSavedAndCalculatorGivesTheDose()
        {
            ST_Main st = Start();
            Click(Tabs(st)[2]);
            var b = (ST_Bolus)Page(st);
            foreach (var (box, v) in new[] { ("utb_MaxDose", "10"), ("utb_DIA", "3"), ("utb_ISF", "40"), ("utb_ICR", "10"), ("utb_Target", "120") })
                Type(b, box, v);
            Assert.Equal(new[] { "Saved successfully." }, Dialogs(() => Click(Field<PictureBox>(b, "pb_Ok"))));
            stUserProfile u = MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString());
            // The target is stored multiplied by 1000: 120 typed is saved as 120000.
            Assert.Equal((10f, 3f, 40f, 10f, 120000), (u.B_MaxDose, u.B_DIA, u.B_ISF, u.B_ICR, u.B_BGTarget));
            Type(b, "utb_ICR", "0");
            Assert.Single(Dialogs(() => Click(Field<PictureBox>(b, "pb_Ok"))));
            Assert.True(Red(b, "utb_ICR"));
            // The refused ICR of 0 leaves the saved 10.
            Assert.Equal(10f, MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString()).B_ICR);

            Click(Field<PictureBox>(b, "pb_Calculator"));
            var log = Field<ST_Log_Bolus>(st, "_Log_Bolus");
            Assert.Contains(log, st.Controls.Cast<Control>());
            // The calculator replaces both the page and the tabs: ST_Main holds _Log_Bolus
            // directly and no tab is left.
            Assert.Empty(Tabs(st));
            // The target and its unit label come from Ann's saved profile.
            Assert.Equal("120", Field<UC_MultipleTexbox>(log, "utb_Target").getValue());
            Assert.Equal("mg/dL", Field<Label>(log, "l_mgdl1").Text);
            Assert.Equal("8", Calculate(log, "200", "60", "0", 0));                  // 60/10 + (200-120)/40
            Type(log, "utb_Target", "100");
            Assert.Equal("8.5", Calculate(log, "200", "60", "0", 0));                // the target as entered: 60/10 + (200-100)/40
            Click(Field<PictureBox>(log, "pb_Back"));
            // Back shows the very same bolus page object.
            Assert.Same(b, Page(st));
            // A lower index in a Controls collection puts a control further in front, so the tabs
            // are drawn over p_Result.
            Assert.True(st.Controls.IndexOf(Tabs(st)[0]) < st.Controls.IndexOf(Field<Panel>(st, "p_Result")));   // tabs above the page
        }

        [Fact]
        public void Bolus_FormulaWithInsulinOnBoardAndItsRefusals()
        {
            ST_Main st = Start();
            // Writes the bolus settings straight to the profile: maximum dose 10, action time 3
            // hours, ISF 40, ICR 10, target 120 stored as 120000.
            MainForm._DBObj.setUserProfile_Bolus(Settings.Default.UserNo.ToString(), 10, 3, 40, 10, 120000);
            DateTime given = DateTime.Now.AddMinutes(-10);                            // 2.5 U logged 10 minutes ago
            // A DailyType "3" rapid-insulin entry is the previous dose; the calculator loads it
            // into utb_Dose.
            MainForm._DBObj.Insert_DailyRecord(new DataBase.Daily { UserNo = Settings.Default.UserNo, mDate = given.ToString("yyyy.MM.dd"), mTime = given.ToString("HH:mm:ss"), DailyType = "3", mValue = 2.5, InjectType = "0", MedicationName = "Rapid" });
            // Because this entry belongs to UserNo + 1, the calculator must still show Ann's 2.5
            // U.
            MainForm._DBObj.Insert_DailyRecord(new DataBase.Daily { UserNo = Settings.Default.UserNo + 1, mDate = given.AddDays(1).ToString("yyyy.MM.dd"), mTime = "08:00:00", DailyType = "0", mValue = 30 });   // another user's later meal
            Click(Tabs(st)[2]);
            Click(Field<PictureBox>(Page(st), "pb_Calculator"));
            var log = Field<ST_Log_Bolus>(st, "_Log_Bolus");
            // The calculator counts minutes within the day: a dose given before midnight is refused.
            Func<int, string, string> today = (minutesAgo, dose) => DateTime.Now.TimeOfDay.TotalMinutes >= minutesAgo ? dose : "Out of range. Please check.";
            // The base dose in the following checks is 60/10 + (200-120)/40 = 8 U, from which the
            // insulin on board is subtracted.
            Assert.Equal("2.5", Field<UC_MultipleTexbox>(log, "utb_Dose").getValue());
            Assert.Equal(today(10, "5.5"), Calculate(log, "200", "60", null, 0));      // 6 + 2 - 2.5 U x 0.989 on board
            // 8 - 5 x 0.711 = 4.445, shown as 4.4.
            Assert.Equal(today(60, "4.4"), Calculate(log, "200", "60", "5", 60));     // before the peak: 5 U x 0.711 on board
            // 8 - 5 x 0.556 = 5.22, shown as 5.2.
            Assert.Equal(today(75, "5.2"), Calculate(log, "200", "60", "5", 75));     // at the peak (75 min): 5 U x 0.556
            // 8 - 5 x 0.175 = 7.125, shown as 7.1.
            Assert.Equal(today(120, "7.1"), Calculate(log, "200", "60", "5", 120));   // after it: 5 U x 0.175
            // 200 minutes lies beyond the 3-hour action time, so nothing is subtracted and the
            // dose is the full 8.
            Assert.Equal(today(200, "8"), Calculate(log, "200", "60", "5", 200));     // action time over
            // 100/10 + (400-120)/40 = 17 U, above the maximum of 10.
            Assert.Equal("The dose is above the maximum dose.", Calculate(log, "400", "100", "0", 0));
            Assert.Equal("No bolus is recommended.", Calculate(log, "60", "60", "0", 0));
            // Empty carbohydrates are refused with a warning.
            Assert.Contains("Please check", Calculate(log, "200", "", "0", 0));
            Settings.Default.BG_Unit = 1;                                  // mmol/L: 11.1 x 18 = 199.8
            Click(Field<PictureBox>(log, "pb_Back"));
            Click(Field<PictureBox>(Page(st), "pb_Calculator"));                      // the target again from the profile, in mmol/L
            // 60/10 + (199.8-120)/40 = 7.995, shown as 8.
            Assert.Equal("8", Calculate(log, "11.1", "60", "0", 0));
        }

        // A CSV as the phone app exports it: header, rows, the app version in the last column.
        static string Csv(string header, string version)
        {
            string file = Path.Combine(Temp.Folder(), "export.csv");
            // The second row has the value HI with a raw 600.00 and an empty note; both rows end
            // with the given app version.
            File.WriteAllText(file, header + "\n" +
                $"1,2024-03-05,08:30:00,BG,120,mg/dL,AC,120.00,4289A00000000001,before breakfast,{version}\n" +
                $"2,2024-03-05,12:00:00,BG,HI,mg/dL,PC,600.00,4289A00000000001,,{version}\n");
            return file;
        }

        [Fact]
        public void ManualImport_ReadsThePhoneAppCsvAndGatesHeaderAndVersion()
        {
            ST_Main st = Start();
            int no = Settings.Default.UserNo;
            List<stMRecords> home = null;
            // Records the list the page hands to the home page, but only for Ann; any other user
            // gives null.
            st.Go2HomePage += (list, user) => home = user == no ? list : null;
            Click(Tabs(st)[3]);
            // pb_StepThree is the import button on the Manual page. It opens the file dialog that
            // Dialogs fills with the CSV path.
            PictureBox import = Field<PictureBox>(Page(st), "pb_StepThree");
            const string header = "No,Date,Time,Type,Value,Unit,Period,RawValue,MeterSN,Note,AppVersion";
            // A header with Hour in place of Time is refused, even with the version I_1.4.9.
            Assert.Equal(new[] { "Wrong format." }, Dialogs(() => Click(import), Csv(header.Replace("Time", "Hour"), "I_1.4.9")));
            Assert.Equal(new[] { "Wrong format." }, Dialogs(() => Click(import), Csv(header, "I_1.4.8")));
            // Versions I_1.4.8 and A_1.2.8 are refused.
            Assert.Equal(new[] { "Wrong format." }, Dialogs(() => Click(import), Csv(header, "A_1.2.8")));
            Assert.Null(home);
            // Refused files raise no Go2HomePage and store nothing.
            Assert.Empty(MainForm._DBObj.getListImport(no));

            Assert.Equal(new[] { "Import successful." }, Dialogs(() => Click(import), Csv(header, "A_1.2.9")));
            Assert.Equal(2, home.Count);
            var rows = MainForm._DBObj.getListNeedUpload(no).OrderBy(r => r.mTime).ToList();
            // The date's dashes become dots, the AC period becomes MeterTag "1", ValueRange is "0"
            // and the note is kept.
            Assert.Equal(("2024.03.05", "08:30:00", "120", "1", "0", "before breakfast"), (rows[0].mDate, rows[0].mTime, rows[0].Para1Value, rows[0].MeterTag, rows[0].ValueRange, rows[0].Notes));
            // HI is stored as its raw 600, with MeterTag "2" for PC and ValueRange "2".
            Assert.Equal(("600", "2", "2", "4289A00000000001"), (rows[1].Para1Value, rows[1].MeterTag, rows[1].ValueRange, rows[1].SN));
        }

        [Fact]
        public void TeleHealth_UploadsNewReadingsToTheGatewayOnce()
        {
            ST_Main st = Start();
            // FreePort gives a port with nothing listening on it yet, so the first upload has no
            // server to reach.
            int no = Settings.Default.UserNo, port = Temp.FreePort();
            string store = Temp.Folder();
            MainForm._DBObj.MRecords_Insert(new List<stMRecords> {
                new stMRecords { UserNo = no, mDate = "2024.03.05", mTime = "08:30:00", Para1Value = "120", SN = "4289A00000000001", LastImport = eLastImport.Last_Import },
                new stMRecords { UserNo = no, mDate = "2024.03.05", mTime = "12:00:00", Para1Value = "180", SN = "4289A00000000001", LastImport = eLastImport.Last_Import } }, false);
            Click(Tabs(st)[4]);
            var page = (ST_TeleHealth)Page(st);
            // The page starts on order "2" with its stored URL, which is then replaced by one on
            // the free port.
            Assert.Equal(("2", "http://127.0.0.1:8765/"), (Field<string>(page, "_Order"), Field<TextBox>(page, "tb_URL").Text));   // the 'Other' row
            Field<TextBox>(page, "tb_URL").Text = $"http://127.0.0.1:{port}/";
            PictureBox upload = Field<PictureBox>(page, "pb_Upload");
            Assert.Equal(new[] { "The gateway cannot be reached." }, Dialogs(() => Click(upload)));
            // The failed upload leaves both readings waiting to be uploaded.
            Assert.Equal(2, MainForm._DBObj.getListNeedUpload(no).Count);

            // Starts gateway.py with python3, a store folder and the port. The script's path comes
            // from Temp.Repo.
            Process gateway = Process.Start(new ProcessStartInfo("python3", $"{Temp.Repo}/stubs/CloudGateway/gateway.py {store} --port {port}") { UseShellExecute = false });
            try
            {
                // Waits up to 100 x 100 ms, ten seconds in all, for the gateway to listen.
                for (int i = 0; i < 100 && !Temp.Listening(port); i++)
                    Thread.Sleep(100);
                Assert.Equal(new[] { "2 record(s) uploaded." }, Dialogs(() => Click(upload)));
                // Each reading becomes one file in the store, and the readings are sent as XML
                // with a Value element.
                Assert.Equal(2, Directory.GetFiles(store).Length);
                Assert.Contains("<Value>180</Value>", string.Join("", Directory.GetFiles(store).Select(File.ReadAllText)));
                // A second upload finds nothing, so the first one marked both readings as
                // uploaded.
                Assert.Equal(new[] { "No new records to upload." }, Dialogs(() => Click(upload)));
                // The typed URL is saved to the second CloudURL row.
                Assert.Equal($"http://127.0.0.1:{port}/", MainForm._DBObj.QueryCloudURL().Rows[1]["URL"].ToString());
            }
            finally { gateway.Kill(); }
        }
    }
}
