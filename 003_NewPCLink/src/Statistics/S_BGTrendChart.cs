// Placeholder (BG trend chart, a later issue): only what StatisticsMain calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NewMSChart.DataDefine;

namespace NewPCLink.Statistics
{
    public class S_BGTrendChart : UserControl
    {
        internal List<DailyRecords> _CarbsList, _ExerciseList, _MedicineList, _InjectionList;

        internal void setBGTag() { throw new NotImplementedException(); }

        internal void createBGChart() { throw new NotImplementedException(); }

        internal void changeDailyShow() { throw new NotImplementedException(); }

        internal MemoryStream getAllImg() { throw new NotImplementedException(); }

        internal byte[] getChartByteArray() { throw new NotImplementedException(); }
    }
}
