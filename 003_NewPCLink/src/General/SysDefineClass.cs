/*
 * Takes the first row of the given table and, only in the constructor, copies each needed column
 * into typed public fields, most of them grouped into four nested holder objects plus a default
 * query. Small Read helpers convert one column by name. The row is read only during construction,
 * so later changes to the table are not seen. The default query's date window is also fixed here,
 * from the stored period and the current day.
 */
using System;
using System.Data;
using NewMSChart.Define;

namespace NewPCLink.General
{
    /// <summary>
    /// The system definition: the single SysDefine row turned into typed values.
    /// </summary>
    internal class SysDefineClass
    {
        /// <summary>
        /// Visibility switches, each filled by ReadBool from the column of the same name, except
        /// IsSHowBG, which is read from "IsShowBG".
        /// </summary>
        internal class ShowParasDV
        {
            public bool IsSHowBG, IsShowKET, IsShowCHOL, IsShowTG, IsShowUA, IsShowLAC, IsHbA1c, IsShowHDL, IsShowLDL;
            public bool IsCarbs, IsExercise, IsMedication, IsInjection;
        }

        /// <summary>
        /// Glucose and cholesterol keep their 0-suffixed bounds as int and their 1-suffixed bounds
        /// as float; every other bound here is float whatever its suffix.
        /// </summary>
        internal class SpecRangeDV
        {
            public int SpecGlucoseLow0, SpecGlucoseHigh0, SpecCHOLLow0, SpecCHOLHigh0;
            public float SpecGlucoseLow1, SpecGlucoseHigh1, SpecKetoneLow0, SpecKetoneHigh0, SpecKetoneLow1, SpecKetoneHigh1;
            public float SpecCHOLLow1, SpecCHOLHigh1, SpecUALow0, SpecUAHigh0, SpecUALow2, SpecUAHigh2;
            public float SpecLACLow1, SpecLACHigh1, SpecTGLow0, SpecTGHigh0, SpecTGLow1, SpecTGHigh1;
        }

        /// <summary>
        /// The plain-named glucose and cholesterol bounds and the uric acid _2 pair are int, read
        /// with ReadInt; the ketone, uric acid, lactate and TG bounds and all _1 copies are
        /// decimal, read with ReadDecimal.
        /// </summary>
        internal class TargetRangeDV
        {
            public int TG_BGGen_Lo, TG_BGGen_Hi, TG_BGAC_Lo, TG_BGAC_Hi, TG_BGPC_Lo, TG_BGPC_Hi;
            public int TG_BGExercise_Lo, TG_BGExercise_Hi, TG_BGFasting_Lo, TG_BGFasting_Hi, TG_BGBedTime_Lo, TG_BGBedTime_Hi;
            public int TG_CHOL_Lo, TG_CHOL_Hi, TG_UA_Lo_2, TG_UA_Hi_2;
            public decimal TG_KT_Lo, TG_KT_Hi, TG_UA_Lo, TG_UA_Hi, TG_Lac_Lo, TG_Lac_Hi, TG_TG_Lo, TG_TG_Hi;
            public decimal TG_BGGen_Lo_1, TG_BGGen_Hi_1, TG_BGAC_Lo_1, TG_BGAC_Hi_1, TG_BGPC_Lo_1, TG_BGPC_Hi_1;
            public decimal TG_BGExercise_Lo_1, TG_BGExercise_Hi_1, TG_BGFasting_Lo_1, TG_BGFasting_Hi_1, TG_BGBedTime_Lo_1, TG_BGBedTime_Hi_1;
            public decimal TG_CHOL_Lo_1, TG_CHOL_Hi_1, TG_TG_Lo_1, TG_TG_Hi_1;
        }

        /// <summary>
        /// Each unit is stored as a byte code and cast to UnitEnum by ReadUnit.
        /// </summary>
        internal class UnitDV
        {
            public UnitEnum S_BG_Unit, S_KT_Unit, S_CHOL_Unit, S_UA_Unit, S_Lac_Unit, S_HCT_Unit, S_TG_Unit;
        }

        public int DBVersion, MaxUser;
        public bool ActiveBolus, ActiveManualImport, IsShowRefValue;
        public string ParasOrder, BLEPrefix, ConnectOrder;
        /// <summary>
        /// The holders are created at declaration so the constructor can assign into their fields
        /// without creating them first.
        /// </summary>
        public ShowParasDV ShowParas = new ShowParasDV();
        public SpecRangeDV SysDefineSpecRange = new SpecRangeDV();
        public TargetRangeDV SysDefineTargetRange = new TargetRangeDV();
        public UnitDV SysDefineUnit = new UnitDV();
        /// <summary>
        /// UserDefaultQuery is filled last in the constructor, after every other group.
        /// </summary>
        public UserQueryClass UserDefaultQuery = new UserQueryClass();

        /// <summary>
        /// Assigned first in the constructor; every Read helper indexes this row, so it must be set
        /// before any of them runs.
        /// </summary>
        private readonly DataRow sysDefineRow;

        public SysDefineClass(DataTable sysDefineTable)
        {
            // Only the first row is used: extra rows are ignored, and an empty table throws
            // IndexOutOfRangeException before any field is set.
            sysDefineRow = sysDefineTable.Rows[0];
            DBVersion = ReadInt("DBVersion");
            MaxUser = ReadInt("MaxUser");
            // The Active* fields are read from columns without that prefix: IsBolus and
            // IsManualImport.
            ActiveBolus = ReadBool("IsBolus");
            ActiveManualImport = ReadBool("IsManualImport");
            IsShowRefValue = ReadBool("IsShowRefValue");
            // These three values go through ToString, so a DBNull value becomes an empty string
            // instead of throwing as the numeric reads do.
            ParasOrder = sysDefineRow["ParasOrder"].ToString();
            BLEPrefix = sysDefineRow["BLEPrefix"].ToString();
            ConnectOrder = sysDefineRow["ConnectOrder"].ToString();

            ShowParas.IsSHowBG = ReadBool("IsShowBG");
            ShowParas.IsShowKET = ReadBool("IsShowKET");
            ShowParas.IsShowCHOL = ReadBool("IsShowCHOL");
            ShowParas.IsShowTG = ReadBool("IsShowTG");
            ShowParas.IsShowUA = ReadBool("IsShowUA");
            ShowParas.IsShowLAC = ReadBool("IsShowLAC");
            ShowParas.IsHbA1c = ReadBool("IsHbA1c");
            ShowParas.IsShowHDL = ReadBool("IsShowHDL");
            ShowParas.IsShowLDL = ReadBool("IsShowLDL");
            ShowParas.IsCarbs = ReadBool("IsCarbs");
            ShowParas.IsExercise = ReadBool("IsExercise");
            ShowParas.IsMedication = ReadBool("IsMedication");
            ShowParas.IsInjection = ReadBool("IsInjection");

            SysDefineSpecRange.SpecGlucoseLow0 = ReadInt("SpecGlucoseLow0");
            SysDefineSpecRange.SpecGlucoseHigh0 = ReadInt("SpecGlucoseHigh0");
            SysDefineSpecRange.SpecCHOLLow0 = ReadInt("SpecCHOLLow0");
            SysDefineSpecRange.SpecCHOLHigh0 = ReadInt("SpecCHOLHigh0");
            SysDefineSpecRange.SpecGlucoseLow1 = ReadFloat("SpecGlucoseLow1");
            SysDefineSpecRange.SpecGlucoseHigh1 = ReadFloat("SpecGlucoseHigh1");
            SysDefineSpecRange.SpecKetoneLow0 = ReadFloat("SpecKetoneLow0");
            SysDefineSpecRange.SpecKetoneHigh0 = ReadFloat("SpecKetoneHigh0");
            SysDefineSpecRange.SpecKetoneLow1 = ReadFloat("SpecKetoneLow1");
            SysDefineSpecRange.SpecKetoneHigh1 = ReadFloat("SpecKetoneHigh1");
            SysDefineSpecRange.SpecCHOLLow1 = ReadFloat("SpecCHOLLow1");
            SysDefineSpecRange.SpecCHOLHigh1 = ReadFloat("SpecCHOLHigh1");
            SysDefineSpecRange.SpecUALow0 = ReadFloat("SpecUALow0");
            SysDefineSpecRange.SpecUAHigh0 = ReadFloat("SpecUAHigh0");
            SysDefineSpecRange.SpecUALow2 = ReadFloat("SpecUALow2");
            SysDefineSpecRange.SpecUAHigh2 = ReadFloat("SpecUAHigh2");
            SysDefineSpecRange.SpecLACLow1 = ReadFloat("SpecLACLow1");
            SysDefineSpecRange.SpecLACHigh1 = ReadFloat("SpecLACHigh1");
            SysDefineSpecRange.SpecTGLow0 = ReadFloat("SpecTGLow0");
            SysDefineSpecRange.SpecTGHigh0 = ReadFloat("SpecTGHigh0");
            SysDefineSpecRange.SpecTGLow1 = ReadFloat("SpecTGLow1");
            SysDefineSpecRange.SpecTGHigh1 = ReadFloat("SpecTGHigh1");

            SysDefineTargetRange.TG_BGGen_Lo = ReadInt("TG_BGGen_Lo");
            SysDefineTargetRange.TG_BGGen_Hi = ReadInt("TG_BGGen_Hi");
            SysDefineTargetRange.TG_BGAC_Lo = ReadInt("TG_BGAC_Lo");
            SysDefineTargetRange.TG_BGAC_Hi = ReadInt("TG_BGAC_Hi");
            SysDefineTargetRange.TG_BGPC_Lo = ReadInt("TG_BGPC_Lo");
            SysDefineTargetRange.TG_BGPC_Hi = ReadInt("TG_BGPC_Hi");
            SysDefineTargetRange.TG_BGExercise_Lo = ReadInt("TG_BGExercise_Lo");
            SysDefineTargetRange.TG_BGExercise_Hi = ReadInt("TG_BGExercise_Hi");
            SysDefineTargetRange.TG_BGFasting_Lo = ReadInt("TG_BGFasting_Lo");
            SysDefineTargetRange.TG_BGFasting_Hi = ReadInt("TG_BGFasting_Hi");
            SysDefineTargetRange.TG_BGBedTime_Lo = ReadInt("TG_BGBedTime_Lo");
            SysDefineTargetRange.TG_BGBedTime_Hi = ReadInt("TG_BGBedTime_Hi");
            SysDefineTargetRange.TG_CHOL_Lo = ReadInt("TG_CHOL_Lo");
            SysDefineTargetRange.TG_CHOL_Hi = ReadInt("TG_CHOL_Hi");
            SysDefineTargetRange.TG_UA_Lo_2 = ReadInt("TG_UA_Lo_2");
            SysDefineTargetRange.TG_UA_Hi_2 = ReadInt("TG_UA_Hi_2");
            // Decimal reads keep the stored digits, so a bound such as 0.6 is held exactly here,
            // unlike the float spec ranges.
            SysDefineTargetRange.TG_KT_Lo = ReadDecimal("TG_KT_Lo");
            SysDefineTargetRange.TG_KT_Hi = ReadDecimal("TG_KT_Hi");
            SysDefineTargetRange.TG_UA_Lo = ReadDecimal("TG_UA_Lo");
            SysDefineTargetRange.TG_UA_Hi = ReadDecimal("TG_UA_Hi");
            SysDefineTargetRange.TG_Lac_Lo = ReadDecimal("TG_Lac_Lo");
            SysDefineTargetRange.TG_Lac_Hi = ReadDecimal("TG_Lac_Hi");
            SysDefineTargetRange.TG_TG_Lo = ReadDecimal("TG_TG_Lo");
            SysDefineTargetRange.TG_TG_Hi = ReadDecimal("TG_TG_Hi");
            SysDefineTargetRange.TG_BGGen_Lo_1 = ReadDecimal("TG_BGGen_Lo_1");
            SysDefineTargetRange.TG_BGGen_Hi_1 = ReadDecimal("TG_BGGen_Hi_1");
            SysDefineTargetRange.TG_BGAC_Lo_1 = ReadDecimal("TG_BGAC_Lo_1");
            SysDefineTargetRange.TG_BGAC_Hi_1 = ReadDecimal("TG_BGAC_Hi_1");
            SysDefineTargetRange.TG_BGPC_Lo_1 = ReadDecimal("TG_BGPC_Lo_1");
            SysDefineTargetRange.TG_BGPC_Hi_1 = ReadDecimal("TG_BGPC_Hi_1");
            SysDefineTargetRange.TG_BGExercise_Lo_1 = ReadDecimal("TG_BGExercise_Lo_1");
            SysDefineTargetRange.TG_BGExercise_Hi_1 = ReadDecimal("TG_BGExercise_Hi_1");
            SysDefineTargetRange.TG_BGFasting_Lo_1 = ReadDecimal("TG_BGFasting_Lo_1");
            SysDefineTargetRange.TG_BGFasting_Hi_1 = ReadDecimal("TG_BGFasting_Hi_1");
            SysDefineTargetRange.TG_BGBedTime_Lo_1 = ReadDecimal("TG_BGBedTime_Lo_1");
            SysDefineTargetRange.TG_BGBedTime_Hi_1 = ReadDecimal("TG_BGBedTime_Hi_1");
            SysDefineTargetRange.TG_CHOL_Lo_1 = ReadDecimal("TG_CHOL_Lo_1");
            SysDefineTargetRange.TG_CHOL_Hi_1 = ReadDecimal("TG_CHOL_Hi_1");
            SysDefineTargetRange.TG_TG_Lo_1 = ReadDecimal("TG_TG_Lo_1");
            SysDefineTargetRange.TG_TG_Hi_1 = ReadDecimal("TG_TG_Hi_1");

            SysDefineUnit.S_BG_Unit = ReadUnit("S_BG_Unit");
            SysDefineUnit.S_KT_Unit = ReadUnit("S_KT_Unit");
            SysDefineUnit.S_CHOL_Unit = ReadUnit("S_CHOL_Unit");
            SysDefineUnit.S_UA_Unit = ReadUnit("S_UA_Unit");
            SysDefineUnit.S_Lac_Unit = ReadUnit("S_Lac_Unit");
            SysDefineUnit.S_HCT_Unit = ReadUnit("S_HCT_Unit");
            SysDefineUnit.S_TG_Unit = ReadUnit("S_TG_Unit");

            // The query's flags come from QD_-prefixed columns, and one name differs: ShowKET is
            // read from "QD_ShowKT". HDL and LDL have no query flag; eleven parameter switches and
            // six tag switches are set.
            UserDefaultQuery.ShowBG = ReadBool("QD_ShowBG");
            UserDefaultQuery.ShowKET = ReadBool("QD_ShowKT");
            UserDefaultQuery.ShowCHOL = ReadBool("QD_ShowCHOL");
            UserDefaultQuery.ShowTG = ReadBool("QD_ShowTG");
            UserDefaultQuery.ShowUA = ReadBool("QD_ShowUA");
            UserDefaultQuery.ShowLAC = ReadBool("QD_ShowLAC");
            UserDefaultQuery.ShowA1C = ReadBool("QD_ShowA1C");
            UserDefaultQuery.ShowCarbs = ReadBool("QD_ShowCarbs");
            UserDefaultQuery.ShowExercise = ReadBool("QD_ShowExercise");
            UserDefaultQuery.ShowMedication = ReadBool("QD_ShowMedication");
            UserDefaultQuery.ShowInjection = ReadBool("QD_ShowInjection");
            UserDefaultQuery.ShowTagGen = ReadBool("QD_ShowTagGen");
            UserDefaultQuery.ShowTagAC = ReadBool("QD_ShowTagAC");
            UserDefaultQuery.ShowTagPC = ReadBool("QD_ShowTagPC");
            UserDefaultQuery.ShowTagFasting = ReadBool("QD_ShowTagFasting");
            UserDefaultQuery.ShowTagExercise = ReadBool("QD_ShowTagExercise");
            UserDefaultQuery.ShowTagBedTime = ReadBool("QD_ShowTagBedTime");
            // The period byte is cast to DatePeriedEnum for getFromDate. EndDate is fixed to
            // DateTime.Today when the object is built, so an instance kept past midnight still
            // ends on the earlier day.
            UserDefaultQuery.DatePeriod = Convert.ToByte(sysDefineRow["QD_DatePeriod"]);
            UserDefaultQuery.EndDate = DateTime.Today;
            UserDefaultQuery.FromDate = Public_Function.getFromDate((DatePeriedEnum)UserDefaultQuery.DatePeriod);
        }

        /// <summary>
        /// Only the text "1" counts as true; any other value reads as false, including DBNull,
        /// whose text is empty.
        /// </summary>
        private bool ReadBool(string column) { return sysDefineRow[column].ToString() == "1"; }
        /// <summary>
        /// Convert.ToInt32 throws InvalidCastException on DBNull and rounds a double half to even,
        /// so 2.5 reads as 2 and 3.5 as 4; a string is parsed with the current culture.
        /// </summary>
        private int ReadInt(string column) { return Convert.ToInt32(sysDefineRow[column]); }
        /// <summary>
        /// ReadFloat and ReadDecimal follow the same conversion rules without rounding to a whole
        /// number; DBNull throws InvalidCastException.
        /// </summary>
        private float ReadFloat(string column) { return Convert.ToSingle(sysDefineRow[column]); }
        private decimal ReadDecimal(string column) { return Convert.ToDecimal(sysDefineRow[column]); }
        /// <summary>
        /// The value must fit in a byte (0–255) or OverflowException is thrown; the enum cast does
        /// not check that the code is a defined UnitEnum member.
        /// </summary>
        private UnitEnum ReadUnit(string column) { return (UnitEnum)Convert.ToByte(sysDefineRow[column]); }
    }
}
