/*
 * Implements the multi-parameter blood meter over Connection.SendCommand. Each public method sends
 * one or more command frames and decodes fixed byte positions of the reply frame, whose data
 * begins at index 2. A record takes two frames, one for time and one for value, and its
 * LO/HI/Normal status is worked out here from the Spec limits instead of being read from the
 * meter. Unit, date-format and target-range reads fill values the caller supplies. A refusal,
 * timeout or bad frame comes out as the exception SendCommand raises.
 */
using System;
using System.Text;
using TeldaLor.BLE_PcLink.Connection;
using TeldaLor.BLE_PcLink.Meter.Record;

namespace TeldaLor.BLE_PcLink.Meter
{
    /// <summary>
    /// Blood glucose (multi-parameter) meter. The Spec* limits are the measurable range in raw
    /// meter values: a record below it is LO, above it HI.
    /// </summary>
    public class GenBgmMeter : AbstractMeter
    {
        public struct UnitStruct
        {
            public GlucoseUnitEnum bgUnit;
            public KetoneUnitEnum ktUnit;
            public CHOLUnitEnum cholUnit;
            public UAUnitEnum uaUnit;
            public LACUnitEnum lacUnit;
            public HbCUnitEnum hbUnit;
            public HCTUnitEnum hctUnit;
            public TGUnitEnum tgUnit;
        }

        public int SpecGlucoseLow { get; set; } = 20;
        public int SpecGlucoseHigh { get; set; } = 600;
        public int SpecKetoneLow { get; set; } = 0;
        public int SpecKetoneHigh { get; set; } = 240;
        public int SpecCHOLLow { get; set; } = 100;
        public int SpecCHOLHigh { get; set; } = 400;
        public int SpecUALow { get; set; } = 30;
        public int SpecUAHigh { get; set; } = 200;
        public int SpecLACLow { get; set; } = 7;
        public int SpecLACHigh { get; set; } = 198;
        public int SpecTGLow { get; set; } = 50;
        public int SpecTGHigh { get; set; } = 500;

        public GenBgmMeter(AbstractConnection connection) : base(connection) { }

        public override void SetDateTime(DateTime dateTime)
        {
            // The year goes as year-2000 in one byte, so 2024 is sent as 24. Date and time are
            // separate commands, so if the second one fails the date is already set.
            Connection.SendCommand(MeterCmdUtil.CMD_SET_DATE, (byte)(dateTime.Year - 2000), (byte)dateTime.Month, (byte)dateTime.Day);
            Connection.SendCommand(MeterCmdUtil.CMD_SET_TIME, (byte)dateTime.Hour, (byte)dateTime.Minute, (byte)dateTime.Second);
        }

        public override string GetSerialNumber()
        {
            StringBuilder sn = new StringBuilder();
            // The serial is read in up to four parts of four characters, 16 characters at most.
            // The first zero byte ends it at once, and the parts after it are not requested.
            for (byte part = 0; part < 4; part++)
            {
                byte[] rx = Connection.SendCommand(MeterCmdUtil.CMD_SERIAL, part);
                for (int i = 2; i < 6; i++)
                {
                    if (rx[i] == 0)
                        return sn.ToString();
                    sn.Append((char)rx[i]);
                }
            }
            return sn.ToString();
        }

        public int GetRecordAmount(MeterUserNo userNo)
        {
            byte[] rx = Connection.SendCommand(MeterCmdUtil.CMD_RECORD_COUNT, (byte)userNo);
            // This is a little-endian 16-bit count, since << binds tighter than |. For example
            // [2]=0x2C and [3]=0x01 give 300.
            return rx[2] | rx[3] << 8;
        }

        /// <summary>Index 0 is the newest record.</summary>
        public override AbstractRecord GetRecord(int index, MeterUserNo userNo)
        {
            // The index is sent low byte first in two bytes, so any bits above 16 are dropped.
            byte[] t = Connection.SendCommand(MeterCmdUtil.CMD_RECORD_TIME, (byte)index, (byte)(index >> 8), (byte)userNo);
            byte[] v = Connection.SendCommand(MeterCmdUtil.CMD_RECORD_VALUE, (byte)index, (byte)(index >> 8), (byte)userNo);
            // The date word holds year-2000 in bits 9-15, month in bits 5-8 and day in bits 0-4.
            // For example 2024-05-15 is (24<<9)+(5<<8>>3... that is 12288+160+15 = 12463 (0x30AF).
            // Minute is at [4] and hour at [5], and seconds are always 0. A month or day of 0
            // makes DateTime throw.
            int date = t[2] | t[3] << 8;
            BloodGlucose rec = new BloodGlucose()
            {
                MeasureDateTime = new DateTime(2000 + (date >> 9), (date >> 5) & 0x0F, date & 0x1F, t[5], t[4], 0),
                Value = v[2] | v[3] << 8,
                BloodPara2 = (BloodParameter2)v[4],
                BloodPara1 = (BloodParameter1)v[5],
                RecordRawBytes = new byte[] { t[2], t[3], t[4], t[5], v[2], v[3], v[4], v[5] }
            };
            // Status needs Value and BloodPara2, so it is set after the record is built.
            rec.MeasuredStatus = Status(rec.BloodPara2, rec.Value);
            return rec;
        }

        /// <summary>
        /// The limits are inclusive. For glucose with the defaults, 20 is Normal, 19 is LO and 601
        /// is HI. Parameters with no limits here (HbA1c, Hct, URIC and the sensor codes) are always
        /// Normal.
        /// </summary>
        private BloodMeasuredStatus Status(BloodParameter2 para, int value)
        {
            int low, high;
            switch (para)
            {
                case BloodParameter2.Glucose: low = SpecGlucoseLow; high = SpecGlucoseHigh; break;
                case BloodParameter2.KET: low = SpecKetoneLow; high = SpecKetoneHigh; break;
                case BloodParameter2.CHOL: low = SpecCHOLLow; high = SpecCHOLHigh; break;
                case BloodParameter2.UA: low = SpecUALow; high = SpecUAHigh; break;
                case BloodParameter2.Lactate: low = SpecLACLow; high = SpecLACHigh; break;
                case BloodParameter2.TG: low = SpecTGLow; high = SpecTGHigh; break;
                default: return BloodMeasuredStatus.Normal;
            }
            if (value < low) return BloodMeasuredStatus.LO;
            if (value > high) return BloodMeasuredStatus.HI;
            return BloodMeasuredStatus.Normal;
        }

        public override void ClearAllRecords(MeterUserNo userNo)
        {
            Connection.SendCommand(MeterCmdUtil.CMD_CLEAR, (byte)userNo);
        }

        public override void PowerOff()
        {
            Connection.SendCommand(MeterCmdUtil.CMD_POWER_OFF);
        }

        /// <summary>Reads the unit of one parameter into its field of unit.</summary>
        public bool readMPUnit(BloodParameter2 para, ref UnitStruct unit)
        {
            // Reply [3] is cast straight to the parameter's unit enum. A parameter outside the
            // switch, such as URIC, leaves unit unchanged. The field is written even when the
            // echoed parameter in [2] does not match, and only the return value reports that
            // mismatch.
            byte[] rx = Connection.SendCommand(MeterCmdUtil.CMD_UNIT, (byte)para);
            switch (para)
            {
                case BloodParameter2.Glucose: unit.bgUnit = (GlucoseUnitEnum)rx[3]; break;
                case BloodParameter2.KET: unit.ktUnit = (KetoneUnitEnum)rx[3]; break;
                case BloodParameter2.CHOL: unit.cholUnit = (CHOLUnitEnum)rx[3]; break;
                case BloodParameter2.UA: unit.uaUnit = (UAUnitEnum)rx[3]; break;
                case BloodParameter2.Lactate: unit.lacUnit = (LACUnitEnum)rx[3]; break;
                case BloodParameter2.HbA1c: unit.hbUnit = (HbCUnitEnum)rx[3]; break;
                case BloodParameter2.Hct: unit.hctUnit = (HCTUnitEnum)rx[3]; break;
                case BloodParameter2.TG: unit.tgUnit = (TGUnitEnum)rx[3]; break;
            }
            return rx[2] == (byte)para;
        }

        public bool readDateTimeExpression(out DateExpressionEnum dateExp, out TimeExpressionEnum timeExp)
        {
            // This always returns true. The formats are taken from [2] and [3] without any check.
            byte[] rx = Connection.SendCommand(MeterCmdUtil.CMD_DT_FORMAT);
            dateExp = (DateExpressionEnum)rx[2];
            timeExp = (TimeExpressionEnum)rx[3];
            return true;
        }

        /// <summary>Target range of one slot in mg/dL.</summary>
        public bool ReadBGTargetRange(BloodParameter1 slot, ref int low, ref int high)
        {
            byte[] rx = Connection.SendCommand(MeterCmdUtil.CMD_TARGET_READ, (byte)slot);
            if (rx[2] != (byte)slot)
                return false;
            // Each limit is 12 bits: the low nibble of [5] is the high part of low and the high
            // nibble is the high part of high. For example [3]=70, [4]=0x2C, [5]=0x10 give low 70
            // and high 256+44=300. When the slot does not match, the method returns false earlier
            // and low and high are left untouched.
            low = rx[3] | (rx[5] & 0x0F) << 8;
            high = rx[4] | (rx[5] >> 4) << 8;
            return true;
        }

        public bool WriteBGTargetRange(BloodParameter1 slot, int low, int high)
        {
            // Packs the limits the same way as the read: & binds before |, and the byte cast keeps
            // 8 bits, so limits above 4095 are truncated. For example low 70 and high 300 are sent
            // as 70, 0x2C, 0x10. Success means the meter echoed the slot.
            byte[] rx = Connection.SendCommand(MeterCmdUtil.CMD_TARGET_WRITE, (byte)slot, (byte)low, (byte)high, (byte)((low >> 8) & 0x0F | (high >> 8) << 4));
            return rx[2] == (byte)slot;
        }
    }
}
