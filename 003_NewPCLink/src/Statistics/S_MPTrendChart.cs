// Placeholder (trend chart of the other tests, a later issue): only what StatisticsMain calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NewMSChart.DataDefine;
using NewMSChart.Define;

namespace NewPCLink.Statistics
{
    public class S_MPTrendChart : UserControl
    {
        internal List<DailyRecords> _CarbsList, _ExerciseList, _MedicineList;

        internal UnitEnum MPUnit { private get; set; }

        internal S_MPTrendChart(MPParaTypeEnum para, UnitEnum unit)
        {
        }

        internal void createMPChart() { throw new NotImplementedException(); }

        internal void changeDailyShow() { throw new NotImplementedException(); }

        internal MemoryStream getAllImg() { throw new NotImplementedException(); }

        internal byte[] getChartByteArray() { throw new NotImplementedException(); }
    }
}
