// Statistics grid of the other tests: a label column, then KET, CHOL, TG, UA, LAC as the system shows them
// (the order of the unit line); the rows are those of the BG grid.
using System.Collections.Generic;
using NewMSChart.DataDefine;

namespace NewPCLink.Statistics
{
    public class S_MP_Table
    {
        /// <summary>
        /// The shown parameters in column order; column i+1 holds _Paras[i].
        /// </summary>
        private List<MPParaTypeEnum> _Paras = new List<MPParaTypeEnum>();
        private string[,] _Result;

        public S_MP_Table()
        {
            // These three arrays are parallel; a parameter whose IsShow flag is off gets no
            // column, so with only KET and UA shown the grid has three columns.
            string[] keys = { "S_KET_C", "S_CHOL_C", "G_TG", "G_UA", "S_LAC_C" };
            MPParaTypeEnum[] paras = { MPParaTypeEnum.KET, MPParaTypeEnum.CHOL, MPParaTypeEnum.TG, MPParaTypeEnum.UA, MPParaTypeEnum.LAC };
            bool[] shown = { MainForm._sysDefine.ShowParas.IsShowKET, MainForm._sysDefine.ShowParas.IsShowCHOL, MainForm._sysDefine.ShowParas.IsShowTG,
                MainForm._sysDefine.ShowParas.IsShowUA, MainForm._sysDefine.ShowParas.IsShowLAC };
            List<string> names = new List<string>();
            for (int i = 0; i < paras.Length; i++)
                if (shown[i]) { _Paras.Add(paras[i]); names.Add(MainForm.rm.GetString(keys[i])); }
            // _Paras must be filled before this call because MPColumnCount counts it; the corner
            // cell stays empty.
            _Result = S_BG_Table.newTable(MPRowCount, MPColumnCount, string.Empty);
            for (int i = 0; i < names.Count; i++) _Result[0, i + 1] = names[i];
        }

        internal int MPRowCount { get { return S_BG_Table._RowKeys.Length + 1; } }

        internal int MPColumnCount { get { return _Paras.Count + 1; } }

        /// <summary>
        /// One query per parameter, each column in that parameter's own unit and format; a null
        /// query returns false at once, leaving earlier columns with the new figures and later ones
        /// as they were.
        /// </summary>
        internal bool CalculateTableData()
        {
            for (int i = 0; i < _Paras.Count; i++)
            {
                List<S_MPSDTable> readings = S_ChartBase.getReadings(_Paras[i]);
                if (readings == null) return false;
                S_BG_Table.fillColumn(_Result, i + 1, _Paras[i], readings);
            }
            return true;
        }

        internal string[,] GetResult() { return _Result; }
    }
}
