// Tests of the Home page (H_Home with its Meter_Connect, as MainForm joins them) downloading the stand-in meter.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NewPCLink;
using NewPCLink.General;
using NewPCLink.HOME;
using NewPCLink.Properties;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other. These tests all set
    /// static MainForm fields, Settings.Default and a process-wide environment variable, so running
    /// them at the same time would overwrite each other's state.
    /// </summary>
    [Collection("Meter")]
    public class HomeTests : IDisposable
    {
        /// <summary>
        /// Lines that give the meter a way to be reached: a BLE name plus its MAC, a HID vendor and
        /// product id, or a serial port. A test lists the ones its meter answers on before its
        /// project and record lines.
        /// </summary>
        const string BLE = "ble_name TD4289 BLE", MAC = "mac C0FFEE428901", HID = "hid 10C4:EA80", COM = "serial_port COM5";

        /// <summary>
        /// The file the page's meter connection reads. Start sets it, Meter rewrites it, and the
        /// two-meter test points it at a second file.
        /// </summary>
        string meterFile;
        Form form;
        H_Home home;
        /// <summary>
        /// user is the number the database gave the one test profile. MsgReads counts how often the
        /// page raises LoadMsgRead.
        /// </summary>
        int user, MsgReads;
        /// <summary>Texts of the dialogs shown, in order; each is answered with the next of Answers (else OK).</summary>
        readonly List<string> Shown = new List<string>();
        /// <summary>
        /// Run's timer dequeues one answer for each modal dialog it meets. Once the queue is empty,
        /// every further dialog gets OK.
        /// </summary>
        readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        /// <summary>The item chosen in a dialog's list.</summary>
        int Pick;

        /// <summary>
        /// Runs once, before the first test of the class needs the loaded fonts and texts, so they
        /// are not loaded again for every test instance.
        /// </summary>
        static HomeTests()
        {
            LoadFontAndTexts();
        }

        /// <summary>A database copy with one user, the meter file (project 4289 with the given lines) and the Home page as MainForm makes it.</summary>
        void Start(string userTargets, params string[] meter)
        {
            // Every Start works on its own copy of the built database, so records, profiles and
            // connections stored by one test are not seen by the next.
            string db = CopyOfBuilt();
            // Makes submodel B of project 4100 supported while submodel A stays unsupported, which
            // the unsupported/empty test relies on.
            Sql(db, "INSERT INTO SupportMeter VALUES('4100B', 'Meter 4100 B')");
            MainForm._DBObj = OpenDatabase(db);
            MainForm._sysDefine = MainForm._DBObj.Query_SysDefine();
            // userTargets must be two integers separated by one space; "70 180" gives a Gen low of
            // 70 and a high of 180. AC and PC are fixed at 70-130 and 90-180, the same as the
            // meter file's, so only Gen can differ.
            string[] t = userTargets.Split(' ');
            MainForm._DBObj.UserProfile_add(new stUserProfile { UserID = "Ann", TG_BGGen_Lo = int.Parse(t[0]), TG_BGGen_Hi = int.Parse(t[1]), TG_BGAC_Lo = 70, TG_BGAC_Hi = 130, TG_BGPC_Lo = 90, TG_BGPC_Hi = 180 });
            // The profile is read back from the database after the insert, so
            // MainForm._User_Profile holds the stored values the page will compare with the meter.
            user = MainForm._DBObj.FindUserNo("Ann");
            MainForm._User_Profile = MainForm._DBObj.getUserProfile(user.ToString());
            // With no saved connection the page looks for the meter in its own order. Tests that
            // want a saved way set _UserConnect after Start.
            MainForm._UserConnect = null;
            // Settings.Default outlives a test, so these two are reset each time; the BLE test
            // changes the BG unit through the meter.
            Settings.Default.ActiveQC = false;
            Settings.Default.BG_Unit = 0;
            meterFile = Path.Combine(Temp.Folder(), "meter.txt");
            Meter(meter);
            // Set before any download so the connection reads this file. The two-meter test later
            // replaces it with two paths joined by Path.PathSeparator.
            Environment.SetEnvironmentVariable("TELDALOR_METER_FILE", meterFile);
            home = new H_Home();
            // The handlers are attached before UC_Home_init, so anything raised during it is
            // caught. Go2StartingPage is recorded in Shown so it keeps its place among the dialog
            // texts.
            home.LoadMsgRead += () => MsgReads++;
            home.event_Go2StartingPage += () => Shown.Add("Go2StartingPage");
            // The form is shown because a control's Visible reads false while its parent is
            // hidden, and Run decides that a download has ended from pb_Download.Visible.
            form = new Form { Size = new Size(1900, 760) };
            form.Controls.Add(home);
            form.Show();
            // Null records and user -1 start the page with nothing handed over; the first test
            // later passes records and a user number here.
            home.UC_Home_init(null, -1);
        }

        /// <summary>Writes the meter file: submodel A, serial, clock, mg/dL, dd-mm-yyyy, 24 h and targets 70-180/70-130/90-180, then these lines.</summary>
        void Meter(params string[] lines)
        {
            // The fixed lines are written first and the test's lines after them, so a test's own
            // "unit" or "target" line follows the default one.
            File.WriteAllLines(meterFile, new[] { "submodel A", "serial 42891A000123", "clock 2024-05-01 08:30:00", "unit BG mg/dL",
                "date_format dd-mm-yyyy", "time_format 24h", "target Gen 70 180", "target AC 70 130", "target PC 90 180" }.Concat(lines));
        }

        public void Dispose()
        {
            // The page's watch is stopped before the form that holds the page is closed and
            // disposed.
            home.event_Watch_stop();
            form.Close();
            form.Dispose();
        }

        /// <summary>Runs a page action and pumps the UI until the download it started has ended, answering the dialogs it shows.</summary>
        void Run(Action action)
        {
            // A Windows Forms timer ticks on the UI thread, inside the DoEvents loop below and
            // inside a modal dialog's own message loop. That lets it answer dialogs while action()
            // or the download is blocked in ShowDialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because setting DialogResult closes the form and
                // changes Application.OpenForms while it would otherwise still be enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // A dialog is recorded as its label texts followed by its list items, all
                    // joined by spaces. Tests strip a leftover "label1" before comparing.
                    Shown.Add(string.Join(" ", All(f).OfType<Label>().Select(l => l.Text).Concat(All(f).OfType<ListBox>().SelectMany(l => l.Items.Cast<object>().Select(i => l.GetItemText(i))))));
                    // Every list in the dialog gets index Pick before the answer is set, so a
                    // chooser returns that item; Pick defaults to 0, the first item.
                    All(f).OfType<ListBox>().ToList().ForEach(l => l.SelectedIndex = Pick);
                    f.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                }
            };
            timer.Start();
            // action may block inside a dialog until the timer answers it.
            action();
            // The wait ends when pb_Download is visible, or after 60 seconds. If it is already
            // visible when action returns, there is no waiting.
            Control button = home.Controls["pb_Download"];
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!button.Visible && DateTime.Now < end)
            {
                // DoEvents lets the page's updates and the timer's ticks run, and the short sleep
                // keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The timer stops before the assertion, so it stops even when the download timed out.
            timer.Stop();
            Assert.True(button.Visible, "download did not end");
        }

        /// <summary>
        /// Walks the tree depth-first, each control before its descendants, so labels and lists
        /// nested in panels are found.
        /// </summary>
        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>
        /// Invokes the private click handler through Call with a null sender and null event
        /// arguments.
        /// </summary>
        void Download() { Run(() => Call(home, "pb_Download_Click", null, null)); }

        /// <summary>Date and value of the rows the download list shows.</summary>
        List<string> Listed()
        {
            // Uses the first grid in the page's tree. Rows whose first cell has no Tag are
            // skipped, and cells 1, 2 and 5 give strings like "30/04/2024 07:05 260".
            DataGridView g = All(home).OfType<DataGridView>().First();
            return g.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Tag != null).Select(r => r.Cells[1].Value + " " + r.Cells[2].Value + " " + r.Cells[5].Value).ToList();
        }

        /// <summary>
        /// Counts this user's stored records dated from 2000-01-01 to today, the range every record
        /// in these tests falls in.
        /// </summary>
        int Stored() { return MainForm._DBObj.Query_MPRecords_forLogBook(user, new DateTime(2000, 1, 1), DateTime.Today).Rows.Count; }

        /// <summary>
        /// Matching is by prefix, so "target Gen" picks only the Gen target and not the AC or PC
        /// lines.
        /// </summary>
        static string[] Lines(string file, string key) { return File.ReadAllLines(file).Where(l => l.StartsWith(key)).ToArray(); }

        [Fact]
        public void Hid_download_stores_and_lists_records_then_only_new_ones()
        {
            Start("70 180", HID, "project 4289", "record 2024-04-29 07:10 BG 95 AC", "record 2024-04-30 07:05 BG 260 AC", "record 2024-04-29 12:40 BG 182 PC");
            Download();
            Assert.Equal(new[] { "30/04/2024 07:05 260", "29/04/2024 12:40 182", "29/04/2024 07:10 95" }, Listed());
            Assert.Equal(3, Stored());
            // The download sets the meter clock to today.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Lines(meterFile, "clock")[0].Split(' ')[1]);    // the meter clock is set
            Assert.Equal("1", Settings.Default.DateFormat);                                                   // dd-mm-yyyy from the meter
            // The saved HID way keeps the ids from "hid 10C4:EA80" with a comma in place of the
            // colon.
            Assert.Equal("10C4,EA80", MainForm._DBObj.getUserConnect(user).ConNote);
            Assert.Single(MainForm._DBObj.getAllMsg(user));                                                   // one reading over 240 mg/dL
            // "Import successful." is the only dialog this first download shows.
            Assert.Equal(new[] { "Import successful." }, Shown.Select(m => m.Replace("label1", "").Trim()));

            // Appending one record and downloading again lists only it, and the stored count rises
            // from 3 to 4, so nothing is stored twice.
            File.AppendAllLines(meterFile, new[] { "record 2024-05-01 08:00 BG 120 Gen" });
            Download();
            Assert.Equal(new[] { "01/05/2024 08:00 120" }, Listed());                                        // the bookmark stops at the last download
            Assert.Equal(4, Stored());

            // The handed-over record uses the stored formats: a yyyy.MM.dd date and an HH:mm:ss
            // time.
            List<stMRecords> manual = new List<stMRecords> { new stMRecords { UserNo = user, mDate = "2024.05.02", mTime = "09:15:00", Para1Value = "101", MeterTag = "0", ValueRange = "0", datetime = new DateTime(2024, 5, 2, 9, 15, 0) } };
            home.UC_Home_init(manual, user);                                                                  // a manual import hands its records over
            Assert.Equal(new[] { "02/05/2024 09:15 101" }, Listed());
            home.UC_Home_init(manual, user + 1);                                                              // another user's: this user's last download
            Assert.Equal(new[] { "01/05/2024 08:00 120" }, Listed());
        }

        [Fact]
        public void Ble_download_with_differing_targets_lets_the_user_choose()
        {
            // Gen 80-150 differs from the meter's 70-180, so the page asks which to keep. The
            // later "unit BG mmol/L" line makes the meter report mmol/L.
            Start("80 150", BLE, MAC, "paired yes", "project 4289", "unit BG mmol/L", "record 2024-04-29 07:10 BG 90 AC");
            // The saved BLE way holds the MAC without its prefix, the same way the last test
            // checks it after import.
            MainForm._UserConnect = new stUserConnect { UserNo = user, ConWay = ConWay_Status.BLE, ConNote = "C0FFEE428901" };
            Answers.Enqueue(DialogResult.No);                               // keep the meter's
            Download();
            // 90 mg/dL divided by 18 gives 5 mmol/L, shown as "5".
            Assert.Equal(new[] { "29/04/2024 07:10 5" }, Listed());          // mmol/L, the unit read from the meter
            Assert.Equal(NewMSChart.Define.UnitEnum.mmol_L, MainForm._DBObj.getUserProfile(user.ToString()).BGUnit);
            // The target dialog, the first one shown, quotes the meter's Gen range.
            Assert.Contains("70-180", Shown[0]);
            // Answering No makes the profile take the meter's 70-180 and leaves the meter's target
            // line as it was.
            Assert.Equal((70, 180), (MainForm._User_Profile.TG_BGGen_Lo, MainForm._User_Profile.TG_BGGen_Hi));
            Assert.Equal("target Gen 70 180", Lines(meterFile, "target Gen")[0]);

            // Stores a Gen target of 80-150 again, so it differs from the meter once more. The
            // profile is reloaded because the page reads MainForm._User_Profile.
            MainForm._DBObj.setUserProfile_TargetRange("Ann", 150, 80, 130, 70, 180, 90);
            MainForm._User_Profile = MainForm._DBObj.getUserProfile(user.ToString());
            File.AppendAllLines(meterFile, new[] { "record 2024-05-01 08:00 BG 120 Gen" });
            Answers.Enqueue(DialogResult.Yes);                              // keep the software's
            Download();
            // Answering Yes writes the software's 80-150 to the meter.
            Assert.Equal("target Gen 80 150", Lines(meterFile, "target Gen")[0]);
            Assert.Equal(2, Stored());
        }

        [Fact]
        public void Serial_download_by_the_system_order_saves_the_port()
        {
            // Only a serial port answers, so the page finds the meter by its own order.
            Start("70 180", COM, "baud 9600", "project 4289", "record 2024-04-29 07:10 BG 95 AC", "record 2024-04-29 12:40 BG 182 PC");
            Download();
            Assert.Equal(2, Stored());
            stUserConnect uc = MainForm._DBObj.getUserConnect(user);
            // Only the port number "5" of COM5 is saved, with the RS232 way.
            Assert.Equal((ConWay_Status.RS232, "5"), (uc.ConWay, uc.ConNote));
        }

        [Fact]
        public void Unsupported_absent_and_empty_meters_get_their_message()
        {
            // Project 4100 with the default submodel A answers on HID and BLE, and a HID way is
            // saved.
            Start("70 180", HID, BLE, MAC, "paired yes", "project 4100", "record 2024-04-29 07:10 BG 95 AC");
            MainForm._UserConnect = new stUserConnect { UserNo = user, ConWay = ConWay_Status.HID, ConNote = "10C4,EA80" };
            Download();                                                     // 4100 A: not in SupportMeter (4289, 4277, 4100B)
            // Meter rewrites the whole file, so the old record is gone; "submodel B" follows the
            // default "submodel A".
            Meter(HID, BLE, MAC, "paired yes", "project 4100", "submodel B"); // 4100 B: supported, no records
            Download();
            Assert.Equal(ConWay_Status.HID, MainForm._DBObj.getUserConnect(user).ConWay);   // the saved way still comes first
            Meter();                                                        // no "project" line: no meter
            Download();
            // One message per download, in order: unsupported, no data, connection failed.
            Assert.Equal(new[] { "H_MeterNoSupport", "H_NoData", "H_ConnectFail" }.Select(MainForm.rm.GetString), Shown.Select(m => m.Replace("label1", "").Trim()));
            Assert.Equal(0, Stored());
        }

        [Fact]
        public void Profile_clear_and_power_off_act_on_the_meter()
        {
            Start("70 180", HID, "project 4289", "record 2024-04-29 07:10 BG 95 AC");
            // Both flags are set on the in-memory profile, which the download reads.
            MainForm._User_Profile.IsClearRecord = MainForm._User_Profile.IsPowerOff = true;
            Download();
            Assert.Equal(1, Stored());
            // After the download the meter's records are cleared and a power-off line is written.
            Assert.Empty(Lines(meterFile, "record"));
            Assert.Single(Lines(meterFile, "power off"));
        }

        [Fact]
        public void Meter_target_250_matches_a_user_target_of_250_and_above()
        {
            // The user's Gen high of 300 and the meter's 250 count as the same target, so the
            // first download asks nothing.
            Start("70 300", HID, "project 4289", "target Gen 70 250", "record 2024-04-29 07:10 BG 95 AC");
            Download();
            // Lowering the in-memory high to 240 makes the targets differ. The dialog quoting
            // 70-250 gets the default OK, the page then writes 70-240 to the meter, and it reports
            // H_TargetSetupOK.
            MainForm._User_Profile.TG_BGGen_Hi = 240;
            File.AppendAllLines(meterFile, new[] { "record 2024-05-01 08:00 BG 120 Gen" });
            Download();
            Assert.Equal(new[] { "Import successful.", "target", MainForm.rm.GetString("H_TargetSetupOK") }, Shown.Select(m => m.Contains("70-250") ? "target" : m.Replace("label1", "").Trim()));
            Assert.Equal("target Gen 70 240", Lines(meterFile, "target Gen")[0]);
        }

        [Fact]
        public void Two_records_per_reading_are_stored_as_one_reading()
        {
            // Each reading comes as a BG record and an HCT record at the same minute. The list
            // shows one row per minute, with the BG value.
            Start("70 180", HID, "project 4289", "record 2024-04-29 07:10 BG 95 AC", "record 2024-04-29 07:10 HCT 42 Carb",
                "record 2024-04-30 07:05 BG 120 PC", "record 2024-04-30 07:05 HCT 44 Carb");
            Download();
            Assert.Equal(new[] { "30/04/2024 07:05 120", "29/04/2024 07:10 95" }, Listed());
            File.AppendAllLines(meterFile, new[] { "record 2024-05-01 08:00 BG 130 Gen", "record 2024-05-01 08:00 HCT 40 Carb" });
            Download();
            // After the append only the new reading is listed, and the count goes from 2 to 3.
            Assert.Equal(new[] { "01/05/2024 08:00 130" }, Listed());
            Assert.Equal(3, Stored());
        }

        [Fact]
        public void Pair_icon_pairs_the_chosen_unpaired_meter_then_downloads_it()
        {
            // The only meter is unpaired, so event_BLE_Pair shows a chooser. It is answered OK
            // with Pick 0, pairs the meter and then downloads it.
            Start("70 180", BLE, MAC, "paired no", "project 4289", "record 2024-04-29 07:10 BG 95 AC");
            Run(() => home.event_BLE_Pair());
            Assert.Contains("TD4289 BLE " + MainForm.rm.GetString("H_Unpaired"), Shown[0]);
            Assert.Equal("paired yes", Lines(meterFile, "paired")[0]);
            Assert.Equal(1, Stored());
        }

        [Fact]
        public void Download_from_two_paired_meters_takes_the_one_chosen()
        {
            Start("70 180", BLE, MAC, "paired yes", "project 4289", "record 2024-04-29 07:10 BG 95 AC");
            // The second path relies on a new Temp.Folder() call giving another folder; otherwise
            // the second file would overwrite the first.
            string first = meterFile;
            meterFile = Path.Combine(Temp.Folder(), "meter.txt");
            Meter("ble_name TD4289 BLE 2", "mac C0FFEE428902", "paired yes", "project 4289", "serial 42891A000456", "record 2024-04-30 07:05 BG 120 PC", "record 2024-04-30 12:40 BG 130 PC");
            Environment.SetEnvironmentVariable("TELDALOR_METER_FILE", first + Path.PathSeparator + meterFile);
            // Picks the second meter in the chooser, which lists the meters in file order.
            Pick = 1;
            Download();
            Assert.StartsWith(MainForm.rm.GetString("H_SelectMeter") + " TD4289 BLE TD4289 BLE 2", Shown[0]);
            Assert.Equal(2, Stored());
            // Only the chosen meter's clock is set to today; the first file keeps its original
            // clock line.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Lines(meterFile, "clock")[0].Split(' ')[1]);
            Assert.Equal("clock 2024-05-01 08:30:00", Lines(first, "clock")[0]);
        }

        [Fact]
        public void Starting_page_finds_a_paired_ble_meter_keeps_it_and_imports_it()
        {
            Start("70 180", BLE, MAC, "paired yes", "project 4289", "record 2024-04-29 07:10 BG 95 AC");
            // The starting page's events are wired to the Home page's handlers before its worker
            // starts, so anything the worker raises reaches the Home page.
            NewPCLink.StartingPage.SP_StartingPage sp = new NewPCLink.StartingPage.SP_StartingPage();
            sp.event_ConnectMeter_HID += home.event_ConnectMeter_HID;
            sp.event_keepConnected += home.event_keepConnected;
            sp.event_OnLinePairDevice += home.event_OnLinePairDevice;
            sp.event_ConnectMeter_BLE += home.event_ConnectMeter_BLE;
            sp.event_OnLineHID += home.event_OnLineHID;
            sp.event_Import += home.event_Import;
            sp.event_Disconnected += home.event_Disconnected;
            sp.event_BLE_Pair += home.event_BLE_Pair;
            sp.event_WatchStop += home.event_Watch_stop;
            form.Controls.Add(sp);
            sp.BringToFront();
            sp.StartThread();
            // Waits until the first keep-alive has lit the pair icon; once its call to the window is answered, the worker
            // waits a second before the next one, and the click stops it there.
            object pair = Field<Array>(sp, "_Picture_Infomation").GetValue(2);
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!(Field<bool>(sp, "bKeep") && Field<object>(pair, "_Status").ToString() == "On") && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One more pass of DoEvents so the icon's visibility change is applied before it is
            // checked.
            Application.DoEvents();
            Assert.True(sp.Controls["pictureBox1"].Visible);                // the 4289 icon is on, so Import shows
            // Clicking Import runs the download through the Home page, and Run waits for it to
            // end.
            Run(() => Call(sp, "pictureBox1_Click", null, null));
            Assert.Equal(1, Stored());
            // The import leaves MainForm._UserConnect set to BLE with the meter's MAC.
            Assert.Equal((ConWay_Status.BLE, "C0FFEE428901"), (MainForm._UserConnect.ConWay, MainForm._UserConnect.ConNote));
        }
    }
}
