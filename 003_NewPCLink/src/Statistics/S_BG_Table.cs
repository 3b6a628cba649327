// Placeholder (BG statistics grid, a later issue): only what S_StatisticTable and L_Export call.
using System;

namespace NewPCLink.Statistics
{
    public class S_BG_Table
    {
        internal int BGRowCount { get { throw new NotImplementedException(); } }

        internal int BGColumnCount { get { throw new NotImplementedException(); } }

        internal bool CalculateTableData() { throw new NotImplementedException(); }

        internal string[,] GetResult() { throw new NotImplementedException(); }
    }
}
