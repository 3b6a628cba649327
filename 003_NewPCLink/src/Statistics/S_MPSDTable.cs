/*
 * Holds one tagged integer value together with its time text.
 */
namespace NewPCLink.Statistics
{
    using System.Runtime.CompilerServices;

    public class S_MPSDTable
    {
        public NewMSChart.DataDefine.BGTagEnum bgTag;
        public int mValue;
        public string mTime;
    }
}
