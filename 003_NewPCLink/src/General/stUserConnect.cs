namespace NewPCLink
{
    /// <summary>
    /// The way a user's meter was last connected (table UserConnect); ConNote is the HID "VID_PID", COM port or BLE id.
    /// </summary>
    public class stUserConnect
    {
        public int UserNo;
        internal ConWay_Status ConWay;
        public string ConNote = "";
    }
}
