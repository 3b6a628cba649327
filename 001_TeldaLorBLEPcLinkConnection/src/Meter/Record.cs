using System;

namespace TeldaLor.BLE_PcLink.Meter.Record
{
    public class MeterInfo
    {
        public string ProjectNo { get; set; }
        public string SubModel { get; set; }
    }

    public abstract class AbstractRecord
    {
        /// <summary>The record's bytes as the meter sent them (time then value data bytes).</summary>
        public byte[] RecordRawBytes { get; set; }
    }

    public class BloodGlucose : AbstractRecord
    {
        public DateTime MeasureDateTime { get; set; }
        public BloodParameter2 BloodPara2 { get; set; }
        public BloodMeasuredStatus MeasuredStatus { get; set; }
        /// <summary>Raw meter value (BG mg/dL, KET mmol/L x30, UA mg/dL x10, LAC mg/dL, CHOL/TG mg/dL).</summary>
        public int Value { get; set; }
        public BloodParameter1 BloodPara1 { get; set; }
    }

    /// <summary>Measurement slot (meal tag); the number is the MeterTag stored by the program.</summary>
    public enum BloodParameter1 : byte
    {
        Gen = 0,
        AC = 1,
        PC = 2,
        QC = 3,
        Carb = 4
    }

    /// <summary>
    /// Measured parameter; the number is the Para1Type code. Callers name some members in
    /// several ways, so those names are aliases of one value.
    /// </summary>
    public enum BloodParameter2 : byte
    {
        Glucose = 0, BG = 0,
        HbA1c = 5, HB = 5,
        URIC = 2,
        Hct = 6, HCT = 6,
        KET = 7, CETO = 7,
        UA = 8,
        CHOL = 9,
        BG_Sensor = 10,
        ISIG_Sensor = 11,
        Lactate = 12, LAC = 12,
        TG = 13
    }

    public enum BloodMeasuredStatus : byte
    {
        Normal = 0,
        LO = 1,
        HI = 2
    }

    public enum DateExpressionEnum : byte
    {
        yyyy_mm_dd = 0,
        mm_dd_yyyy = 1,
        dd_mm_yyyy = 2
    }

    public enum TimeExpressionEnum : byte
    {
        twenty_four_hour = 0,
        twelve_hour = 1
    }

    public enum MeterUserNo : byte
    {
        User1 = 0,
        User2 = 1
    }

    public enum GlucoseUnitEnum : byte { mg_dL = 0, mmol_L = 1 }
    public enum KetoneUnitEnum : byte { mg_dL = 0, mmol_per_L = 1 }
    public enum CHOLUnitEnum : byte { mg_dL = 0, mmol_L = 1 }
    public enum UAUnitEnum : byte { mg_dL = 0, umol_L = 1 }
    public enum LACUnitEnum : byte { mg_dL = 0, mmol_per_L = 1 }
    public enum HbCUnitEnum : byte { percent = 0, mmol_mol = 1 }
    public enum HCTUnitEnum : byte { percent = 0 }
    public enum TGUnitEnum : byte { mg_dL = 0, mmol_L = 1 }
}
