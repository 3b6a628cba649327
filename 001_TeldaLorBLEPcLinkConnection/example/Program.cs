// Example: finds the advertising, paired meter named in TELDALOR_METER_FILE, connects over BLE and prints its serial number, units and records (newest first).
using System;
using System.Collections.Generic;
using TeldaLor.BLE_PcLink.Connection;
using TeldaLor.BLE_PcLink.Exceptions;
using TeldaLor.BLE_PcLink.Meter;
using TeldaLor.BLE_PcLink.Meter.Record;

namespace Example
{
    class Program
    {
        static int Main(string[] args)
        {
            if (!new BLEPublicFunction().BluetoothIsOpen())
            {
                Console.WriteLine("Bluetooth is off.");
                return 1;
            }
            // The Initiative watcher is used only to take one list of paired meters that are
            // online, and it is stopped before any connection is made.
            BLEDeviceWatcher watcher = new BLEDeviceWatcher(BLEDeviceWatcher.eWatchMode.Initiative);
            List<BLEDeviceWatcher.TeldalorDevice> found = watcher.getOnLinePairedTeldalorDevice();
            watcher.Stop();
            if (found.Count == 0)
            {
                Console.WriteLine("No meter found.");
                return 1;
            }
            // Only the first meter in the list is used; any others are ignored.
            BLEDeviceWatcher.TeldalorDevice device = found[0];
            Console.WriteLine("Meter " + device.Devicename + " (" + device.MAC + ")");

            BLEWindowsConnection conn = new BLEWindowsConnection();
            if (!conn.ConnectMeter(device.MAC))
            {
                Console.WriteLine("Could not connect.");
                return 1;
            }
            // Each receive waits up to 450 ms. With CheckTxRxCMD set, SendCommand treats a reply
            // whose byte [1] differs from the command sent as a bad reply and retries it.
            conn.RxTimeoutInMs = 450;
            conn.CheckTxRxCMD = true;
            // MeterManager builds a GenBgmMeter whatever type is passed, so this cast holds.
            GenBgmMeter meter = (GenBgmMeter)MeterManager.GetConnectedMeter(conn, MeterType.AM33, device.MAC);
            MeterInfo info = meter.GetMeterInfo();
            Console.WriteLine("Project " + info.ProjectNo + " " + info.SubModel);
            Console.WriteLine("Serial number " + meter.GetSerialNumber());

            GenBgmMeter.UnitStruct unit = new GenBgmMeter.UnitStruct();
            string units = "";
            // Each parameter is queried on its own. A parameter the meter refuses raises
            // NotSupportCommand and is left out of the Units line; the shared unit struct keeps
            // the values already read.
            foreach (BloodParameter2 p in new[] { BloodParameter2.Glucose, BloodParameter2.KET, BloodParameter2.CHOL, BloodParameter2.TG, BloodParameter2.UA, BloodParameter2.Lactate })
            {
                try
                {
                    meter.readMPUnit(p, ref unit);
                    units += " " + Name(p) + " " + UnitOf(p, unit) + ";";
                }
                catch (NotSupportCommand)
                {
                }
            }
            Console.WriteLine("Units:" + units);

            // Only User1's records are counted and printed.
            int count = meter.GetRecordAmount(MeterUserNo.User1);
            Console.WriteLine(count + " records (newest first):");
            // Index 0 is the newest record, so counting up prints newest first. Each record costs
            // two command round trips.
            for (int i = 0; i < count; i++)
            {
                // GenBgmMeter.GetRecord always returns a BloodGlucose, so the cast holds.
                BloodGlucose r = (BloodGlucose)meter.GetRecord(i, MeterUserNo.User1);
                Console.WriteLine(r.MeasureDateTime.ToString("yyyy-MM-dd HH:mm") + " " + Name(r.BloodPara2) + " " + r.Value + " " + r.BloodPara1 + " " + r.MeasuredStatus);
            }
            meter.Disconnect();
            return 0;
        }

        /// <summary>
        /// Gives the short label for a parameter code. Codes not listed print as their number; for
        /// example Hct prints "6".
        /// </summary>
        static string Name(BloodParameter2 p)
        {
            switch (p)
            {
                case BloodParameter2.Glucose: return "BG";
                case BloodParameter2.KET: return "KET";
                case BloodParameter2.CHOL: return "CHOL";
                case BloodParameter2.TG: return "TG";
                case BloodParameter2.UA: return "UA";
                case BloodParameter2.Lactate: return "LAC";
                default: return ((int)p).ToString();
            }
        }

        /// <summary>
        /// Any parameter not listed, Lactate included, returns the lactate unit. This is only
        /// called with the six parameters in Main's loop.
        /// </summary>
        static string UnitOf(BloodParameter2 p, GenBgmMeter.UnitStruct unit)
        {
            switch (p)
            {
                case BloodParameter2.Glucose: return unit.bgUnit.ToString();
                case BloodParameter2.KET: return unit.ktUnit.ToString();
                case BloodParameter2.CHOL: return unit.cholUnit.ToString();
                case BloodParameter2.TG: return unit.tgUnit.ToString();
                case BloodParameter2.UA: return unit.uaUnit.ToString();
                default: return unit.lacUnit.ToString();
            }
        }
    }
}
