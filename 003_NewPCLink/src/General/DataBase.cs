/*
 * Wraps one SQLite connection to the application's data file and provides typed reads and writes
 * for users, measurement records, diary entries, messages, settings and meter mappings, along with
 * the schema migration that upgrades older files. Open has to succeed before anything else,
 * because almost every method runs on the one shared SQL_Connection, and Close releases it. Reads
 * go through GetDataTable, which returns null on any error, so callers test for null before
 * turning rows into the nested record classes or into types from the meter and chart libraries.
 * Most writes build an SQLiteCommand and treat fewer than one affected row as failure. Dates are
 * stored as year.month.day text, and several methods switch the thread culture to English while
 * they format numbers, then restore MainForm.APPLang.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Globalization;
using NewMSChart;
using TeldaLor.BLE_PcLink.Meter;
using NewMSChart.Define;
using NewMSChart.DataDefine;
using System.IO;

namespace NewPCLink.General
{
    /// <summary>
    /// Holds no data beyond the connection and two file paths. Construct it, call Open, use it,
    /// then call Close. Every query method reads SQL_Connection, which stays null until Open has
    /// returned true.
    /// </summary>
    public class DataBase
    {
        /// <summary>
        /// Chooses the table that Query_RecordsDate reads. The member names are the table names.
        /// </summary>
        internal enum RecordEnum : byte
        {
            MRecords,
            DailyRecords
        }

        /// <summary>
        /// Result of UserProfile_add. UserID_Exist is returned before any insert is tried when the
        /// ID is already taken, compared without regard to case.
        /// </summary>
        internal enum UserProfile_Reply : int
        {
            Success,
            Fail,
            UserID_Exist
        }

        /// <summary>
        /// Each reader fills only part of this class. getLangOrder sets LangOrder alone, and
        /// getLangFromLang sets LangNo, LangID and LangOrder. No method in this class sets
        /// SoftwareSetting_LangNo.
        /// </summary>
        public class Language
        {
            internal string LangID;
            internal int LangOrder;
            internal int LangNo;
            internal int SoftwareSetting_LangNo;
        }

        /// <summary>
        /// One row of MsgDefine as returned by getMsg_Define. reserveDay is read as an integer.
        /// </summary>
        public class MsgDefine
        {
            internal int MsgNo;
            internal string Msg;
            internal int reserveDay;
        }

        /// <summary>
        /// One diary entry. Insert_DailyRecord uses it as input and get_insulin uses it as output,
        /// filling only mDate, mTime and mValue.
        /// </summary>
        public class Daily
        {
            internal int UserNo;
            internal string mDate;
            internal string mTime;
            /// <summary>
            /// Held as text. Query_DailyRecords matches the column against the decimal form of a
            /// DailyTypeEnum value, and get_insulin reads rows of type 3.
            /// </summary>
            internal string DailyType;
            internal double mValue;
            internal string InjectType;
            internal string MedicationName;
            internal string ExerciseMode;
            internal string Notes;
        }

        /// <summary>
        /// One MsgRecords row. getAllMsg fills AutoID and getMsgRecords does not. KetURL is never
        /// read or written by any method here.
        /// </summary>
        public class MsgRecord
        {
            internal int AutoID;
            internal int UserNo;
            internal int MsgNo;
            /// <summary>
            /// Parsed with Convert.ToBoolean from the upper-cased column text, so the stored text
            /// has to read as True or False.
            /// </summary>
            internal bool IsRead;
            internal string CreateDate;
            internal string CreateTime;
            internal int Amount;
            internal string StartDate;
            internal string EndDate;
            internal string KetURL;
        }

        /// <summary>
        /// MeterID and MeterName from SupportMeter. getMeterMapping compares each MeterID either as
        /// four characters plus a letter or as four characters alone.
        /// </summary>
        public class stSupportMeter
        {
            internal string sMeterID;
            internal string sMeterName;
        }

        /// <summary>
        /// One ReferenceValue row. getReferenceValue upper-cases the four code fields so callers
        /// can compare them without regard to case, and keeps Title and Content as stored.
        /// </summary>
        public class stReferenceValue
        {
            internal string sMeterType;
            internal string sPara1Type;
            internal string sIsLite;
            internal string sDataType;
            internal string sTitle;
            internal string sContent;
        }

        /// <summary>
        /// The connection shared by nearly every method. Open creates it and Close closes it. The
        /// transactions begun in UpDate, table_Insert and the record inserts all run on it.
        /// </summary>
        private SQLiteConnection SQL_Connection;
        /// <summary>
        /// Scratch text for the SQL of the current query. Several methods overwrite it, so it only
        /// holds a value for the length of one call.
        /// </summary>
        private string _strSQL;
        /// <summary>
        /// Main data file in a subfolder of the executable's folder. Open refuses to run when the
        /// file is absent and never creates it.
        /// </summary>
        private string DB_Path = Path.GetDirectoryName(Application.ExecutablePath) + "\\veltavanData\\Result.teldalor_sql";
        /// <summary>
        /// Source of the ReferenceValue table, which is copied in by the migration step from
        /// version 4. That step fails when this file is missing.
        /// </summary>
        private string UpdateDB_Path = Path.GetDirectoryName(Application.ExecutablePath) + "\\ReferenceValue.DB";

        #region 連?資料庫
        /// <summary>
        /// Does no work. The connection is made by Open.
        /// </summary>
        internal DataBase()
        {

        }

        /// <summary>
        /// Opens the main data file. Returns false when the file does not exist and true once the
        /// connection is open. Any open failure is thrown to the caller rather than returned.
        /// </summary>
        internal bool Open()
        {
            // Checking first makes a missing file give false. Otherwise SQLite would create a new
            // empty database, which has none of the tables the queries expect.
            if (!File.Exists(DB_Path))
                return false;

            string _connectionParm = string.Format("Data Source=" + DB_Path + ";");
            // Each call replaces SQL_Connection with a new object. A connection made by an earlier
            // call is not closed here.
            SQL_Connection = new SQLiteConnection();
            SQL_Connection.ConnectionString = _connectionParm;

            if (SQL_Connection.State == System.Data.ConnectionState.Open)
                SQL_Connection.Close();

            SQL_Connection.Open();
            return true;

        }

        /// <summary>
        /// Does nothing when Open has never created a connection.
        /// </summary>
        internal void Close()
        {
            if (SQL_Connection != null)
                SQL_Connection.Close();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: it's becomes
        /// it''s. A null value becomes an empty string, so it is stored as '' rather than NULL.
        /// </summary>
        private static string EscapeSql(string sValue)
        {
            return sValue == null ? string.Empty : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Runs a SELECT on the shared connection and returns the first result table. Any
        /// exception, such as a missing table or bad SQL, is swallowed and gives null. That is why
        /// every caller tests for null before reading Rows.
        /// </summary>
        private DataTable GetDataTable(string sCMD)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteDataAdapter oleDB = new SQLiteDataAdapter(sCMD, SQL_Connection);
                DataSet ds = new DataSet();
                ds.Clear();
                oleDB.Fill(ds);
                // Fill adds one table per result set. Only the first one is used.
                dt = ds.Tables[0];
            }
            catch (Exception ex)
            {
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// Same as the overload above, but on a connection the caller supplies. CopyTableAndData
        /// uses it to read the schema and rows of the separate reference file.
        /// </summary>
        private DataTable GetDataTable(string sCMD, SQLiteConnection connection)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteDataAdapter oleDB = new SQLiteDataAdapter(sCMD, connection);
                DataSet ds = new DataSet();
                ds.Clear();
                oleDB.Fill(ds);
                dt = ds.Tables[0];
            }
            catch (Exception ex)
            {
                dt = null;
            }
            return dt;
        }

        #region DataBase_update
        /// <summary>
        /// Saves a user's chart filter. Whether Query_UserQuery finds a row decides between insert
        /// and update. Flags are stored as the text 1 or 0 and dates as year.month.day. Returns
        /// false when the statement throws or touches no row.
        /// </summary>
        public bool Update_UserQuery(UserQueryClass _UserQuery)
        {
            int num = -1;
            string strcmd = string.Empty;

            // Query_UserQuery also returns null when a stored row fails to convert. In that case
            // this method takes the insert path for a user who already has a row.
            UserQueryClass _result = Query_UserQuery(_UserQuery.UserNo);
            if (_result == null)
            {
                // The insert lists 21 columns and 21 placeholders, @Value2 through @Value22, in
                // the same order. @Value2 is UserNo.
                strcmd = "Insert into UserQuery (UserNo, ShowBG, ShowKT, ShowCHOL, ShowTG, ShowUA, ShowLAC, ShowA1C, ShowCarbs, ShowExercise, ShowMedication, ShowInjection, DatePeriod, FromDate, EndDate, ShowTagGen, ShowTagAC, ShowTagPC, ShowTagFasting, ShowTagExercise, ShowTagBedTime)" +
                          "   values( @Value2, @Value3, @Value4, @Value5, @Value6, @Value7, @Value8, @Value9, @Value10,  " +
                          " @Value11, @Value12, @Value13, @Value14, @Value15, @Value16, @Value17, @Value18, @Value19, @Value20,  " +
                          " @Value21, @Value22 )";

            }
            else
            {
                // The update sets the same fields and uses @Value2 only in the WHERE clause. The
                // placeholder numbers therefore match the insert branch, and the one parameter
                // list below serves both statements.
                strcmd = "Update UserQuery set " +
                        " ShowBG = @Value3 , ShowKT = @Value4 , ShowCHOL = @Value5 , ShowTG = @Value6 , ShowUA = @Value7 , ShowLAC = @Value8 , ShowA1C = @Value9 , ShowCarbs = @Value10 , ShowExercise = @Value11 , ShowMedication = @Value12 , ShowInjection = @Value13 , DatePeriod = @Value14 , FromDate = @Value15 , EndDate = @Value16 ," +
                        " ShowTagGen = @Value17 , ShowTagAC = @Value18 , ShowTagPC = @Value19 , ShowTagFasting = @Value20 , ShowTagExercise = @Value21 , ShowTagBedTime = @Value22 " +
                        " where UserNo = @Value2 ";

            }
            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value2", _UserQuery.UserNo);
            cmd1.Parameters.AddWithValue("@Value3", _UserQuery.ShowBG ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value4", _UserQuery.ShowKET ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value5", _UserQuery.ShowCHOL ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value6", _UserQuery.ShowTG ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value7", _UserQuery.ShowUA ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value8", _UserQuery.ShowLAC ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value9", _UserQuery.ShowA1C ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value10", _UserQuery.ShowCarbs ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value11", _UserQuery.ShowExercise ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value12", _UserQuery.ShowMedication ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value13", _UserQuery.ShowInjection ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value14", _UserQuery.DatePeriod);
            // Month and day are padded to two digits but the year is not. Month 3, day 5 gives
            // text ending in .03.05. Query_UserQuery passes this dotted layout to
            // CommonFunction.convertDBDataStringToDate.
            cmd1.Parameters.AddWithValue("@Value15", _UserQuery.FromDate.Year + "." + _UserQuery.FromDate.Month.ToString("00") + "." + _UserQuery.FromDate.Day.ToString("00"));
            cmd1.Parameters.AddWithValue("@Value16", _UserQuery.EndDate.Year + "." + _UserQuery.EndDate.Month.ToString("00") + "." + _UserQuery.EndDate.Day.ToString("00"));
            cmd1.Parameters.AddWithValue("@Value17", _UserQuery.ShowTagGen ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value18", _UserQuery.ShowTagAC ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value19", _UserQuery.ShowTagPC ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value20", _UserQuery.ShowTagFasting ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value21", _UserQuery.ShowTagExercise ? "1" : "0");
            cmd1.Parameters.AddWithValue("@Value22", _UserQuery.ShowTagBedTime ? "1" : "0");


            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            // ExecuteNonQuery returns the number of affected rows, so 0 means no row matched. The
            // -1 comes from the catch above.
            if (num < 1)
                return false;

            return true;

        }

        /// <summary>
        /// Changes the URL of the CloudURL row with the given URLOrder. Only a thrown error gives
        /// false. An order that matches no row still returns true, because the check below is num
        /// &lt; 0.
        /// </summary>
        internal bool setCloudURL(string URLOrder, string sURL)
        {
            string strcmd = string.Empty;

            strcmd = "update CloudURL SET URL = '" + EscapeSql(sURL) + "' where URLOrder='" + EscapeSql(URLOrder) + "'";

            int num = 0;
            try
            {
                SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Marks one MRecords row as uploaded so getListNeedUpload stops returning it. A RecNo that
        /// matches nothing still returns true, because only a negative count fails.
        /// </summary>
        internal bool ModifRecordisUpload(int recNo)
        {
            string strcmd = string.Empty;
            strcmd = "update MRecords SET IsUpload = '1' where RecNo=" + recNo;

            int num = 0;
            try
            {
                SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 0)
                return false;

            return true;
        }


        /// <summary>
        /// Collects one user's measurement rows that have not been uploaded yet, newest RecNo
        /// first, converted into stMRecords.
        /// </summary>
        internal List<stMRecords> getListNeedUpload(int UserNo)
        {
            List<stMRecords> stMRecordsList = new List<stMRecords>();
            // IsUpload holds the text 0 or 1. The migration from version 3 adds the column with a
            // default of 0, so older rows count as not uploaded.
            string strcmd = "SELECT * FROM MRecords where IsUpload = '0' and UserNo=" + UserNo.ToString();
            // Para1Type holds an upper-case hex code, so '6', 'C' and 'D' are the codes 6, 12 and
            // 13. Rows with those codes, and rows with MeterTag 3, are left out.
            strcmd += " and Para1Type != '6' and Para1Type != 'C' and Para1Type != 'D' and MeterTag != '3'";
            // Only rows whose SN is exactly 16 characters after trimming spaces are returned. Rows
            // with an empty SN, which is the default the version 3 migration gives older rows, are
            // never offered for upload.
            strcmd += " and length(ltrim(rtrim([SN]))) = 16";
            strcmd += " order by recNo desc ";
            DataTable dt = GetDataTable(strcmd);

            // A failed query and an empty result both give an empty list, never null.
            if (dt == null || dt.Rows.Count < 1)
                return stMRecordsList;



            foreach (DataRow dr in dt.Rows)
            {
                stMRecords _stMRecord = new stMRecords();
                _stMRecord.UserNo = Convert.ToInt32(dr["UserNo"].ToString());
                _stMRecord.mDate = dr["mDate"].ToString();
                _stMRecord.mTime = dr["mTime"].ToString();
                _stMRecord.datetime = Public_Function.Convert2DT(_stMRecord.mDate, _stMRecord.mTime);
                // MeterType text 0 to 3 maps to MP, BP, _2in1 and Irt. Any other text leaves the
                // field at its default.
                if (dr["MeterType"].ToString() == "0") _stMRecord.MeterType = eMeterType.MP;
                else if (dr["MeterType"].ToString() == "1") _stMRecord.MeterType = eMeterType.BP;
                else if (dr["MeterType"].ToString() == "2") _stMRecord.MeterType = eMeterType._2in1;
                else if (dr["MeterType"].ToString() == "3") _stMRecord.MeterType = eMeterType.Irt;
                // Parsed as hex, so stored text C becomes 12. Para1Type has to be non-empty hex
                // text, because unlike Para2Type it has no empty case.
                _stMRecord.iPara1Type = Convert.ToInt32(dr["Para1Type"].ToString(), 16);
                _stMRecord.Para1Value = dr["Para1Value"].ToString();
                // An empty Para2Type means there is no second value and becomes -1. Insert_MRecoed
                // writes -1 back as empty text, so the round trip keeps the same form.
                if (dr["Para2Type"].ToString() == "") _stMRecord.iPara2Type = -1;
                else _stMRecord.iPara2Type = Convert.ToInt32(dr["Para2Type"].ToString(), 16);
                _stMRecord.Para2Value = dr["Para2Value"].ToString();
                _stMRecord.Para3Type = dr["Para3Type"].ToString();
                _stMRecord.Para3Value = dr["Para3Value"].ToString();
                _stMRecord.MeterTag = dr["MeterTag"].ToString();
                _stMRecord.PCTag = dr["PCTag"].ToString();
                _stMRecord.OmitTag = dr["OmitTag"].ToString();
                _stMRecord.InsulinAmount = dr["InsulinAmount"].ToString();
                _stMRecord.DataFrom = dr["DataFrom"].ToString();
                _stMRecord.ValueRange = dr["ValueRange"].ToString();
                // LastImport text is read as an integer and cast to eLastImport. Non-numeric text
                // throws to the caller, because this method has no try block.
                _stMRecord.LastImport = (eLastImport)Convert.ToInt32(dr["LastImport"].ToString());
                _stMRecord.SN = dr["SN"].ToString();
                _stMRecord.IsUpload = dr["IsUpload"].ToString();
                _stMRecord.RecNo = Convert.ToInt32(dr["RecNo"].ToString());
                _stMRecord.Notes = dr["Notes"].ToString();
                stMRecordsList.Add(_stMRecord);
            }
            return stMRecordsList;
        }

        /// <summary>
        /// Reads DBVersion from the first SysDefine row into iDB_Ver. The caller passes that value
        /// to UpDate as its starting version. Returns false, leaving iDB_Ver unchanged, when the
        /// query fails or SysDefine is empty.
        /// </summary>
        internal bool getDBVer(ref int iDB_Ver)
        {
            DataTable _dt = new DataTable();
            try
            {
                _strSQL = " select DBVersion FROM SysDefine";
                _dt = GetDataTable(_strSQL);
                if (_dt != null && _dt.Rows.Count > 0)
                {
                    iDB_Ver = Convert.ToInt32(_dt.Rows[0]["DBVersion"]);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Brings the schema from dBVersion up to version 6, one step at a time, inside one
        /// transaction on the shared connection. Each case applies its changes and sets the next
        /// version, then the loop writes DBVersion and runs the next case. The default case ends
        /// the loop; version 6 and any number outside 1 to 5 land there. Starting at 3, for
        /// example, runs cases 3, 4 and 5 and leaves DBVersion at 6.
        /// </summary>
        internal bool UpDate(int dBVersion)
        {

            // The helpers below all run on SQL_Connection, so their statements join this
            // transaction. Its commit or rollback covers every step taken in this call.
            SQLiteTransaction tra = SQL_Connection.BeginTransaction();
            try
            {
                bool _Next = true;
                // Each pass moves dBVersion up by one until a version with no case is reached.
                while (_Next)
                {
                    bool _Update = false;
                    switch (dBVersion)
                    {
                        case 1:
                            {
                                // Columns to drop from SupportMeter.
                                List<string> S = new List<string>();
                                S.Add("SpecGlucoseLow"); S.Add("SpecGlucoseHigh");
                                S.Add("SpecKetoneLow"); S.Add("SpecKetoneHigh");
                                S.Add("SpecCHOLLow"); S.Add("SpecCHOLHigh");
                                S.Add("SpecUALow"); S.Add("SpecUAHigh");
                                S.Add("SpecLACLow"); S.Add("SpecLACHigh");
                                S.Add("SpecTGLow"); S.Add("SpecTGHigh");
                                // Columns to drop from SysDefine. The list is the same as above
                                // plus TG_Lac_Lo and TG_Lac_Hi. Those two are added back further
                                // down with new default values, which replaces their old
                                // definitions.
                                List<string> C = new List<string>();
                                C.Add("SpecGlucoseLow"); C.Add("SpecGlucoseHigh");
                                C.Add("SpecKetoneLow"); C.Add("SpecKetoneHigh");
                                C.Add("SpecCHOLLow"); C.Add("SpecCHOLHigh");
                                C.Add("SpecUALow"); C.Add("SpecUAHigh");
                                C.Add("SpecLACLow"); C.Add("SpecLACHigh");
                                C.Add("SpecTGLow"); C.Add("SpecTGHigh");
                                C.Add("TG_Lac_Lo"); C.Add("TG_Lac_Hi");
                                // Column and raw SQL value pairs that Update writes to every
                                // SysDefine row. The quotes inside '0' make those values text,
                                // while 20, 600, 1.1 and 33.3 go in as numeric literals.
                                List<List<string>> U = new List<List<string>>();
                                U.Add(new List<string>() { "QD_ShowKT", "'0'" });
                                U.Add(new List<string>() { "QD_ShowCHOL", "'0'" });
                                U.Add(new List<string>() { "QD_ShowTG", "'0'" });
                                U.Add(new List<string>() { "QD_ShowUA", "'0'" });
                                U.Add(new List<string>() { "QD_ShowLAC", "'0'" });
                                U.Add(new List<string>() { "SpecGlucoseLow0", "20" });
                                U.Add(new List<string>() { "SpecGlucoseHigh0", "600" });
                                U.Add(new List<string>() { "SpecGlucoseLow1", "1.1" });
                                U.Add(new List<string>() { "SpecGlucoseHigh1", "33.3" });
                                // The && chain stops at the first helper that returns false. The
                                // case then returns false, and the transaction is not committed.
                                if (Add_Column("MeterMapping", "mDate", "nvarchar(10)", string.Empty) &&
                                    Add_Column("MeterMapping", "mTime", "nvarchar(8)", string.Empty) &&
                                    DropColumn("SupportMeter", S) &&
                                    DropColumn("SysDefine", C) &&
                                    Update("SysDefine", U) &&
                                    Add_Column("SysDefine", "TG_Lac_Lo", "float", "2.7024") &&
                                    Add_Column("SysDefine", "TG_Lac_Hi", "float", "21.6192")
                                    )
                                {
                                    dBVersion = 2;
                                    _Update = true;
                                }
                                else
                                    return false;
                                break;
                            }
                        // Version 2 changes nothing in the schema. It only moves the number on to
                        // 3.
                        case 2:
                            {
                                dBVersion = 3;
                                _Update = true;
                                break;
                            }
                        case 3:
                            {
                                // Turns on IsManualImport, adds upload tracking columns to
                                // MRecords, and creates CloudURL with two rows whose URLOrder is 1
                                // and 2. setCloudURL and QueryCloudURL use URLOrder as their key.
                                if (DB_ExecuteNonQuery("update SysDefine set IsManualImport = 1 ") &&
                                    Add_Column("MRecords", "IsUpload", "nvarchar(1)", "0") &&
                                    Add_Column("MRecords", "SN", "nvarchar(16)", string.Empty) &&
                                    DB_ExecuteNonQuery("CREATE TABLE CloudURL(URLName nvarchar(50), URL nvarchar(200), URLOrder int )") &&
                                    DB_ExecuteNonQuery("INSERT INTO CloudURL (URLName, URL, URLOrder) VALUES('Demo Site', 'http://203.0.113.23/demo/DeliverData/GetGatewayData.aspx', 1)") &&
                                            DB_ExecuteNonQuery("INSERT INTO CloudURL (URLName, URL, URLOrder) VALUES('Other', '', 2)")
                                    )
                                {
                                    dBVersion = 4;
                                    _Update = true;
                                }
                                else
                                    return false;
                                break;

                            }
                        case 4:
                            {
                                // Needs the reference file next to the executable. Without it this
                                // step returns false, nothing in this call is committed, and the
                                // stored version stays below 5.
                                if (File.Exists(UpdateDB_Path) &&
                                    Add_Column("SysDefine", "IsShowRefValue", "nvarchar(1)", "1") &&
                                    CopyTableAndData(UpdateDB_Path, "ReferenceValue"))
                                {
                                    dBVersion = 5;
                                    _Update = true;
                                }
                                else
                                    return false;
                                break;
                            }
                        case 5:
                            {
                                // Resets three SysDefine flags to '0' in every row.
                                if (DB_ExecuteNonQuery("update SysDefine set IsManualImport = '0', IsHbA1c = '0', QD_ShowA1C = '0' "))
                                {
                                    dBVersion = 6;
                                    _Update = true;
                                }
                                else
                                    return false;
                                break;
                            }
                        // Version 6, or any version without a case, stops the loop without writing
                        // anything.
                        default:
                            {
                                _Next = false;
                                break;
                            }
                    }

                    // The new version number is written after each step, still inside the
                    // transaction. A later step that fails therefore also undoes the version
                    // numbers already written.
                    if (_Update)
                    {
                        if (!DB_ExecuteNonQuery("Update SysDefine set DBVersion = " + dBVersion))
                            return false;
                    }
                }

                // Reached only through the default case. The early return false paths roll the
                // transaction back when it is disposed below.
                tra.Commit();
            }
            catch (Exception ex)
            {
                // An exception in any step undoes every step already applied in this call.
                tra.Rollback();
                return false;
            }
            finally
            {
                tra.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Copies one table from the file at updateDB_Path into the main database. If the table
        /// already exists in the main database, its rows are deleted. Otherwise its columns are
        /// rebuilt from the source schema. All source rows are then inserted through table_Insert.
        /// Returns false when the source table has no rows or the insert fails.
        /// </summary>
        private bool CopyTableAndData(string updateDB_Path, string sTableName)
        {
            bool bResult = false;

            string pSQL = "";
            string connectionParm = string.Format("Data Source=" + updateDB_Path + ";");
            // A second connection, separate from SQL_Connection, used only to read the source
            // file. It is closed once the rows have been copied.
            SQLiteConnection Connection = new SQLiteConnection();
            DataTable dt = new DataTable();


            Connection.ConnectionString = connectionParm;

            if (Connection.State == System.Data.ConnectionState.Open)
                Connection.Close();

            Connection.Open();

            DataTable _Dt = new DataTable();
            _Dt = GetDataTable("PRAGMA table_info(" + sTableName + ")");

            if (_Dt != null && _Dt.Rows.Count >= 1)
            {
                // The result is not checked. An existing table that is already empty makes
                // deleteData return false, but the copy still goes on.
                deleteData(sTableName);
            }
            else
            {
                //創建Table Schema
                dt = GetDataTable("PRAGMA table_info(" + sTableName + ")", Connection);

                if (dt != null && dt.Rows.Count >= 1)
                {
                    string columns = "";
                    // The first column creates the table and each later column is added with ALTER
                    // TABLE. Only the column name, declared type and default carry over from the
                    // source. For columns A and B this runs CREATE TABLE T(A type) and then ALTER
                    // table T ADD COLUMN B type.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i == 0) pSQL = "CREATE TABLE " + sTableName + "(" + dt.Rows[i]["name"].ToString() + " " + dt.Rows[i]["type"].ToString();
                        else pSQL = "ALTER table " + sTableName + " ADD COLUMN " + dt.Rows[i]["name"].ToString() + " " + dt.Rows[i]["type"].ToString();
                        if (dt.Rows[i]["dflt_value"].ToString() != "") pSQL += " DEFAULT " + dt.Rows[i]["dflt_value"].ToString();
                        if (i == 0)
                        {
                            pSQL += ")";
                        }
                        columns = columns + dt.Rows[i]["name"].ToString() + ",";
                        // A statement that fails ends the copy with false.
                        if (!DB_ExecuteNonQuery(pSQL))
                            return false;

                    }
                }
            }

            //建立資料
            pSQL = "SELECT * FROM " + sTableName;
            // Rows are read through the source connection and written through the shared one.
            DataTable _dt = GetDataTable(pSQL, Connection);

            if (_dt != null && _dt.Rows.Count >= 1)
            {
                bResult = table_Insert(sTableName, _dt);
            }

            if (Connection != null)
                Connection.Close();

            return bResult;
        }

        /// <summary>
        /// Deletes every row of a table on the shared connection. Returns false when the table had
        /// no rows or the statement failed.
        /// </summary>
        private bool deleteData(string sTableName)
        {
            int num = 0;
            string Query = "DELETE FROM " + sTableName;
            SQLiteCommand cmd1 = new SQLiteCommand(Query, SQL_Connection);

            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Inserts every row of Source into sTableName in one transaction, using a parameterised
        /// INSERT built from the Source column names. Each of those names has to exist as a column
        /// in the target table.
        /// </summary>
        internal bool table_Insert(string sTableName, DataTable Source)
        {
            int count = -1;
            string strcmd = string.Empty, params_str = "";

            strcmd = "Insert into " + sTableName;
            params_str = " values";
            // For columns A, B and C the loop builds "Insert into T(A,B,C)" and " values( @Value0,
            // @Value1, @Value2)". The parameter names follow column position, which matches the
            // order of each row's ItemArray.
            for (int i = 0; i < Source.Columns.Count; i++)
            {
                if (i == 0)
                {
                    strcmd = strcmd + "(";
                    params_str = params_str + "(";
                }
                else
                {
                    strcmd = strcmd + ",";
                    params_str = params_str + ",";
                }

                strcmd = strcmd + Source.Columns[i].ToString();
                params_str = params_str + " @Value" + i;

                if (i == Source.Columns.Count - 1)
                {
                    strcmd = strcmd + ")";
                    params_str = params_str + ")";
                }
            }
            strcmd = strcmd + params_str;

            // A failed insert rolls back every row already inserted in this call, so the target
            // table is left as it was.
            using (SQLiteTransaction tran = SQL_Connection.BeginTransaction())
            {
                try
                {
                    foreach (DataRow Sou in Source.Rows)
                    {
                        // count starts at -1 and adds each insert's row count. Three rows inserted
                        // one each give 2, which passes the test below.
                        count += ExcuteNonQuery(tran, strcmd, Sou.ItemArray);
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    count = -1;
                    tran.Rollback();
                }
            }

            if (count < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Runs one statement on the transaction's connection, with values bound by
        /// AttachParameters, and returns the number of affected rows. A null transaction, or one
        /// with no connection, throws. A closed connection is reopened first.
        /// </summary>
        private int ExcuteNonQuery(SQLiteTransaction transaction, string commandText, params object[] paramList)
        {
            if (transaction == null)
                throw new ArgumentNullException("transaction=null");

            if (transaction != null && transaction.Connection == null)
                throw new ArgumentException("transaction.Connection == null");

            using (var cmd = transaction.Connection.CreateCommand())
            {
                cmd.CommandText = commandText;
                AttachParameters(cmd, cmd.CommandText, paramList);
                if (transaction.Connection.State == ConnectionState.Closed)
                    transaction.Connection.Open();

                int val = cmd.ExecuteNonQuery();

                return val;
            }
        }

        /// <summary>
        /// Binds the values in paramList, by position, to the parameter names found in commandText.
        /// Names are read from the text after the first @, so the column list before it must
        /// contain no @. The i-th name gets the i-th value, and each value's DbType comes from its
        /// runtime type.
        /// </summary>
        private SQLiteParameterCollection AttachParameters(SQLiteCommand cmd, string commandText, params Object[] paramList)
        {
            // With no values there is nothing to bind. The method returns null and the command
            // keeps no parameters.
            if (paramList == null || paramList.Length == 0)
                return null;

            SQLiteParameterCollection pc = cmd.Parameters;

            // For " values( @Value0, @Value1)" this leaves "@Value0 , @Value1)" once each comma
            // gets a space in front.
            string cParms = commandText.Substring(commandText.IndexOf("@"));
            cParms = cParms.Replace(",", " ,");

            // Each match is an @ followed by the non-space characters after it, cut back to the
            // last word boundary. For "@Value1)" the greedy run first takes the closing bracket,
            // then backs off to "@Value1", because the boundary lies between 1 and ).
            string pattern = @"(@)\S*(.*?)\b";
            Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection m = r.Matches(cParms);
            string[] cThisString = new string[m.Count];
            int j = 0;
            foreach (System.Text.RegularExpressions.Match Itm in m)
            {
                cThisString[j] = Itm.Value;
                j++;
            }

            Int32 i = 0;
            Type tpParam = null;

            foreach (object Param in paramList)
            {
                // Type.ToString gives the full type name, such as System.String, and that name
                // picks the case below.
                tpParam = Param.GetType();
                SQLiteParameter iDataParam = new SQLiteParameter();

                switch (tpParam.ToString())
                {
                    case "DBNull":
                    case "Char":
                    case "SByte":
                    case "UInt16":
                    case "UInt32":
                    case "UInt64":

                        throw (new SystemException("Invalid data type"));
                    case "System.String":
                        iDataParam.DbType = System.Data.DbType.String;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = (string)paramList[i];
                        pc.Add(iDataParam);
                        break;
                    case "System.Byte[]":

                        iDataParam.DbType = System.Data.DbType.Binary;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = (byte[])paramList[i];
                        pc.Add(iDataParam);

                        break;
                    case "System.Int32":

                        iDataParam.DbType = System.Data.DbType.Int32;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = (int)paramList[i];
                        pc.Add(iDataParam);
                        break;
                    case "System.Boolean":

                        iDataParam.DbType = System.Data.DbType.Boolean;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = (bool)paramList[i];
                        pc.Add(iDataParam);
                        break;
                    case "System.DateTime":
                        iDataParam.DbType = System.Data.DbType.DateTime;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = Convert.ToDateTime(paramList[i]);
                        pc.Add(iDataParam);
                        break;
                    case "System.Double":

                        iDataParam.DbType = System.Data.DbType.Double;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = Convert.ToDouble(paramList[i]);
                        pc.Add(iDataParam);
                        break;
                    case "System.Decimal":

                        iDataParam.DbType = System.Data.DbType.Decimal;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = Convert.ToDecimal(paramList[i]);
                        break;
                    case "System.Guid":

                        iDataParam.DbType = System.Data.DbType.Guid;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = (System.Guid)paramList[i];
                        break;
                    case "System.Object":
                        iDataParam.DbType = System.Data.DbType.Object;
                        iDataParam.ParameterName = cThisString[i];
                        iDataParam.Value = (System.Object)paramList[i];
                        pc.Add(iDataParam);
                        break;
                    // A type with no case here throws SystemException. Inside table_Insert that
                    // becomes a rollback and a false result.
                    default:
                        throw (new SystemException("Value is of unknown data type"));
                }
                i++;
            }
            return pc;
        }

        /// <summary>
        /// Removes the listed columns by rebuilding the table. A _tmp copy is created with every
        /// other column, the kept data is copied across, the original is dropped and the copy
        /// renamed. Names in dropList that the table does not have are ignored. Returns false when
        /// the table has no columns, meaning it does not exist, or when any statement fails.
        /// </summary>
        private bool DropColumn(string sTableName, List<string> dropList)
        {
            bool bResult = false;
            DataTable dt = new DataTable();
            _strSQL = "PRAGMA table_info(" + sTableName + ")";
            dt = GetDataTable(_strSQL);

            if (dt != null && dt.Rows.Count >= 1)
            {
                string columns = "";
                int i = 0;
                // bResult also records whether the _tmp table exists yet. After the first kept
                // column it switches the statement from CREATE to ALTER.
                while (i < dt.Rows.Count)
                {
                    string pSQL = "";
                    bool bDrop = false;
                    int j = 0;
                    // Compares this column with every name in dropList. Names must match exactly,
                    // including case.
                    while (j < dropList.Count)
                    {
                        if (dt.Rows[i]["name"].ToString() == dropList[j])
                        {
                            bDrop = true;
                        }
                        j++;
                    }

                    if (!bDrop)
                    {
                        // With SupportMeter columns MeterID, MeterName and SpecGlucoseLow, and
                        // SpecGlucoseLow dropped, this runs CREATE TABLE SupportMeter_tmp(MeterID
                        // type) and then ALTER table SupportMeter_tmp ADD COLUMN MeterName type.
                        if (!bResult) pSQL = "CREATE TABLE " + sTableName + "_tmp" + "(" + dt.Rows[i]["name"].ToString() + " " + dt.Rows[i]["type"].ToString();
                        else pSQL = "ALTER table " + sTableName + "_tmp ADD COLUMN " + dt.Rows[i]["name"].ToString() + " " + dt.Rows[i]["type"].ToString();
                        if (dt.Rows[i]["dflt_value"].ToString() != "") pSQL += " DEFAULT " + dt.Rows[i]["dflt_value"].ToString();
                        if (!bResult)
                        {
                            pSQL += ")";
                            bResult = true;
                        }
                        columns = columns + dt.Rows[i]["name"].ToString() + ",";
                        if (!DB_ExecuteNonQuery(pSQL))
                            return false;
                    }
                    i++;
                }
                // Removes the trailing comma, leaving a list such as "MeterID,MeterName".
                columns = columns.Substring(0, columns.Length - 1);
                // Copies the kept columns by name, in the same order they were added to _tmp, so
                // each value lands in its own column.
                if (!DB_ExecuteNonQuery("INSERT INTO " + sTableName + "_tmp" + " SELECT " + columns + " FROM " + sTableName))
                    return false;

                if (!DB_ExecuteNonQuery("DROP TABLE IF EXISTS " + sTableName))
                    return false;

                // Dropping the original and then renaming _tmp gives the rebuilt table the old
                // name, so queries elsewhere need no change.
                if (!DB_ExecuteNonQuery("ALTER TABLE " + sTableName + "_tmp" + " RENAME TO " + sTableName))
                    return false;

                return true;

            }
            else
                return false;
        }

        /// <summary>
        /// Builds one UPDATE with no WHERE clause from column and value pairs, so every row of the
        /// table changes. Itm[1] is pasted in as raw SQL, so a text value needs its own quotes. The
        /// pairs (A, '0') and (B, 20) give "Update T set  A='0', B=20".
        /// </summary>
        private bool Update(string sTableName, List<List<string>> Value)
        {
            string pSQL = "Update " + sTableName + " set ";
            foreach (List<string> Itm in Value)
            {
                pSQL = pSQL + " " + Itm[0] + "=" + Itm[1] + ",";
            }
            pSQL = pSQL.Substring(0, pSQL.Length - 1);
            return DB_ExecuteNonQuery(pSQL);
        }

        /// <summary>
        /// Adds one column with ALTER TABLE. An empty sDefault means no DEFAULT clause. The default
        /// is pasted in as raw SQL, so "0" and "2.7024" become numeric defaults, and existing rows
        /// read the default value.
        /// </summary>
        private bool Add_Column(string sTableName, string column, string type, string sDefault)
        {
            if (sDefault == string.Empty)
                return DB_ExecuteNonQuery("ALTER TABLE " + sTableName + " ADD COLUMN " + column + " " + type);
            else
                return DB_ExecuteNonQuery("ALTER TABLE " + sTableName + " ADD COLUMN " + column + " " + type + " DEFAULT " + sDefault);
        }

        /// <summary>
        /// Runs one statement on the shared connection. Only a thrown error gives false. Statements
        /// that change no rows, such as ALTER and CREATE, still count as success, which the
        /// migration helpers depend on.
        /// </summary>
        private bool DB_ExecuteNonQuery(string strSQL)
        {
            int num = 0;
            try
            {
                SQLiteCommand cmd1 = new SQLiteCommand(strSQL, SQL_Connection);
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Reads the saved chart filter for one user. Returns null when there is no row or when any
        /// field fails to convert. The text 1 is true and anything else is false. The ShowKT column
        /// fills ShowKET.
        /// </summary>
        public UserQueryClass Query_UserQuery(int userno)
        {
            DataTable _dt = new DataTable();
            try
            {
                _strSQL = " SELECT * FROM UserQuery WHERE UserNo = " + userno;
                _dt = GetDataTable(_strSQL);
                UserQueryClass _UserQuery;
                if (_dt != null && _dt.Rows.Count >= 1)
                {
                    _UserQuery = new UserQueryClass();
                    _UserQuery.UserNo = userno;
                    _UserQuery.ShowBG = (_dt.Rows[0]["ShowBG"].ToString() == "1" ? true : false);
                    _UserQuery.ShowKET = (_dt.Rows[0]["ShowKT"].ToString() == "1" ? true : false);
                    _UserQuery.ShowCHOL = (_dt.Rows[0]["ShowCHOL"].ToString() == "1" ? true : false);
                    _UserQuery.ShowTG = (_dt.Rows[0]["ShowTG"].ToString() == "1" ? true : false);
                    _UserQuery.ShowUA = (_dt.Rows[0]["ShowUA"].ToString() == "1" ? true : false);
                    _UserQuery.ShowLAC = (_dt.Rows[0]["ShowLAC"].ToString() == "1" ? true : false);
                    _UserQuery.ShowA1C = (_dt.Rows[0]["ShowA1C"].ToString() == "1" ? true : false);
                    _UserQuery.ShowCarbs = (_dt.Rows[0]["ShowCarbs"].ToString() == "1" ? true : false);
                    _UserQuery.ShowExercise = (_dt.Rows[0]["ShowExercise"].ToString() == "1" ? true : false);
                    _UserQuery.ShowMedication = (_dt.Rows[0]["ShowMedication"].ToString() == "1" ? true : false);
                    _UserQuery.ShowInjection = (_dt.Rows[0]["ShowInjection"].ToString() == "1" ? true : false);
                    _UserQuery.ShowTagGen = (_dt.Rows[0]["ShowTagGen"].ToString() == "1" ? true : false);
                    _UserQuery.ShowTagAC = (_dt.Rows[0]["ShowTagAC"].ToString() == "1" ? true : false);
                    _UserQuery.ShowTagPC = (_dt.Rows[0]["ShowTagPC"].ToString() == "1" ? true : false);
                    _UserQuery.ShowTagFasting = (_dt.Rows[0]["ShowTagFasting"].ToString() == "1" ? true : false);
                    _UserQuery.ShowTagExercise = (_dt.Rows[0]["ShowTagExercise"].ToString() == "1" ? true : false);
                    _UserQuery.ShowTagBedTime = (_dt.Rows[0]["ShowTagBedTime"].ToString() == "1" ? true : false);
                    // DatePeriod has to fit in a byte (0 to 255). Otherwise the conversion throws
                    // and the method returns null.
                    _UserQuery.DatePeriod = Convert.ToByte(_dt.Rows[0]["DatePeriod"]);
                    _UserQuery.FromDate = CommonFunction.convertDBDataStringToDate(_dt.Rows[0]["FromDate"].ToString());
                    _UserQuery.EndDate = CommonFunction.convertDBDataStringToDate(_dt.Rows[0]["EndDate"].ToString());
                }
                else
                {
                    _UserQuery = null;
                }
                return _UserQuery;
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        #endregion

        /// <summary>
        /// Copies the first SoftwareSetting row into the ref arguments. Returns false, leaving them
        /// as passed, when the table is empty or the query fails. The setters below call it to read
        /// back what they wrote.
        /// </summary>
        internal bool Read_SoftwareSetting(ref string sDate, ref string sTime, ref int iLangNo, ref bool _QC)
        {
            string strcmd = "SELECT * FROM SoftwareSetting ";

            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
                return false;

            sDate = dt.Rows[0]["DateFormat"].ToString();
            sTime = dt.Rows[0]["TimeFormat"].ToString();
            // The raw value goes through Convert.ToInt32, so a NULL LangNo throws to the caller;
            // this method has no try block.
            iLangNo = Convert.ToInt32(dt.Rows[0]["LangNo"]);
            _QC = (dt.Rows[0]["ShowQC"].ToString() == "1" ? true : false);
            return true;
        }

        /// <summary>
        /// Writes the date and time layouts as 0 or 1 into every SoftwareSetting row. It then reads
        /// the row back and copies both values to the application settings. yyyy_mm_dd gives
        /// DateFormat 0 and any other layout gives 1. twenty_four_hour gives TimeFormat 0 and any
        /// other gives 1.
        /// </summary>
        internal bool Set_SoftwareSetting(TeldaLor.BLE_PcLink.Meter.Record.DateExpressionEnum mDateExp, TeldaLor.BLE_PcLink.Meter.Record.TimeExpressionEnum mTimeExp)
        {

            int num;
            int sDate = 0;
            int sTime = 0;

            if (mDateExp == TeldaLor.BLE_PcLink.Meter.Record.DateExpressionEnum.yyyy_mm_dd)
                sDate = 0;
            else
                sDate = 1;

            if (mTimeExp == TeldaLor.BLE_PcLink.Meter.Record.TimeExpressionEnum.twenty_four_hour)
                sTime = 0;
            else
                sTime = 1;
            string strcmd = " Update SoftwareSetting set " +
                            "  DateFormat = " + sDate + " , TimeFormat = " + sTime;
            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            // The settings change only when a row was updated and the read-back succeeded.
            // Otherwise the method returns false and leaves the settings as they were.
            if (num >= 1)
            {
                string iDate = "0";
                string iTime = "0";
                int L = 0;
                bool C = false;
                if (!Read_SoftwareSetting(ref iDate, ref iTime, ref L, ref C))
                    return false;

                Properties.Settings.Default.DateFormat = iDate;
                Properties.Settings.Default.TimeFormat = iTime;

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the earliest and latest mDate for one user in the chosen table, through mFrom
        /// and mEnd. For MRecords only MeterType 0 rows count. MeterTag 3 rows are also left out
        /// unless ActiveQC is on.
        /// </summary>
        internal bool Query_RecordsDate(RecordEnum RecordType, int userno, out string mFrom, out string mEnd)
        {

            DataTable _dt = new DataTable();
            bool _ok = true;
            string cType = string.Empty;
            mFrom = string.Empty; mEnd = string.Empty;
            switch (RecordType)
            {
                case RecordEnum.MRecords: cType = "MRecords"; break;
                case RecordEnum.DailyRecords: cType = "DailyRecords"; break;
            }

            try
            {
                // mDate is year.month.day text with month and day padded, so text min and max
                // follow date order. For example, month 01 day 15 sorts before month 02 day 03 in
                // the same year.
                _strSQL = " SELECT min(mDate),max(mDate)  FROM " + cType +
                         " WHERE UserNo = " + userno.ToString();
                if (RecordType == RecordEnum.MRecords)
                {
                    _strSQL += " and MeterType='0'";
                    if (!Properties.Settings.Default.ActiveQC)
                        _strSQL += " and MeterTag!='3'";
                }

                _dt = GetDataTable(_strSQL);
                // An aggregate over no matching rows still returns one row, holding NULLs that
                // ToString turns into empty strings. A user without records therefore gets two
                // empty strings and true.
                if (_dt != null)
                {
                    mFrom = _dt.Rows[0][0].ToString();
                    mEnd = _dt.Rows[0][1].ToString();
                }


            }
            catch (Exception ex)
            {
                // Only an exception gives false. A null table from GetDataTable leaves both
                // outputs empty and still returns true.
                _ok = false;
            }
            return _ok;

        }

        /// <summary>
        /// Returns one user's measurement rows of one MP parameter type between two dates, both
        /// ends included, oldest first. Only rows with ValueRange 0, OmitTag 0, MeterType 0 and a
        /// MeterTag other than 3 are returned. Returns null on error.
        /// </summary>
        internal DataTable Query_MPRecords(int userno, MPParaTypeEnum mpType, DateTime fromDay, DateTime endDay)
        {
            DataTable _dt = new DataTable();
            try
            {
                _strSQL = " SELECT * FROM MRecords" +
                         " WHERE UserNo = " + userno +
                         " and ValueRange ='0'" +
                         " and OmitTag ='0'" +
                         " and MeterType='0'" +
                         " and MeterTag!='3'" +
                         " and Para1Type='" + Convert.ToByte(mpType).ToString("X") + "'" +
                         " and mDate>= '" + CommonFunction.convertDateToString(fromDay, "YYYY.MM.DD") + "'" +
                         " and mDate<= '" + CommonFunction.convertDateToString(endDay, "YYYY.MM.DD") + "'" +
                         " ORDER BY mDate,mTime";

                _dt = GetDataTable(_strSQL);

                return _dt;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Same date window and ordering as Query_MPRecords, but over DailyRecords and filtered by
        /// DailyType, which is written in decimal rather than hex.
        /// </summary>
        public DataTable Query_DailyRecords(int userno, DailyTypeEnum mType, DateTime fromDay, DateTime endDay)
        {
            DataTable _dt = new DataTable();
            try
            {
                _strSQL = " SELECT * FROM DailyRecords" +
                         " WHERE UserNo = " + userno +
                         " and DailyType='" + Convert.ToByte(mType).ToString() + "'" +
                         " and mDate>= '" + CommonFunction.convertDateToString(fromDay, "YYYY.MM.DD") + "'" +
                         " and mDate<= '" + CommonFunction.convertDateToString(endDay, "YYYY.MM.DD") + "'" +
                         " ORDER BY mDate,mTime";

                _dt = GetDataTable(_strSQL);

                return _dt;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// True when UserProfile has a row with this UserNo. A failed query also reads as false.
        /// </summary>
        internal bool checkUserNo_exist(int iUserNo)
        {
            List<stUserProfile> st = new List<stUserProfile>();

            string strcmd = "SELECT UserNo FROM UserProfile where UserNo='" + iUserNo.ToString() + "'";
            DataTable dt = GetDataTable(strcmd);

            if (dt == null || dt.Rows.Count < 1)
                return false;
            return true;
        }

        /// <summary>
        /// Returns iUserNo when it exists in UserProfile. Otherwise returns the UserNo of the first
        /// row returned, or -1 when the table is empty or cannot be read. With rows 3, 5 and 8,
        /// asking for 5 gives 5 and asking for 9 gives 3.
        /// </summary>
        internal int findUserNo(int iUserNo)
        {
            int _findResult = -1;
            List<stUserProfile> st = new List<stUserProfile>();

            string strcmd = "SELECT UserNo FROM UserProfile ";
            DataTable dt = GetDataTable(strcmd);

            if (dt == null || dt.Rows.Count < 1)
                return _findResult;

            foreach (DataRow dr in dt.Rows)
            {
                // The first row is kept as the fallback before the match test runs.
                if (_findResult == -1)
                    _findResult = Convert.ToInt32(dr["UserNo"].ToString());

                if (iUserNo == Convert.ToInt32(dr["UserNo"].ToString()))
                {
                    _findResult = iUserNo;
                    break;
                }
            }
            return _findResult;
        }

        #region 取得各table的?據
        /// <summary>
        /// Passes the whole SysDefine result to SysDefineClass; the table may be null if the query
        /// failed. Returns null only when the constructor throws.
        /// </summary>
        internal SysDefineClass Query_SysDefine()
        {
            SysDefineClass _SysDefine;
            DataTable _dt = new DataTable();
            try
            {
                _strSQL = " SELECT * FROM SysDefine";
                _dt = GetDataTable(_strSQL);
                _SysDefine = new SysDefineClass(_dt);
                return _SysDefine;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a profile for every UserProfile row. An empty or unreadable table gives an empty
        /// list, but one row that fails to convert makes the whole call return null. Callers have
        /// to handle both results.
        /// </summary>
        internal List<stUserProfile> getAllUserProfile()
        {
            List<stUserProfile> st = new List<stUserProfile>();

            string strcmd = "SELECT * FROM UserProfile ";
            DataTable dt = GetDataTable(strcmd);

            if (dt == null || dt.Rows.Count == 0)
                return st;

            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    stUserProfile _stUserProfile = new stUserProfile();
                    _stUserProfile.UserNo = Convert.ToInt32(dr["UserNo"].ToString());
                    _stUserProfile.UserID = dr["UserID"].ToString();
                    string date1 = dr["Birthday"].ToString();
                    string[] date2 = date1.Split('.'); //enum string 用'.' 不是 /
                    // Fewer than three parts, or parts that are not numbers, throw, and the whole
                    // method returns null.
                    _stUserProfile.Birthday = new DateTime(Convert.ToInt32(date2[0]), Convert.ToInt32(date2[1]), Convert.ToInt32(date2[2]));
                    // 0 is Male, 1 is Female, and any other text, including an empty value, is
                    // Unspecified.
                    if (dr["Gender"].ToString() == "0") _stUserProfile.Gender = eGender.Male;
                    else if (dr["Gender"].ToString() == "1") _stUserProfile.Gender = eGender.Female;
                    else _stUserProfile.Gender = eGender.Unspecified;
                    // A NULL column arrives as DBNull, not null. Its empty text leads to a null
                    // Height, and blank text does the same.
                    if (dr["Height"] == null || dr["Height"].ToString().Trim() == string.Empty)
                        _stUserProfile.Height = null;
                    else
                        _stUserProfile.Height = Convert.ToSingle(dr["Height"].ToString());

                    if (dr["Weight"] == null || dr["Weight"].ToString().Trim() == string.Empty)
                        _stUserProfile.Weight = null;
                    else
                        _stUserProfile.Weight = Convert.ToSingle(dr["Weight"].ToString());

                    _stUserProfile.TG_BGGen_Lo = Convert.ToInt32(dr["TG_BGGen_Lo"].ToString());
                    _stUserProfile.TG_BGGen_Hi = Convert.ToInt32(dr["TG_BGGen_Hi"].ToString());
                    _stUserProfile.TG_BGAC_Lo = Convert.ToInt32(dr["TG_BGAC_Lo"].ToString());
                    _stUserProfile.TG_BGAC_Hi = Convert.ToInt32(dr["TG_BGAC_Hi"].ToString());
                    _stUserProfile.TG_BGPC_Lo = Convert.ToInt32(dr["TG_BGPC_Lo"].ToString());
                    _stUserProfile.TG_BGPC_Hi = Convert.ToInt32(dr["TG_BGPC_Hi"].ToString());

                    // The ketone, uric acid, lactate and triglyceride limits in these unsuffixed
                    // columns are decimals, while the glucose and cholesterol limits are integers.
                    _stUserProfile.TG_KT_Lo = Convert.ToDecimal(dr["TG_KT_Lo"].ToString());
                    _stUserProfile.TG_KT_Hi = Convert.ToDecimal(dr["TG_KT_Hi"].ToString());
                    _stUserProfile.TG_CHOL_Lo = Convert.ToInt32(dr["TG_CHOL_Lo"].ToString());
                    _stUserProfile.TG_CHOL_Hi = Convert.ToInt32(dr["TG_CHOL_Hi"].ToString());
                    _stUserProfile.TG_UA_Lo = Convert.ToDecimal(dr["TG_UA_Lo"].ToString());
                    _stUserProfile.TG_UA_Hi = Convert.ToDecimal(dr["TG_UA_Hi"].ToString());
                    _stUserProfile.TG_Lac_Lo = Convert.ToDecimal(dr["TG_Lac_Lo"].ToString());
                    _stUserProfile.TG_Lac_Hi = Convert.ToDecimal(dr["TG_Lac_Hi"].ToString());
                    _stUserProfile.TG_TG_Lo = Convert.ToDecimal(dr["TG_TG_Lo"].ToString());
                    _stUserProfile.TG_TG_Hi = Convert.ToDecimal(dr["TG_TG_Hi"].ToString());
                    _stUserProfile.TG_BGExercise_Lo = Convert.ToInt32(dr["TG_BGExercise_Lo"].ToString());
                    _stUserProfile.TG_BGExercise_Hi = Convert.ToInt32(dr["TG_BGExercise_Hi"].ToString());
                    _stUserProfile.TG_BGFast_Lo = Convert.ToInt32(dr["TG_BGFasting_Lo"].ToString());
                    _stUserProfile.TG_BGFast_Hi = Convert.ToInt32(dr["TG_BGFasting_Hi"].ToString());
                    _stUserProfile.TG_BGBedTime_Lo = Convert.ToInt32(dr["TG_BGBedTime_Lo"].ToString());
                    _stUserProfile.TG_BGBedTime_Hi = Convert.ToInt32(dr["TG_BGBedTime_Hi"].ToString());

                    // The _1 and _2 columns hold a second set of limits.
                    // setUserProfile_transTargetRange writes all of them, and the shorter
                    // setUserProfile_TargetRange fills the glucose ones with values converted to
                    // mmol/L. Unlike the columns above, they are converted straight from the raw
                    // value without going through text.
                    _stUserProfile.TG_BGGen_Lo_1 = Convert.ToDecimal(dr["TG_BGGen_Lo_1"]);
                    _stUserProfile.TG_BGGen_Hi_1 = Convert.ToDecimal(dr["TG_BGGen_Hi_1"]);
                    _stUserProfile.TG_BGAC_Lo_1 = Convert.ToDecimal(dr["TG_BGAC_Lo_1"]);
                    _stUserProfile.TG_BGAC_Hi_1 = Convert.ToDecimal(dr["TG_BGAC_Hi_1"]);
                    _stUserProfile.TG_BGPC_Lo_1 = Convert.ToDecimal(dr["TG_BGPC_Lo_1"]);
                    _stUserProfile.TG_BGPC_Hi_1 = Convert.ToDecimal(dr["TG_BGPC_Hi_1"]);
                    _stUserProfile.TG_BGExercise_Lo_1 = Convert.ToDecimal(dr["TG_BGExercise_Lo_1"]);
                    _stUserProfile.TG_BGExercise_Hi_1 = Convert.ToDecimal(dr["TG_BGExercise_Hi_1"]);
                    _stUserProfile.TG_BGFast_Lo_1 = Convert.ToDecimal(dr["TG_BGFasting_Lo_1"]);
                    _stUserProfile.TG_BGFast_Hi_1 = Convert.ToDecimal(dr["TG_BGFasting_Hi_1"]);
                    _stUserProfile.TG_BGBedTime_Lo_1 = Convert.ToDecimal(dr["TG_BGBedTime_Lo_1"]);
                    _stUserProfile.TG_BGBedTime_Hi_1 = Convert.ToDecimal(dr["TG_BGBedTime_Hi_1"]);
                    _stUserProfile.TG_CHOL_Lo_1 = Convert.ToDecimal(dr["TG_CHOL_Lo_1"]);
                    _stUserProfile.TG_CHOL_Hi_1 = Convert.ToDecimal(dr["TG_CHOL_Hi_1"]);
                    _stUserProfile.TG_UA_Lo_2 = Convert.ToInt32(dr["TG_UA_Lo_2"]);
                    _stUserProfile.TG_UA_Hi_2 = Convert.ToInt32(dr["TG_UA_Hi_2"]);
                    _stUserProfile.TG_TG_Lo_1 = Convert.ToDecimal(dr["TG_TG_Lo_1"]);
                    _stUserProfile.TG_TG_Hi_1 = Convert.ToDecimal(dr["TG_TG_Hi_1"]);



                    _stUserProfile.B_MaxDose = Convert.ToSingle(dr["B_MaxDose"].ToString());
                    _stUserProfile.B_DIA = Convert.ToSingle(dr["B_DIA"].ToString());
                    _stUserProfile.B_ISF = Convert.ToSingle(dr["B_ISF"].ToString());
                    _stUserProfile.B_ICR = Convert.ToSingle(dr["B_ICR"].ToString());
                    _stUserProfile.B_BGTarget = Convert.ToInt32(dr["B_BGTarget"].ToString());
                    // Unit codes are read as hex text and parsed in base 16. getUserProfile reads
                    // the same columns in base 10; the two agree for codes 0 to 9.
                    _stUserProfile.BGUnit = (UnitEnum)Convert.ToInt32(dr["BGUnit"].ToString(), 16);
                    _stUserProfile.KTUnit = (UnitEnum)Convert.ToInt32(dr["KTUnit"].ToString(), 16);
                    _stUserProfile.CHOLUnit = (UnitEnum)Convert.ToInt32(dr["CHOLUnit"].ToString(), 16);
                    _stUserProfile.UAUnit = (UnitEnum)Convert.ToInt32(dr["UAUnit"].ToString(), 16);
                    // The lactate, Hb and HCT units are fixed here rather than read from the row,
                    // and the BP, IRT and WS unit strings are set to empty.
                    _stUserProfile.LACUnit = UnitEnum.mmolpL;
                    _stUserProfile.HbUnit = UnitEnum.mmolpmol;
                    _stUserProfile.HCTUnit = UnitEnum.Percent;
                    _stUserProfile.TGUnit = (UnitEnum)Convert.ToInt32(dr["TGUnit"].ToString(), 16);
                    _stUserProfile.BP_Unit = "";
                    _stUserProfile.IRT_Unit = "";
                    _stUserProfile.WS_Unit = "";
                    _stUserProfile.Notes = dr["Notes"].ToString();
                    _stUserProfile.userIcon = Convert.ToInt32(dr["IsExistUserPic"]);
                    _stUserProfile.sIconFormat = dr["UserPicExName"].ToString();

                    st.Add(_stUserProfile);
                }
                return st;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        #endregion

        #region MsgRecordsData_search

        /// <summary>
        /// Adds an unread message with MsgNo 1 for a user, stamped with the current date and time.
        /// Returns false when the insert throws or adds no row.
        /// </summary>
        internal bool MsgRecords_Insert(int userNo, int iAmount, string sStartDate, string sEndDate)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Insert into MsgRecords (UserNo,MsgNo,IsRead,CreateDate,CreateTime,Amount,StartDate,EndDate) values( @Value1, @Value2, @Value3, @Value4, @Value5, @Value6, @Value7, @Value8)";
            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);

            cmd1.Parameters.AddWithValue("@Value1", userNo);
            cmd1.Parameters.AddWithValue("@Value2", 1);
            cmd1.Parameters.AddWithValue("@Value3", 0);
            DateTime _time = DateTime.Now;
            // The date is yyyy.MM.dd. The time has an unpadded hour and a two-digit minute, so
            // 9:05 in the morning gives '9:05'. setMeterMapping, by contrast, writes a padded
            // HH:mm:ss.
            string date1 = _time.Year.ToString("0000") + "." + _time.Month.ToString("00") + "." + _time.Day.ToString("00");
            string time1 = _time.Hour + ":" + _time.Minute.ToString("00");
            cmd1.Parameters.AddWithValue("@Value4", date1);
            cmd1.Parameters.AddWithValue("@Value5", time1);
            cmd1.Parameters.AddWithValue("@Value6", iAmount);
            cmd1.Parameters.AddWithValue("@Value7", sStartDate);
            cmd1.Parameters.AddWithValue("@Value8", sEndDate);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;
        }



        #endregion

        #region UserProfileData_Search
        /// <summary>
        /// Inserts a new profile unless its UserID already exists, ignoring case. The statement is
        /// built as text with the values written into it. The thread culture is therefore switched
        /// to English first, so numbers print with a '.' decimal point, and set back to
        /// MainForm.APPLang on both return paths.
        /// </summary>
        internal UserProfile_Reply UserProfile_add(stUserProfile _stUserProfile)
        {
            // Under a culture that uses a comma as the decimal separator, a Height of 170.5 would
            // print as 170,5 and be read as two separate SQL values.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en", true);

            if (Confirm_UserID_Exists(_stUserProfile.UserID))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
                return UserProfile_Reply.UserID_Exist;
            }

            string strcmd = "Insert into UserProfile ";
            string str1 = "(";
            string str2 = "values(";
            // An empty UserID leaves the column out of the insert, so the table's default applies.
            if (_stUserProfile.UserID != string.Empty)
            {
                str1 = str1 + "UserID,";
                str2 = str2 + "'" + _stUserProfile.UserID.Replace("'", "''") + "',";
            }
            str1 = str1 + "Birthday,";
            // Birthday is written as year.month.day with a two-digit month and day. This is the
            // form that getAllUserProfile and getUserProfile split on '.'.
            str2 = str2 + "'" + _stUserProfile.Birthday.Year + "." + _stUserProfile.Birthday.Month.ToString("00") + "." + _stUserProfile.Birthday.Day.ToString("00") + "',";
            str1 = str1 + "Gender,";
            str2 = str2 + (byte)_stUserProfile.Gender + ",";
            str1 = str1 + "Height,";
            // A missing Height is written as SQL null. The readers turn the blank back into null.
            if (_stUserProfile.Height.HasValue == false)
                str2 = str2 + "null ,";
            else
                str2 = str2 + _stUserProfile.Height + ",";
            str1 = str1 + "Weight,";
            if (_stUserProfile.Weight.HasValue == false)
                str2 = str2 + "null ,";
            else
                str2 = str2 + _stUserProfile.Weight + ",";
            str1 = str1 + "HeightUnit,";
            str2 = str2 + (int)_stUserProfile.HeightUnit + ",";
            str1 = str1 + "WeightUnit,";
            str2 = str2 + (int)_stUserProfile.WeightUnit + ",";
            str1 = str1 + "IsClearMeterRec,";
            if (_stUserProfile.IsClearRecord)
                str2 = str2 + "'1', ";
            else
                str2 = str2 + "'0', ";
            str1 = str1 + "IsPowerOff,";
            if (_stUserProfile.IsPowerOff)
                str2 = str2 + "'1', ";
            else
                str2 = str2 + "'0', ";

            str1 = str1 + "TG_BGGen_Lo,";
            str2 = str2 + _stUserProfile.TG_BGGen_Lo + ",";
            str1 = str1 + "TG_BGGen_Hi,";
            str2 = str2 + _stUserProfile.TG_BGGen_Hi + ",";
            str1 = str1 + "TG_BGAC_Lo,";
            str2 = str2 + _stUserProfile.TG_BGAC_Lo + ",";
            str1 = str1 + "TG_BGAC_Hi,";
            str2 = str2 + _stUserProfile.TG_BGAC_Hi + ",";
            str1 = str1 + "TG_BGPC_Lo,";
            str2 = str2 + _stUserProfile.TG_BGPC_Lo + ",";
            str1 = str1 + "TG_BGPC_Hi,";
            str2 = str2 + _stUserProfile.TG_BGPC_Hi + ",";

            str1 = str1 + "TG_BGExercise_Lo,";
            str2 = str2 + _stUserProfile.TG_BGExercise_Lo + ",";
            str1 = str1 + "TG_BGExercise_Hi,";
            str2 = str2 + _stUserProfile.TG_BGExercise_Hi + ",";
            str1 = str1 + "TG_BGFasting_Lo,";
            str2 = str2 + _stUserProfile.TG_BGFast_Lo + ",";
            str1 = str1 + "TG_BGFasting_Hi,";
            str2 = str2 + _stUserProfile.TG_BGFast_Hi + ",";
            str1 = str1 + "TG_BGBedTime_Lo,";
            str2 = str2 + _stUserProfile.TG_BGBedTime_Lo + ",";
            str1 = str1 + "TG_BGBedTime_Hi,";
            str2 = str2 + _stUserProfile.TG_BGBedTime_Hi + ",";

            str1 = str1 + "B_MaxDose,";
            str2 = str2 + _stUserProfile.B_MaxDose + ",";
            str1 = str1 + "B_DIA,";
            str2 = str2 + _stUserProfile.B_DIA + ",";
            str1 = str1 + "B_ISF,";
            str2 = str2 + _stUserProfile.B_ISF + ",";
            str1 = str1 + "B_ICR,";
            str2 = str2 + _stUserProfile.B_ICR + ",";
            str1 = str1 + "B_BGTarget,";
            str2 = str2 + _stUserProfile.B_BGTarget + ",";

            str1 = str1 + "TG_KT_Lo,";
            str2 = str2 + _stUserProfile.TG_KT_Lo + ",";
            str1 = str1 + "TG_KT_Hi,";
            str2 = str2 + _stUserProfile.TG_KT_Hi + ",";
            str1 = str1 + "TG_CHOL_Lo,";
            str2 = str2 + _stUserProfile.TG_CHOL_Lo + ",";
            str1 = str1 + "TG_CHOL_Hi,";
            str2 = str2 + _stUserProfile.TG_CHOL_Hi + ",";
            str1 = str1 + "TG_UA_Lo,";
            str2 = str2 + _stUserProfile.TG_UA_Lo + ",";
            str1 = str1 + "TG_UA_Hi,";
            str2 = str2 + _stUserProfile.TG_UA_Hi + ",";
            str1 = str1 + "TG_Lac_Lo,";
            str2 = str2 + _stUserProfile.TG_Lac_Lo + ",";
            str1 = str1 + "TG_Lac_Hi,";
            str2 = str2 + _stUserProfile.TG_Lac_Hi + ",";
            str1 = str1 + "TG_TG_Lo,";
            str2 = str2 + _stUserProfile.TG_TG_Lo + ",";
            str1 = str1 + "TG_TG_Hi,";
            str2 = str2 + _stUserProfile.TG_TG_Hi + ",";

            str1 = str1 + "TG_BGGen_Lo_1,";
            str2 = str2 + _stUserProfile.TG_BGGen_Lo_1 + ",";
            str1 = str1 + "TG_BGGen_Hi_1,";
            str2 = str2 + _stUserProfile.TG_BGGen_Hi_1 + ",";
            str1 = str1 + "TG_BGAC_Lo_1,";
            str2 = str2 + _stUserProfile.TG_BGAC_Lo_1 + ",";
            str1 = str1 + "TG_BGAC_Hi_1,";
            str2 = str2 + _stUserProfile.TG_BGAC_Hi_1 + ",";
            str1 = str1 + "TG_BGPC_Lo_1,";
            str2 = str2 + _stUserProfile.TG_BGPC_Lo_1 + ",";
            str1 = str1 + "TG_BGPC_Hi_1,";
            str2 = str2 + _stUserProfile.TG_BGPC_Hi_1 + ",";

            str1 = str1 + "TG_BGExercise_Lo_1,";
            str2 = str2 + _stUserProfile.TG_BGExercise_Lo_1 + ",";
            str1 = str1 + "TG_BGExercise_Hi_1,";
            str2 = str2 + _stUserProfile.TG_BGExercise_Hi_1 + ",";
            str1 = str1 + "TG_BGFasting_Lo_1,";
            str2 = str2 + _stUserProfile.TG_BGFast_Lo_1 + ",";
            str1 = str1 + "TG_BGFasting_Hi_1,";
            str2 = str2 + _stUserProfile.TG_BGFast_Hi_1 + ",";
            str1 = str1 + "TG_BGBedTime_Lo_1,";
            str2 = str2 + _stUserProfile.TG_BGBedTime_Lo_1 + ",";
            str1 = str1 + "TG_BGBedTime_Hi_1,";
            str2 = str2 + _stUserProfile.TG_BGBedTime_Hi_1 + ",";
            str1 = str1 + "TG_CHOL_Lo_1,";
            str2 = str2 + _stUserProfile.TG_CHOL_Lo_1 + ",";
            str1 = str1 + "TG_CHOL_Hi_1,";
            str2 = str2 + _stUserProfile.TG_CHOL_Hi_1 + ",";
            str1 = str1 + "TG_UA_Lo_2,";
            str2 = str2 + _stUserProfile.TG_UA_Lo_2 + ",";
            str1 = str1 + "TG_UA_Hi_2,";
            str2 = str2 + _stUserProfile.TG_UA_Hi_2 + ",";
            str1 = str1 + "TG_TG_Lo_1,";
            str2 = str2 + _stUserProfile.TG_TG_Lo_1 + ",";
            str1 = str1 + "TG_TG_Hi_1,";
            str2 = str2 + _stUserProfile.TG_TG_Hi_1 + ",";

            str1 = str1 + "BGUnit,";
            // Unit codes are written as upper-case hex text, so 10 becomes 'A'. This is the form
            // getAllUserProfile parses in base 16.
            str2 = str2 + "'" + ((int)_stUserProfile.BGUnit).ToString("X") + "',";
            str1 = str1 + "KTUnit,";
            str2 = str2 + "'" + ((int)_stUserProfile.KTUnit).ToString("X") + "',";
            str1 = str1 + "CHOLUnit,";
            str2 = str2 + "'" + ((int)_stUserProfile.CHOLUnit).ToString("X") + "',";
            str1 = str1 + "UAUnit,";
            str2 = str2 + "'" + ((int)_stUserProfile.UAUnit).ToString("X") + "',";
            str1 = str1 + "LacUnit,";
            str2 = str2 + "'" + ((int)_stUserProfile.LACUnit).ToString("X") + "',";
            str1 = str1 + "HbUnit,";
            str2 = str2 + "'" + ((int)_stUserProfile.HbUnit).ToString("X") + "',";
            str1 = str1 + "HCTUnit,";
            str2 = str2 + "'" + ((int)_stUserProfile.HCTUnit).ToString("X") + "',";
            str1 = str1 + "TGUnit,";
            str2 = str2 + "'" + ((int)_stUserProfile.TGUnit).ToString("X") + "',";

            // Empty unit strings and an empty UserPicExName are left out of the insert. Null Notes
            // are left out too, but an empty Notes string is written.
            if (_stUserProfile.BP_Unit != "")
            {
                str1 = str1 + "BP_Unit,";
                str2 = str2 + "'" + EscapeSql(_stUserProfile.BP_Unit) + "',";
            }
            if (_stUserProfile.IRT_Unit != "")
            {
                str1 = str1 + "IRT_Unit,";
                str2 = str2 + "'" + EscapeSql(_stUserProfile.IRT_Unit) + "',";
            }
            if (_stUserProfile.WS_Unit != "")
            {
                str1 = str1 + "WS_Unit,";
                str2 = str2 + "'" + EscapeSql(_stUserProfile.WS_Unit) + "',";
            }
            str1 = str1 + "IsExistUserPic,";
            str2 = str2 + "'" + _stUserProfile.userIcon + "',";
            if (_stUserProfile.sIconFormat != "")
            {
                str1 = str1 + "UserPicExName,";
                str2 = str2 + "'" + EscapeSql(_stUserProfile.sIconFormat) + "',";

            }
            if (_stUserProfile.Notes != null)
            {
                str1 = str1 + "Notes,";
                str2 = str2 + "'" + _stUserProfile.Notes.Replace("'", "''") + "',";
            }

            // Every value ended with a comma. Removing the last one from each list lets the
            // closing bracket follow straight after, as in "(UserID,Birthday,...,Notes)".
            str1 = str1.Remove(str1.LastIndexOf(","), 1);
            str2 = str2.Remove(str2.LastIndexOf(","), 1);
            str1 = str1 + ")";
            str2 = str2 + ")";

            strcmd = strcmd + str1 + str2;

            int num = 0;
            try
            {
                SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            // The culture is restored before the result is checked, so success and failure both
            // leave it as the rest of the application expects.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
            if (num < 1)
                return UserProfile_Reply.Fail;
            return UserProfile_Reply.Success;
        }

        /// <summary>
        /// Counts rows whose UserID equals sUserID, ignoring case by upper-casing both sides. A
        /// failed query counts as "does not exist". sUserID must not be null.
        /// </summary>
        private bool Confirm_UserID_Exists(string sUserID)
        {
            string strcmd = "SELECT Count(UserID) FROM UserProfile where UPPER(UserID) == '" + sUserID.ToUpper().Replace("'", "''") + "'";

            int num = 0;
            try
            {
                SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                num = Convert.ToInt32(cmd1.ExecuteScalar());
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Reads one profile by UserNo, or returns null when there is none. There is no try block,
        /// so a value that fails to convert throws to the caller. Unlike getAllUserProfile, it
        /// reads the height and weight units, both flags and all eight unit columns from the row.
        /// </summary>
        internal stUserProfile getUserProfile(string sUserNo)
        {
            string strcmd = "SELECT * FROM UserProfile where UserNo = '" + EscapeSql(sUserNo) + "'";
            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
                return null;

            stUserProfile ret = new stUserProfile();
            ret.UserNo = Convert.ToInt32(dt.Rows[0]["UserNo"].ToString());
            ret.UserID = dt.Rows[0]["UserID"].ToString();
            string date1 = dt.Rows[0]["Birthday"].ToString();
            string[] date2 = date1.Split('.');
            ret.Birthday = new DateTime(Convert.ToInt32(date2[0]), Convert.ToInt32(date2[1]), Convert.ToInt32(date2[2]));
            // Gender is cast straight from the stored number. getAllUserProfile instead maps 0 and
            // 1 and treats any other value as Unspecified.
            ret.Gender = (eGender)Convert.ToByte(dt.Rows[0]["Gender"]);
            if (dt.Rows[0]["Height"] == null || dt.Rows[0]["Height"].ToString().Trim() == string.Empty)
                ret.Height = null;
            else
                ret.Height = Convert.ToSingle(dt.Rows[0]["Height"].ToString());

            if (dt.Rows[0]["Weight"] == null || dt.Rows[0]["Weight"].ToString().Trim() == string.Empty)
                ret.Weight = null;
            else
                ret.Weight = Convert.ToSingle(dt.Rows[0]["Weight"].ToString());

            // The height and weight units and the two flags start as cm, kg and false, and change
            // only when the stored text is 1.
            ret.HeightUnit = HeightUnitEnum.cm;
            if (dt.Rows[0]["HeightUnit"].ToString() == "1")
                ret.HeightUnit = HeightUnitEnum.inch;
            ret.WeightUnit = WeightUnitEnum.kg;
            if (dt.Rows[0]["WeightUnit"].ToString() == "1")
                ret.WeightUnit = WeightUnitEnum.pound;
            ret.IsClearRecord = false;
            if (dt.Rows[0]["IsClearMeterRec"].ToString() == "1")
                ret.IsClearRecord = true;
            ret.IsPowerOff = false;
            if (dt.Rows[0]["IsPowerOff"].ToString() == "1")
                ret.IsPowerOff = true;
            ret.Notes = dt.Rows[0]["Notes"].ToString();
            // Unit codes are parsed here as decimal bytes.
            ret.BGUnit = (UnitEnum)Convert.ToByte(dt.Rows[0]["BGUnit"].ToString());
            ret.KTUnit = (UnitEnum)Convert.ToByte(dt.Rows[0]["KTUnit"].ToString());
            ret.CHOLUnit = (UnitEnum)Convert.ToByte(dt.Rows[0]["CHOLUnit"].ToString());
            ret.UAUnit = (UnitEnum)Convert.ToByte(dt.Rows[0]["UAUnit"].ToString());
            ret.LACUnit = (UnitEnum)Convert.ToByte(dt.Rows[0]["LacUnit"].ToString());
            ret.HbUnit = (UnitEnum)Convert.ToByte(dt.Rows[0]["HbUnit"].ToString());
            ret.HCTUnit = (UnitEnum)Convert.ToByte(dt.Rows[0]["HCTUnit"].ToString());
            ret.TGUnit = (UnitEnum)Convert.ToByte(dt.Rows[0]["TGUnit"].ToString());

            ret.TG_BGGen_Lo = Convert.ToInt32(dt.Rows[0]["TG_BGGen_Lo"]);
            ret.TG_BGGen_Hi = Convert.ToInt32(dt.Rows[0]["TG_BGGen_Hi"]);
            ret.TG_BGAC_Lo = Convert.ToInt32(dt.Rows[0]["TG_BGAC_Lo"]);
            ret.TG_BGAC_Hi = Convert.ToInt32(dt.Rows[0]["TG_BGAC_Hi"]);
            ret.TG_BGPC_Lo = Convert.ToInt32(dt.Rows[0]["TG_BGPC_Lo"]);
            ret.TG_BGPC_Hi = Convert.ToInt32(dt.Rows[0]["TG_BGPC_Hi"]);
            ret.TG_BGExercise_Lo = Convert.ToInt32(dt.Rows[0]["TG_BGExercise_Lo"]);
            ret.TG_BGExercise_Hi = Convert.ToInt32(dt.Rows[0]["TG_BGExercise_Hi"]);
            ret.TG_BGFast_Lo = Convert.ToInt32(dt.Rows[0]["TG_BGFasting_Lo"]);
            ret.TG_BGFast_Hi = Convert.ToInt32(dt.Rows[0]["TG_BGFasting_Hi"]);
            ret.TG_BGBedTime_Lo = Convert.ToInt32(dt.Rows[0]["TG_BGBedTime_Lo"]);
            ret.TG_BGBedTime_Hi = Convert.ToInt32(dt.Rows[0]["TG_BGBedTime_Hi"]);

            ret.TG_BGGen_Lo_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGGen_Lo_1"]);
            ret.TG_BGGen_Hi_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGGen_Hi_1"]);
            ret.TG_BGAC_Lo_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGAC_Lo_1"]);
            ret.TG_BGAC_Hi_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGAC_Hi_1"]);
            ret.TG_BGPC_Lo_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGPC_Lo_1"]);
            ret.TG_BGPC_Hi_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGPC_Hi_1"]);
            ret.TG_BGExercise_Lo_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGExercise_Lo_1"]);
            ret.TG_BGExercise_Hi_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGExercise_Hi_1"]);
            ret.TG_BGFast_Lo_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGFasting_Lo_1"]);
            ret.TG_BGFast_Hi_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGFasting_Hi_1"]);
            ret.TG_BGBedTime_Lo_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGBedTime_Lo_1"]);
            ret.TG_BGBedTime_Hi_1 = Convert.ToDecimal(dt.Rows[0]["TG_BGBedTime_Hi_1"]);
            ret.TG_CHOL_Lo_1 = Convert.ToDecimal(dt.Rows[0]["TG_CHOL_Lo_1"]);
            ret.TG_CHOL_Hi_1 = Convert.ToDecimal(dt.Rows[0]["TG_CHOL_Hi_1"]);
            ret.TG_UA_Lo_2 = Convert.ToInt32(dt.Rows[0]["TG_UA_Lo_2"]);
            ret.TG_UA_Hi_2 = Convert.ToInt32(dt.Rows[0]["TG_UA_Hi_2"]);
            ret.TG_TG_Lo_1 = Convert.ToDecimal(dt.Rows[0]["TG_TG_Lo_1"]);
            ret.TG_TG_Hi_1 = Convert.ToDecimal(dt.Rows[0]["TG_TG_Hi_1"]);


            ret.TG_KT_Lo = Convert.ToDecimal(dt.Rows[0]["TG_KT_Lo"]);
            ret.TG_KT_Hi = Convert.ToDecimal(dt.Rows[0]["TG_KT_Hi"]);
            ret.TG_CHOL_Lo = Convert.ToInt32(dt.Rows[0]["TG_CHOL_Lo"]);
            ret.TG_CHOL_Hi = Convert.ToInt32(dt.Rows[0]["TG_CHOL_Hi"]);
            ret.TG_UA_Lo = Convert.ToDecimal(dt.Rows[0]["TG_UA_Lo"]);
            ret.TG_UA_Hi = Convert.ToDecimal(dt.Rows[0]["TG_UA_Hi"]);
            ret.TG_Lac_Lo = Convert.ToDecimal(dt.Rows[0]["TG_Lac_Lo"]);
            ret.TG_Lac_Hi = Convert.ToDecimal(dt.Rows[0]["TG_Lac_Hi"]);
            ret.TG_TG_Lo = Convert.ToDecimal(dt.Rows[0]["TG_TG_Lo"]);
            ret.TG_TG_Hi = Convert.ToDecimal(dt.Rows[0]["TG_TG_Hi"]);
            ret.B_MaxDose = Convert.ToSingle(dt.Rows[0]["B_MaxDose"]);
            ret.B_DIA = Convert.ToSingle(dt.Rows[0]["B_DIA"]);
            ret.B_ISF = Convert.ToSingle(dt.Rows[0]["B_ISF"]);
            ret.B_ICR = Convert.ToSingle(dt.Rows[0]["B_ICR"]);
            ret.B_BGTarget = Convert.ToInt32(dt.Rows[0]["B_BGTarget"]);
            ret.userIcon = Convert.ToInt32(dt.Rows[0]["IsExistUserPic"]);
            ret.sIconFormat = dt.Rows[0]["UserPicExName"].ToString();
            return ret;
        }

        /// <summary>
        /// Reads one user's connection choice. ConWay holds the number text written by
        /// setUserConnect, and Enum.Parse accepts numeric text as well as member names.
        /// </summary>
        internal stUserConnect getUserConnect(int sUserNo)
        {
            string strcmd = "SELECT * FROM UserConnect where UserNo = '" + sUserNo + "'";
            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
                return null;

            stUserConnect ret = new stUserConnect();
            ret.UserNo = Convert.ToInt32(dt.Rows[0]["UserNo"].ToString());
            ret.ConWay = (ConWay_Status)(Enum.Parse(typeof(ConWay_Status), dt.Rows[0]["ConWay"].ToString()));
            ret.ConNote = dt.Rows[0]["ConNote"].ToString();
            return ret;
        }

        /// <summary>
        /// Inserts or updates the UserConnect row, depending on whether getUserConnect finds one.
        /// ConNote must not be null, because both branches call ToString on it. Returns false when
        /// nothing changed or the statement threw.
        /// </summary>
        internal bool setUserConnect(stUserConnect stUC)
        {
            int num = -1;
            stUserConnect _result = getUserConnect(stUC.UserNo);
            string strcmd = string.Empty;

            if (_result == null)
            {
                strcmd = "Insert into UserConnect (UserNo,  ConWay,  ConNote ) " +
                         " values( @Value1, @Value2, @Value3 )";
                SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                cmd1.Parameters.AddWithValue("@Value1", stUC.UserNo.ToString());
                cmd1.Parameters.AddWithValue("@Value2", ((int)stUC.ConWay).ToString());
                cmd1.Parameters.AddWithValue("@Value3", stUC.ConNote.ToString());
                try
                {
                    num = cmd1.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    num = -1;
                }
            }
            else
            {
                strcmd = "Update UserConnect set " +
                        " ConWay = '" + ((int)stUC.ConWay).ToString() + "'" +
                        ",ConNote = '" + stUC.ConNote.ToString().Replace("'", "''") + "'" +
                        " where UserNo=" + stUC.UserNo.ToString();

                SQLiteCommand cmd2 = new SQLiteCommand(strcmd, SQL_Connection);
                try
                {
                    num = cmd2.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    num = -1;
                }
            }

            if (num < 1)
                return false;

            return true;

        }


        #endregion

        #region MMapping_Search

        /// <summary>
        /// Lists every supported meter. A failed query gives an empty list.
        /// </summary>
        internal List<stSupportMeter> getSupportMeter()
        {
            List<stSupportMeter> ret = new List<stSupportMeter>();

            string strcmd = "SELECT * FROM SupportMeter ";
            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
                return ret;

            foreach (DataRow dr in dt.Rows)
            {
                stSupportMeter _stSupportMeter = new stSupportMeter();
                _stSupportMeter.sMeterID = dr["MeterID"].ToString();
                _stSupportMeter.sMeterName = dr["MeterName"].ToString();
                ret.Add(_stSupportMeter);
            }
            return ret;
        }


        /// <summary>
        /// Lists the meters paired with a user. Each entry has four strings: the meter name, the
        /// U_SN resource label with the serial, and the mapping's date and time. Returns null when
        /// the user has no mappings. Mappings whose serial matches no supported meter are left out.
        /// </summary>
        internal List<string[]> getMeterMapping(string sUserNo)
        {

            DataTable dtMeterMapping = GetDataTable("SELECT * FROM MeterMapping where UserNo = '" + EscapeSql(sUserNo) + "'");
            if (dtMeterMapping == null || dtMeterMapping.Rows.Count < 1)
                return null;

            DataTable dtSupportMeter = GetDataTable("SELECT * FROM SupportMeter ");
            List<string[]> tmplist = new List<string[]>();

            foreach (DataRow tablelist in dtMeterMapping.Rows)
            {
                // The lookup key is the first four serial characters plus the fifth character read
                // as a digit d and turned into the character with code d + 64. A serial beginning
                // 12343 gives the key 1234C. The serial needs at least five characters and a digit
                // in fifth place, or this line throws.
                string startSN = tablelist["meterSN"].ToString().Substring(0, 4);
                string SN = startSN + Convert.ToChar(Convert.ToInt32(tablelist["meterSN"].ToString().Substring(4, 1)) + 64).ToString();
                bool isFind = false;

                //先判斷是否是四碼加英文字的血糖機
                foreach (DataRow tablelist2 in dtSupportMeter.Rows)
                {
                    // MeterID is upper-cased before the comparison, so a stored 1234c still
                    // matches the key 1234C.
                    if (SN == tablelist2["MeterID"].ToString().ToUpper())
                    {
                        string[] strMeter = new string[4];
                        strMeter[0] = tablelist2["MeterName"].ToString();
                        strMeter[1] = "(" + MainForm.rm.GetString("U_SN") + ":" + tablelist["meterSN"].ToString() + ")";
                        strMeter[2] = tablelist["mDate"].ToString();
                        strMeter[3] = tablelist["mTime"].ToString();
                        tmplist.Add(strMeter);
                        isFind = true;
                        break;
                    }
                }
                if (isFind)
                {
                    continue;
                }
                //如果不是,再判斷是否是長度只有4的設備
                foreach (DataRow tablelist2 in dtSupportMeter.Rows)
                {
                    // The second pass is only reached when no letter-suffixed ID matched. It tries
                    // only four-character IDs, compared against the bare prefix.
                    if (tablelist2["MeterID"].ToString().Length != 4)
                        continue;
                    if (startSN == tablelist2["MeterID"].ToString())
                    {
                        string[] strMeter = new string[4];
                        strMeter[0] = tablelist2["MeterName"].ToString();
                        strMeter[1] = "(" + MainForm.rm.GetString("U_SN") + ":" + tablelist["meterSN"].ToString() + ")";
                        strMeter[2] = tablelist["mDate"].ToString();
                        strMeter[3] = tablelist["mTime"].ToString();
                        tmplist.Add(strMeter);
                        break;
                    }
                }
            }
            return tmplist;
        }


        /// <summary>
        /// Reads one mapping for a serial and user, or returns null when there is none. lastRawByte
        /// is cast to a byte array, so a row where that column is NULL throws.
        /// </summary>
        internal stMeterMapping getMeterMapping(string sMeterSN, int sUserNo)
        {
            string strcmd = "SELECT * FROM MeterMapping where meterSN = '" + EscapeSql(sMeterSN) + "' and UserNo = '" + sUserNo + "'";
            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
                return null;

            stMeterMapping ret = new stMeterMapping();
            ret.meterSN = dt.Rows[0]["meterSN"].ToString();
            ret.UserNo = Convert.ToInt32(dt.Rows[0]["UserNo"].ToString());
            ret.lastRawByte = (byte[])dt.Rows[0]["lastRawByte"];
            ret.oneRec = Convert.ToInt32(dt.Rows[0]["oneRec"].ToString());
            ret.isSupportMPUnit = Convert_Support_Status(dt.Rows[0]["isSupportMPUnit"].ToString());
            ret.isSupportDTExpression = Convert_Support_Status(dt.Rows[0]["isSupportDTExpression"].ToString());
            ret.isSupportTargetRange = Convert_Support_Status(dt.Rows[0]["isSupportTargetRange"].ToString());
            ret.sDate = dt.Rows[0]["mDate"].ToString();
            ret.sTime = dt.Rows[0]["mTime"].ToString();
            return ret;
        }

        /// <summary>
        /// The text true or false, in any case, maps to Support or No_Support. Anything else,
        /// including the empty text of a NULL, is Unread.
        /// </summary>
        private Support_Status Convert_Support_Status(string p)
        {
            if (p.ToUpper() == "TRUE")
            {
                return Support_Status.Support;
            }
            else if (p.ToUpper() == "FALSE")
            {
                return Support_Status.No_Support;
            }
            return Support_Status.Unread;
        }

        /// <summary>
        /// The stored form of a support flag: Support and No_Support as boolean values, and Unread
        /// as NULL, which the reader above maps back to Unread.
        /// </summary>
        private object Convert_Support_Status(Support_Status p)
        {
            return p == Support_Status.Unread ? (object)DBNull.Value : Convert.ToBoolean(p);
        }

        /// <summary>
        /// Inserts or updates the mapping for a serial and user, and stamps it with the current
        /// date and time, which are also written into the passed object. lastRawByte must not be
        /// null, because its Length sets the size of the binary parameter.
        /// </summary>
        private bool setMeterMapping(stMeterMapping _stMeterMapping)
        {
            int num = -1;
            stMeterMapping _result = getMeterMapping(_stMeterMapping.meterSN, _stMeterMapping.UserNo);
            string strcmd = string.Empty;



            if (_result == null)
            {
                strcmd = "Insert into MeterMapping (meterSN ,UserNo ,lastRawByte ,oneRec ,isSupportMPUnit ,isSupportDTExpression ,isSupportTargetRange ,mDate ,mTime ) " +
                         " values( @Value1, @Value2, @Value3, @Value4, @Value5, @Value6, @Value7, @Value8, @Value9 )";
            }
            else
            {
                // The update matches on @Value1 and @Value2, the same parameters the insert stores
                // as values, so one parameter list serves both statements.
                strcmd = "Update MeterMapping set " +
                        " lastRawByte = @Value3 , oneRec = @Value4 , isSupportMPUnit = @Value5 , isSupportDTExpression = @Value6 , isSupportTargetRange = @Value7 , mDate = @Value8 , mTime = @Value9 " +
                        " where meterSN = @Value1 " +
                        " and UserNo = @Value2 ";
            }

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value1", _stMeterMapping.meterSN.ToString());
            cmd1.Parameters.AddWithValue("@Value2", _stMeterMapping.UserNo.ToString());

            cmd1.Parameters.Add("@Value3", System.Data.DbType.Binary, _stMeterMapping.lastRawByte.Length);
            cmd1.Parameters["@Value3"].Value = _stMeterMapping.lastRawByte;


            cmd1.Parameters.AddWithValue("@Value4", _stMeterMapping.oneRec.ToString());
            cmd1.Parameters.AddWithValue("@Value5", Convert_Support_Status(_stMeterMapping.isSupportMPUnit));
            cmd1.Parameters.AddWithValue("@Value6", Convert_Support_Status(_stMeterMapping.isSupportDTExpression));
            cmd1.Parameters.AddWithValue("@Value7", Convert_Support_Status(_stMeterMapping.isSupportTargetRange));

            DateTime _time = DateTime.Now;
            _stMeterMapping.sDate = _time.Year.ToString("0000") + "." + _time.Month.ToString("00") + "." + _time.Day.ToString("00");
            // The time is HH:mm:ss with padding, as in 09:05:07.
            _stMeterMapping.sTime = _time.Hour.ToString("00") + ":" + _time.Minute.ToString("00") + ":" + _time.Second.ToString("00");
            cmd1.Parameters.AddWithValue("@Value8", _stMeterMapping.sDate);
            cmd1.Parameters.AddWithValue("@Value9", _stMeterMapping.sTime);

            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;

        }
        #endregion

        #region MRecords
        /// <summary>
        /// Returns the first row from the user's latest import that has Para1Type '0', or null.
        /// Only the date, time, insulin amount and first parameter are filled. The thread culture
        /// is English during the read and is set back to MainForm.APPLang on both return paths.
        /// </summary>
        internal stMRecords getLastRecord(string sUserNo)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en", true);

            string strcmd = "SELECT * FROM MRecords where LastImport = '1' and Para1Type = '0' and UserNo = '" + EscapeSql(sUserNo) + "'";

            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
                return null;
            }

            stMRecords ret = new stMRecords();
            ret.UserNo = Convert.ToInt32(dt.Rows[0]["UserNo"].ToString());
            ret.mDate = dt.Rows[0]["mDate"].ToString();
            ret.mTime = dt.Rows[0]["mTime"].ToString();
            ret.InsulinAmount = dt.Rows[0]["InsulinAmount"].ToString();
            ret.iPara1Type = Convert.ToInt32(dt.Rows[0]["Para1Type"].ToString(), 16);
            ret.Para1Value = dt.Rows[0]["Para1Value"].ToString();
            Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
            return ret;
        }

        /// <summary>
        /// Returns every row marked as part of the user's last import. MeterTag 3 rows are hidden
        /// unless ActiveQC is on. The conversion matches getListNeedUpload, except that RecNo and
        /// Notes are not copied.
        /// </summary>
        internal List<stMRecords> getListImport(int iUserNo)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en", true);
            List<stMRecords> st = new List<stMRecords>();

            string strcmd = "SELECT * FROM MRecords where LastImport = '1' and UserNo=" + iUserNo.ToString();
            if (!Properties.Settings.Default.ActiveQC)
                strcmd += " and MeterTag!='3'";

            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
                return st;
            }
            foreach (DataRow dr in dt.Rows)
            {
                stMRecords _stMRecord = new stMRecords();
                _stMRecord.UserNo = Convert.ToInt32(dr["UserNo"].ToString());
                _stMRecord.mDate = dr["mDate"].ToString();
                _stMRecord.mTime = dr["mTime"].ToString();
                _stMRecord.datetime = Public_Function.Convert2DT(_stMRecord.mDate, _stMRecord.mTime);
                if (dr["MeterType"].ToString() == "0") _stMRecord.MeterType = eMeterType.MP;
                else if (dr["MeterType"].ToString() == "1") _stMRecord.MeterType = eMeterType.BP;
                else if (dr["MeterType"].ToString() == "2") _stMRecord.MeterType = eMeterType._2in1;
                else if (dr["MeterType"].ToString() == "3") _stMRecord.MeterType = eMeterType.Irt;
                _stMRecord.iPara1Type = Convert.ToInt32(dr["Para1Type"].ToString(), 16);
                _stMRecord.Para1Value = dr["Para1Value"].ToString();
                if (dr["Para2Type"].ToString() == "") _stMRecord.iPara2Type = -1;
                else _stMRecord.iPara2Type = Convert.ToInt32(dr["Para2Type"].ToString(), 16);
                _stMRecord.Para2Value = dr["Para2Value"].ToString();
                _stMRecord.Para3Type = dr["Para3Type"].ToString();
                _stMRecord.Para3Value = dr["Para3Value"].ToString();
                _stMRecord.MeterTag = dr["MeterTag"].ToString();
                _stMRecord.PCTag = dr["PCTag"].ToString();
                _stMRecord.OmitTag = dr["OmitTag"].ToString();
                _stMRecord.InsulinAmount = dr["InsulinAmount"].ToString();
                _stMRecord.DataFrom = dr["DataFrom"].ToString();
                _stMRecord.ValueRange = dr["ValueRange"].ToString();
                _stMRecord.LastImport = (eLastImport)Convert.ToInt32(dr["LastImport"].ToString());
                _stMRecord.SN = dr["SN"].ToString();
                _stMRecord.IsUpload = dr["IsUpload"].ToString();


                st.Add(_stMRecord);
            }
            Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
            return st;
        }

        /// <summary>
        /// First clears LastImport on every record of the list's first user, so only the rows
        /// inserted next can carry the last-import mark. It then inserts them in one of two modes.
        /// Manual mode skips rows that already exist and does not report its outcome, so the method
        /// returns true. The other mode returns Insert_MRecoed's result. A null list does nothing
        /// and returns true.
        /// </summary>
        internal bool MRecords_Insert(List<stMRecords> _stMRecord, bool bManual)
        {
            if (_stMRecord != null)
            {
                // An empty list skips the reset. The reset covers only the user of the first
                // element.
                if (_stMRecord.Count > 0)
                    upDateListImport(_stMRecord[0].UserNo.ToString());

                if (bManual)
                    Insert_MRecoed_Manual(_stMRecord);
                else
                {
                    if (!Insert_MRecoed(_stMRecord))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets LastImport to 0 on all of the user's MRecords rows. Returns true even when the user
        /// has none, since only an error gives a negative count.
        /// </summary>
        internal bool upDateListImport(string UserNo)
        {
            string strcmd = string.Empty;

            strcmd = "update MRecords" +
                     " SET" +
                     " LastImport ='" + 0 + "'" +
                     " where UserNo='" + EscapeSql(UserNo) + "'";

            int num = 0;
            try
            {
                SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Saves a meter mapping through setMeterMapping, which stamps the current date and time.
        /// </summary>
        internal bool MeterMapping_insert_upDate(stMeterMapping _stMeterMapping)
        {
            return setMeterMapping(_stMeterMapping);
        }


        /// <summary>
        /// Inserts each record in order inside one transaction and stops at the first failure. A
        /// failure rolls back everything from this call and returns false, while success commits.
        /// An empty list commits nothing and returns false, because result keeps its starting value
        /// of -1.
        /// </summary>
        internal bool Insert_MRecoed(List<stMRecords> _stMRecod)
        {
            using (SQLiteTransaction trans = SQL_Connection.BeginTransaction())
            {
                int result = -1;
                foreach (stMRecords _stMRecords in _stMRecod)
                {
                    result = -1;
                    string strcmd = string.Empty;

                    strcmd = "Insert into MRecords" +
                            " (UserNo" +
                            ",mDate" +
                            ", mTime" +
                            ",MeterType" +
                            ",Para1Type" +
                            ", Para1Value" +
                            ",Para2Type" +
                            ", Para2Value" +
                            ",Para3Type" +
                            ", Para3Value" +
                            ",MeterTag" +
                            ", OmitTag" +
                            ",InsulinAmount" +
                            ", DataFrom" +
                            ", ValueRange" +
                            ", LastImport" +
                            ", Notes" +
                            ", SN" +
                            ")" +
                            " values" +
                            "( @Value1, @Value2, @Value3, @Value4, @Value5, @Value6, @Value7, @Value8, @Value9, @Value10, @Value11, @Value13, @Value14, @Value15, @Value16, @Value17 " +
                            ", @Value18 " +
                            ", @Value19" +
                            ")";

                    SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                    cmd1.Parameters.AddWithValue("@Value1", _stMRecords.UserNo);
                    cmd1.Parameters.AddWithValue("@Value2", _stMRecords.mDate);
                    cmd1.Parameters.AddWithValue("@Value3", _stMRecords.mTime);
                    // The meter type is stored as its integer value and Para1Type as upper-case
                    // hex text, the forms the readers parse.
                    cmd1.Parameters.AddWithValue("@Value4", (int)_stMRecords.MeterType);
                    string iPara1Type = _stMRecords.iPara1Type.ToString("X");
                    cmd1.Parameters.AddWithValue("@Value5", _stMRecords.iPara1Type.ToString("X"));
                    cmd1.Parameters.AddWithValue("@Value6", _stMRecords.Para1Value);
                    // A Para2Type of -1 is stored as empty text, which the readers turn back into
                    // -1.
                    if (_stMRecords.iPara2Type == -1) cmd1.Parameters.AddWithValue("@Value7", "");
                    else cmd1.Parameters.AddWithValue("@Value7", _stMRecords.iPara2Type.ToString("X"));
                    cmd1.Parameters.AddWithValue("@Value8", _stMRecords.Para2Value);
                    cmd1.Parameters.AddWithValue("@Value9", _stMRecords.Para3Type);
                    cmd1.Parameters.AddWithValue("@Value10", _stMRecords.Para3Value);
                    cmd1.Parameters.AddWithValue("@Value11", _stMRecords.MeterTag);
                    // @Value12 appears nowhere in the statement. Parameters bind by name, so the
                    // gap in numbering has no effect.
                    cmd1.Parameters.AddWithValue("@Value13", _stMRecords.OmitTag);
                    cmd1.Parameters.AddWithValue("@Value14", _stMRecords.InsulinAmount);
                    cmd1.Parameters.AddWithValue("@Value15", _stMRecords.DataFrom);
                    cmd1.Parameters.AddWithValue("@Value16", _stMRecords.ValueRange);
                    cmd1.Parameters.AddWithValue("@Value17", _stMRecords.LastImport);
                    cmd1.Parameters.AddWithValue("@Value18", _stMRecords.Notes);
                    cmd1.Parameters.AddWithValue("@Value19", _stMRecords.SN);

                    try
                    {
                        result = cmd1.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        result = -1;
                        // After the rollback the loop ends, and the check below skips the commit.
                        trans.Rollback();
                    }


                    if (result == -1)
                    {
                        break;
                    }
                }
                if (result != -1)
                    trans.Commit();

                if (result < 1)
                    return false;


                return true;
            }
        }
        /// <summary>
        /// Inserts records in one transaction, skipping any that already exist and ignoring errors
        /// on single rows, then always commits.
        /// </summary>
        internal void Insert_MRecoed_Manual(List<stMRecords> _stMRecod)
        {
            using (SQLiteTransaction trans = SQL_Connection.BeginTransaction())
            {
                foreach (stMRecords _stMRecords in _stMRecod)
                {
                    string strcmd = string.Empty;

                    // INSERT ... SELECT ... WHERE NOT EXISTS adds a row only when no existing row
                    // has the same user, date, time, meter type, Para1 type and value, tags,
                    // insulin amount, source, range, notes and SN. Para2, Para3 and LastImport are
                    // not compared, so a row that differs only in those is still skipped.
                    strcmd = "Insert into MRecords" +
                            " (UserNo" +
                            ",mDate" +
                            ", mTime" +
                            ",MeterType" +
                            ",Para1Type" +
                            ", Para1Value" +
                            ",Para2Type" +
                            ", Para2Value" +
                            ",Para3Type" +
                            ", Para3Value" +
                            ",MeterTag" +
                            ", OmitTag" +
                            ",InsulinAmount" +
                            ", DataFrom" +
                            ", ValueRange" +
                            ", LastImport" +
                            ", Notes" +
                            ", SN" +
                            ")" +
                            " Select" +
                            "  @Value1, @Value2, @Value3, @Value4, @Value5, @Value6, @Value7, @Value8, @Value9, @Value10, @Value11, @Value13, @Value14, @Value15, @Value16, @Value17 " +
                            ", @Value18 " +
                            ", @Value19" +
                            " Where Not Exists (select * from MRecords WHERE " +
                            "  UserNo=@Value1" +
                            " and mDate = @Value2" +
                            " and  mTime = @Value3" +
                            " and MeterType = @Value4" +
                            " and Para1Type = @Value5" +
                            " and  Para1Value = @Value6" +
                            " and MeterTag = @Value11" +
                            " and  OmitTag = @Value13" +
                            " and InsulinAmount = @Value14" +
                            " and  DataFrom = @Value15" +
                            " and  ValueRange = @Value16" +
                            " and  Notes = @Value18" +
                            " and SN= @Value19" +
                            ")";

                    SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                    cmd1.Parameters.AddWithValue("@Value1", _stMRecords.UserNo);
                    cmd1.Parameters.AddWithValue("@Value2", _stMRecords.mDate);
                    cmd1.Parameters.AddWithValue("@Value3", _stMRecords.mTime);
                    cmd1.Parameters.AddWithValue("@Value4", (int)_stMRecords.MeterType);
                    string iPara1Type = _stMRecords.iPara1Type.ToString("X");
                    cmd1.Parameters.AddWithValue("@Value5", _stMRecords.iPara1Type.ToString("X"));
                    cmd1.Parameters.AddWithValue("@Value6", _stMRecords.Para1Value);
                    if (_stMRecords.iPara2Type == -1) cmd1.Parameters.AddWithValue("@Value7", "");
                    else cmd1.Parameters.AddWithValue("@Value7", _stMRecords.iPara2Type.ToString("X"));
                    cmd1.Parameters.AddWithValue("@Value8", _stMRecords.Para2Value);
                    cmd1.Parameters.AddWithValue("@Value9", _stMRecords.Para3Type);
                    cmd1.Parameters.AddWithValue("@Value10", _stMRecords.Para3Value);
                    cmd1.Parameters.AddWithValue("@Value11", _stMRecords.MeterTag);
                    cmd1.Parameters.AddWithValue("@Value13", _stMRecords.OmitTag);
                    cmd1.Parameters.AddWithValue("@Value14", _stMRecords.InsulinAmount);
                    cmd1.Parameters.AddWithValue("@Value15", _stMRecords.DataFrom);
                    cmd1.Parameters.AddWithValue("@Value16", _stMRecords.ValueRange);
                    cmd1.Parameters.AddWithValue("@Value17", _stMRecords.LastImport);
                    cmd1.Parameters.AddWithValue("@Value18", _stMRecords.Notes);
                    cmd1.Parameters.AddWithValue("@Value19", _stMRecords.SN);

                    try
                    {
                        // A row that fails is dropped without notice, and the remaining rows still
                        // go in.
                        cmd1.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    { }
                }
                trans.Commit();
            }
        }
        #endregion

        #region UserProfile
        /// <summary>
        /// Writes the five bolus settings for one user. Returns false when no row matched or the
        /// update threw.
        /// </summary>
        internal bool setUserProfile_Bolus(string sUserNo, float _MaxDose, float _DIA, float _ISF, float _ICR, int _BGTarget)
        {

            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update UserProfile set " +
                   " B_MaxDose = @Value2 , B_DIA = @Value3 , B_ISF = @Value4 , B_ICR = @Value5 , B_BGTarget = @Value6 " +
                   " where UserNo = @Value1 ";

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value1", sUserNo);
            cmd1.Parameters.AddWithValue("@Value2", _MaxDose);
            cmd1.Parameters.AddWithValue("@Value3", _DIA);
            cmd1.Parameters.AddWithValue("@Value4", _ISF);
            cmd1.Parameters.AddWithValue("@Value5", _ICR);
            cmd1.Parameters.AddWithValue("@Value6", _BGTarget);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;

        }

        /// <summary>
        /// Writes the general, before-meal and after-meal glucose limits for the user with this
        /// UserID, which is not UserNo. The integer values go to the plain columns, and their
        /// mmol/L conversions from the chart library go to the matching _1 columns. The parameters
        /// arrive Hi before Lo, while the SQL lists Lo first.
        /// </summary>
        internal bool setUserProfile_TargetRange(string sUserID, int Gen_Hi, int Gen_Lo, int AC_Hi, int AC_Lo, int PC_Hi, int PC_Lo)
        {

            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update UserProfile set " +
                   " TG_BGGen_Lo = @Value2 , TG_BGGen_Hi = @Value3 , TG_BGAC_Lo = @Value4 , TG_BGAC_Hi = @Value5 , TG_BGPC_Lo = @Value6 , " +
                   " TG_BGPC_Hi = @Value7 , TG_BGGen_Lo_1 = @Value8 , TG_BGGen_Hi_1 = @Value9 , TG_BGAC_Lo_1 = @Value10 , TG_BGAC_Hi_1 = @Value11 , " +
                   " TG_BGPC_Lo_1 = @Value12 , TG_BGPC_Hi_1 = @Value13 " +
                   " where UserID = @Value1 ";

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value1", sUserID);
            cmd1.Parameters.AddWithValue("@Value2", Gen_Lo);
            cmd1.Parameters.AddWithValue("@Value3", Gen_Hi);
            cmd1.Parameters.AddWithValue("@Value4", AC_Lo);
            cmd1.Parameters.AddWithValue("@Value5", AC_Hi);
            cmd1.Parameters.AddWithValue("@Value6", PC_Lo);
            cmd1.Parameters.AddWithValue("@Value7", PC_Hi);
            // fVal is reused for each conversion, and each result is turned into a decimal before
            // it is bound.
            float fVal = 0;

            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(MPParaTypeEnum.Glucose_BG, UnitEnum.mmolpL, (float)Gen_Lo, out fVal);
            cmd1.Parameters.AddWithValue("@Value8", Convert.ToDecimal(fVal));

            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(MPParaTypeEnum.Glucose_BG, UnitEnum.mmolpL, (float)Gen_Hi, out fVal);
            cmd1.Parameters.AddWithValue("@Value9", Convert.ToDecimal(fVal));
            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(MPParaTypeEnum.Glucose_BG, UnitEnum.mmolpL, (float)AC_Lo, out fVal);
            cmd1.Parameters.AddWithValue("@Value10", Convert.ToDecimal(fVal));
            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(MPParaTypeEnum.Glucose_BG, UnitEnum.mmolpL, (float)AC_Hi, out fVal);
            cmd1.Parameters.AddWithValue("@Value11", Convert.ToDecimal(fVal));
            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(MPParaTypeEnum.Glucose_BG, UnitEnum.mmolpL, (float)PC_Lo, out fVal);
            cmd1.Parameters.AddWithValue("@Value12", Convert.ToDecimal(fVal));
            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(MPParaTypeEnum.Glucose_BG, UnitEnum.mmolpL, (float)PC_Hi, out fVal);
            cmd1.Parameters.AddWithValue("@Value13", Convert.ToDecimal(fVal));
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;

        }

        internal bool setUserProfile_TargetRange(string sUserNo, int Gen_Hi, int Gen_Lo, int AC_Hi, int AC_Lo, int PC_Hi, int PC_Lo, int Ex_Hi, int Ex_Lo, int F_Hi, int F_Lo, int Bed_Hi, int Bed_Lo, decimal Ketone_Hi, decimal Ketone_Lo, int Chole_Hi, int Chole_Lo, decimal UA_Hi, decimal UA_Lo, decimal Lactate_Hi, decimal Lactate_Lo, decimal TG_Hi, decimal TG_Lo, int BG_Unit, int KT_Unit, int CHOL_Unit, int UA_Unit, int Lac_Unit, int TG_Unit)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update UserProfile set " +
                   " TG_BGGen_Lo = @Value2 , TG_BGGen_Hi = @Value3 , TG_BGAC_Lo = @Value4 , TG_BGAC_Hi = @Value5 , TG_BGPC_Lo = @Value6 , TG_BGPC_Hi = @Value7 , " +

                   " TG_BGExercise_Lo = @Value8 , TG_BGExercise_Hi = @Value9 , TG_BGFasting_Lo = @Value10 , TG_BGFasting_Hi = @Value11 , TG_BGBedTime_Lo = @Value12 , TG_BGBedTime_Hi = @Value13 , " +
                   " TG_KT_Lo = @Value14 , TG_KT_Hi = @Value15 , TG_CHOL_Lo = @Value16 , TG_CHOL_Hi = @Value17 , TG_UA_Lo = @Value18 , TG_UA_Hi = @Value19 , " +
                   " TG_Lac_Lo = @Value20 , TG_Lac_Hi = @Value21 , TG_TG_Lo = @Value22 , TG_TG_Hi = @Value23 , BGUnit = @Value24 , KTUnit = @Value25 , CHOLUnit = @Value26 , UAUnit = @Value27 , LacUnit = @Value28 , TGUnit = @Value29 " +

                   " where UserNo = @Value1 ";

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value1", sUserNo);
            cmd1.Parameters.AddWithValue("@Value2", Gen_Lo);
            cmd1.Parameters.AddWithValue("@Value3", Gen_Hi);
            cmd1.Parameters.AddWithValue("@Value4", AC_Lo);
            cmd1.Parameters.AddWithValue("@Value5", AC_Hi);
            cmd1.Parameters.AddWithValue("@Value6", PC_Lo);
            cmd1.Parameters.AddWithValue("@Value7", PC_Hi);

            cmd1.Parameters.AddWithValue("@Value8", Ex_Lo);
            cmd1.Parameters.AddWithValue("@Value9", Ex_Hi);
            cmd1.Parameters.AddWithValue("@Value10", F_Lo);
            cmd1.Parameters.AddWithValue("@Value11", F_Hi);
            cmd1.Parameters.AddWithValue("@Value12", Bed_Lo);
            cmd1.Parameters.AddWithValue("@Value13", Bed_Hi);

            cmd1.Parameters.AddWithValue("@Value14", Ketone_Lo);
            cmd1.Parameters.AddWithValue("@Value15", Ketone_Hi);
            cmd1.Parameters.AddWithValue("@Value16", Chole_Lo);
            cmd1.Parameters.AddWithValue("@Value17", Chole_Hi);
            cmd1.Parameters.AddWithValue("@Value18", UA_Lo);
            cmd1.Parameters.AddWithValue("@Value19", UA_Hi);
            cmd1.Parameters.AddWithValue("@Value20", Lactate_Lo);
            cmd1.Parameters.AddWithValue("@Value21", Lactate_Hi);
            cmd1.Parameters.AddWithValue("@Value22", TG_Lo);
            cmd1.Parameters.AddWithValue("@Value23", TG_Hi);
            // Unit codes are bound here as integers, not as the hex text UserProfile_add writes.
            // For codes 0 to 9 the readers get the same text back either way.
            cmd1.Parameters.AddWithValue("@Value24", BG_Unit);
            cmd1.Parameters.AddWithValue("@Value25", KT_Unit);
            cmd1.Parameters.AddWithValue("@Value26", CHOL_Unit);
            cmd1.Parameters.AddWithValue("@Value27", UA_Unit);
            cmd1.Parameters.AddWithValue("@Value28", Lac_Unit);
            cmd1.Parameters.AddWithValue("@Value29", TG_Unit);

            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;

        }

        /// <summary>
        /// Counterpart of the overload above for the second set of limits. Glucose, cholesterol,
        /// uric acid and triglyceride go to the _1 or _2 columns. Ketone and lactate write the same
        /// unsuffixed TG_KT and TG_Lac columns as the other overload, so whichever of the two runs
        /// last sets them.
        /// </summary>
        internal bool setUserProfile_transTargetRange(string sUserNo, decimal Gen_Hi, decimal Gen_Lo, decimal AC_Hi, decimal AC_Lo, decimal PC_Hi, decimal PC_Lo, decimal Ex_Hi, decimal Ex_Lo, decimal F_Hi, decimal F_Lo, decimal Bed_Hi, decimal Bed_Lo, decimal Ketone_Hi, decimal Ketone_Lo, decimal Chole_Hi, decimal Chole_Lo, int UA_Hi, int UA_Lo, decimal Lactate_Hi, decimal Lactate_Lo, decimal TG_Hi, decimal TG_Lo, int BG_Unit, int KT_Unit, int CHOL_Unit, int UA_Unit, int Lac_Unit, int TG_Unit)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update UserProfile set " +
                   " TG_BGGen_Lo_1 = @Value2 , TG_BGGen_Hi_1 = @Value3 , TG_BGAC_Lo_1 = @Value4 , TG_BGAC_Hi_1 = @Value5 , TG_BGPC_Lo_1 = @Value6 , TG_BGPC_Hi_1 = @Value7 , " +

                   " TG_BGExercise_Lo_1 = @Value8 , TG_BGExercise_Hi_1 = @Value9 , TG_BGFasting_Lo_1 = @Value10 , TG_BGFasting_Hi_1 = @Value11 , TG_BGBedTime_Lo_1 = @Value12 , TG_BGBedTime_Hi_1 = @Value13 , " +
                   " TG_KT_Lo = @Value14 , TG_KT_Hi = @Value15 , TG_CHOL_Lo_1 = @Value16 , TG_CHOL_Hi_1 = @Value17 , TG_UA_Lo_2 = @Value18 , TG_UA_Hi_2 = @Value19 , " +
                   " TG_Lac_Lo = @Value20 , TG_Lac_Hi = @Value21 , TG_TG_Lo_1 = @Value22 , TG_TG_Hi_1 = @Value23 , BGUnit = @Value24 , KTUnit = @Value25 , CHOLUnit = @Value26 , UAUnit = @Value27 , LacUnit = @Value28 , TGUnit = @Value29 " +

                   " where UserNo = @Value1 ";

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value1", sUserNo);
            cmd1.Parameters.AddWithValue("@Value2", Gen_Lo);
            cmd1.Parameters.AddWithValue("@Value3", Gen_Hi);
            cmd1.Parameters.AddWithValue("@Value4", AC_Lo);
            cmd1.Parameters.AddWithValue("@Value5", AC_Hi);
            cmd1.Parameters.AddWithValue("@Value6", PC_Lo);
            cmd1.Parameters.AddWithValue("@Value7", PC_Hi);

            cmd1.Parameters.AddWithValue("@Value8", Ex_Lo);
            cmd1.Parameters.AddWithValue("@Value9", Ex_Hi);
            cmd1.Parameters.AddWithValue("@Value10", F_Lo);
            cmd1.Parameters.AddWithValue("@Value11", F_Hi);
            cmd1.Parameters.AddWithValue("@Value12", Bed_Lo);
            cmd1.Parameters.AddWithValue("@Value13", Bed_Hi);

            cmd1.Parameters.AddWithValue("@Value14", Ketone_Lo);
            cmd1.Parameters.AddWithValue("@Value15", Ketone_Hi);
            cmd1.Parameters.AddWithValue("@Value16", Chole_Lo);
            cmd1.Parameters.AddWithValue("@Value17", Chole_Hi);
            cmd1.Parameters.AddWithValue("@Value18", UA_Lo);
            cmd1.Parameters.AddWithValue("@Value19", UA_Hi);
            cmd1.Parameters.AddWithValue("@Value20", Lactate_Lo);
            cmd1.Parameters.AddWithValue("@Value21", Lactate_Hi);
            cmd1.Parameters.AddWithValue("@Value22", TG_Lo);
            cmd1.Parameters.AddWithValue("@Value23", TG_Hi);
            cmd1.Parameters.AddWithValue("@Value24", BG_Unit);
            cmd1.Parameters.AddWithValue("@Value25", KT_Unit);
            cmd1.Parameters.AddWithValue("@Value26", CHOL_Unit);
            cmd1.Parameters.AddWithValue("@Value27", UA_Unit);
            cmd1.Parameters.AddWithValue("@Value28", Lac_Unit);
            cmd1.Parameters.AddWithValue("@Value29", TG_Unit);

            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;

        }

        /// <summary>
        /// Stores the unit set a meter reported for a user and, after a successful update, copies
        /// it into the application settings. Uric acid has its own mapping: mg_dL is stored as 0
        /// and umol_L as 2. Any other value leaves both UAUnit and the UA setting unchanged.
        /// </summary>
        internal bool UpdateUserProfile_(int UserNo, GenBgmMeter.UnitStruct unit)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update UserProfile set ";
            strcmd = strcmd + " BGUnit='" + ((int)unit.bgUnit).ToString() + "'";
            strcmd = strcmd + ",KTUnit='" + ((int)unit.ktUnit).ToString() + "'";
            strcmd = strcmd + ",CHOLUnit='" + ((int)unit.cholUnit).ToString() + "'";
            if (unit.uaUnit == TeldaLor.BLE_PcLink.Meter.Record.UAUnitEnum.mg_dL) strcmd += ",UAUnit='0'";
            else if (unit.uaUnit == TeldaLor.BLE_PcLink.Meter.Record.UAUnitEnum.umol_L) strcmd += ",UAUnit='2'";
            strcmd = strcmd + ",LacUnit='" + ((int)unit.lacUnit).ToString() + "'";
            strcmd = strcmd + ",HbUnit='" + ((int)unit.hbUnit).ToString() + "'";
            strcmd = strcmd + ",HCTUnit='" + ((int)unit.hctUnit).ToString() + "'";
            strcmd = strcmd + ",TGUnit='" + ((int)unit.tgUnit).ToString() + "'";
            strcmd = strcmd + " where UserNo = " + UserNo.ToString();

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            // The settings are assigned but not saved here. The Hb and HCT units are written to
            // the row but have no matching setting.
            if (num >= 1)
            {
                Properties.Settings.Default.BG_Unit = Convert.ToByte(unit.bgUnit);
                Properties.Settings.Default.KET_Unit = Convert.ToByte(unit.ktUnit);
                Properties.Settings.Default.CHOL_Unit = Convert.ToByte(unit.cholUnit);
                Properties.Settings.Default.TG_Unit = Convert.ToByte(unit.tgUnit);

                if (unit.uaUnit == TeldaLor.BLE_PcLink.Meter.Record.UAUnitEnum.mg_dL) Properties.Settings.Default.UA_Unit = 0;
                else if (unit.uaUnit == TeldaLor.BLE_PcLink.Meter.Record.UAUnitEnum.umol_L) Properties.Settings.Default.UA_Unit = 2;
                Properties.Settings.Default.LAC_Unit = Convert.ToByte(unit.lacUnit);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Deletes one diary entry by DRecNo. Returns false when no entry matched.
        /// </summary>
        internal bool Deletediary(int iRecNo)
        {
            int num = -1;
            string strcmd = "DELETE FROM DailyRecords" +
                            " where DRecNo = @Value1 ";

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value1", iRecNo);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;
            return true;
        }
        #endregion

        #region DeleteUserRecord
        /// <summary>
        /// Deletes a user's rows from eight tables in turn, outside any transaction. Each
        /// Delete_Table result is ignored, because a table with no rows for the user reports false,
        /// so this method always returns true.
        /// </summary>
        internal bool DeleteUser(string sUserNo)
        {
            Delete_Table(sUserNo, "UserProfile");
            Delete_Table(sUserNo, "UserConnect");
            Delete_Table(sUserNo, "UserQuery");
            Delete_Table(sUserNo, "MeterMapping");
            Delete_Table(sUserNo, "Message");
            Delete_Table(sUserNo, "MRecords");
            Delete_Table(sUserNo, "DailyRecords");
            Delete_Table(sUserNo, "MsgRecords");
            return true;
        }

        /// <summary>
        /// The table name is written into the SQL text and the user number is bound as a parameter.
        /// Returns false when no row was removed or when the statement failed, for example because
        /// the table does not exist.
        /// </summary>
        private bool Delete_Table(string sUserNo, string sTableName)
        {
            int num = -1;

            string strcmd = "DELETE FROM " + sTableName +
                            " where UserNo = @Value1 ";

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value1", sUserNo);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;
        }
        #endregion
        /// <summary>
        /// Sets IsClearMeterRec to '0' for one user. Returns false when no row matched.
        /// </summary>
        internal bool UpdateUserProfile_Slovenija(int iUserNo)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update UserProfile set " +
                      " IsClearMeterRec = '0' " +
                      "where UserNo = " + iUserNo;

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;

        }

        /// <summary>
        /// Rewrites a user's profile fields in one UPDATE built as text, with the culture set to
        /// English so Height and Weight print with a '.' decimal point. UserID and Notes must not
        /// be null, because Replace is called on them. The other text fields go through EscapeSql,
        /// which turns null into ''. Bolus settings, target limits and IsPowerOff are left
        /// untouched.
        /// </summary>
        internal bool UpdateUserProfile(stUserProfile _stUserProfile)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en", true);
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update UserProfile set " +
                   " UserID = '" + _stUserProfile.UserID.ToString().Replace("'", "''") + "'" +
                   ",Birthday = '" + _stUserProfile.Birthday.Year + "." + _stUserProfile.Birthday.Month.ToString("00") + "." + _stUserProfile.Birthday.Day.ToString("00") + "'";
            strcmd = strcmd + ", Gender = '" + ((byte)_stUserProfile.Gender).ToString() + "'";
            if (_stUserProfile.Height.HasValue == false)
                strcmd = strcmd + ", Height = null ";
            else
                strcmd = strcmd + ", Height = " + _stUserProfile.Height.ToString();

            if (_stUserProfile.Weight.HasValue == false)
                strcmd = strcmd + ", Weight = null ";
            else
                strcmd = strcmd + ", Weight = " + _stUserProfile.Weight.ToString();

            // Only inch and pound are stored as 1. Every other unit is stored as 0.
            if (_stUserProfile.HeightUnit == HeightUnitEnum.inch)
                strcmd = strcmd + ", HeightUnit = '1'";
            else
                strcmd = strcmd + ", HeightUnit = '0'";
            if (_stUserProfile.WeightUnit == WeightUnitEnum.pound)
                strcmd = strcmd + ", WeightUnit = '1'";
            else
                strcmd = strcmd + ", WeightUnit = '0'";

            // Unit codes are written here as decimal text, while UserProfile_add writes hex. Codes
            // 0 to 9 look the same either way.
            strcmd = strcmd + ",BGUnit='" + ((int)_stUserProfile.BGUnit).ToString() + "'";
            strcmd = strcmd + ",KTUnit='" + ((int)_stUserProfile.KTUnit).ToString() + "'";
            strcmd = strcmd + ",CHOLUnit='" + ((int)_stUserProfile.CHOLUnit).ToString() + "'";
            strcmd = strcmd + ",UAUnit='" + ((int)_stUserProfile.UAUnit).ToString() + "'";
            strcmd = strcmd + ",LacUnit='" + ((int)_stUserProfile.LACUnit).ToString() + "'";
            strcmd = strcmd + ",HbUnit='" + ((int)_stUserProfile.HbUnit).ToString() + "'";
            strcmd = strcmd + ",HCTUnit='" + ((int)_stUserProfile.HCTUnit).ToString() + "'";
            strcmd = strcmd + ",TGUnit='" + ((int)_stUserProfile.TGUnit).ToString() + "'";
            strcmd = strcmd + ",BP_Unit='" + EscapeSql(_stUserProfile.BP_Unit) + "'";
            strcmd = strcmd + ",IRT_Unit='" + EscapeSql(_stUserProfile.IRT_Unit) + "'";
            strcmd = strcmd + ",WS_Unit='" + EscapeSql(_stUserProfile.WS_Unit) + "'";
            strcmd = strcmd + ",Notes='" + _stUserProfile.Notes.Replace("'", "''") + "'";
            if (_stUserProfile.IsClearRecord)
                strcmd = strcmd + ", IsClearMeterRec = '1' ";
            else
                strcmd = strcmd + ", IsClearMeterRec = '0' ";
            strcmd = strcmd + ", IsExistUserPic = " + _stUserProfile.userIcon;
            strcmd = strcmd + ", UserPicExName = '" + EscapeSql(_stUserProfile.sIconFormat) + "' ";
            strcmd = strcmd + " where UserNo = " + _stUserProfile.UserNo.ToString();

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
            if (num < 1)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the UserNo of the first row whose UserID matches exactly, including case, or -1.
        /// Confirm_UserID_Exists ignores case, so an ID that differs only in case is reported as
        /// taken there but is not found here.
        /// </summary>
        internal int FindUserNo(string sUserID)
        {
            string strcmd = "SELECT * FROM UserProfile where UserID == '" + EscapeSql(sUserID) + "'";
            DataTable dt = GetDataTable(strcmd);

            if (dt == null || dt.Rows.Count < 1)
                return -1;

            // The loop returns on its first row and never goes further.
            foreach (DataRow dr in dt.Rows)
            {
                return Convert.ToInt32(dr["UserNo"].ToString());
            }
            return -1;
        }

        /// <summary>
        /// Returns the UserID of the first row SQLite returns. There is no ORDER BY, so that order
        /// is not fixed. Returns an empty string when there are no users.
        /// </summary>
        internal string FindFirstUserID()
        {
            string strcmd = "SELECT UserID FROM UserProfile";
            DataTable dt = GetDataTable(strcmd);

            if (dt == null || dt.Rows.Count < 1)
                return string.Empty;

            foreach (DataRow dr in dt.Rows)
            {
                return dr["UserID"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the earliest and latest date for a user across MRecords and DailyRecords. MRecords
        /// counts only MeterType 0 rows, and its QC rows only when ActiveQC is on. Both outputs
        /// start as the current time and keep it when no date is collected. Always returns true.
        /// </summary>
        internal bool Find_MPRecords_DailyRecords_Max_Min_Time_forLogBook(int iUserNo, out DateTime fromDay, out DateTime endDay)
        {
            fromDay = endDay = DateTime.Now;
            DataTable _dt = new DataTable();
            List<DateTime> tmplist = new List<DateTime>();
            tmplist.Clear();

            //MP
            try
            {
                _strSQL = " SELECT Max(mDate)as Max, Min(mDate)as Min FROM MRecords" +
                         " WHERE UserNo = " + iUserNo + " and MeterType='0'";
                if (!Properties.Settings.Default.ActiveQC)
                    _strSQL += " and MeterTag!='3'";
                _dt = GetDataTable(_strSQL);
                if (_dt != null && _dt.Rows.Count > 0)
                {
                    // Each date is taken at midnight. Both Max and Min are added, so the list
                    // holds at most four dates.
                    tmplist.Add(Public_Function.Convert2DT(_dt.Rows[0]["Max"].ToString(), "00:00:00"));
                    tmplist.Add(Public_Function.Convert2DT(_dt.Rows[0]["Min"].ToString(), "00:00:00"));
                    _dt.Clear();
                }
            }
            catch (Exception ex) { _dt.Clear(); }

            //Daily
            try
            {
                _strSQL = " SELECT Max(mDate)as Max, Min(mDate)as Min FROM DailyRecords" +
                         " WHERE UserNo = " + iUserNo;
                _dt = GetDataTable(_strSQL);
                if (_dt != null && _dt.Rows.Count > 0)
                {
                    tmplist.Add(Public_Function.Convert2DT(_dt.Rows[0]["Max"].ToString(), "00:00:00"));
                    tmplist.Add(Public_Function.Convert2DT(_dt.Rows[0]["Min"].ToString(), "00:00:00"));
                    _dt.Clear();
                }
            }
            catch (Exception ex) { }

            //排序 找出最大最小值
            List<DateTime> Date_List = tmplist.ToList();
            // With MRecords dates running from the 3rd to the 20th of a month and diary dates from
            // the 1st to the 10th, the sorted list is the 1st, 3rd, 10th and 20th. fromDay becomes
            // the 1st and endDay the 20th.
            Date_List.Sort((x, y) => DateTime.Compare(x, y));

            if (Date_List.Count > 0)
            {
                fromDay = Date_List[0];
                endDay = Date_List[Date_List.Count - 1];
            }

            bool _ok = true;
            return _ok;

        }

        /// <summary>
        /// Returns every MeterType 0 row for a user between two dates, both included, oldest first,
        /// of any parameter type. Unlike Query_MPRecords, it does not filter on ValueRange or
        /// OmitTag, and QC rows appear when ActiveQC is on. The culture is English while dates are
        /// formatted and is restored on both paths. Returns null on error.
        /// </summary>
        internal DataTable Query_MPRecords_forLogBook(int userno, DateTime fromDay, DateTime endDay)
        {
            DataTable _dt = new DataTable();
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en", true);
                _strSQL = " SELECT * FROM MRecords" +
                         " WHERE UserNo = " + userno + " and MeterType='0'";
                if (!Properties.Settings.Default.ActiveQC)
                    _strSQL += " and MeterTag!='3'";
                _strSQL += " and mDate>= '" + CommonFunction.convertDateToString(fromDay, "yyyy.MM.dd") + "'" +
                         " and mDate<= '" + CommonFunction.convertDateToString(endDay, "yyyy.MM.dd") + "'" +
                         " ORDER BY mDate,mTime";

                _dt = GetDataTable(_strSQL);

                Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
                return _dt;
            }
            catch (Exception ex)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
                return null;
            }
        }

        /// <summary>
        /// Returns every diary row of any type for a user between two dates, both included, oldest
        /// first. The culture is handled the same way as in the method above.
        /// </summary>
        public DataTable Query_DailyRecords_forLogBook(int userno, DateTime fromDay, DateTime endDay)
        {
            DataTable _dt = new DataTable();
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en", true);

                _strSQL = " SELECT * FROM DailyRecords" +
                         " WHERE UserNo = " + userno +
                         " and mDate>= '" + CommonFunction.convertDateToString(fromDay, "yyyy.MM.dd") + "'" +
                         " and mDate<= '" + CommonFunction.convertDateToString(endDay, "yyyy.MM.dd") + "'" +
                         " ORDER BY mDate,mTime";

                _dt = GetDataTable(_strSQL);

                Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
                return _dt;
            }
            catch (Exception ex)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
                return null;
            }
        }
        #region edit data.note
        /// <summary>
        /// Updates the notes, omit flag and PCTag of one record. The record is matched by both user
        /// and RecNo, so a RecNo belonging to another user changes nothing and gives false. sNote
        /// must not be null.
        /// </summary>
        internal bool Modify_MRecord(int userNo, int RecNo, bool OmitTag, int PCTag, string sNote)
        {
            string Tag = "0";
            if (OmitTag) Tag = "1";

            string strcmd = "update MRecords" +
                             " set" +
                             " Notes='" + sNote.Replace("'", "''") + "'" +
                             ", OmitTag=" + Tag +
                             ", PCTag=" + PCTag +
                     " where UserNo=" + userNo +
                     " and RecNo=" + RecNo;

            int num = 0;
            try
            {
                SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;
        }
        #endregion

        #region SoftwareSetting

        /// <summary>
        /// Looks up a language by its ID and returns it with only LangOrder set. Returns null when
        /// the ID is not found.
        /// </summary>
        internal Language getLangOrder(string sLangID)
        {
            string strcmd = "SELECT LangOrder From Lang where LangID = '" + EscapeSql(sLangID) + "'";

            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
                return null;

            Language ret = new Language();
            ret.LangOrder = Convert.ToInt32(dt.Rows[0]["LangOrder"].ToString());
            return ret;
        }

        /// <summary>
        /// Looks up a language by number and fills LangNo, LangID and LangOrder. Returns null when
        /// there is no such row.
        /// </summary>
        internal Language getLangFromLang(int iLangNo)
        {
            string strcmd = "SELECT * FROM Lang where LangNo=" + iLangNo;
            DataTable dt = GetDataTable(strcmd);

            if (dt == null || dt.Rows.Count < 1)
                return null;

            Language ret = new Language();
            ret.LangNo = Convert.ToInt32(dt.Rows[0]["LangNo"].ToString());
            ret.LangID = dt.Rows[0]["LangID"].ToString();
            ret.LangOrder = Convert.ToInt32(dt.Rows[0]["LangOrder"].ToString());
            return ret;
        }

        /// <summary>
        /// Number of rows in Lang. Returns -1 when the table is empty or the query fails, so it
        /// never returns 0.
        /// </summary>
        internal int getLangCount()
        {
            string strcmd = "SELECT count(*) From Lang";

            int num = 0;
            try
            {
                SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
                num = Convert.ToInt32(cmd1.ExecuteScalar());
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num <= 0)
                return -1;

            return num;
        }

        /// <summary>
        /// Stores the date and time layouts as given, as quoted text, into every SoftwareSetting
        /// row. It then reads them back into the application settings, the same way
        /// Set_SoftwareSetting does for its numeric codes.
        /// </summary>
        internal bool setDateTime(string iDate, string iTime)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update SoftwareSetting set " +
                    " DateFormat = '" + EscapeSql(iDate) + "', TimeFormat='" + EscapeSql(iTime) + "'";
            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num >= 1)
            {
                string sDate = "0";
                string sTime = "0";
                int L = 0;
                bool C = false;
                if (!Read_SoftwareSetting(ref sDate, ref sTime, ref L, ref C))
                    return false;

                Properties.Settings.Default.DateFormat = sDate;
                Properties.Settings.Default.TimeFormat = sTime;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Stores the language number, then reads it back with read_Lang into the LangNo setting.
        /// The result of read_Lang is not checked, so if the read-back fails the setting becomes 0.
        /// </summary>
        internal bool setLang(int iLangNo)
        {

            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Update SoftwareSetting set " +
                    " LangNo = " + iLangNo;

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num >= 1)
            {
                int iLang = 0;
                read_Lang(ref iLang);
                Properties.Settings.Default.LangNo = iLang;

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Writes ShowQC as '1' or '0' and, once that succeeds, sets ActiveQC. The record queries
        /// use ActiveQC to decide whether MeterTag 3 rows appear.
        /// </summary>
        internal bool setQC(bool _QC)
        {
            int num = -1;
            string strcmd = "Update SoftwareSetting set ShowQC = '0'";
            if (_QC)
                strcmd = "Update SoftwareSetting set ShowQC = '1'";

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num >= 1)
            {
                if (_QC) Properties.Settings.Default.ActiveQC = true;
                else Properties.Settings.Default.ActiveQC = false;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Reads LangNo from the first SoftwareSetting row. Returns false, leaving sLang unchanged,
        /// when there is no row.
        /// </summary>
        internal bool read_Lang(ref int sLang)
        {
            string strcmd = "SELECT * FROM SoftwareSetting";

            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
                return false;
            sLang = Convert.ToInt32(dt.Rows[0]["LangNo"].ToString());
            return true;
        }

        #endregion

        /// <summary>
        /// Rewrites one diary entry, matched by DRecNo, from an edited logbook record. Date and
        /// time are rebuilt from its dateTime with seconds fixed at 00, so 14:07 gives '14:07:00'.
        /// The culture is English so DailyValue prints with '.'. sNote must not be null.
        /// </summary>
        internal bool Update_DailyRecord(L_Logbook.Log_Records edit_data)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en", true);
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "UPDATE DailyRecords" +
                    " set " +
                    " mDate = '" + edit_data.dateTime.Year + "." + edit_data.dateTime.Month.ToString("00") + "." + edit_data.dateTime.Day.ToString("00") + "'" +
                    ", mTime = '" + edit_data.dateTime.Hour.ToString("00") + ":" + edit_data.dateTime.Minute.ToString("00") + ":00'" +
                    ", DailyType = '" + ((int)edit_data.dailyType).ToString() + "'" +
                    ", mValue = " + edit_data.DailyValue +
                    ", InjectType = '" + ((int)edit_data.injectType).ToString() + "'" +
                    ", MedicationName = '" + EscapeSql(edit_data.medicationName) + "'" +
                    ", ExerciseMode = '" + ((int)edit_data.exerciseTyp).ToString() + "'" +
                    ", Notes = '" + edit_data.sNote.Replace("'", "''") + "'" +
                    " WHERE DRecNo = " + edit_data.RecNo;

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            Thread.CurrentThread.CurrentCulture = new CultureInfo(MainForm.APPLang, true);
            if (num < 1)
                return false;

            return true;

        }

        /// <summary>
        /// Adds one diary entry using parameters and stores mDate and mTime exactly as given. The
        /// caller has to supply them in the year.month.day and time layouts that the date-range
        /// queries compare as text.
        /// </summary>
        internal bool Insert_DailyRecord(Daily DRecord)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "Insert into DailyRecords" +
                    " (UserNo" +
                    ",mDate" +
                    ", mTime" +
                    ",DailyType" +
                    ",mValue" +
                    ",InjectType" +
                    ",MedicationName" +
                    ",ExerciseMode" +
                    ",Notes" +
                    ")" +
                    " values" +
                    "( @Value1, @Value2, @Value3, @Value4, @Value5, @Value6, @Value7, @Value8, @Value9)";

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            cmd1.Parameters.AddWithValue("@Value1", DRecord.UserNo);
            cmd1.Parameters.AddWithValue("@Value2", DRecord.mDate);
            cmd1.Parameters.AddWithValue("@Value3", DRecord.mTime);
            cmd1.Parameters.AddWithValue("@Value4", DRecord.DailyType);
            cmd1.Parameters.AddWithValue("@Value5", DRecord.mValue);
            cmd1.Parameters.AddWithValue("@Value6", DRecord.InjectType);
            cmd1.Parameters.AddWithValue("@Value7", DRecord.MedicationName);
            cmd1.Parameters.AddWithValue("@Value8", DRecord.ExerciseMode);
            cmd1.Parameters.AddWithValue("@Value9", DRecord.Notes);

            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;
        }

        #region MsgRecordTab
        /// <summary>
        /// Returns one message row for a user and AutoID, or null. The IsRead text must read as
        /// True or False after upper-casing, or Convert.ToBoolean throws to the caller. AutoID is
        /// not copied into the result.
        /// </summary>
        internal MsgRecord getMsgRecords(int iUserNo, int iAutoID)
        {
            string strcmd = "SELECT* FROM MsgRecords where UserNo = " + iUserNo + " and AutoID = " + iAutoID;
            DataTable dt = GetDataTable(strcmd);

            if (dt == null || dt.Rows.Count < 1)
                return null;
            MsgRecord ret = new MsgRecord();
            ret.UserNo = Convert.ToInt32(dt.Rows[0]["UserNo"].ToString());
            ret.MsgNo = Convert.ToInt32(dt.Rows[0]["MsgNo"].ToString());
            ret.IsRead = Convert.ToBoolean(dt.Rows[0]["IsRead"].ToString().ToUpper());
            ret.CreateDate = dt.Rows[0]["CreateDate"].ToString();
            ret.CreateTime = dt.Rows[0]["CreateTime"].ToString();
            ret.Amount = Convert.ToInt32(dt.Rows[0]["Amount"].ToString());
            ret.StartDate = dt.Rows[0]["StartDate"].ToString();
            ret.EndDate = dt.Rows[0]["EndDate"].ToString();
            return ret;
        }

        /// <summary>
        /// Returns every message for a user, with AutoID filled. Returns an empty list when there
        /// are none or the query fails.
        /// </summary>
        internal List<MsgRecord> getAllMsg(int iUserNo)
        {
            List<MsgRecord> _result = new List<MsgRecord>();

            string strcmd = "SELECT *" +
                            "FROM MsgRecords " +
                            "where UserNo=" + iUserNo;

            DataTable dt = GetDataTable(strcmd);
            if (dt == null || dt.Rows.Count < 1)
                return _result;

            foreach (DataRow dr in dt.Rows)
            {
                MsgRecord _info = new MsgRecord();
                _info.UserNo = Convert.ToInt32(dr["UserNo"].ToString());
                _info.AutoID = Convert.ToInt32(dr["AutoID"].ToString());
                _info.MsgNo = Convert.ToInt32(dr["MsgNo"].ToString());
                _info.IsRead = Convert.ToBoolean(dr["IsRead"].ToString().ToUpper());
                _info.CreateDate = dr["CreateDate"].ToString();
                _info.CreateTime = dr["CreateTime"].ToString();
                _info.Amount = Convert.ToInt32(dr["Amount"].ToString());
                _info.StartDate = dr["StartDate"].ToString();
                _info.EndDate = dr["EndDate"].ToString();
                _result.Add(_info);
            }
            return _result;
        }

        /// <summary>
        /// Sets IsRead to the given number for one message of one user. Matching on both keys means
        /// an AutoID belonging to another user changes nothing and gives false.
        /// </summary>
        internal bool Modify_Msg(int iUserNo, int iAutoID, int IsRead)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "UPDATE MsgRecords" +
                    " set " +
                    " IsRead = " + IsRead +
                    " WHERE AutoID = " + iAutoID +
                    " and UserNo = " + iUserNo;

            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);
            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Deletes one message of one user. Returns false when no row matched.
        /// </summary>
        internal bool Delete_Msg(int iUserNo, int iAutoID)
        {
            int num = -1;
            string strcmd = string.Empty;

            strcmd = "DELETE from MsgRecords" +
                    " WHERE AutoID = " + iAutoID +
                    " and UserNo = " + iUserNo;
            SQLiteCommand cmd1 = new SQLiteCommand(strcmd, SQL_Connection);

            try
            {
                num = cmd1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                num = -1;
            }

            if (num < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Reads one MsgDefine row by number, or returns null. reserveDay must be numeric, or the
        /// conversion throws to the caller.
        /// </summary>
        internal MsgDefine getMsg_Define(int iMsgNo)
        {
            string strcmd = "SELECT* FROM MsgDefine where MsgNo = " + iMsgNo;

            DataTable dt = GetDataTable(strcmd);

            if (dt == null || dt.Rows.Count < 1)
                return null;
            MsgDefine ret = new MsgDefine();
            ret.MsgNo = Convert.ToInt32(dt.Rows[0]["MsgNo"].ToString());
            ret.Msg = dt.Rows[0]["Msg"].ToString();
            ret.reserveDay = Convert.ToInt32(dt.Rows[0]["reserveDay"].ToString());
            return ret;
        }
        #endregion

        /// <summary>
        /// Reads the latest diary value of DailyType 3 for the user. The date limit in the subquery
        /// is the newest date of the user's DailyType 3 rows, and mValue comes from the row with
        /// the latest time on that date. Returns null on error or when mValue is null.
        /// </summary>
        internal Daily get_insulin(int iUserNo)
        {
            // When GetDataTable returns null, this empty Daily (null strings, mValue 0) is
            // returned rather than null.
            Daily _Result = new Daily();
            try
            {
                _strSQL = "SELECT mDate as MDate , Max(mTime) as MaxTime , mValue " +
                         "FROM DailyRecords" +
                         " where UserNo=" + iUserNo +
                         " and DailyType=3" +
                         " and mDate=(SELECT Max(mDate) as MaxDate FROM DailyRecords where UserNo=" + iUserNo + " and DailyType=3) ";

                DataTable _dt = GetDataTable(_strSQL);
                // An aggregate over no matching rows still returns one row. A user with no type 3
                // entries therefore reaches the check below holding NULL values.
                if (_dt != null && _dt.Rows.Count > 0)
                {
                    if (_dt.Rows[0]["mValue"] != null)
                    {
                        _Result.mDate = _dt.Rows[0]["MDate"].ToString();
                        _Result.mTime = _dt.Rows[0]["MaxTime"].ToString();
                        _Result.mValue = Convert.ToDouble(_dt.Rows[0]["mValue"].ToString());
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                return null;
            }
            return _Result;
        }

        /// <summary>
        /// Returns every CloudURL row ordered by URLOrder, the key that setCloudURL updates by.
        /// Returns null when the query fails.
        /// </summary>
        internal DataTable QueryCloudURL()
        {
            DataTable _dt = new DataTable();
            try
            {
                _strSQL = " SELECT * FROM CloudURL order by URLOrder asc";

                _dt = GetDataTable(_strSQL);

                return _dt;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the reference texts for one language number. Returns an empty list when none
        /// match or the query fails, for example before the version 4 migration has created the
        /// table.
        /// </summary>
        internal List<stReferenceValue> getReferenceValue(int Lang)
        {
            List<stReferenceValue> stR = new List<stReferenceValue>();

            DataTable _dt = new DataTable();
            try
            {
                _strSQL = " SELECT * FROM ReferenceValue" +
                         " where LangNo = " + Lang;

                _dt = GetDataTable(_strSQL);
            }
            catch (Exception ex)
            {
                _dt = null;
            }

            if (_dt != null && _dt.Rows.Count > 0)
            {
                for (int i = 0; i < _dt.Rows.Count; i++)
                {
                    stReferenceValue _stR = new stReferenceValue();
                    // Upper-casing the meter type, parameter type, IsLite and DataType codes lets
                    // callers compare them with fixed upper-case strings.
                    _stR.sMeterType = _dt.Rows[i]["MeterType"].ToString().ToUpper();
                    _stR.sPara1Type = _dt.Rows[i]["Para1Type"].ToString().ToUpper();
                    _stR.sIsLite = _dt.Rows[i]["IsLite"].ToString().ToUpper();
                    _stR.sDataType = _dt.Rows[i]["DataType"].ToString().ToUpper();
                    _stR.sTitle = _dt.Rows[i]["Title"].ToString();
                    _stR.sContent = _dt.Rows[i]["Content"].ToString();
                    stR.Add(_stR);
                }
            }

            return stR;
        }




        #endregion

    }
}
