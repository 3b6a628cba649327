/*
 * Lists the blood glucose table filter choices. Gen through Fasting reuse the eMeterTag numbers
 * except QC (3), and All is 16.
 */
using System.Windows.Forms;

namespace NewPCLink
{
    public enum BGTableShowEnum : byte
    {
        Gen = 0,
        AC = 1,
        PC = 2,
        Exercise = 4,
        BedTime = 5,
        Fasting = 6,

        All = 16
    }
}
