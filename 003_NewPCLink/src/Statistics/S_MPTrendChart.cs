// Trend chart of one test (KET, CHOL, TG, UA, LAC, or the empty NaN chart when no test is on): the readings in
// the chosen unit over the query range, coloured by target status, the target band and the diary markers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NewMSChart.DataDefine;
using NewMSChart.Define;
using NewPCLink.General;
using ZedGraph;

namespace NewPCLink.Statistics
{
    /// <summary>
    /// Trend chart whose curves are kept in fields so the diary marker rows can be shown or hidden
    /// later without rebuilding the chart.
    /// </summary>
    public class S_MPTrendChart : S_ChartBase
    {
        /// <summary>
        /// Callers set these lists before createMPChart runs; a null list gives an empty marker
        /// row.
        /// </summary>
        internal List<DailyRecords> _CarbsList, _ExerciseList, _MedicineList, _InjectionList;

        /// <summary>
        /// Set by the constructor and from outside; it is read only for the Y values of the trend
        /// points.
        /// </summary>
        internal UnitEnum MPUnit { private get; set; }

        /// <summary>Below, in and above target; then the diary markers carbs, exercise, medicine, insulin.</summary>
        internal LineItem[] _Points = new LineItem[3];
        /// <summary>
        /// _Daily indices follow the order carbs, exercise, medicine, insulin, which is the order
        /// of lists in createMPChart.
        /// </summary>
        internal LineItem[] _Daily = new LineItem[4];

        internal S_MPTrendChart(MPParaTypeEnum para, UnitEnum unit) : base(para, 520)
        {
            MPUnit = unit;
        }

        internal void createMPChart()
        {
            GraphPane pane = newPane();
            pane.XAxis.Type = AxisType.Date;
            pane.XAxis.Scale.Format = "MM/dd";
            pane.XAxis.Scale.Min = new XDate(Properties.Settings.Default.QueryFromDay.Date);
            // The axis ends at midnight after the end day so readings taken on that day still fit;
            // a range of 03/01–03/07 runs to 03/08 00:00.
            pane.XAxis.Scale.Max = new XDate(Properties.Settings.Default.QueryEndDay.Date.AddDays(1));
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.Scale.Min = 0;
            pane.YAxis.Scale.MaxAuto = true;

            PointPairList[] points = { new PointPairList(), new PointPairList(), new PointPairList() };
            List<S_MPSDTable> readings = _Para == MPParaTypeEnum.NaN ? null : getReadings(_Para);
            if (readings != null)
                foreach (S_MPSDTable r in readings)
                {
                    if (!tagShown(r.bgTag)) continue;
                    // The plotted value is in MPUnit, but the status at 156 is judged on the
                    // stored r.mValue.
                    double v = toUnit(_Para, MPUnit, r.mValue);
                    PointPair pp = new PointPair(new XDate(toDateTime(r)), v);
                    pp.Tag = toDateTime(r).ToString("yyyy/MM/dd HH:mm") + "  " + v.ToString(valueFormat(_Para));
                    // Low readings go to list 0 and High readings to list 2; every other status,
                    // in range included, goes to list 1.
                    switch (Public_Function.GetTGStatus(_Para, r.mValue, r.bgTag))
                    {
                        case RangeEnum.Low: points[0].Add(pp); break;
                        case RangeEnum.High: points[2].Add(pp); break;
                        default: points[1].Add(pp); break;
                    }
                }
            string[] names = { "S_BelowTarget", "S_InTarget", "S_AboveTarget" };
            Color[] colors = { SoftwareDefined.color_Lo, SoftwareDefined.color_InRange, SoftwareDefined.color_Hi };
            // All three curves are added even when empty, so _Points is filled after every call
            // and the legend always lists the three statuses.
            for (int i = 0; i < 3; i++)
            {
                _Points[i] = pane.AddCurve(MainForm.rm.GetString(names[i]), points[i], colors[i], SymbolType.Circle);
                _Points[i].Line.IsVisible = false;
                _Points[i].Symbol.Fill = new Fill(colors[i]);
                _Points[i].Symbol.Size = 8;
            }
            addTargetBand(pane);

            // Diary entries as marker rows along the top, on a hidden second axis.
            pane.Y2Axis.IsVisible = false;
            pane.Y2Axis.Scale.Min = 0;
            // A fixed 0–10 scale keeps the marker rows at the top whatever the readings are: rows
            // are at 9.5, 9.0, 8.5 and 8.0 for i = 0 to 3.
            pane.Y2Axis.Scale.Max = 10;
            List<DailyRecords>[] lists = { _CarbsList, _ExerciseList, _MedicineList, _InjectionList };
            string[] dailyNames = { "L_Carb", "S_Exercise", "L_Medicine", "S_Injection" };
            string[] units = { "L_grams", "L_mins", "", "L_Insulin_unit" };
            SymbolType[] symbols = { SymbolType.Square, SymbolType.Triangle, SymbolType.Diamond, SymbolType.TriangleDown };
            Color[] dailyColors = { Color.Orange, Color.DarkCyan, Color.Purple, Color.SaddleBrown };
            for (int i = 0; i < 4; i++)
            {
                PointPairList pl = new PointPairList();
                if (lists[i] != null)
                    foreach (DailyRecords d in lists[i])
                    {
                        DateTime t = toDateTime(d.mDate, d.mTime);
                        PointPair pp = new PointPair(new XDate(t), 9.5 - i * 0.5);
                        // The medicine row (i == 2) shows the medication type; the other rows show
                        // the value with its unit, so units[2] is left empty.
                        pp.Tag = t.ToString("yyyy/MM/dd HH:mm") + "  " + MainForm.rm.GetString(dailyNames[i]) + " "
                            + (i == 2 ? d.medicationType : d.mValue + " " + MainForm.rm.GetString(units[i]));
                        pl.Add(pp);
                    }
                _Daily[i] = pane.AddCurve(MainForm.rm.GetString(dailyNames[i]), pl, dailyColors[i], symbols[i]);
                _Daily[i].Line.IsVisible = false;
                _Daily[i].Symbol.Fill = new Fill(dailyColors[i]);
                _Daily[i].Symbol.Size = 10;
                // On Y2, the markers take no part in the main Y axis's automatic maximum.
                _Daily[i].IsY2Axis = true;
            }
            pane.AxisChange();
            zg.Invalidate();
        }

        /// <summary>Shows or hides each diary marker row by its ActiveD_* setting (insulin on the BG chart only).</summary>
        internal void changeDailyShow()
        {
            // The insulin row is shown only when its setting is on and an injection list was
            // given.
            bool[] show = { Properties.Settings.Default.ActiveD_Carbs, Properties.Settings.Default.ActiveD_Exercise,
                Properties.Settings.Default.ActiveD_Medicine, Properties.Settings.Default.ActiveD_Injection && _InjectionList != null };
            for (int i = 0; i < 4; i++)
                if (_Daily[i] != null) _Daily[i].IsVisible = _Daily[i].Label.IsVisible = show[i];
            zg.Invalidate();
        }

        protected override void redraw()
        {
            createMPChart();
            // createMPChart makes new marker curves, which ZedGraph shows by default, so the saved
            // settings have to be applied again after it.
            changeDailyShow();
        }
    }
}
