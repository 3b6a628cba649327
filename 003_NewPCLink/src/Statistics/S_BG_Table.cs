// BG statistics grid of the current user and query range: a label column, all readings, then one column per
// tag; rows average, SD, count and the shares above / in / below the target.
using System;
using System.Collections.Generic;
using NewMSChart.DataDefine;

namespace NewPCLink.Statistics
{
    public class S_BG_Table
    {
        /// <summary>
        /// Row labels as resource keys, one per statistic row; S_MP_Table reuses them, so their
        /// order fixes the rows that fillColumn writes (1 average, 2 SD, 3 count, 4 above, 5 in, 6
        /// below target).
        /// </summary>
        internal static readonly string[] _RowKeys = { "S_Avg", "S_SD", "S_Count", "S_AboveTarget", "S_InTarget", "S_BelowTarget" };
        /// <summary>
        /// The tag columns, in order from column 2, kept parallel to _TagKeys; QC and untagged
        /// readings have no column of their own and count only in the All column.
        /// </summary>
        private static readonly BGTagEnum[] _Tags = { BGTagEnum.General, BGTagEnum.AC, BGTagEnum.PC, BGTagEnum.Fasting, BGTagEnum.Exercise, BGTagEnum.Bedtime };
        private static readonly string[] _TagKeys = { "S_Gen", "L_AC", "L_PC", "L_Fasting", "S_Exercise", "L_BedTime" };
        private string[,] _Result;

        public S_BG_Table()
        {
            // Seven rows (a header row plus six statistics) by eight columns (labels, All, six
            // tags); row 0 and column 0 are the headers.
            _Result = newTable(BGRowCount, BGColumnCount, MainForm.rm.GetString("S_BG"));
            _Result[0, 1] = MainForm.rm.GetString("S_All");
            for (int i = 0; i < _Tags.Length; i++) _Result[0, i + 2] = MainForm.rm.GetString(_TagKeys[i]);
        }

        internal int BGRowCount { get { return _RowKeys.Length + 1; } }

        internal int BGColumnCount { get { return _Tags.Length + 2; } }

        /// <summary>
        /// Queries the readings once and fills every data column from that one list; on a null
        /// query it returns false and leaves the cells as they were.
        /// </summary>
        internal bool CalculateTableData()
        {
            List<S_MPSDTable> readings = S_ChartBase.getReadings(MPParaTypeEnum.BG);
            if (readings == null) return false;
            fillColumn(_Result, 1, MPParaTypeEnum.BG, readings);
            for (int i = 0; i < _Tags.Length; i++)
                fillColumn(_Result, i + 2, MPParaTypeEnum.BG, readings.FindAll(r => r.bgTag == _Tags[i]));
            return true;
        }

        internal string[,] GetResult() { return _Result; }

        /// <summary>A table with the header cell and the row labels filled in, every other cell empty.</summary>
        internal static string[,] newTable(int rows, int columns, string corner)
        {
            string[,] t = new string[rows, columns];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++) t[r, c] = string.Empty;
            t[0, 0] = corner;
            for (int r = 1; r < rows; r++) t[r, 0] = MainForm.rm.GetString(_RowKeys[r - 1]);
            return t;
        }

        /// <summary>Average and SD in the parameter's unit, count, and the target shares of these readings.</summary>
        internal static void fillColumn(string[,] t, int col, MPParaTypeEnum para, List<S_MPSDTable> readings)
        {
            List<double> values = new List<double>();
            // One counter per RangeEnum value (Default 0, Low 1, High 2); the status is judged on
            // the raw meter value and the tag, while the average and SD use the converted value.
            int[] status = new int[3];
            foreach (S_MPSDTable r in readings)
            {
                values.Add(S_ChartBase.toUnit(para, S_ChartBase.unitOf(para), r.mValue));
                status[(int)General.Public_Function.GetTGStatus(para, r.mValue, r.bgTag)]++;
            }
            double sd, avg;
            string fmt = S_ChartBase.valueFormat(para);
            // When this reports no result, the average and SD cells show "-"; the count and the
            // three shares are written either way.
            bool any = General.Public_Function.getStandardDeviation2(values, out sd, out avg);
            t[1, col] = any ? avg.ToString(fmt) : "-";
            t[2, col] = any ? sd.ToString(fmt) : "-";
            t[3, col] = values.Count.ToString();
            // Above target takes the High counter, in target Default, below target Low, each
            // against the column's total count.
            t[4, col] = General.Public_Function.getTargetResult(values.Count, status[(int)RangeEnum.High]);
            t[5, col] = General.Public_Function.getTargetResult(values.Count, status[(int)RangeEnum.Default]);
            t[6, col] = General.Public_Function.getTargetResult(values.Count, status[(int)RangeEnum.Low]);
        }
    }
}
