// Stand-in for the physical blood-glucose meter (its firmware side): its state is a text file named by TELDALOR_METER_FILE (see meter.sample.txt; several files, one meter each, separated by Path.PathSeparator); it answers 8-byte command frames and writes changes back to its file (power-off leaves a "power off" line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Stubs.Meter
{
    public class MeterDevice
    {
        public const string FileVariable = "TELDALOR_METER_FILE";

        private static readonly string[] ParaNames = { "BG", "", "URIC", "", "", "HB", "HCT", "KET", "UA", "CHOL", "", "", "LAC", "TG" };
        private static readonly string[] SlotNames = { "Gen", "AC", "PC", "QC", "Carb" };
        private static readonly string[] DateFormats = { "yyyy-mm-dd", "mm-dd-yyyy", "dd-mm-yyyy" };
        private static readonly string[] TimeFormats = { "24h", "12h" };
        private const string ClockFormat = "yyyy-MM-dd HH:mm:ss";

        private class Rec
        {
            internal DateTime Time;
            internal int Para, Value, Slot;
        }

        private string path;
        private List<string> lines;
        private bool paired;
        private int project = -1, dateFormat = -1, timeFormat = -1;
        private char submodel;
        private string serial = "";
        private DateTime clock = DateTime.Now;
        private readonly Dictionary<int, int> units = new Dictionary<int, int>();
        private readonly Dictionary<int, int[]> targets = new Dictionary<int, int[]>();
        private List<Rec> records = new List<Rec>();

        public ushort HidVid { get; private set; }
        public ushort HidPid { get; private set; }
        public string SerialPort { get; private set; }
        public int[] BaudRates { get; private set; } = new int[0];
        public bool OffersBle { get { return BleName != null && Mac != null; } }
        public string BleName { get; private set; }
        public string Mac { get; private set; }

        /// <summary>Setting it writes "paired yes|no" back to the file.</summary>
        public bool Paired
        {
            get { return paired; }
            set { paired = value; Put("paired", "paired " + (value ? "yes" : "no")); }
        }

        /// <summary>The meter in the first file named, or null when there is no file or it has no "project" line.</summary>
        public static MeterDevice Load()
        {
            return Load((Environment.GetEnvironmentVariable(FileVariable) ?? "").Split(Path.PathSeparator)[0]);
        }

        /// <summary>The meters of every file named (those without a "project" line left out), in their order.</summary>
        public static List<MeterDevice> LoadAll()
        {
            return (Environment.GetEnvironmentVariable(FileVariable) ?? "").Split(Path.PathSeparator).Select(Load).Where(d => d != null).ToList();
        }

        private static MeterDevice Load(string p)
        {
            if (string.IsNullOrEmpty(p) || !File.Exists(p))
                return null;
            MeterDevice d = new MeterDevice() { path = p, lines = File.ReadAllLines(p).ToList() };
            foreach (string line in d.lines)
            {
                string[] w = Words(line);
                if (w.Length < 2)
                    continue;
                string rest = string.Join(" ", w, 1, w.Length - 1);
                switch (w[0])
                {
                    case "ble_name": d.BleName = rest; break;
                    case "mac": d.Mac = w[1].Replace(":", "").ToUpper(); break;
                    case "paired": d.paired = w[1] == "yes"; break;
                    case "hid":
                        d.HidVid = Convert.ToUInt16(w[1].Split(':')[0], 16);
                        d.HidPid = Convert.ToUInt16(w[1].Split(':')[1], 16);
                        break;
                    case "serial_port": d.SerialPort = w[1]; break;
                    case "baud": d.BaudRates = w.Skip(1).Select(int.Parse).ToArray(); break;
                    case "project": d.project = int.Parse(w[1]); break;
                    case "submodel": d.submodel = w[1][0]; break;
                    case "serial": d.serial = w[1]; break;
                    case "clock": d.clock = DateTime.ParseExact(rest, ClockFormat, CultureInfo.InvariantCulture); break;
                    case "unit": d.units[Array.IndexOf(ParaNames, w[1])] = w[2] == "mg/dL" || w[2] == "%" ? 0 : 1; break;
                    case "date_format": d.dateFormat = Array.IndexOf(DateFormats, w[1]); break;
                    case "time_format": d.timeFormat = Array.IndexOf(TimeFormats, w[1]); break;
                    case "target": d.targets[Array.IndexOf(SlotNames, w[1])] = new[] { int.Parse(w[2]), int.Parse(w[3]) }; break;
                    case "record":
                        d.records.Add(new Rec()
                        {
                            Time = DateTime.ParseExact(w[1] + " " + w[2], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
                            Para = Array.IndexOf(ParaNames, w[3]),
                            Value = int.Parse(w[4]),
                            Slot = w.Length > 5 ? Array.IndexOf(SlotNames, w[5]) : 0
                        });
                        break;
                }
            }
            if (d.project < 0)
                return null;
            d.records = d.records.OrderByDescending(r => r.Time).ToList();
            return d;
        }

        private static string[] Words(string line)
        {
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return w.Length == 0 || w[0].StartsWith("#") ? new string[0] : w;
        }

        /// <summary>Replaces the first line starting with these words (or appends one) and saves the file.</summary>
        private void Put(string key, string line)
        {
            string[] k = key.Split(' ');
            int i = lines.FindIndex(l => { string[] w = Words(l); return w.Length >= k.Length && k.SequenceEqual(w.Take(k.Length)); });
            if (i >= 0)
                lines[i] = line;
            else
                lines.Add(line);
            Save();
        }

        /// <summary>Writes a new file and swaps it in, so a reader never sees half a file.</summary>
        private void Save()
        {
            File.WriteAllLines(path + ".new", lines);
            File.Replace(path + ".new", path, null);
        }

        private static byte Sum(byte[] f)
        {
            int s = 0;
            for (int i = 0; i < 7; i++)
                s += f[i];
            return (byte)s;
        }

        private static byte[] Reply(byte cmd, int d0, int d1, int d2, int d3)
        {
            byte[] f = { 0x51, cmd, (byte)d0, (byte)d1, (byte)d2, (byte)d3, 0xA5, 0 };
            f[7] = Sum(f);
            return f;
        }

        // Reply 51 cmd d0 d1 d2 d3 A5 ck; an unknown or refused command gets the refusal frame 51 7F cmd 00 00 00 A5 ck; a malformed frame (length, 51/A3, checksum) gets null.
        public byte[] Answer(byte[] frame)
        {
            byte[] f = frame;
            if (f == null || f.Length != 8 || f[0] != 0x51 || f[6] != 0xA3 || f[7] != Sum(f))
                return null;
            int index = f[2] | f[3] << 8;
            switch (f[1])
            {
                case 0x22:
                    if (f[2] == 0x88)
                        return Reply(0x22, 0x88, submodel, project, project >> 8);
                    break;
                case 0x25:
                    if (index < records.Count)
                    {
                        DateTime t = records[index].Time;
                        int date = (t.Year - 2000) << 9 | t.Month << 5 | t.Day;
                        return Reply(0x25, date, date >> 8, t.Minute, t.Hour);
                    }
                    break;
                case 0x26:
                    if (index < records.Count)
                    {
                        Rec r = records[index];
                        return Reply(0x26, r.Value, r.Value >> 8, r.Para, r.Slot);
                    }
                    break;
                case 0x27:
                    int k = f[2] * 4;
                    return Reply(0x27, Ch(k), Ch(k + 1), Ch(k + 2), Ch(k + 3));
                case 0x2B:
                    return Reply(0x2B, records.Count, records.Count >> 8, 0, 0);
                case 0x2C:
                    int[] tr;
                    if (targets.TryGetValue(f[2], out tr))
                        return Reply(0x2C, f[2], tr[0], tr[1], (tr[0] >> 8) & 0x0F | (tr[1] >> 8) << 4);
                    break;
                case 0x2D:
                    if (dateFormat >= 0 && timeFormat >= 0)
                        return Reply(0x2D, dateFormat, timeFormat, 0, 0);
                    break;
                case 0x2E:
                    int u;
                    if (units.TryGetValue(f[2], out u))
                        return Reply(0x2E, f[2], u, 0, 0);
                    break;
                case 0x33:
                    clock = new DateTime(2000 + f[2], f[3], f[4]) + clock.TimeOfDay;
                    Put("clock", "clock " + clock.ToString(ClockFormat, CultureInfo.InvariantCulture));
                    return Reply(0x33, f[2], f[3], f[4], f[5]);
                case 0x34:
                    clock = clock.Date + new TimeSpan(f[2], f[3], f[4]);
                    Put("clock", "clock " + clock.ToString(ClockFormat, CultureInfo.InvariantCulture));
                    return Reply(0x34, f[2], f[3], f[4], f[5]);
                case 0x3C:
                    if (targets.ContainsKey(f[2]))
                    {
                        int lo = f[3] | (f[5] & 0x0F) << 8, hi = f[4] | (f[5] >> 4) << 8;
                        targets[f[2]] = new[] { lo, hi };
                        Put("target " + SlotNames[f[2]], "target " + SlotNames[f[2]] + " " + lo + " " + hi);
                        return Reply(0x3C, f[2], f[3], f[4], f[5]);
                    }
                    break;
                case 0x50:
                    Put("power", "power off");
                    return Reply(0x50, 0, 0, 0, 0);
                case 0x52:
                    records.Clear();
                    lines.RemoveAll(l => Words(l).FirstOrDefault() == "record");
                    Save();
                    return Reply(0x52, f[2], 0, 0, 0);
            }
            return Reply(0x7F, f[1], 0, 0, 0);
        }

        private int Ch(int i)
        {
            return i < serial.Length ? serial[i] : 0;
        }
    }
}
