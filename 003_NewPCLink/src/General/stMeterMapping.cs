namespace NewPCLink
{
    /// <summary>
    /// A meter paired with a user (table MeterMapping): download bookmark and what the meter supports.
    /// </summary>
    internal class stMeterMapping
    {
        public string meterSN;
        public int UserNo;
        public byte[] lastRawByte = new byte[8];
        public int oneRec;
        public Support_Status isSupportMPUnit = Support_Status.Unread, isSupportDTExpression = Support_Status.Unread, isSupportTargetRange = Support_Status.Unread;
        public string sDate, sTime;
    }
}
