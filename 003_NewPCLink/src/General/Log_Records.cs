using System;
using NewMSChart.DataDefine;

namespace L_Logbook
{
    /// <summary>
    /// One logbook row: a meter reading (bIs_MRecord, RecNo = MRecords.RecNo) or a diary entry (RecNo = DailyRecords.DRecNo).
    /// </summary>
    public class Log_Records
    {
        public bool bIs_MRecord;
        public int RecNo;
        public DateTime dateTime;
        public int iParameterType;
        public string sParameterType = "", sParameterUnit = "";
        public int MeterTag, PCTag;
        public bool OmitTag;
        public int RowValue;
        public string ValueRange = "0";
        public DailyTypeEnum dailyType;
        public float DailyValue;
        public InjectionTypeEnum injectType;
        public string medicationName = "";
        public ExerciseTypeEnum exerciseTyp;
        public string sNote = "";
    }
}
