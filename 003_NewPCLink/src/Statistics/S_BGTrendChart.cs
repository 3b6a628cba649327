// BG trend chart: the trend chart of the other tests plus the tag tiles and the insulin markers.
using NewMSChart.DataDefine;
using NewMSChart.Define;

namespace NewPCLink.Statistics
{
    public class S_BGTrendChart : S_MPTrendChart
    {
        public S_BGTrendChart() : base(MPParaTypeEnum.BG, (UnitEnum)Properties.Settings.Default.BG_Unit)
        {
        }

        /// <summary>Queries the BG readings of the stored range and user, in the BG unit, and draws them.</summary>
        internal void createBGChart()
        {
            MPUnit = (UnitEnum)Properties.Settings.Default.BG_Unit;
            createMPChart();
        }
    }
}
