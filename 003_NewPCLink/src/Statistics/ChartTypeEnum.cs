/*
 * Selects a chart style, with Trend as the default 0 value.
 */
namespace NewPCLink.Statistics
{
    public enum ChartTypeEnum : byte
    {
        Trend = 0,
        StandardDay = 1

    }
}
