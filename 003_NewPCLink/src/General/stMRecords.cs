/*
 * Plain data holder for one reading, with public fields and no behavior. Most values, tags and
 * flags included, are strings defaulting to "0" or empty; UserNo, RecNo, the parameter type codes,
 * datetime and the enums are typed.
 */
using System;

namespace NewPCLink
{
    /// <summary>
    /// One meter reading (table MRecords). Dates "yyyy.MM.dd", times "HH:mm:ss"; iPara2Type -1 = none.
    /// </summary>
    public class stMRecords
    {
        public int UserNo;
        public string mDate, mTime;
        public DateTime datetime;
        public eMeterType MeterType;
        public int iPara1Type;
        public string Para1Value = "";
        public int iPara2Type = -1;
        public string Para2Value = "", Para3Type = "", Para3Value = "";
        public string MeterTag = "0", PCTag = "0", OmitTag = "0", InsulinAmount = "", DataFrom = "0", ValueRange = "0";
        public eLastImport LastImport;
        public string SN = "", IsUpload = "0";
        public int RecNo;
        public string Notes = "";
    }
}
