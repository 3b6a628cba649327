// Standard day: every reading of the range folded onto one 24-hour axis, with the average and SD of each
// one-hour slot drawn over them and listed (average, SD, count) in the grid under the chart.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NewMSChart.DataDefine;
using NewPCLink.General;
using ZedGraph;

namespace NewPCLink.Statistics
{
    /// <summary>
    /// Builds the standard-day chart and its summary grid; every redraw rebuilds both from the
    /// current readings.
    /// </summary>
    public class S_MPStandardDay : S_ChartBase
    {
        /// <summary>One summary per hour of the day, 0 to 23.</summary>
        internal S_MPSDTableShow[] _Slots = new S_MPSDTableShow[24];
        internal DataGridView dgv_Slots = new DataGridView();

        internal S_MPStandardDay(MPParaTypeEnum para) : base(para, 400)
        {
            dgv_Slots.Location = Public_Function.getReLocation(new Point(0, 405));
            dgv_Slots.Size = Public_Function.getReSize(new Size(1510, 112));
            dgv_Slots.ReadOnly = true;
            dgv_Slots.AllowUserToAddRows = dgv_Slots.AllowUserToResizeRows = dgv_Slots.AllowUserToResizeColumns = false;
            dgv_Slots.RowHeadersWidth = 90;
            dgv_Slots.ScrollBars = ScrollBars.None;
            dgv_Slots.BackgroundColor = SoftwareDefined.color_white;
            dgv_Slots.DefaultCellStyle.SelectionBackColor = SoftwareDefined.color_white;
            dgv_Slots.DefaultCellStyle.SelectionForeColor = SoftwareDefined.color_black;
            // There are 24 columns, one per hour, headed "00" to "23"; slot i is shown in column
            // i.
            dgv_Slots.ColumnCount = 24;
            for (int i = 0; i < 24; i++)
            {
                dgv_Slots.Columns[i].HeaderText = i.ToString("00");
                // (1510 - 92) / 24 is 1418 / 24, which integer division cuts to 59, so the 24
                // columns take 1416 of the 1418 design pixels.
                dgv_Slots.Columns[i].Width = (1510 - 92) / 24;
            }
            // Users cannot add rows, so the grid holds exactly these three rows: row 0 for the
            // average, row 1 for the SD and row 2 for the count.
            dgv_Slots.Rows.Add(3);
            this.Controls.Add(dgv_Slots);
        }

        internal void createSDDayChart()
        {
            GraphPane pane = newPane();
            pane.XAxis.Type = AxisType.Linear;
            pane.XAxis.Scale.Min = 0;
            pane.XAxis.Scale.Max = 24;
            pane.XAxis.Scale.MajorStep = 2;
            pane.XAxis.Scale.MinorStep = 1;
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.Scale.Min = 0;

            // New, empty slots are made on every call so readings from an earlier redraw are not
            // counted again.
            for (int i = 0; i < 24; i++) _Slots[i] = new S_MPSDTableShow { rawData = new List<double>() };
            PointPairList all = new PointPairList();
            // For NaN no readings are read; the chart then has no points and every grid column
            // shows blank average and SD cells and a count of 0.
            List<S_MPSDTable> readings = _Para == MPParaTypeEnum.NaN ? null : getReadings(_Para);
            if (readings != null)
                foreach (S_MPSDTable r in readings)
                {
                    if (!tagShown(r.bgTag)) continue;
                    DateTime t = toDateTime(r);
                    double v = toUnit(_Para, unitOf(_Para), r.mValue);
                    // X is the time of day in hours, so 13:30 on any date plots at 13.5; the tag
                    // holds the full date and the value for that point.
                    all.Add(t.TimeOfDay.TotalHours, v, t.ToString("yyyy/MM/dd HH:mm") + "  " + v.ToString(valueFormat(_Para)));
                    // A reading goes to the slot of its clock hour, so 13:30 and 13:59 both count
                    // in slot 13.
                    _Slots[t.Hour].rawData.Add(v);
                }

            PointPairList avg = new PointPairList(), bars = new PointPairList();
            string fmt = valueFormat(_Para);
            for (int i = 0; i < 24; i++)
            {
                S_MPSDTableShow s = _Slots[i];
                s.Amount = s.rawData.Count;
                // The SD call runs only for a non-empty slot; when it returns false, the slot gets
                // no average point or bar, but the grid still fills from Amount.
                if (s.Amount > 0 && Public_Function.getStandardDeviation2(s.rawData, out s.SD, out s.Avg))
                {
                    // Each average is drawn at the middle of its hour, so slot 13 plots at 13.5;
                    // its tag gives the average ± SD and the count.
                    avg.Add(i + 0.5, s.Avg, s.Avg.ToString(fmt) + " ± " + s.SD.ToString(fmt) + " (" + s.Amount + ")");
                    // An error bar runs from Y down to Z, here average + SD to average − SD; an
                    // average of 5.0 and an SD of 1.2 span 3.8 to 6.2.
                    bars.Add(i + 0.5, s.Avg + s.SD, s.Avg - s.SD);
                }
                // An hour with no readings shows blank average and SD cells and a count of "0".
                dgv_Slots.Rows[0].Cells[i].Value = s.Amount > 0 ? s.Avg.ToString(fmt) : "";
                dgv_Slots.Rows[1].Cells[i].Value = s.Amount > 0 ? s.SD.ToString(fmt) : "";
                dgv_Slots.Rows[2].Cells[i].Value = s.Amount.ToString();
            }
            // Mono draws the row labels left-aligned, under the current-row arrow; the spaces keep them clear of it.
            dgv_Slots.Rows[0].HeaderCell.Value = "   " + MainForm.rm.GetString("S_Avg");
            dgv_Slots.Rows[1].HeaderCell.Value = "   " + MainForm.rm.GetString("S_SD");
            dgv_Slots.Rows[2].HeaderCell.Value = "   " + MainForm.rm.GetString("S_Count");

            LineItem dots = pane.AddCurve(MainForm.rm.GetString("S_Readings"), all, Color.Gray, SymbolType.Circle);
            dots.Line.IsVisible = false;
            dots.Symbol.Fill = new Fill(Color.Gray);
            dots.Symbol.Size = 6;
            LineItem line = pane.AddCurve(MainForm.rm.GetString("S_Avg"), avg, SoftwareDefined.color_Blue, SymbolType.Circle);
            line.Line.Width = 2;
            line.Symbol.Fill = new Fill(SoftwareDefined.color_Blue);
            ErrorBarItem sd = pane.AddErrorBar(MainForm.rm.GetString("S_SD"), bars, SoftwareDefined.color_Blue);
            sd.Bar.PenWidth = 1;
            addTargetBand(pane);
            // AxisChange works out the automatic Y maximum from the curves just added, so it has
            // to come after every AddCurve and before the repaint.
            pane.AxisChange();
            zg.Invalidate();
        }

        protected override void redraw()
        {
            createSDDayChart();
        }
    }
}
