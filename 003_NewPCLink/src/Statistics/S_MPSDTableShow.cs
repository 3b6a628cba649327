/*
 * Plain holder for an average, an amount, an SD value and the raw doubles behind them.
 */
namespace NewPCLink.Statistics
{
    using NewPCLink.General;
    using static NewPCLink.General.SoftwareDefined;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class S_MPSDTableShow
    {
        public double Avg;
        public int Amount;
        public double SD;
        public List<double> rawData;
    }
}
