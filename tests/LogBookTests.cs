using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using NewPCLink;
using NewPCLink.General;
using NewPCLink.LogBook;
using NewPCLink.Properties;
using Xunit;

namespace Tests
{
    // The logbook page as MainForm creates it (L_LogBook_Main with its list, edit, new-log and export pages) on a copy
    // of the built database with one user's records.
    [Collection("LogBook")]
    public class LogBookTests
    {
        static readonly string Built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "veltavanData", "Result.teldalor_sql");
        int user;

        public LogBookTests()
        {
            MainForm._FontLight = new FontFamily("Arial");
            MainForm.rm = new ResourceManager("NewPCLink.LocalResource.Teldalor", typeof(MainForm).Assembly);
            MainForm.APPLang = "en";
            string file = Path.Combine(Temp.Folder(), "Result.teldalor_sql");
            File.Copy(Built, file);
            DataBase db = new DataBase();
            typeof(DataBase).GetField("DB_Path", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(db, file);
            Assert.True(db.Open());
            MainForm._DBObj = db;
            MainForm._sysDefine = db.Query_SysDefine();
            MainForm._stReferenceValue = db.getReferenceValue(1);
            db.UserProfile_add(new stUserProfile { UserID = "Ann", Birthday = new DateTime(1980, 5, 17), Height = 170f, TG_BGGen_Lo = 70, TG_BGGen_Hi = 180, TG_BGAC_Lo = 70, TG_BGAC_Hi = 130, TG_BGPC_Lo = 70, TG_BGPC_Hi = 180 });
            user = db.FindUserNo("Ann");
            MainForm._User_Profile = db.getUserProfile(user.ToString());
            Settings s = Settings.Default;
            s.UserNo = user;
            s.DateFormat = "0"; s.TimeFormat = "0"; s.BG_Unit = 0; s.CHOL_Unit = 0; s.ActiveQC = false; s.ActiveBolus = true;
            s.DatePeriod = 0;
            s.ActiveBG = s.ActiveKET = s.ActiveCHOL = s.ActiveTG = s.ActiveUA = s.ActiveLAC = true;
            s.ActiveA1C = s.ActiveD_Carbs = s.ActiveD_Exercise = s.ActiveD_Medicine = s.ActiveD_Injection = true;
        }

        void Reading(DateTime t, string value, int para = 0, string tag = "0")
        {
            Assert.True(MainForm._DBObj.MRecords_Insert(new List<stMRecords> { new stMRecords { UserNo = user, mDate = t.ToString("yyyy.MM.dd"), mTime = t.ToString("HH:mm:00"), iPara1Type = para, Para1Value = value, MeterTag = tag, LastImport = eLastImport.Last_Import, SN = "4289A00000000001" } }, false));
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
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
            Assert.Equal(new[] {
                today.ToString("MM/dd/yyyy") + " 09:00 CHOL 180 mg/dL",
                today.ToString("MM/dd/yyyy") + " 08:00 BZ 100 mg/dL",
                today.AddDays(-2).ToString("MM/dd/yyyy") + " 07:00 BZ 250 mg/dL" }, Rows(page));
        }
    }
}
