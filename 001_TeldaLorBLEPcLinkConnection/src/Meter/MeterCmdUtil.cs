using System;

namespace TeldaLor.BLE_PcLink.Meter
{
    /// <summary>
    /// The meter command table and frame rules: a command is 51 cmd d0 d1 d2 d3 A3 ck, the answer
    /// 51 cmd d0 d1 d2 d3 A5 ck (ck = low byte of the sum of bytes 0-6); a refused command is
    /// answered 51 7F cmd 00 00 00 A5 ck. Also the MAC helpers for Windows device ids.
    /// </summary>
    public static class MeterCmdUtil
    {
        public const int FRAME_LENGTH = 8;
        public const byte FRAME_START = 0x51, FRAME_TX_END = 0xA3, FRAME_RX_END = 0xA5;

        public const byte CMD_PROJECT = 0x22;       // d0 PROJECT_QUERY -> [2] 88, [3] submodel char, [4..5] project
        public const byte PROJECT_QUERY = 0x88;
        public const byte CMD_RECORD_TIME = 0x25;   // d0..d1 index (0 = newest), d2 user -> [2..3] (year-2000)<<9|month<<5|day, [4] minute, [5] hour
        public const byte CMD_RECORD_VALUE = 0x26;  // d0..d1 index, d2 user -> [2..3] value, [4] BloodParameter2, [5] BloodParameter1
        public const byte CMD_SERIAL = 0x27;        // d0 part 0..3 -> [2..5] four characters, 0 after the end
        public const byte CMD_RECORD_COUNT = 0x2B;  // d0 user -> [2..3] count
        public const byte CMD_TARGET_READ = 0x2C;   // d0 BloodParameter1 -> [2] slot, [3] low, [4] high, [5] low>>8 | (high>>8)<<4
        public const byte CMD_DT_FORMAT = 0x2D;     // -> [2] DateExpressionEnum, [3] TimeExpressionEnum
        public const byte CMD_UNIT = 0x2E;          // d0 BloodParameter2 -> [2] parameter, [3] unit
        public const byte CMD_SET_DATE = 0x33;      // d0 year-2000, d1 month, d2 day
        public const byte CMD_SET_TIME = 0x34;      // d0 hour, d1 minute, d2 second
        public const byte CMD_TARGET_WRITE = 0x3C;  // d0..d3 as the CMD_TARGET_READ answer
        public const byte CMD_POWER_OFF = 0x50;
        public const byte CMD_CLEAR = 0x52;         // d0 user
        public const byte CMD_REFUSED = 0x7F;

        public static byte CheckSum(byte[] frame)
        {
            int sum = 0;
            for (int i = 0; i < 7; i++)
                sum += frame[i];
            return (byte)sum;
        }

        public static byte[] MakeFrame(byte cmd, byte d0, byte d1, byte d2, byte d3)
        {
            byte[] frame = { FRAME_START, cmd, d0, d1, d2, d3, FRAME_TX_END, 0 };
            frame[7] = CheckSum(frame);
            return frame;
        }

        public static bool IsReply(byte[] rx)
        {
            return rx != null && rx.Length == FRAME_LENGTH && rx[0] == FRAME_START && rx[6] == FRAME_RX_END && rx[7] == CheckSum(rx);
        }

        public static bool IsRefusal(byte[] rx, byte cmd)
        {
            return IsReply(rx) && rx[1] == CMD_REFUSED && rx[2] == cmd;
        }

        /// <summary>From a GATT service interface id "...#{service}_..._c0ffee123456#..." to "C0FFEE123456".</summary>
        public static string find_MAC_Address_for_Pair(string deviceInfoId)
        {
            string part = deviceInfoId.Split('#')[1];
            return part.Substring(part.LastIndexOf('_') + 1).ToUpper();
        }

        /// <summary>From "BluetoothLE#BluetoothLE&lt;local&gt;-c0:ff:ee:12:34:56" to "C0FFEE123456".</summary>
        public static string find_MAC_Address_for_Unpair(string id)
        {
            return id.Substring(id.LastIndexOf('-') + 1).Replace(":", "").ToUpper();
        }

        /// <summary>"C0FFEE123456" to "c0:ff:ee:12:34:56".</summary>
        public static string MAC2MAC(string mac)
        {
            string s = mac.ToLower();
            for (int i = s.Length - 2; i > 0; i -= 2)
                s = s.Insert(i, ":");
            return s;
        }
    }
}
