/*
 * Numbers meter measurement tags, including QC at 3, which BGTableShowEnum skips.
 */
namespace NewPCLink
{
    enum eMeterTag
    {
        Gen = 0,
        AC = 1,
        PC = 2,
        QC = 3,
        Exercise = 4,
        BedTime = 5,
        Fasting = 6
    }
}
