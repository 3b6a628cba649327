/*
 * Runs the main program's DataBase class against copies of the built SQLite database and against a
 * hand-made version-1 file, then checks the unit helpers of Public_Function. Each database test
 * gets its own file from CopyOfBuilt, and OpenDatabase points the private DB_Path at it, so no two
 * tests share rows. The static constructor sets the font and resource texts MainForm would set at
 * start, so code that reads MainForm.rm or MainForm._FontLight finds them. Settings.Default is
 * process-wide state, so tests set BG_Unit and ActiveQC on it right before the calls that read
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using NewMSChart.DataDefine;
using NewMSChart.Define;
using NewPCLink;
using NewPCLink.General;
using NewPCLink.Properties;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    // The main program's database (DataBase as MainForm uses it) and the Public_Function rules the jobs rest on.
    public class DataBaseTests
    {
        /// <summary>
        /// Runs once, before the first test of the class, so every test sees the font and texts
        /// already loaded.
        /// </summary>
        static DataBaseTests()
        {
            LoadFontAndTexts();
        }

        /// <summary>
        /// Weight is left unset on purpose: the round-trip test checks that it reads back as null.
        /// </summary>
        static stUserProfile User(string id)
        {
            return new stUserProfile { UserID = id, Birthday = new DateTime(1980, 5, 17), Height = 170.5f, TG_BGGen_Lo = 70, TG_BGGen_Hi = 130, TG_KT_Lo = 0.1m, TG_KT_Hi = 0.6m, KTUnit = UnitEnum.mmol_L, HCTUnit = UnitEnum.Percent };
        }

        /// <summary>
        /// Every reading gets the same morning time and meter serial. The tag defaults to "0", and
        /// tests pass "3" for a control-solution reading.
        /// </summary>
        static stMRecords Reading(int user, string date, string value, string tag = "0")
        {
            return new stMRecords { UserNo = user, mDate = date, mTime = "08:30:00", iPara1Type = 0, Para1Value = value, MeterTag = tag, LastImport = eLastImport.Last_Import, SN = "4289A00000000001" };
        }

        [Fact]
        public void BuiltDatabase_OpensAtVersion6WithSystemDefinition()
        {
            DataBase db = OpenDatabase(CopyOfBuilt());
            // getDBVer overwrites ver through ref, so the starting 1 is never used; the built file
            // must read as 6, and UpDate from that version must still report success.
            int ver = 1;
            Assert.True(db.getDBVer(ref ver) && db.UpDate(ver));
            Assert.Equal(6, ver);
            SysDefineClass sys = db.Query_SysDefine();
            Assert.True(sys.MaxUser > 0 && sys.ActiveBolus && sys.ActiveManualImport && sys.ShowParas.IsSHowBG && sys.ShowParas.IsInjection);
            Assert.Equal("TD", sys.BLEPrefix);
            Assert.Equal(UnitEnum.Percent, sys.SysDefineUnit.S_HCT_Unit);
            // The default query window ends today and starts six days earlier, so it spans seven
            // days counting today.
            Assert.Equal(DateTime.Today.AddDays(-6), sys.UserDefaultQuery.FromDate);
            string d = "", t = ""; int lang = 0; bool qc = true;
            // Read_SoftwareSetting fills all four values by ref; the language number then resolves
            // through getLangFromLang to "en".
            Assert.True(db.Read_SoftwareSetting(ref d, ref t, ref lang, ref qc));
            Assert.Equal("en", db.getLangFromLang(lang).LangID);
            Assert.Equal(2, db.getSupportMeter().Count);
            Assert.False(new DataBase().Open());    // no file beside the exe: "Error #7"
        }

        [Fact]
        public void Version1_IsUpgradedThroughEveryStepTo6()
        {
            // Both files share one new folder; the reference-value file is read only by a later
            // upgrade step.
            string dir = Temp.Folder(), file = Path.Combine(dir, "v1.db"), refFile = Path.Combine(dir, "ReferenceValue.DB");
            // Builds a version-1 schema by hand: SysDefine with its old Spec columns and every
            // flag '1', a SupportMeter row with its own glucose range, an empty MeterMapping and
            // one MRecords row.
            Sql(file, "CREATE TABLE SysDefine(DBVersion int, IsManualImport nvarchar(1), IsHbA1c nvarchar(1), QD_ShowKT nvarchar(1), QD_ShowCHOL nvarchar(1), QD_ShowTG nvarchar(1), QD_ShowUA nvarchar(1), QD_ShowLAC nvarchar(1), QD_ShowA1C nvarchar(1)," +
                " SpecGlucoseLow int, SpecGlucoseHigh int, SpecTGLow int, SpecTGHigh int, TG_Lac_Lo float, TG_Lac_Hi float, SpecGlucoseLow0 int, SpecGlucoseHigh0 int, SpecGlucoseLow1 float, SpecGlucoseHigh1 float);" +
                "INSERT INTO SysDefine VALUES(1, '1', '1', '1', '1', '1', '1', '1', '1', 20, 600, 50, 500, 0, 0, 0, 0, 0, 0);" +
                "CREATE TABLE SupportMeter(MeterID nvarchar(10), MeterName nvarchar(50), SpecGlucoseLow int, SpecGlucoseHigh int); INSERT INTO SupportMeter VALUES('4289', 'M', 20, 600);" +
                "CREATE TABLE MeterMapping(meterSN nvarchar(16), UserNo int); CREATE TABLE MRecords(RecNo integer primary key autoincrement, UserNo int, MeterTag nvarchar(1)); INSERT INTO MRecords(UserNo, MeterTag) VALUES(1, '0');");
            Sql(refFile, "CREATE TABLE ReferenceValue(LangNo int, MeterType nvarchar(1), Para1Type nvarchar(2), IsLite nvarchar(1), DataType nvarchar(1), Title nvarchar(50), Content nvarchar(50));" +
                "INSERT INTO ReferenceValue VALUES(1, '0', '0', '1', '0', 'Fasting:', '70-99 mg/dL'), (2, '0', '0', '1', '0', 'Nüchtern:', '70-99 mg/dL');");  // one row alone is refused
            DataBase db = OpenDatabase(file);
            // UpdateDB_Path is private, so reflection sets it, first to a path with no file so the
            // upgrade has to fail.
            FieldInfo refPath = typeof(DataBase).GetField("UpdateDB_Path", BindingFlags.NonPublic | BindingFlags.Instance);
            refPath.SetValue(db, refFile + ".absent");
            Assert.False(db.UpDate(1));                                             // stops at step 4 and rolls the whole run back
            refPath.SetValue(db, refFile);
            int ver = 0;
            // The file still reads as version 1 after the failed run, which shows nothing of it
            // was kept; the real upgrade then starts again from 1.
            Assert.True(db.getDBVer(ref ver) && ver == 1 && db.UpDate(ver));
            Assert.True(db.getDBVer(ref ver));
            Assert.Equal(6, ver);
            // Closes DataBase's own connection before a plain SQLiteConnection reads the upgraded
            // file.
            db.Close();
            using (var c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                // Runs one scalar query. SQLite returns counts as long, hence the 0L and 2L below.
                Func<string, object> q = s => new SQLiteCommand(s, c).ExecuteScalar();
                // The whole upgraded row as one string: both flags are reset to '0', the old 20 to
                // 600 glucose limits now sit in SpecGlucoseLow0 and SpecGlucoseHigh0, and
                // IsShowRefValue is 1.
                Assert.Equal("0|0|20|600|1.1|2.7024|1", q("select IsManualImport||'|'||IsHbA1c||'|'||SpecGlucoseLow0||'|'||SpecGlucoseHigh0||'|'||SpecGlucoseLow1||'|'||TG_Lac_Lo||'|'||IsShowRefValue from SysDefine"));
                // The old Spec columns are dropped from SysDefine and from SupportMeter, and
                // MeterMapping gains mDate and mTime.
                Assert.Equal(0L, q("select count(*) from pragma_table_info('SysDefine') where name in ('SpecGlucoseLow','SpecTGLow')"));
                Assert.Equal(0L, q("select count(*) from pragma_table_info('SupportMeter') where name like 'Spec%'"));
                Assert.Equal(2L, q("select count(*) from pragma_table_info('MeterMapping') where name in ('mDate','mTime')"));
                // The row that was already present gets IsUpload '0'. A CloudURL table with two
                // rows is created.
                Assert.Equal("0", q("select IsUpload from MRecords"));
                Assert.Equal(2L, q("select count(*) from CloudURL"));
                Assert.Equal("Fasting:", q("select Title from ReferenceValue"));
            }
        }

        [Fact]
        public void User_IsAddedReadUpdatedAndDeletedWithAllRows()
        {
            DataBase db = OpenDatabase(CopyOfBuilt());
            Assert.Equal(DataBase.UserProfile_Reply.Success, db.UserProfile_add(User("Ann")));
            // The UserID check ignores case: "ANN" is refused as a duplicate of "Ann".
            Assert.Equal(DataBase.UserProfile_Reply.UserID_Exist, db.UserProfile_add(User("ANN")));
            int no = db.FindUserNo("Ann");
            // While Ann is the only user, findUserNo(-1) gives her number; after her deletion,
            // findUserNo(no) gives -1.
            Assert.Equal(no, db.findUserNo(-1));
            // getUserProfile takes the user number as a string.
            stUserProfile u = db.getUserProfile(no.ToString());
            Assert.Equal(new DateTime(1980, 5, 17), u.Birthday);
            Assert.Equal(170.5f, u.Height);
            Assert.Null(u.Weight);
            Assert.Equal(0.6m, u.TG_KT_Hi);
            Assert.Equal(UnitEnum.Percent, u.HCTUnit);
            u.UserID = "Ann B"; u.Weight = 60; u.Notes = "note";
            Assert.True(db.UpdateUserProfile(u));
            // Ann is the only profile, so index 0 is her renamed row.
            Assert.Equal("Ann B", db.getAllUserProfile()[0].UserID);
            Assert.Equal(60f, db.getUserProfile(no.ToString()).Weight);

            // Fills each table that keeps per-user rows: the query window, a reading, a message, a
            // meter mapping and a connect note. DeleteUser must remove all of them, as checked
            // below.
            db.Update_UserQuery(new UserQueryClass { UserNo = no, FromDate = DateTime.Today, EndDate = DateTime.Today });
            db.MRecords_Insert(new List<stMRecords> { Reading(no, "2024.01.02", "120") }, false);
            Assert.True(db.MsgRecords_Insert(no, 2, "2024.01.01", "2024.01.02"));
            Assert.False(db.getAllMsg(no)[0].IsRead);
            Assert.True(db.MeterMapping_insert_upDate(new stMeterMapping { meterSN = "4289A00000000001", UserNo = no, isSupportMPUnit = Support_Status.Support, isSupportTargetRange = Support_Status.No_Support }));
            stMeterMapping map = db.getMeterMapping("4289A00000000001", no);
            // A support status that was not passed in reads back as Unread, and lastRawByte comes
            // back 8 bytes long.
            Assert.Equal((Support_Status.Support, Support_Status.Unread, Support_Status.No_Support, 8), (map.isSupportMPUnit, map.isSupportDTExpression, map.isSupportTargetRange, map.lastRawByte.Length));
            Assert.True(db.setUserConnect(new stUserConnect { UserNo = no, ConNote = "id" }));
            Assert.True(db.DeleteUser(no.ToString()));
            Assert.Null(db.getUserProfile(no.ToString()));
            Assert.Null(db.Query_UserQuery(no));
            Assert.Null(db.getUserConnect(no));
            Assert.Empty(db.getAllMsg(no));
            // Even a logbook window from far back up to today finds no readings left.
            Assert.Equal(0, db.Query_MPRecords_forLogBook(no, new DateTime(2000, 1, 1), DateTime.Today).Rows.Count);
            Assert.Equal(-1, db.findUserNo(no));
        }

        [Fact]
        public void MeterRecords_ComeBackFromTheLogbookQueryBetweenTwoDates()
        {
            DataBase db = OpenDatabase(CopyOfBuilt());
            db.UserProfile_add(User("Bob"));
            int no = db.FindUserNo("Bob");
            // With QC display off, the tag "3" reading in the window must be left out of the
            // logbook.
            Settings.Default.ActiveQC = false;
            // Four readings: two tag "0" ones inside the March window, one control-solution one
            // inside it, and one in April, outside it.
            Assert.True(db.MRecords_Insert(new List<stMRecords> { Reading(no, "2024.03.01", "95"), Reading(no, "2024.03.05", "180"), Reading(no, "2024.03.06", "100", "3"), Reading(no, "2024.04.01", "300") }, false));
            var dt = db.Query_MPRecords_forLogBook(no, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            // The assertion also requires the earlier reading to come first.
            Assert.Equal(new[] { "95", "180" }, new[] { dt.Rows[0]["Para1Value"].ToString(), dt.Rows[1]["Para1Value"].ToString() });
            Assert.Equal(2, dt.Rows.Count);                               // the control-solution (QC) reading is left out
            db.MRecords_Insert(new List<stMRecords> { Reading(no, "2024.03.05", "180") }, true);   // a CSV import skips duplicates
            // The count stays 2, so the re-imported reading was not added again.
            Assert.Equal(2, db.Query_MPRecords_forLogBook(no, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)).Rows.Count);
        }

        [Fact]
        public void PublicFunction_UnitsAndConversion()
        {
            // BG_Unit 1 makes getMPUnit report mmol/L for blood glucose.
            Settings.Default.BG_Unit = 1;
            Assert.Equal("mmol/L", Public_Function.getMPUnit(MPParaTypeEnum.BG));
            Assert.Equal("BZ", Public_Function.ParameterType2String(0));
            // The arguments are value, from-unit, to-unit: 1 inch gives 2.54 cm, compared to 4
            // decimals.
            Assert.Equal(2.54, Public_Function.chFormValue_Height("1", HeightUnitEnum.inch, HeightUnitEnum.cm), 4);
            // 4.5359 kg gives 10 pounds within 3 decimals. Text that is not a number gives -1.
            Assert.Equal(10.0, Public_Function.chFormValue_Weight("4.5359", WeightUnitEnum.kg, WeightUnitEnum.pound), 3);
            Assert.Equal(-1, Public_Function.chFormValue_Weight("x", WeightUnitEnum.kg, WeightUnitEnum.pound));
        }
    }
}
