// Placeholder (standard-day chart, a later issue): only what StatisticsMain calls.
using System;
using System.IO;
using System.Windows.Forms;
using NewMSChart.DataDefine;

namespace NewPCLink.Statistics
{
    public class S_MPStandardDay : UserControl
    {
        internal S_MPStandardDay(MPParaTypeEnum para)
        {
        }

        internal void setBGTag() { throw new NotImplementedException(); }

        internal void createSDDayChart() { throw new NotImplementedException(); }

        internal MemoryStream getAllImg() { throw new NotImplementedException(); }

        internal byte[] getChartByteArray() { throw new NotImplementedException(); }
    }
}
