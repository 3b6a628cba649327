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
        internal class ShowParasDV
        {
            public bool IsSHowBG, IsShowKET, IsShowCHOL, IsShowTG, IsShowUA, IsShowLAC, IsHbA1c, IsShowHDL, IsShowLDL;
            public bool IsCarbs, IsExercise, IsMedication, IsInjection;
        }

        internal class SpecRangeDV
        {
            public int SpecGlucoseLow0, SpecGlucoseHigh0, SpecCHOLLow0, SpecCHOLHigh0;
            public float SpecGlucoseLow1, SpecGlucoseHigh1, SpecKetoneLow0, SpecKetoneHigh0, SpecKetoneLow1, SpecKetoneHigh1;
            public float SpecCHOLLow1, SpecCHOLHigh1, SpecUALow0, SpecUAHigh0, SpecUALow2, SpecUAHigh2;
            public float SpecLACLow1, SpecLACHigh1, SpecTGLow0, SpecTGHigh0, SpecTGLow1, SpecTGHigh1;
        }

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

        internal class UnitDV
        {
            public UnitEnum S_BG_Unit, S_KT_Unit, S_CHOL_Unit, S_UA_Unit, S_Lac_Unit, S_HCT_Unit, S_TG_Unit;
        }

        public int DBVersion, MaxUser;
        public bool ActiveBolus, ActiveManualImport, IsShowRefValue;
        public string ParasOrder, BLEPrefix, ConnectOrder;
        public ShowParasDV ShowParas = new ShowParasDV();
        public SpecRangeDV SysDefineSpecRange = new SpecRangeDV();
        public TargetRangeDV SysDefineTargetRange = new TargetRangeDV();
        public UnitDV SysDefineUnit = new UnitDV();
        public UserQueryClass UserDefaultQuery = new UserQueryClass();

        private readonly DataRow r;

        public SysDefineClass(DataTable sysDefineTable)
        {
            r = sysDefineTable.Rows[0];
            DBVersion = I("DBVersion");
            MaxUser = I("MaxUser");
            ActiveBolus = B("IsBolus");
            ActiveManualImport = B("IsManualImport");
            IsShowRefValue = B("IsShowRefValue");
            ParasOrder = r["ParasOrder"].ToString();
            BLEPrefix = r["BLEPrefix"].ToString();
            ConnectOrder = r["ConnectOrder"].ToString();

            ShowParasDV p = ShowParas;
            p.IsSHowBG = B("IsShowBG"); p.IsShowKET = B("IsShowKET"); p.IsShowCHOL = B("IsShowCHOL"); p.IsShowTG = B("IsShowTG");
            p.IsShowUA = B("IsShowUA"); p.IsShowLAC = B("IsShowLAC"); p.IsHbA1c = B("IsHbA1c"); p.IsShowHDL = B("IsShowHDL");
            p.IsShowLDL = B("IsShowLDL"); p.IsCarbs = B("IsCarbs"); p.IsExercise = B("IsExercise");
            p.IsMedication = B("IsMedication"); p.IsInjection = B("IsInjection");

            SpecRangeDV s = SysDefineSpecRange;
            s.SpecGlucoseLow0 = I("SpecGlucoseLow0"); s.SpecGlucoseHigh0 = I("SpecGlucoseHigh0");
            s.SpecCHOLLow0 = I("SpecCHOLLow0"); s.SpecCHOLHigh0 = I("SpecCHOLHigh0");
            s.SpecGlucoseLow1 = F("SpecGlucoseLow1"); s.SpecGlucoseHigh1 = F("SpecGlucoseHigh1");
            s.SpecKetoneLow0 = F("SpecKetoneLow0"); s.SpecKetoneHigh0 = F("SpecKetoneHigh0");
            s.SpecKetoneLow1 = F("SpecKetoneLow1"); s.SpecKetoneHigh1 = F("SpecKetoneHigh1");
            s.SpecCHOLLow1 = F("SpecCHOLLow1"); s.SpecCHOLHigh1 = F("SpecCHOLHigh1");
            s.SpecUALow0 = F("SpecUALow0"); s.SpecUAHigh0 = F("SpecUAHigh0");
            s.SpecUALow2 = F("SpecUALow2"); s.SpecUAHigh2 = F("SpecUAHigh2");
            s.SpecLACLow1 = F("SpecLACLow1"); s.SpecLACHigh1 = F("SpecLACHigh1");
            s.SpecTGLow0 = F("SpecTGLow0"); s.SpecTGHigh0 = F("SpecTGHigh0");
            s.SpecTGLow1 = F("SpecTGLow1"); s.SpecTGHigh1 = F("SpecTGHigh1");

            TargetRangeDV t = SysDefineTargetRange;
            t.TG_BGGen_Lo = I("TG_BGGen_Lo"); t.TG_BGGen_Hi = I("TG_BGGen_Hi");
            t.TG_BGAC_Lo = I("TG_BGAC_Lo"); t.TG_BGAC_Hi = I("TG_BGAC_Hi");
            t.TG_BGPC_Lo = I("TG_BGPC_Lo"); t.TG_BGPC_Hi = I("TG_BGPC_Hi");
            t.TG_BGExercise_Lo = I("TG_BGExercise_Lo"); t.TG_BGExercise_Hi = I("TG_BGExercise_Hi");
            t.TG_BGFasting_Lo = I("TG_BGFasting_Lo"); t.TG_BGFasting_Hi = I("TG_BGFasting_Hi");
            t.TG_BGBedTime_Lo = I("TG_BGBedTime_Lo"); t.TG_BGBedTime_Hi = I("TG_BGBedTime_Hi");
            t.TG_CHOL_Lo = I("TG_CHOL_Lo"); t.TG_CHOL_Hi = I("TG_CHOL_Hi");
            t.TG_UA_Lo_2 = I("TG_UA_Lo_2"); t.TG_UA_Hi_2 = I("TG_UA_Hi_2");
            t.TG_KT_Lo = D("TG_KT_Lo"); t.TG_KT_Hi = D("TG_KT_Hi");
            t.TG_UA_Lo = D("TG_UA_Lo"); t.TG_UA_Hi = D("TG_UA_Hi");
            t.TG_Lac_Lo = D("TG_Lac_Lo"); t.TG_Lac_Hi = D("TG_Lac_Hi");
            t.TG_TG_Lo = D("TG_TG_Lo"); t.TG_TG_Hi = D("TG_TG_Hi");
            t.TG_BGGen_Lo_1 = D("TG_BGGen_Lo_1"); t.TG_BGGen_Hi_1 = D("TG_BGGen_Hi_1");
            t.TG_BGAC_Lo_1 = D("TG_BGAC_Lo_1"); t.TG_BGAC_Hi_1 = D("TG_BGAC_Hi_1");
            t.TG_BGPC_Lo_1 = D("TG_BGPC_Lo_1"); t.TG_BGPC_Hi_1 = D("TG_BGPC_Hi_1");
            t.TG_BGExercise_Lo_1 = D("TG_BGExercise_Lo_1"); t.TG_BGExercise_Hi_1 = D("TG_BGExercise_Hi_1");
            t.TG_BGFasting_Lo_1 = D("TG_BGFasting_Lo_1"); t.TG_BGFasting_Hi_1 = D("TG_BGFasting_Hi_1");
            t.TG_BGBedTime_Lo_1 = D("TG_BGBedTime_Lo_1"); t.TG_BGBedTime_Hi_1 = D("TG_BGBedTime_Hi_1");
            t.TG_CHOL_Lo_1 = D("TG_CHOL_Lo_1"); t.TG_CHOL_Hi_1 = D("TG_CHOL_Hi_1");
            t.TG_TG_Lo_1 = D("TG_TG_Lo_1"); t.TG_TG_Hi_1 = D("TG_TG_Hi_1");

            UnitDV u = SysDefineUnit;
            u.S_BG_Unit = U("S_BG_Unit"); u.S_KT_Unit = U("S_KT_Unit"); u.S_CHOL_Unit = U("S_CHOL_Unit"); u.S_UA_Unit = U("S_UA_Unit");
            u.S_Lac_Unit = U("S_Lac_Unit"); u.S_HCT_Unit = U("S_HCT_Unit"); u.S_TG_Unit = U("S_TG_Unit");

            UserQueryClass q = UserDefaultQuery;
            q.ShowBG = B("QD_ShowBG"); q.ShowKET = B("QD_ShowKT"); q.ShowCHOL = B("QD_ShowCHOL"); q.ShowTG = B("QD_ShowTG");
            q.ShowUA = B("QD_ShowUA"); q.ShowLAC = B("QD_ShowLAC"); q.ShowA1C = B("QD_ShowA1C"); q.ShowCarbs = B("QD_ShowCarbs");
            q.ShowExercise = B("QD_ShowExercise"); q.ShowMedication = B("QD_ShowMedication"); q.ShowInjection = B("QD_ShowInjection");
            q.ShowTagGen = B("QD_ShowTagGen"); q.ShowTagAC = B("QD_ShowTagAC"); q.ShowTagPC = B("QD_ShowTagPC");
            q.ShowTagFasting = B("QD_ShowTagFasting"); q.ShowTagExercise = B("QD_ShowTagExercise"); q.ShowTagBedTime = B("QD_ShowTagBedTime");
            q.DatePeriod = Convert.ToByte(r["QD_DatePeriod"]);
            q.EndDate = DateTime.Today;
            q.FromDate = Public_Function.getFromDate((DatePeriedEnum)q.DatePeriod);
        }

        private bool B(string col) { return r[col].ToString() == "1"; }
        private int I(string col) { return Convert.ToInt32(r[col]); }
        private float F(string col) { return Convert.ToSingle(r[col]); }
        private decimal D(string col) { return Convert.ToDecimal(r[col]); }
        private UnitEnum U(string col) { return (UnitEnum)Convert.ToByte(r[col]); }
    }
}
