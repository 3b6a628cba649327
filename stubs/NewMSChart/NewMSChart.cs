// Stands in for the maker's chart library NewMSChart: only the enums, conversions and data classes the program uses.
using System;
using System.Globalization;
using NewMSChart.DataDefine;
using NewMSChart.Define;

namespace NewMSChart
{
    public static class CommonFunction
    {
        // Reads "yyyy.MM.dd" as stored in the DB.
        public static DateTime convertDBDataStringToDate(string s)
        {
            string[] p = s.Split('.');
            return new DateTime(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]), Convert.ToInt32(p[2]));
        }

        // Accepts the library's "YYYY.MM.DD" pattern as well as .NET's "yyyy.MM.dd".
        public static string convertDateToString(DateTime d, string format)
        {
            return d.ToString(format.Replace("YYYY", "yyyy").Replace("DD", "dd"), CultureInfo.InvariantCulture);
        }
    }
}

namespace NewMSChart.Define
{
    // Value = Settings.DatePeriod and the S_DatePeriod_<n> text.
    public enum DatePeriedEnum : byte
    {
        seven_day = 0, OneWeek = 0,
        fourteen_day = 1, TwoWeeks = 1,
        one_month = 2, OneMonth = 2,
        three_month = 3, ThreeMonths = 3,
        period_of_time = 4, Custom = 4,
        all = 5, All = 5, ALL = 5
    }

    // Value = Settings.*_Unit and the S_Unit_<n> text.
    public enum UnitEnum : byte
    {
        mg_dL = 0,
        mmol_L = 1, mmolpL = 1,
        uMol_L = 2,
        g_dL = 3,
        Percent = 4,
        mmolpmol = 5,
        unKnow = 6
    }
}

namespace NewMSChart.DataDefine
{
    // Value = MRecords.Para1Type (the meter's parameter code).
    public enum MPParaTypeEnum : byte
    {
        BG = 0, Glucose_BG = 0, KETONE = 0,
        HB = 5,
        HTCT = 6,
        KET = 7,
        UA = 8, BU = 8,
        CHOL = 9,
        GUIDE = 10,
        WMONITOR = 11,
        LAC = 12,
        TG = 13,
        ParaECurve = 14,
        NaN = 255
    }

    // Value = MRecords.MeterTag / PCTag.
    public enum BGTagEnum : byte
    {
        General = 0, Before_meal = 0,
        AC = 1, YELLOW = 1, After_breakfast = 1,
        PC = 2, RESETCOUNTER = 2, After_last_meal = 2,
        QC = 3, Control = 3, CONTROL = 3,
        Exercise = 4, EXERCISE = 4,
        Bedtime = 5, BEDTIME = 5,
        Fasting = 6, FASTING = 6,
        BG_NoTag = 255
    }

    // Value = DailyRecords.DailyType.
    public enum DailyTypeEnum : byte
    {
        HbA1c = 0, A1C = 0,
        Diet = 1, Carbs = 1, D_Carb = 1,
        Exercise = 2, D_Exercise = 2,
        Injection = 3, Insulin = 3, Insulin_Injection = 3, D_Injection = 3,
        Medication = 4, MedicationName = 4, Medicine = 4, D_Medcine = 4
    }

    public enum RangeEnum { Default, Low, High }

    // Values = DailyRecords.InjectType (L_Injection_<n>) and ExerciseMode (L_Exercise_<n>).
    public enum InjectionTypeEnum : byte { }
    public enum ExerciseTypeEnum : byte { }

    public class DailyRecords
    {
        public string mDate;
        public string mTime;
        public DailyTypeEnum dailyType;
        public float mValue;
        public InjectionTypeEnum injectType;
        public string medicationType;
        public ExerciseTypeEnum exerciseTyp;
        public string memo;
    }

    public class DailyUnit
    {
        public DailyTypeEnum dailyType;
        public string sUnit;
    }
}

namespace NewMSChart.General
{
    public static class UnitConversion
    {
        // Meter raw values: BG, CHOL, TG, LAC in mg/dL; KET as mmol/L x30; UA in 0.1 mg/dL.
        public static void MP_MeterValueToOthers(MPParaTypeEnum para, UnitEnum unit, float meterValue, out float value)
        {
            double v = meterValue;
            switch (para)
            {
                case MPParaTypeEnum.BG: if (unit == UnitEnum.mmol_L) v = Math.Round(v / 18, 1); break;
                case MPParaTypeEnum.KET: v = Math.Round(v / 30, 1); break;
                case MPParaTypeEnum.UA: v = unit == UnitEnum.uMol_L ? Math.Round(v / 10 * 59.48, 0) : v / 10; break;
                case MPParaTypeEnum.CHOL: if (unit == UnitEnum.mmol_L) v = Math.Round(v / 38.665, 1); break;
                case MPParaTypeEnum.TG: if (unit == UnitEnum.mmol_L) v = Math.Round(v / 88.574, 2); break;
                case MPParaTypeEnum.LAC: if (unit == UnitEnum.mmol_L) v = Math.Round(v / 9.008, 1); break;
            }
            value = (float)v;
        }
    }
}
