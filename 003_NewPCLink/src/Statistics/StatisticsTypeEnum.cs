/*
 * Chooses a statistics view. The numbering starts at 1, so a default value of 0 is not a named
 * member.
 */
namespace NewPCLink.Statistics
{
    public enum StatisticsTypeEnum : byte
    {
        Chart = 1,
        Statistics = 2,
        Export = 3
    }
}
