// Tests of the BLE meter library (001): download over the Windows Bluetooth stand-in and the frame rules it rests on.
using System;
using System.Collections.Generic;
using System.IO;
using TeldaLor.BLE_PcLink.Connection;
using TeldaLor.BLE_PcLink.Exceptions;
using TeldaLor.BLE_PcLink.Meter;
using TeldaLor.BLE_PcLink.Meter.Record;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Parallel runs are off because every test sets the process-wide TELDALOR_METER_FILE variable;
    /// two tests at once could each run against the other's meter file.
    /// </summary>
    [CollectionDefinition("Meter", DisableParallelization = true)]
    public class MeterCollection { }

    [Collection("Meter")]
    public class BleTests
    {
        /// <summary>
        /// Must match the mac line that WriteMeter writes, since Connect passes it both to
        /// ConnectMeter and to GetConnectedMeter.
        /// </summary>
        const string Mac = "C0FFEE428901";

        /// <summary>
        /// Writes a fresh meter file under a unique temp name, base settings first and then the
        /// extra lines, and points TELDALOR_METER_FILE at it; tests read the returned path back to
        /// see what the meter wrote.
        /// </summary>
        static string WriteMeter(params string[] extra)
        {
            string path = Path.Combine(Path.GetTempPath(), "ble-meter-" + Guid.NewGuid().ToString("N") + ".txt");
            List<string> lines = new List<string> { "ble_name TD4289 BLE", "mac " + Mac, "paired yes", "project 4289", "submodel A",
                "serial 42891A000123", "clock 2024-05-01 08:30:00", "unit BG mg/dL", "target Gen 70 180", "target PC 90 180" };
            lines.AddRange(extra);
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("TELDALOR_METER_FILE", path);
            return path;
        }

        static GenBgmMeter Connect()
        {
            BLEWindowsConnection conn = new BLEWindowsConnection();
            Assert.True(conn.ConnectMeter(Mac));
            conn.RxTimeoutInMs = 450;
            conn.CheckTxRxCMD = true;
            // The cast throws InvalidCastException if the AM33 meter given back is not a
            // GenBgmMeter.
            return (GenBgmMeter)MeterManager.GetConnectedMeter(conn, MeterType.AM33, Mac);
        }

        [Fact]
        public void Ble_download_reads_info_serial_and_records_newest_first()
        {
            // The records are not in date order in the file; the asserts below expect index 0 to
            // be the newest (30 April, KET) and index 2 the oldest (29 April 07:10, 95 AC), so the
            // download must order them newest first.
            string path = WriteMeter("record 2024-04-29 07:10 BG 95 AC", "record 2024-04-30 21:15 KET 18 Gen", "record 2024-04-29 12:40 BG 182 PC");
            GenBgmMeter meter = Connect();

            Assert.Equal("4289", meter.GetMeterInfo().ProjectNo);
            Assert.Equal("42891A000123", meter.GetSerialNumber());
            meter.SetDateTime(new DateTime(2024, 6, 1, 9, 5, 7));
            // SetDateTime must write the new time into the meter file, in the same line form as
            // the clock setting.
            Assert.Contains("clock 2024-06-01 09:05:07", File.ReadAllLines(path));
            Assert.Equal(3, meter.GetRecordAmount(MeterUserNo.User1));
            BloodGlucose newest = (BloodGlucose)meter.GetRecord(0, MeterUserNo.User1);
            BloodGlucose last = (BloodGlucose)meter.GetRecord(2, MeterUserNo.User1);
            Assert.Equal(new DateTime(2024, 4, 30, 21, 15, 0), newest.MeasureDateTime);
            Assert.Equal(BloodParameter2.KET, newest.BloodPara2);
            Assert.Equal(95, last.Value);
            Assert.Equal(BloodParameter1.AC, last.BloodPara1);
            Assert.NotEqual(newest.RecordRawBytes, last.RecordRawBytes);
        }

        [Fact]
        public void Ble_target_range_write_then_read()
        {
            string path = WriteMeter();
            GenBgmMeter meter = Connect();
            int low = 0, high = 0;

            Assert.True(meter.WriteBGTargetRange(BloodParameter1.PC, 80, 300));
            Assert.True(meter.ReadBGTargetRange(BloodParameter1.PC, ref low, ref high));
            Assert.Equal(new[] { 80, 300 }, new[] { low, high });
            // The new range must reach the meter file as well as read back through the meter.
            Assert.Contains("target PC 80 300", File.ReadAllLines(path));
        }

        [Fact]
        public void Ble_refused_command_raises_NotSupportCommand()
        {
            WriteMeter();
            GenBgmMeter meter = Connect();
            DateExpressionEnum d;
            TimeExpressionEnum t;

            Assert.Throws<NotSupportCommand>(() => meter.readDateTimeExpression(out d, out t));
        }

        /// <summary>A connection that records what is sent and answers from a list of frames.</summary>
        class FakeConnection : AbstractConnection
        {
            public List<byte[]> Sent = new List<byte[]>();
            public Queue<byte[]> Replies = new Queue<byte[]>();
            public override int RxTimeoutInMs { get; set; }
            public override int TxCommandDelayInMs { get; set; }
            public override bool ConnectMeter(string MAC) { return true; }
            public override void DisconnectMeter() { }
            public override void Send(byte[] txCmd) { Sent.Add(txCmd); }
            /// <summary>
            /// Each Receive takes the next queued frame, so a test must queue one reply per
            /// expected read; an empty queue throws InvalidOperationException.
            /// </summary>
            public override byte[] Receive(int rxLen) { return Replies.Dequeue(); }
            public override byte[] Receive(int rxLen, int rxTimeoutInMS) { return Replies.Dequeue(); }
        }

        [Fact]
        public void Ble_frame_has_checksum_and_bad_reply_is_retried_then_rejected()
        {
            // RetryTimes = 1 allows one retry, so a reply with a bad checksum leads to two sends
            // before MeterCommandException, as the Sent count shows.
            FakeConnection conn = new FakeConnection() { RetryTimes = 1 };
            // The last byte is the checksum; 0x00 is wrong, the correct one being 0xB2, the low
            // byte of 0x51+0x22+0x88+0x41+0xC1+0x10+0xA5 = 690.
            byte[] bad = { 0x51, 0x22, 0x88, 0x41, 0xC1, 0x10, 0xA5, 0x00 };
            conn.Replies.Enqueue(bad);
            conn.Replies.Enqueue(bad);

            Assert.Throws<MeterCommandException>(() => conn.GetMeterInfo());
            Assert.Equal(2, conn.Sent.Count);
            // The request follows the same checksum rule: 0x51+0x22+0x88+0xA3 = 414, low byte
            // 0x9E.
            Assert.Equal(new byte[] { 0x51, 0x22, 0x88, 0, 0, 0, 0xA3, 0x9E }, conn.Sent[0]);

            // The same frame with the correct checksum 0xB2, which the library must accept on the
            // first try.
            conn.Replies.Enqueue(new byte[] { 0x51, 0x22, 0x88, 0x41, 0xC1, 0x10, 0xA5, 0xB2 });
            MeterInfo info = conn.GetMeterInfo();
            Assert.Equal("4289", info.ProjectNo);
            Assert.Equal("A", info.SubModel);
        }

        [Fact]
        public void Ble_record_is_parsed_and_marked_against_spec_limits()
        {
            FakeConnection conn = new FakeConnection();
            GenBgmMeter meter = new GenBgmMeter(conn) { SpecGlucoseHigh = 250 };
            // Packs the date as the asserts read it: year past 2000 from bit 9, month from bit 5,
            // day in the low five bits; 24<<9 | 2<<5 | 29 = 12381, sent low byte first.
            int date = 24 << 9 | 2 << 5 | 29;
            // Reply to the first record command: two date bytes, then minute 59 and hour 23, as
            // the expected 23:59 shows.
            conn.Replies.Enqueue(Reply(0x25, (byte)date, (byte)(date >> 8), 59, 23));
            // Second reply: 0x04, 0x01 read low byte first gives 260, which is above
            // SpecGlucoseHigh 250, so the status must be HI.
            conn.Replies.Enqueue(Reply(0x26, 0x04, 0x01, 0, 2));

            BloodGlucose r = (BloodGlucose)meter.GetRecord(1, MeterUserNo.User1);
            // Index 1 goes in the third byte; checksum 0x51+0x25+1+0xA3 = 282, low byte 0x1A.
            Assert.Equal(new byte[] { 0x51, 0x25, 1, 0, 0, 0, 0xA3, 0x1A }, conn.Sent[0]);
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 0), r.MeasureDateTime);
            Assert.Equal(260, r.Value);
            Assert.Equal(BloodParameter1.PC, r.BloodPara1);
            Assert.Equal(BloodMeasuredStatus.HI, r.MeasuredStatus);
            // The raw bytes are the four data bytes of each reply in order, without the leading
            // 0x51, command, end byte or checksum.
            Assert.Equal(new byte[] { (byte)date, (byte)(date >> 8), 59, 23, 0x04, 0x01, 0, 2 }, r.RecordRawBytes);
        }

        /// <summary>
        /// Builds a valid reply: leading 0x51, the command, four data bytes, end byte 0xA5 and
        /// checksum; the byte cast keeps only the low byte of the sum.
        /// </summary>
        static byte[] Reply(byte cmd, byte d0, byte d1, byte d2, byte d3)
        {
            byte[] f = { 0x51, cmd, d0, d1, d2, d3, 0xA5, 0 };
            f[7] = (byte)(0x51 + cmd + d0 + d1 + d2 + d3 + 0xA5);
            return f;
        }
    }
}
