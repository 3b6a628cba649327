/*
 * Drives the application's main window through xUnit, reaching its private members by reflection.
 * Start copies the built database, points a new DataBase at it, clears MainForm's default instance
 * and the stored user number, and shows a fresh MainForm. A shared WinForms timer answers every
 * modal dialog with OK and records the dialog's text in Said, so a message never blocks a test.
 * The timer starts with each window and stops when that window closes. Each test then calls
 * handlers by name and checks the database rows, Settings.Default and the page left in panel1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NewPCLink;
using NewPCLink.General;
using NewPCLink.HOME;
using NewPCLink.Properties;
using NewPCLink.USER;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    // The main window as Program starts it (MainForm on a copy of the built database), its users and its messages.
    public class MainWindowTests
    {
        // Answers every message box that opens while the window runs: OK, and its text is kept in Said.
        internal static readonly List<string> Said = new List<string>();
        /// <summary>
        /// Path of the database copy made by the latest Start; tests insert extra rows into it with
        /// Sql while the window is already running.
        /// </summary>
        internal static string DbFile;
        /// <summary>
        /// A WinForms Timer ticks through the UI thread's message loop, and a modal dialog runs its
        /// own loop, so the tick still fires while ShowDialog blocks the test.
        /// </summary>
        static readonly Timer Answer = new Timer { Interval = 50 };

        /// <summary>
        /// The tick handler is attached once here, so repeated Start calls never stack duplicate
        /// handlers on the shared timer.
        /// </summary>
        static MainWindowTests()
        {
            Answer.Tick += (s, e) =>
            {
                // The modal forms are copied with ToList before any is answered, because setting
                // DialogResult ends ShowDialog and changes Application.OpenForms mid-enumeration.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Only the dialog's direct child controls are read, joined by spaces, so text
                    // nested deeper inside panels is not recorded.
                    Said.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                    f.DialogResult = DialogResult.OK;
                }
            };
        }

        // Starts the main window on a new database; rows are SQL run on it before the start.
        internal static MainForm Start(string sql = null)
        {
            MainForm._FontLight = new FontFamily("Arial");
            // Each Start works on its own copy, so users and messages added by one test never show
            // up in another.
            string file = DbFile = CopyOfBuilt();
            // The SQL runs before the DataBase object and the form exist, so the form's first load
            // already sees the changed rows, e.g. MaxUser = 1 in the user-limit test.
            if (sql != null)
                Sql(file, sql);
            MainForm._DBObj = new DataBase();
            // DB_Path is private, so it is set by reflection to make the new DataBase read the
            // fresh copy.
            typeof(DataBase).GetField("DB_Path", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MainForm._DBObj, file);
            // Clears the static default instance so nothing from an earlier window is reused
            // through it.
            typeof(MainForm).GetField("defaultInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Resets the stored user so no earlier test's current user carries over into the new
            // window.
            Settings.Default.UserNo = -1;
            Said.Clear();
            // The timer starts before the form is constructed, so dialogs raised during
            // construction or Show are answered too; the missing-database test depends on this.
            Answer.Start();
            MainForm form = new MainForm();
            form.FormClosed += (s, e) => Answer.Stop();
            form.Show();
            // Lets pending messages run so the first page is in panel1 before the caller looks at
            // it.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// panel1 holds the current page; Single throws on zero or several children, so a page
        /// switch that leaves an old page behind fails the test here.
        /// </summary>
        static Control Page(MainForm form) => Field<Panel>(form, "panel1").Controls.Cast<Control>().Single();

        // Types the name into the Add User page that is showing and clicks OK.
        static void AddUser(MainForm form, string name)
        {
            // Only works while the shown page contains _UC_AddNewUser, i.e. the first-start page
            // or the one opened by changeUser("+"). The click handler is called directly, and
            // DoEvents then lets any page switch finish.
            U_AddNewUser add = Field<U_AddNewUser>(Page(form), "_UC_AddNewUser");
            Field<TextBox>(Field<U_basic_profile>(add, "uC_basic_profile1"), "tb_Name").Text = name;
            Call(add, "pb_AddnewUser_Click", null, EventArgs.Empty);
            Application.DoEvents();
        }

        static UC_Combobox2 UserCombo(MainForm form) => Field<UC_Combobox2>(form, "uC_User");
        /// <summary>
        /// Each item is a string array whose first element is the displayed text; the list ends
        /// with "+", the entry changeUser uses to open the Add User page.
        /// </summary>
        static List<string[]> Items(UC_Combobox2 combo) => Field<List<string[]>>(combo, "_Items");

        [Fact]
        public void FirstStart_AddsUsers_AndRefusesAnEmptyOrRepeatedName()
        {
            MainForm form = Start();
            try
            {
                // A fresh database has no users, so the window opens on the Add User page.
                Assert.IsType<U_User_Main>(Page(form));
                // An empty name yields the failure text in the last answered dialog and stores no
                // profile.
                AddUser(form, "");
                Assert.Contains(MainForm.rm.GetString("ST_Fail"), Said.Last());
                Assert.Empty(MainForm._DBObj.getAllUserProfile());

                AddUser(form, "Anna");
                Assert.IsType<NewPCLink.StartingPage.SP_StartingPage>(Page(form));
                int anna = MainForm._DBObj.FindUserNo("Anna");
                Assert.Equal(anna, Settings.Default.UserNo);
                // The combo lists users first and the "+" entry last.
                Assert.Equal(new[] { "Anna", "+" }, Items(UserCombo(form)).Select(i => i[0]));

                // A repeated name is refused: still one profile, and the name box is tinted
                // MistyRose.
                Call(form, "changeUser", "+");
                AddUser(form, "Anna");
                Assert.Single(MainForm._DBObj.getAllUserProfile());
                Assert.Equal(Color.MistyRose, Field<TextBox>(Field<U_basic_profile>(Field<U_AddNewUser>(Page(form), "_UC_AddNewUser"), "uC_basic_profile1"), "tb_Name").BackColor);
                // The new user is appended before "+" and becomes the current user.
                AddUser(form, "Ben");
                Assert.Equal(new[] { "Anna", "Ben", "+" }, Items(UserCombo(form)).Select(i => i[0]));
                Assert.Equal(MainForm._DBObj.FindUserNo("Ben"), Settings.Default.UserNo);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void MissingDatabase_SaysError7AndCloses()
        {
            // The first window is only there to create the DataBase object; closing it also stops
            // the timer, hence the restart below.
            MainForm form = Start();
            form.Close();
            // Points the same DataBase at a file that does not exist in the temp folder.
            typeof(DataBase).GetField("DB_Path", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MainForm._DBObj, Path.Combine(Temp.Folder(), "none.teldalor_sql"));
            Said.Clear();
            Answer.Start();
            form = new MainForm();
            form.Show();
            // Exactly one dialog was answered, carrying "Error #7", and the form disposed itself.
            Assert.Contains("Error #7", Said.Single());
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AddUser_StopsAtTheUserLimit()
        {
            // With the limit lowered to one before start, "+" after the first user shows the limit
            // message with the number appended and leaves the Add User page unopened.
            MainForm form = Start("UPDATE SysDefine SET MaxUser = 1");
            try
            {
                AddUser(form, "Anna");
                Call(form, "changeUser", "+");
                Assert.Contains(MainForm.rm.GetString("U_Users_Max") + "1", Said.Last());
                Assert.IsNotType<U_User_Main>(Page(form));
            }
            finally { form.Close(); }
        }

        [Fact]
        public void SwitchingUsers_KeepsEachUsersQuery()
        {
            MainForm form = Start();
            try
            {
                AddUser(form, "Anna");
                Call(form, "changeUser", "+");
                AddUser(form, "Ben");
                // changeUser takes the user number as text; Ben is current right after being
                // added.
                string anna = MainForm._DBObj.FindUserNo("Anna").ToString(), ben = Settings.Default.UserNo.ToString();
                // Changing DatePeriod while Ben is current and then switching users shows the
                // round trip: the outgoing user's query is saved and the incoming one's loaded, so
                // Anna gets her own value, then Ben's 3 comes back and Anna's 2 after that.
                Settings.Default.DatePeriod = 3;
                Call(form, "changeUser", anna);
                Assert.Equal("Anna", MainForm._User_Profile.UserID);
                Assert.NotEqual(3, Settings.Default.DatePeriod);
                Settings.Default.DatePeriod = 2;
                Call(form, "changeUser", ben);
                Assert.Equal(3, Settings.Default.DatePeriod);
                Call(form, "changeUser", anna);
                Assert.Equal(2, Settings.Default.DatePeriod);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void ModifyUser_ChangesAvatarAndShowsMeters_DeleteUserGoesToTheFirstOne()
        {
            MainForm form = Start();
            try
            {
                AddUser(form, "Anna");
                Call(form, "changeUser", "+");
                AddUser(form, "Ben");
                int ben = Settings.Default.UserNo;
                // Directory.CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(Path.Combine(Application.StartupPath, "veltavanData"));
                // A meter mapped to Ben, written straight into the database copy so the device
                // list on the modify page has one row.
                Sql(DbFile, "INSERT INTO MeterMapping(meterSN, UserNo, lastRawByte, oneRec, mDate, mTime) VALUES('4289100000000001', @p0, x'00', 0, '2026.12.01', '08:00:00')", ben);
                PictureBox profileIcon = Field<PictureBox>(form, "F_pb_Modify_User");
                Call(form, "F_pb_Click", profileIcon, EventArgs.Empty);
                U_ModifyUser modify = Assert.IsType<U_ModifyUser>(Page(form));
                ListView meters = Field<ListView>(Field<U_deviceList>(modify, "uC_deviceList1"), "lv_Device");
                Assert.Contains("(SN:4289100000000001)", meters.Items[0].Text);

                // Replacing the avatar with an 8x8 bitmap and saving sets userIcon to 1. Reopening
                // the page reloads the image, and the check reads the earlier modify object, so it
                // relies on the page instance being reused.
                Call(modify, "User_icon", U_Icon.U_Icon_status.Change, new Bitmap(8, 8), ".png");
                Call(modify, "pb_Modify_user_Click", null, EventArgs.Empty);
                Assert.Equal(1, MainForm._DBObj.getUserProfile(ben.ToString()).userIcon);
                Call(form, "F_pb_Click", profileIcon, EventArgs.Empty);
                Assert.Equal(new Size(8, 8), Field<Image>(modify, "imgICon").Size);

                // Deleting the avatar and saving sets userIcon back to 0 and leaves no image after
                // reopening.
                Call(modify, "User_icon", U_Icon.U_Icon_status.Del, null, "");
                Call(modify, "pb_Modify_user_Click", null, EventArgs.Empty);
                Assert.Equal(0, MainForm._DBObj.getUserProfile(ben.ToString()).userIcon);
                Call(form, "F_pb_Click", profileIcon, EventArgs.Empty);
                Assert.Null(Field<Image>(modify, "imgICon"));

                // Deleting the current user (Ben) makes the first remaining user current and drops
                // Ben from the combo.
                Call(modify, "pb_DeleteUser_Click", null, EventArgs.Empty);
                Assert.Equal(MainForm._DBObj.FindUserNo("Anna"), Settings.Default.UserNo);
                Assert.Equal(new[] { "Anna", "+" }, Items(UserCombo(form)).Select(i => i[0]));
                Call(form, "F_pb_Click", profileIcon, EventArgs.Empty);
                // Deleting the last user brings back the Add User page and disables the profile
                // icon, as on a first start.
                Call(Page(form), "pb_DeleteUser_Click", null, EventArgs.Empty);
                Assert.IsType<U_User_Main>(Page(form));
                Assert.False(profileIcon.Enabled);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void Messages_BadgeListDetailReadAllAndDelete()
        {
            MainForm form = Start();
            try
            {
                AddUser(form, "Anna");
                int u = Settings.Default.UserNo;
                // Five rows for this user, three unread and two read, plus one unread row for the
                // next user number, which must never be counted or deleted.
                Sql(DbFile, "INSERT INTO MsgRecords(UserNo, MsgNo, IsRead, CreateDate, CreateTime, Amount, StartDate, EndDate) VALUES"
                    + "(@p0, 1, 0, '2026.12.01', '8:30', 3, '2026.11.01', '2026.11.30'), (@p0, 1, 0, '2026.12.02', '9:00', 1, '2026.11.02', '2026.12.01'),"
                    + "(@p0, 1, 0, '2026.12.03', '9:00', 2, '2026.11.03', '2026.12.02'), (@p0, 1, 1, '2026.12.04', '9:00', 2, '2026.11.04', '2026.12.03'),"
                    + "(@p0, 1, 1, '2026.12.05', '9:00', 5, '2026.11.05', '2026.12.04'), (@p1, 1, 0, '2026.12.01', '9:00', 1, '2026.11.01', '2026.12.01')", u, u + 1);
                // Recounts unread messages for the current user only: 3 of the six rows.
                Call(form, "LoadMsgUnRead");
                Label badge = Field<Label>(Field<G_MessageImage>(form, "messageimage1"), "lb_Count");
                Assert.Equal("3", badge.Text);

                Call(form, "messageimage1_Click", null, EventArgs.Empty);
                H_MsgMain area = Assert.IsType<H_MsgMain>(Page(form));
                H_MsgList list = Field<H_MsgList>(area, "_MsgList");
                DataGridView grid = Field<H_dataGridView>(list, "dataGV").dataGridView1;
                // Finds the first grid row whose message, matched by AutoID in column 5, is still
                // unread in the database; it queries again on every call, so it follows each read.
                Func<int> unread = () => Enumerable.Range(0, grid.Rows.Count).First(r => !MainForm._DBObj.getAllMsg(u).Single(m => m.AutoID.ToString() == grid.Rows[r].Cells[5].Value.ToString()).IsRead);
                // Opening an unread row shows the detail and marks it read, so the badge drops
                // from 3 to 2; going back and opening another unread one drops it to 1.
                Call(list, "dataGridView1_CellClick", grid, new DataGridViewCellEventArgs(3, unread()));
                Assert.Single(area.Controls.OfType<H_MsgDetail>());
                Assert.Equal("2", badge.Text);
                Call(Field<H_MsgDetail>(area, "_MsgDetail"), "pb_b_Click", null, EventArgs.Empty);
                Call(list, "dataGridView1_CellClick", grid, new DataGridViewCellEventArgs(3, unread()));
                Assert.Equal("1", badge.Text);

                // Deleting from the detail returns to the list and leaves 4 of the 5 messages.
                Call(Field<H_MsgDetail>(area, "_MsgDetail"), "pb_Delete_Click", null, EventArgs.Empty);
                Assert.Single(area.Controls.OfType<H_MsgList>());
                Assert.Equal(4, MainForm._DBObj.getAllMsg(u).Count);

                // Once nothing is unread, the badge is hidden rather than showing 0.
                Call(list, "ReadAll", true);
                Assert.False(badge.Visible);

                Call(list, "goToModified");
                H_MsgModified manage = Assert.Single(area.Controls.OfType<H_MsgModified>());
                // Clicking column 1 of rows 0 and 1 selects two messages; deleting them returns to
                // the list and leaves 2.
                Call(manage, "dataGridView1_CellClick", null, new DataGridViewCellEventArgs(1, 0));
                Call(manage, "dataGridView1_CellClick", null, new DataGridViewCellEventArgs(1, 1));
                Call(manage, "pb_Delete_Click", null, EventArgs.Empty);
                Assert.Single(area.Controls.OfType<H_MsgList>());
                Assert.Equal(2, MainForm._DBObj.getAllMsg(u).Count);

                // Deleting all removes this user's messages only; the other user's row stays.
                Call(list, "DeleAll", true);
                Assert.Empty(MainForm._DBObj.getAllMsg(u));
                Assert.Single(MainForm._DBObj.getAllMsg(u + 1));
            }
            finally { form.Close(); }
        }

        [Fact]
        public void Window_ToolbarShowsEachPage_MaximiseRestoreRescales_CloseSavesTheQuery()
        {
            MainForm form = Start();
            AddUser(form, "Anna");
            // Each toolbar button puts its own page type into panel1, and the logo returns to the
            // starting page.
            foreach (var page in new (string button, Type type)[] { ("F_pb_Home", typeof(NewPCLink.HOME.H_Home)), ("F_pb_Logbook", typeof(NewPCLink.LogBook.L_LogBook_Main)),
                ("F_pb_Statistics", typeof(NewPCLink.Statistics.StatisticsMain)), ("F_pb_Setting", typeof(NewPCLink.Setting.ST_Main)), ("F_pb_Logo", typeof(NewPCLink.StartingPage.SP_StartingPage)) })
            {
                Call(form, "F_pb_Click", Field<PictureBox>(form, page.button), EventArgs.Empty);
                Assert.IsType(page.type, Page(form));
            }
            // Maximising scales the base ratio by 0.7 (e.g. 1.0 becomes 0.7) and sizes the window
            // by getReSizeLength(1920); a second click restores the saved ratio.
            decimal full = MainForm.dRatioBase;
            Call(form, "F_pb_Max_Click", null, EventArgs.Empty);
            Assert.Equal(full * 0.7m, MainForm.dRatioBase);
            Assert.Equal(Public_Function.getReSizeLength(1920), form.Width);
            Call(form, "F_pb_Max_Click", null, EventArgs.Empty);
            Assert.Equal(full, MainForm.dRatioBase);
            // The close button disposes the window and writes the current query, here DatePeriod
            // 4, into the user's saved query row.
            Settings.Default.DatePeriod = 4;
            Call(form, "F_pb_Close_Click", null, EventArgs.Empty);
            Assert.True(form.IsDisposed);
            Assert.Equal(4, MainForm._DBObj.Query_UserQuery(MainForm._DBObj.FindUserNo("Anna")).DatePeriod);
        }
    }
}
