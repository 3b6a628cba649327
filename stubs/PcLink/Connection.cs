// Replacement of the maker's wired meter library TeldaLor.PcLink (connections): USB HID and serial links
// exchange the meter's command frames with the stand-in meter of the first meter file (Stubs.Meter.MeterDevice) instead of a device.
using System;
using System.Linq;
using Stubs.Meter;
using TeldaLor.BLE_PcLink.Meter;

namespace TeldaLor.PcLink.Connection
{
    public enum BaudRateType { BAUDRATE_0 = 0, BAUDRATE_9600 = 9600, BAUDRATE_19200 = 19200 }

    public abstract class AbstractConnection
    {
        bool open;
        public int RetryTimes { get; set; } = 2;
        public int RxTimeoutInMs { get; set; } = 1000;
        public int TxCommandDelayInMs { get; set; }
        public int TxOneByteDelayInMs { get; set; }

        protected abstract bool Offers(MeterDevice d);

        // The meter file is read for each frame, so a meter taken off this link (file edited or removed) stops answering.
        protected MeterDevice Device()
        {
            MeterDevice d = MeterDevice.Load();
            return d != null && Offers(d) ? d : null;
        }

        public bool ConnectMeter() { return open = Device() != null; }

        public void DisconnectMeter() { open = false; }

        internal byte[] Exchange(byte[] frame)
        {
            byte[] rx = open ? Device()?.Answer(frame) : null;
            if (rx == null) throw new TimeoutException("no reply from meter");
            return rx;
        }

        public byte[] SendAndReceive(byte[] txCmd, int rxLen, int retry)
        {
            byte[] rx = Send(txCmd);
            if (rx[7] != MeterCmdUtil.CheckSum(rx)) throw new Exceptions.MeterCommandException("checksum error");
            return rx.Take(rxLen).ToArray();
        }

        public byte[] SendAndReceiveNoChecksum(byte[] txCmd, int rxLen, int retry) { return Send(txCmd).Take(rxLen).ToArray(); }

        byte[] Send(byte[] txCmd)
        {
            byte[] frame = txCmd.Take(7).Concat(new byte[1]).ToArray();
            frame[7] = MeterCmdUtil.CheckSum(frame);
            return Exchange(frame);
        }

        WiredLink link;
        internal WiredLink Link { get { return link ?? (link = new WiredLink(this)); } }

        public Meter.Record.MeterInfo GetMeterInfo() { return Meter.Record.MeterInfo.From(Link.GetMeterInfo()); }
    }

    public class SiliconLabHIDConnection : AbstractConnection
    {
        readonly ushort vid, pid;
        public SiliconLabHIDConnection(UInt16 vid, UInt16 pid) { this.vid = vid; this.pid = pid; }
        public bool IsConnctByCmd24 { get; set; }
        public uint SetHIDNumber { get; set; }
        protected override bool Offers(MeterDevice d) { return d.HidPid != 0 && d.HidVid == vid && d.HidPid == pid; }
        public int QueryDeviceAmount() { return Device() != null ? 1 : 0; }
    }

    public class ST_HIDConnection : SiliconLabHIDConnection
    {
        public ST_HIDConnection(UInt16 vid, UInt16 pid) : base(vid, pid) { }
    }

    public class RS232Connection : AbstractConnection
    {
        readonly string port;
        readonly BaudRateType baud;
        internal RS232Connection(string port, BaudRateType baud) { this.port = port; this.baud = baud; }
        protected override bool Offers(MeterDevice d)
        {
            return string.Equals(d.SerialPort, port, StringComparison.OrdinalIgnoreCase) && d.BaudRates.Contains((int)baud);
        }
    }

    public static class ConnectionManager
    {
        public static SiliconLabHIDConnection CreateSiliconLabHIDConnection(UInt16 vid, UInt16 pid) { return new SiliconLabHIDConnection(vid, pid); }

        // null when no such port exists.
        public static RS232Connection CreateRS232Connection(string comPort, BaudRateType baud)
        {
            MeterDevice d = MeterDevice.Load();
            return d != null && string.Equals(d.SerialPort, comPort, StringComparison.OrdinalIgnoreCase) ? new RS232Connection(comPort, baud) : null;
        }
    }

    public static class ConnectionParamUtil
    {
        // The serial port of the Bluetooth-serial adapter (the stand-in meter's port) and the fastest rate it offers.
        public static void DetectStollmannBTParam(ref string comPort, ref BaudRateType baudRate)
        {
            MeterDevice d = MeterDevice.Load();
            if (d == null || d.SerialPort == null) return;
            comPort = d.SerialPort;
            baudRate = d.BaudRates.Contains(19200) ? BaudRateType.BAUDRATE_19200 : d.BaudRates.Contains(9600) ? BaudRateType.BAUDRATE_9600 : BaudRateType.BAUDRATE_0;
        }
    }

    // The BLE library's connection interface over a wired link, so that 001's meter classes speak through it.
    internal class WiredLink : TeldaLor.BLE_PcLink.Connection.AbstractConnection
    {
        readonly AbstractConnection wired;
        byte[] rx;
        internal WiredLink(AbstractConnection wired) { this.wired = wired; }
        public override int RxTimeoutInMs { get { return wired.RxTimeoutInMs; } set { wired.RxTimeoutInMs = value; } }
        public override int TxCommandDelayInMs { get { return wired.TxCommandDelayInMs; } set { wired.TxCommandDelayInMs = value; } }
        public override bool ConnectMeter(string MAC) { return wired.ConnectMeter(); }
        public override void DisconnectMeter() { wired.DisconnectMeter(); }
        public override void Send(byte[] txCmd) { rx = null; rx = wired.Exchange(txCmd); }
        public override byte[] Receive(int rxLen) { return Receive(rxLen, RxTimeoutInMs); }
        public override byte[] Receive(int rxLen, int rxTimeoutInMS)
        {
            if (rx == null) throw new TimeoutException("no reply from meter");
            byte[] r = rx.Take(rxLen).ToArray();
            rx = null;
            return r;
        }
    }
}
