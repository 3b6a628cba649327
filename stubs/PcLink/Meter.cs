// Replacement of the maker's wired meter library TeldaLor.PcLink (meters, records, exceptions): the meter
// commands are 001's GenBgmMeter, spoken over a wired connection; records and enums in the wired library's names.
using System;
using TeldaLor.PcLink.Connection;
using B = TeldaLor.BLE_PcLink.Meter;
using BR = TeldaLor.BLE_PcLink.Meter.Record;

namespace TeldaLor.PcLink.Meter
{
    public enum MeterType { NexusII }

    public abstract class AbstractMeter : B.GenBgmMeter
    {
        readonly AbstractConnection conn;
        protected AbstractMeter(AbstractConnection conn) : base(conn.Link) { this.conn = conn; }

        public bool Connect() { return conn.ConnectMeter(); }

        public new Record.MeterInfo GetMeterInfo() { return conn.GetMeterInfo(); }

        public new Record.AbstractRecord GetRecord(int index, BR.MeterUserNo userNo)
        {
            return new Record.BloodGlucose((BR.BloodGlucose)base.GetRecord(index, userNo));
        }
    }

    public class GenBgmMeter : AbstractMeter
    {
        public struct UnitStruct
        {
            internal B.GenBgmMeter.UnitStruct u;
            public BR.GlucoseUnitEnum bgUnit { get { return u.bgUnit; } }
            public BR.CHOLUnitEnum cholUnit { get { return u.cholUnit; } }
            public BR.UAUnitEnum uaUnit { get { return u.uaUnit; } }
            public BR.HbCUnitEnum hbUnit { get { return u.hbUnit; } }
            public BR.HCTUnitEnum hctUnit { get { return u.hctUnit; } }
            public BR.TGUnitEnum tgUnit { get { return u.tgUnit; } }
        }

        public GenBgmMeter(AbstractConnection conn) : base(conn) { }

        public GenBgmMeter(AbstractConnection conn, int txOneByteDelayInMs, int txCommandDelayInMs, int rxTimeoutInMs, int retryTimes) : base(conn)
        {
            conn.TxOneByteDelayInMs = txOneByteDelayInMs;
            conn.TxCommandDelayInMs = txCommandDelayInMs;
            conn.RxTimeoutInMs = rxTimeoutInMs;
            conn.RetryTimes = retryTimes;
        }

        public bool readMPUnit(Record.BloodParameter2 para, ref UnitStruct unit) { return base.readMPUnit((BR.BloodParameter2)para, ref unit.u); }

        public bool readDateTimeExpression(out Record.DateExpressionEnum dateExp, out Record.TimeExpressionEnum timeExp)
        {
            bool ok = base.readDateTimeExpression(out BR.DateExpressionEnum d, out BR.TimeExpressionEnum t);
            dateExp = (Record.DateExpressionEnum)d;
            timeExp = (Record.TimeExpressionEnum)t;
            return ok;
        }

        public bool ReadBGTargetRange(Record.BloodParameter1 slot, ref int low, ref int high) { return base.ReadBGTargetRange((BR.BloodParameter1)slot, ref low, ref high); }

        public bool WriteBGTargetRange(Record.BloodParameter1 slot, int low, int high) { return base.WriteBGTargetRange((BR.BloodParameter1)slot, low, high); }
    }

    public static class MeterManager
    {
        public static AbstractMeter GetConnectedMeter(AbstractConnection conn) { return new GenBgmMeter(conn); }

        public static AbstractMeter GetConnectedMeter(AbstractConnection conn, MeterType type) { return new GenBgmMeter(conn); }
    }
}

namespace TeldaLor.PcLink.Meter.Record
{
    public class MeterInfo
    {
        public string ProjectNo { get; set; }
        public string SubModel { get; set; }
        internal static MeterInfo From(BR.MeterInfo i) { return new MeterInfo() { ProjectNo = i.ProjectNo, SubModel = i.SubModel }; }
    }

    public abstract class AbstractRecord
    {
        public byte[] RecordRawBytes { get; set; }
    }

    public class BloodGlucose : AbstractRecord
    {
        public DateTime MeasureDateTime { get; set; }
        public BR.BloodParameter2 BloodPara2 { get; set; }
        public BR.BloodMeasuredStatus MeasuredStatus { get; set; }
        public int Value { get; set; }
        public BloodParameter1 BloodPara1 { get; set; }

        internal BloodGlucose(BR.BloodGlucose r)
        {
            RecordRawBytes = r.RecordRawBytes;
            MeasureDateTime = r.MeasureDateTime;
            BloodPara2 = r.BloodPara2;
            MeasuredStatus = r.MeasuredStatus;
            Value = r.Value;
            BloodPara1 = (BloodParameter1)r.BloodPara1;
        }
    }

    public enum BloodParameter1 : byte { Gen = (byte)BR.BloodParameter1.Gen, AC = (byte)BR.BloodParameter1.AC, PC = (byte)BR.BloodParameter1.PC }

    public enum BloodParameter2 : byte
    {
        Glucose = (byte)BR.BloodParameter2.Glucose, KET = (byte)BR.BloodParameter2.KET, CHOL = (byte)BR.BloodParameter2.CHOL, UA = (byte)BR.BloodParameter2.UA,
        Lactate = (byte)BR.BloodParameter2.Lactate, HbA1c = (byte)BR.BloodParameter2.HbA1c, Hct = (byte)BR.BloodParameter2.Hct, TG = (byte)BR.BloodParameter2.TG
    }

    public enum DateExpressionEnum : byte
    {
        yyyy_mm_dd = (byte)BR.DateExpressionEnum.yyyy_mm_dd, mm_dd_yyyy = (byte)BR.DateExpressionEnum.mm_dd_yyyy, dd_mm_yyyy = (byte)BR.DateExpressionEnum.dd_mm_yyyy
    }

    public enum TimeExpressionEnum : byte { twenty_four_hour = (byte)BR.TimeExpressionEnum.twenty_four_hour, twelve_hour = (byte)BR.TimeExpressionEnum.twelve_hour }
}

namespace TeldaLor.PcLink.Exceptions
{
    public class NotSupportCommand : Exception
    {
        public NotSupportCommand(string message) : base(message) { }
    }

    public class MeterCommandException : Exception
    {
        public MeterCommandException(string message) : base(message) { }
    }
}
