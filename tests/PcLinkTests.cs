// Tests of the replacement of the maker's wired meter library (TeldaLor.PcLink) over the stand-in meter, called as Meter_Connect calls it.
using System;
using System.IO;
using TeldaLor.PcLink.Connection;
using TeldaLor.PcLink.Meter;
using TeldaLor.PcLink.Meter.Record;
using Xunit;
using BR = TeldaLor.BLE_PcLink.Meter.Record;

namespace Tests
{
    [Collection("Meter")]
    public class PcLinkTests
    {
        static void WriteMeter(params string[] links)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pclink-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "meter.txt");
            File.WriteAllLines(path, links);
            File.AppendAllLines(path, new[] { "project 4289", "submodel A", "serial 42891A000123", "unit BG mmol/L", "date_format dd-mm-yyyy",
                "time_format 12h", "target Gen 70 180", "target AC 72 130", "target PC 90 182", "record 2024-04-29 07:10 BG 95 AC", "record 2024-04-30 07:05 BG 260 PC" });
            Environment.SetEnvironmentVariable("TELDALOR_METER_FILE", path);
        }

        static void AssertDownload(AbstractMeter meter)
        {
            GenBgmMeter m = Assert.IsType<GenBgmMeter>(meter);
            Assert.Equal("42891A000123", m.GetSerialNumber());
            GenBgmMeter.UnitStruct unit = new GenBgmMeter.UnitStruct();
            Assert.True(m.readMPUnit(BloodParameter2.Glucose, ref unit));
            Assert.Equal(BR.GlucoseUnitEnum.mmol_L, unit.bgUnit);
            Assert.True(m.readDateTimeExpression(out DateExpressionEnum d, out TimeExpressionEnum t));
            Assert.Equal(DateExpressionEnum.dd_mm_yyyy, d);
            Assert.Equal(TimeExpressionEnum.twelve_hour, t);
            int lo = 0, hi = 0;
            Assert.True(m.ReadBGTargetRange(BloodParameter1.PC, ref lo, ref hi));
            Assert.Equal(new[] { 90, 182 }, new[] { lo, hi });
            Assert.Equal(2, m.GetRecordAmount(default(BR.MeterUserNo)));
            BloodGlucose newest = (BloodGlucose)m.GetRecord(0, default(BR.MeterUserNo));
            Assert.Equal(new DateTime(2024, 4, 30, 7, 5, 0), newest.MeasureDateTime);
            Assert.Equal(BR.BloodParameter2.Glucose, newest.BloodPara2);
            Assert.Equal(260, newest.Value);
            Assert.Equal(BloodParameter1.PC, newest.BloodPara1);
            Assert.NotNull(newest.RecordRawBytes);
        }

        [Fact]
        public void Hid_meter_is_found_connected_and_downloaded()
        {
            WriteMeter("hid 10C4:EA80");
            Assert.Equal(1, new SiliconLabHIDConnection(0x10C4, 0xEA80).QueryDeviceAmount());
            SiliconLabHIDConnection conn = ConnectionManager.CreateSiliconLabHIDConnection(0x10C4, 0xEA80);
            conn.IsConnctByCmd24 = true;
            conn.SetHIDNumber = 0;
            Assert.True(conn.ConnectMeter());
            MeterInfo info = conn.GetMeterInfo();
            Assert.Equal("4289", info.ProjectNo);
            Assert.Equal("A", info.SubModel);
            byte[] rx = conn.SendAndReceive(new byte[] { 0x51, 0x22, 0x88, 0, 0, 0, 0xa3 }, 6 + 2, 2);
            Assert.Equal(4289, rx[5] * 256 + rx[4]);
            AssertDownload(MeterManager.GetConnectedMeter(conn));
        }

        [Fact]
        public void Rs232_meter_connects_only_at_an_offered_baud_rate()
        {
            WriteMeter("serial_port COM5", "baud 19200");
            string port = string.Empty;
            BaudRateType baud = BaudRateType.BAUDRATE_0;
            ConnectionParamUtil.DetectStollmannBTParam(ref port, ref baud);
            Assert.Equal("COM5", port);
            Assert.False(ConnectionManager.CreateRS232Connection("COM5", BaudRateType.BAUDRATE_9600).ConnectMeter());
            Assert.Null(ConnectionManager.CreateRS232Connection("COM6", BaudRateType.BAUDRATE_19200));
            RS232Connection conn = ConnectionManager.CreateRS232Connection("COM5", BaudRateType.BAUDRATE_19200);
            Assert.True(conn.ConnectMeter());
            Assert.True(conn.ConnectMeter());
            Assert.Equal("4289", conn.GetMeterInfo().ProjectNo);
            AssertDownload(MeterManager.GetConnectedMeter(conn));
        }

        [Fact]
        public void Meter_without_hid_gives_no_hid_device()
        {
            WriteMeter("serial_port COM5", "baud 19200");
            Assert.Equal(0, new SiliconLabHIDConnection(0x10C4, 0xEA80).QueryDeviceAmount());
            Assert.Equal(0, new SiliconLabHIDConnection(0x255A, 0x4FFF).QueryDeviceAmount());
            Assert.False(new GenBgmMeter(new ST_HIDConnection(0x255A, 0x4FFF), 0, 0, 100, 2).Connect());
        }
    }
}
