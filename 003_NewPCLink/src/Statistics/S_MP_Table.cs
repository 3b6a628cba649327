// Placeholder (statistics grid of the other tests, a later issue): only what S_StatisticTable calls.
using System;

namespace NewPCLink.Statistics
{
    public class S_MP_Table
    {
        internal int MPRowCount { get { throw new NotImplementedException(); } }

        internal int MPColumnCount { get { throw new NotImplementedException(); } }

        internal bool CalculateTableData() { throw new NotImplementedException(); }

        internal string[,] GetResult() { throw new NotImplementedException(); }
    }
}
