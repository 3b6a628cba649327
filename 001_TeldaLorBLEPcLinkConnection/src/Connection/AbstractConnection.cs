using System;
using TeldaLor.BLE_PcLink.Exceptions;
using TeldaLor.BLE_PcLink.Meter;
using TeldaLor.BLE_PcLink.Meter.Record;

namespace TeldaLor.BLE_PcLink.Connection
{
    /// <summary>
    /// A link to one meter that carries 8-byte command frames; GetMeterInfo and the meter classes
    /// talk through SendCommand.
    /// </summary>
    public abstract class AbstractConnection
    {
        public abstract int RxTimeoutInMs { get; set; }
        public abstract int TxCommandDelayInMs { get; set; }
        public abstract bool ConnectMeter(string MAC);
        public abstract void DisconnectMeter();
        public abstract void Send(byte[] txCmd);
        public abstract byte[] Receive(int rxLen);
        public abstract byte[] Receive(int rxLen, int rxTimeoutInMS);

        /// <summary>Extra attempts after a timeout or a bad reply.</summary>
        public int RetryTimes { get; set; } = 2;

        /// <summary>When set, a reply must carry the command byte that was sent.</summary>
        public bool CheckTxRxCMD { get; set; }

        public MeterInfo GetMeterInfo()
        {
            byte[] rx = SendCommand(MeterCmdUtil.CMD_PROJECT, MeterCmdUtil.PROJECT_QUERY);
            return new MeterInfo()
            {
                ProjectNo = string.Format("{0:d4}", rx[5] * 256 + rx[4]),
                SubModel = rx[3] == 0 ? "" : ((char)rx[3]).ToString()
            };
        }

        /// <summary>
        /// Sends one frame and returns the meter's reply frame. A refusal raises NotSupportCommand
        /// at once; timeouts and bad replies are retried RetryTimes times, then the last error is
        /// raised.
        /// </summary>
        internal byte[] SendCommand(byte cmd, byte d0 = 0, byte d1 = 0, byte d2 = 0, byte d3 = 0)
        {
            byte[] tx = MeterCmdUtil.MakeFrame(cmd, d0, d1, d2, d3);
            Exception last = null;
            for (int i = 0; i <= RetryTimes; i++)
            {
                try
                {
                    Send(tx);
                    byte[] rx = Receive(MeterCmdUtil.FRAME_LENGTH);
                    if (MeterCmdUtil.IsRefusal(rx, cmd))
                        throw new NotSupportCommand("Command 0x" + cmd.ToString("X2") + " not supported");
                    if (MeterCmdUtil.IsReply(rx) && (!CheckTxRxCMD || rx[1] == cmd))
                        return rx;
                    last = new MeterCommandException("Bad reply to 0x" + cmd.ToString("X2") + ": " + BitConverter.ToString(rx));
                }
                catch (TimeoutException ex)
                {
                    last = ex;
                }
            }
            throw last;
        }
    }
}
