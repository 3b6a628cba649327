using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using NewMSChart.DataDefine;
using NewMSChart.Define;
using NewPCLink;
using NewPCLink.General;
using NewPCLink.Properties;
using NewPCLink.Statistics;
using Xunit;

namespace Tests
{
    // The statistics page (StatisticsMain as MainForm creates it) on a copy of the built database with one user's
    // readings of 1-5 March 2024: BG with several tags, an out-of-range HI and a control reading, ketone, cholesterol
    // and diary entries.
    [Collection("Statistics")]
    public class StatisticsTests
    {
        static readonly string Built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "veltavanData", "Result.teldalor_sql");
        static DataBase _db;
        static int _user;
        static stUserProfile _profile;

        static StatisticsTests()
        {
            MainForm._FontLight = new FontFamily("Arial");
            MainForm.rm = new ResourceManager("NewPCLink.LocalResource.Teldalor", typeof(MainForm).Assembly);
            string file = Path.Combine(Temp.Folder(), "Result.teldalor_sql");
            File.Copy(Built, file);
            _db = new DataBase();
            typeof(DataBase).GetField("DB_Path", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_db, file);
            Assert.True(_db.Open());
            _db.UserProfile_add(new stUserProfile { UserID = "Stat", Birthday = new DateTime(1980, 5, 17), TG_BGGen_Lo = 70, TG_BGGen_Hi = 130,
                TG_BGAC_Lo = 70, TG_BGAC_Hi = 130, TG_BGPC_Lo = 70, TG_BGPC_Hi = 140, TG_BGFast_Lo = 70, TG_BGFast_Hi = 100, TG_BGBedTime_Lo = 90, TG_BGBedTime_Hi = 150,
                TG_BGExercise_Lo = 70, TG_BGExercise_Hi = 130, TG_CHOL_Lo = 100, TG_CHOL_Hi = 200, TG_KT_Lo = 0.1m, TG_KT_Hi = 0.6m, KTUnit = UnitEnum.mmol_L });
            _user = _db.FindUserNo("Stat");
            _profile = _db.getUserProfile(_user.ToString());
            string r = "INSERT INTO MRecords(UserNo,mDate,mTime,MeterType,Para1Type,Para1Value,MeterTag,PCTag,OmitTag,ValueRange,SN) VALUES";
            Sql(file, r + V("2024.03.01", "08:00:00", "0", 95, 0) + "," + V("2024.03.01", "12:00:00", "0", 180, 2) + "," + V("2024.03.02", "08:10:00", "0", 60, 1)
                + "," + V("2024.03.02", "22:00:00", "0", 120, 5) + "," + V("2024.03.03", "08:30:00", "0", 110, 6) + "," + V("2024.03.04", "08:20:00", "0", 100, 0)
                + "," + V("2024.03.05", "09:00:00", "0", 130, 0, 1) + "," + V("2024.03.03", "12:00:00", "0", 600, 0, 0, "2") + "," + V("2024.03.05", "08:40:00", "0", 100, 3)
                + "," + V("2024.03.02", "07:00:00", "7", 15, 0) + "," + V("2024.03.04", "07:00:00", "7", 30, 0)
                + "," + V("2024.03.01", "09:00:00", "9", 180, 0) + "," + V("2024.03.04", "09:00:00", "9", 250, 0));
            Sql(file, "INSERT INTO DailyRecords(UserNo,mDate,mTime,DailyType,mValue,InjectType,MedicationName,ExerciseMode) VALUES"
                + "(" + _user + ",'2024.03.01','07:50:00','1',45,NULL,NULL,NULL),(" + _user + ",'2024.03.02','18:00:00','2',30,NULL,NULL,'1'),"
                + "(" + _user + ",'2024.03.03','08:00:00','4',1,NULL,'Metformin',NULL),(" + _user + ",'2024.03.01','07:55:00','3',4,'0',NULL,NULL)");
        }

        static string V(string d, string t, string para, int v, int meterTag, int pcTag = 0, string range = "0")
        {
            return "(" + _user + ",'" + d + "','" + t + "','0','" + para + "','" + v + "','" + meterTag + "','" + pcTag + "','0','" + range + "','4289A00000000001')";
        }

        static void Sql(string file, string sql)
        {
            using (var c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                new SQLiteCommand(sql, c).ExecuteNonQuery();
            }
        }

        // MainForm's state for this user, all tests and diary entries on, mg/dL (ketone mmol/L), range 1-5 March.
        static void Setup()
        {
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
            s.DatePeriod = (byte)DatePeriedEnum.Custom;
            s.QueryFromDay = new DateTime(2024, 3, 1);
            s.QueryEndDay = new DateTime(2024, 3, 5);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void Dump()
        {
            Setup();
            StatisticsMain sm = new StatisticsMain();
            sm.NowStatisticType = StatisticsTypeEnum.Chart;
            Directory.CreateDirectory("/tmp/stat");
            var trend = sm.getChartImage(ChartTypeEnum.Trend);
            for (int i = 0; i < trend.Count; i++) File.WriteAllBytes("/tmp/stat/trend" + i + ".png", trend[i].ToArray());
            var sd = sm.getChartImage(ChartTypeEnum.StandardDay);
            for (int i = 0; i < sd.Count; i++) File.WriteAllBytes("/tmp/stat/sd" + i + ".png", sd[i].ToArray());
        }
    }
}
