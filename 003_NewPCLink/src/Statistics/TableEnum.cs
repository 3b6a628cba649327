/*
 * Names two tables, BG as 0 and MP as 1 by implicit numbering.
 */
namespace NewPCLink.Statistics
{
    public enum TableEnum
    {
        BG,
        MP
    }
}
