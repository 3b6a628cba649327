// What the trend and standard-day charts share: the ZedGraph pane (Mono's DataVisualization is an empty shell),
// the readings of one parameter in the stored range, the BG tag tiles and the chart image for the export.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NewMSChart.DataDefine;
using NewMSChart.Define;
using NewMSChart.General;
using NewPCLink.General;
using ZedGraph;

namespace NewPCLink.Statistics
{
    public class S_ChartBase : UserControl
    {
        protected MPParaTypeEnum _Para;
        internal ZedGraphControl zg = new ZedGraphControl();
        /// <summary>BG meal-tag filter, read from Settings.BGFilter_* by setBGTag (BG only).</summary>
        protected BGFilterTagClass _BGTag = new BGFilterTagClass { bGen = true, bAC = true, bPC = true, bExercise = true, bBedTime = true, bFasting = true };
        private List<S_TagItem> _TagItems = new List<S_TagItem>();

        internal S_ChartBase(MPParaTypeEnum para, int chartHeight)
        {
            _Para = para;
            this.Size = Public_Function.getReSize(new Size(1510, 520));
            this.BackColor = SoftwareDefined.color_white;
            int top = 0;
            if (para == MPParaTypeEnum.BG)
            {
                // The six tag tiles above the BG charts; a click switches that tag's readings on or off.
                SoftwareDefined.TagItemEnum[] tags = { SoftwareDefined.TagItemEnum.Gen, SoftwareDefined.TagItemEnum.AC, SoftwareDefined.TagItemEnum.PC,
                    SoftwareDefined.TagItemEnum.Fasting, SoftwareDefined.TagItemEnum.Exercise, SoftwareDefined.TagItemEnum.BedTime };
                for (int i = 0; i < tags.Length; i++)
                {
                    S_TagItem t = new S_TagItem(tags[i], true);
                    t.Location = new Point(i * 110, 0);
                    t.TagChange += new S_TagItem.DelegateTagChange(TagItem_TagChange);
                    _TagItems.Add(t);
                    this.Controls.Add(t);
                }
                top = 60;
            }
            zg.Location = Public_Function.getReLocation(new Point(0, top));
            zg.Size = Public_Function.getReSize(new Size(1510, chartHeight - top));
            zg.IsShowPointValues = true;
            zg.IsEnableZoom = zg.IsEnableWheelZoom = zg.IsEnableHPan = zg.IsEnableVPan = false;
            zg.GraphPane.Title.FontSpec.Size = 14;
            zg.GraphPane.Legend.FontSpec.Size = 10;
            zg.GraphPane.Fill = new Fill(SoftwareDefined.color_white);
            this.Controls.Add(zg);
        }

        /// <summary>Loads the BG tag filter from the settings and shows it on the tiles.</summary>
        internal void setBGTag()
        {
            _BGTag.bGen = Properties.Settings.Default.BGFilter_Gen;
            _BGTag.bAC = Properties.Settings.Default.BGFilter_AC;
            _BGTag.bPC = Properties.Settings.Default.BGFilter_PC;
            _BGTag.bFasting = Properties.Settings.Default.BGFilter_Fasting;
            _BGTag.bExercise = Properties.Settings.Default.BGFilter_Exercise;
            _BGTag.bBedTime = Properties.Settings.Default.BGFilter_Bedtime;
            bool[] on = { _BGTag.bGen, _BGTag.bAC, _BGTag.bPC, _BGTag.bFasting, _BGTag.bExercise, _BGTag.bBedTime };
            for (int i = 0; i < _TagItems.Count; i++) _TagItems[i].Active = on[i];
        }

        private void TagItem_TagChange(SoftwareDefined.TagItemEnum tag, bool isActive)
        {
            switch (tag)
            {
                case SoftwareDefined.TagItemEnum.Gen: Properties.Settings.Default.BGFilter_Gen = isActive; break;
                case SoftwareDefined.TagItemEnum.AC: Properties.Settings.Default.BGFilter_AC = isActive; break;
                case SoftwareDefined.TagItemEnum.PC: Properties.Settings.Default.BGFilter_PC = isActive; break;
                case SoftwareDefined.TagItemEnum.Fasting: Properties.Settings.Default.BGFilter_Fasting = isActive; break;
                case SoftwareDefined.TagItemEnum.Exercise: Properties.Settings.Default.BGFilter_Exercise = isActive; break;
                case SoftwareDefined.TagItemEnum.BedTime: Properties.Settings.Default.BGFilter_Bedtime = isActive; break;
            }
            setBGTag();
            redraw();
        }

        /// <summary>Draws the chart again from the data it holds (after a tag tile click).</summary>
        protected virtual void redraw() { }

        /// <summary>Whether a BG reading with this tag passes the tag filter; the other tests have no tags.</summary>
        internal bool tagShown(BGTagEnum tag)
        {
            if (_Para != MPParaTypeEnum.BG) return true;
            switch (tag)
            {
                case BGTagEnum.General: return _BGTag.bGen;
                case BGTagEnum.AC: return _BGTag.bAC;
                case BGTagEnum.PC: return _BGTag.bPC;
                case BGTagEnum.Fasting: return _BGTag.bFasting;
                case BGTagEnum.Exercise: return _BGTag.bExercise;
                case BGTagEnum.Bedtime: return _BGTag.bBedTime;
            }
            return true;
        }

        /// <summary>
        /// The parameter's readings of the current user in the stored query range, oldest first; mTime holds
        /// "yyyy.MM.dd H:m:s" and bgTag the tag the user gave (PCTag) or else the meter's (MeterTag).
        /// </summary>
        internal static List<S_MPSDTable> getReadings(MPParaTypeEnum para)
        {
            List<S_MPSDTable> list = new List<S_MPSDTable>();
            DataTable dt = MainForm._DBObj.Query_MPRecords(Properties.Settings.Default.UserNo, para, Properties.Settings.Default.QueryFromDay, Properties.Settings.Default.QueryEndDay);
            if (dt == null) return null;
            foreach (DataRow r in dt.Rows)
            {
                int pcTag = r["PCTag"].ToString() == "" ? 0 : Convert.ToInt32(r["PCTag"]);
                int meterTag = r["MeterTag"].ToString() == "" ? 0 : Convert.ToInt32(r["MeterTag"]);
                list.Add(new S_MPSDTable { bgTag = (BGTagEnum)(byte)(pcTag != 0 ? pcTag : meterTag), mValue = Convert.ToInt32(r["Para1Value"]), mTime = r["mDate"] + " " + r["mTime"] });
            }
            return list;
        }

        internal static DateTime toDateTime(string mDate, string mTime)
        {
            string[] d = mDate.Split('.'), t = (mTime ?? "").Split(':');
            return new DateTime(Convert.ToInt32(d[0]), Convert.ToInt32(d[1]), Convert.ToInt32(d[2]),
                t.Length > 0 && t[0] != "" ? Convert.ToInt32(t[0]) : 0, t.Length > 1 ? Convert.ToInt32(t[1]) : 0, t.Length > 2 ? Convert.ToInt32(t[2]) : 0);
        }

        internal static DateTime toDateTime(S_MPSDTable rec)
        {
            string[] p = rec.mTime.Split(' ');
            return toDateTime(p[0], p.Length > 1 ? p[1] : "");
        }

        /// <summary>The raw meter value in the unit the user chose for the parameter.</summary>
        internal static double toUnit(MPParaTypeEnum para, UnitEnum unit, int meterValue)
        {
            float f;
            UnitConversion.MP_MeterValueToOthers(para, unit, meterValue, out f);
            return f;
        }

        /// <summary>The unit the user chose for the parameter (Settings.*_Unit).</summary>
        internal static UnitEnum unitOf(MPParaTypeEnum para)
        {
            switch (para)
            {
                case MPParaTypeEnum.BG: return (UnitEnum)Properties.Settings.Default.BG_Unit;
                case MPParaTypeEnum.CHOL: return (UnitEnum)Properties.Settings.Default.CHOL_Unit;
                case MPParaTypeEnum.TG: return (UnitEnum)Properties.Settings.Default.TG_Unit;
                case MPParaTypeEnum.KET: return (UnitEnum)Properties.Settings.Default.KET_Unit;
                case MPParaTypeEnum.UA: return (UnitEnum)Properties.Settings.Default.UA_Unit;
                case MPParaTypeEnum.LAC: return (UnitEnum)Properties.Settings.Default.LAC_Unit;
            }
            return UnitEnum.unKnow;
        }

        /// <summary>Number format of a value in the parameter's unit: whole numbers for mg/dL and µmol/L (not UA mg/dL).</summary>
        internal static string valueFormat(MPParaTypeEnum para)
        {
            UnitEnum unit = unitOf(para);
            if (para == MPParaTypeEnum.TG && unit == UnitEnum.mmol_L) return "0.00";
            if ((unit == UnitEnum.mg_dL && para != MPParaTypeEnum.UA && para != MPParaTypeEnum.KET && para != MPParaTypeEnum.LAC) || unit == UnitEnum.uMol_L) return "0";
            return "0.0";
        }

        /// <summary>The user's target range of the parameter in its unit (BG: the general limits).</summary>
        internal static bool getTarget(MPParaTypeEnum para, out double lo, out double hi)
        {
            stUserProfile p = MainForm._User_Profile;
            UnitEnum unit = unitOf(para);
            bool mg = unit == UnitEnum.mg_dL;
            lo = hi = 0;
            if (p == null) return false;
            switch (para)
            {
                case MPParaTypeEnum.BG: lo = mg ? p.TG_BGGen_Lo : (double)p.TG_BGGen_Lo_1; hi = mg ? p.TG_BGGen_Hi : (double)p.TG_BGGen_Hi_1; break;
                case MPParaTypeEnum.CHOL: lo = mg ? p.TG_CHOL_Lo : (double)p.TG_CHOL_Lo_1; hi = mg ? p.TG_CHOL_Hi : (double)p.TG_CHOL_Hi_1; break;
                case MPParaTypeEnum.TG: lo = (double)(mg ? p.TG_TG_Lo : p.TG_TG_Lo_1); hi = (double)(mg ? p.TG_TG_Hi : p.TG_TG_Hi_1); break;
                case MPParaTypeEnum.KET: lo = (double)p.TG_KT_Lo; hi = (double)p.TG_KT_Hi; break;
                case MPParaTypeEnum.UA: lo = mg ? (double)p.TG_UA_Lo : p.TG_UA_Lo_2; hi = mg ? (double)p.TG_UA_Hi : p.TG_UA_Hi_2; break;
                case MPParaTypeEnum.LAC: lo = (double)p.TG_Lac_Lo; hi = (double)p.TG_Lac_Hi; break;
                default: return false;
            }
            return hi > 0;
        }

        /// <summary>The light target band across the chart.</summary>
        protected void addTargetBand(GraphPane pane)
        {
            double lo, hi;
            if (!getTarget(_Para, out lo, out hi)) return;
            BoxObj band = new BoxObj(0, hi, 1, hi - lo, Color.Empty, Color.FromArgb(50, SoftwareDefined.color_InRange));
            band.Location.CoordinateFrame = CoordType.XChartFractionYScale;
            band.ZOrder = ZOrder.E_BehindCurves;
            band.IsClippedToChartRect = true;
            pane.GraphObjList.Add(band);
        }

        /// <summary>The chart's pane, emptied, with the parameter's title and unit.</summary>
        protected GraphPane newPane()
        {
            GraphPane pane = zg.GraphPane;
            pane.CurveList.Clear();
            pane.GraphObjList.Clear();
            pane.Title.Text = chartTitle();
            pane.XAxis.Title.Text = string.Empty;
            pane.YAxis.Title.Text = Public_Function.getMPUnit(_Para);
            return pane;
        }

        /// <summary>Title of the chart: parameter name and unit.</summary>
        private string chartTitle()
        {
            string name = string.Empty;
            switch (_Para)
            {
                case MPParaTypeEnum.BG: name = MainForm.rm.GetString("S_BG"); break;
                case MPParaTypeEnum.KET: name = MainForm.rm.GetString("S_KET_C"); break;
                case MPParaTypeEnum.CHOL: name = MainForm.rm.GetString("S_CHOL_C"); break;
                case MPParaTypeEnum.TG: name = MainForm.rm.GetString("G_TG"); break;
                case MPParaTypeEnum.UA: name = MainForm.rm.GetString("G_UA"); break;
                case MPParaTypeEnum.LAC: name = MainForm.rm.GetString("S_LAC_C"); break;
                default: return string.Empty;
            }
            return name + " (" + Public_Function.getMPUnit(_Para) + ")";
        }

        /// <summary>The chart as a PNG, rewound for Image.FromStream.</summary>
        internal MemoryStream getAllImg()
        {
            MemoryStream ms = new MemoryStream();
            using (Bitmap bmp = zg.GraphPane.GetImage(zg.Width, zg.Height, 96f))
                bmp.Save(ms, ImageFormat.Png);
            ms.Position = 0;
            return ms;
        }

        internal byte[] getChartByteArray()
        {
            return getAllImg().ToArray();
        }
    }
}
