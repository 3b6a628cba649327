/*
 * Builds a vertical strip of clickable tabs: a menu tab plus one tab per measured parameter, with
 * every tab click passed on through ClickTap. The constructor creates the items and orders the
 * parameters by where their codes appear in the system ParasOrder string. setUI then lays out only
 * the parameters enabled in Settings beneath the menu and sizes the control to fit. FirstPara ends
 * up as the first parameter shown, or Non.
 */
namespace NewPCLink.Statistics
 {
    using NewPCLink.General;
    using static NewPCLink.General.SoftwareDefined;
    using NewPCLink.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class S_LeftTaps : UserControl
    {
        private S_LeftItem _BG;
        private S_LeftItem _CHOL;
        private S_LeftItem _KET;
        private S_LeftItem _LAC;
        private S_LeftItem _Menu;
        private S_LeftItem _TG;
        private S_LeftItem _UA;
        /// <summary>
        /// initUI sets this to the lowest-order configured parameter. setUI then replaces it with
        /// the first parameter actually shown, or Non when none is shown.
        /// </summary>
        private LeftTapEnum _FirstPara;
        /// <summary>
        /// Configured parameter tabs, sorted ascending by order. Only parameters whose code appears
        /// in ParasOrder are present.
        /// </summary>
        private List<ItemsStruct> _DBParaOrder;
        private IContainer components = null;
        private const int thisHeight = 0x261;
        private const int thisWidth = 0x6d;

        public event DelegateChange ClickTap;

        public S_LeftTaps()
        {
            this.InitializeComponent();
            this.initUI();
        }

        /// <summary>
        /// Every tab, the menu included, reports its LeftTapEnum through this single event.
        /// </summary>
        private void Click(LeftTapEnum tapType)
        {
            this.ClickTap(tapType);
        }

        /// <summary>
        /// Returns the character position of code in ParasOrder, or -1 when the code is absent.
        /// initUI uses -1 to leave that parameter out entirely.
        /// </summary>
        private int decideOrder(string code)
        {
            string parasOrder = MainForm._sysDefine.ParasOrder;
            int num = -1;
            if (parasOrder.Contains(code))
            {
                num = parasOrder.IndexOf(code);
            }
            return num;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the parameters in their current sorted order. An empty configuration returns
        /// null rather than an empty list.
        /// </summary>
        internal List<LeftTapEnum> getParaOrder()
        {
            List<LeftTapEnum> list = new List<LeftTapEnum>();
            if ((this._DBParaOrder != null) && (this._DBParaOrder.Count > 0))
            {
                for (int i = 0; i < this._DBParaOrder.Count; i++)
                {
                    list.Add(this._DBParaOrder[i].Para);
                }
                return list;
            }
            return null;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Resources.S_Left;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.DoubleBuffered = true;
            this.Name = "S_LeftTaps";
            this.Size = new Size(0x6d, 0x261);
            this.ResumeLayout(false);
        }

        internal LeftTapEnum FirstPara =>
            this._FirstPara;

        private void initUI()
        {
            string parasOrder = MainForm._sysDefine.ParasOrder;
            this._Menu = new S_LeftItem(LeftTapEnum.Menu);
            this._BG = new S_LeftItem(LeftTapEnum.BG);
            this._CHOL = new S_LeftItem(LeftTapEnum.CHOL);
            this._TG = new S_LeftItem(LeftTapEnum.TG);
            this._KET = new S_LeftItem(LeftTapEnum.KET);
            this._UA = new S_LeftItem(LeftTapEnum.UA);
            this._LAC = new S_LeftItem(LeftTapEnum.LAC);
            this._Menu.ClickItem += new S_LeftItem.DelegateChange(this.Click);
            this._BG.ClickItem += new S_LeftItem.DelegateChange(this.Click);
            this._CHOL.ClickItem += new S_LeftItem.DelegateChange(this.Click);
            this._TG.ClickItem += new S_LeftItem.DelegateChange(this.Click);
            this._KET.ClickItem += new S_LeftItem.DelegateChange(this.Click);
            this._UA.ClickItem += new S_LeftItem.DelegateChange(this.Click);
            this._LAC.ClickItem += new S_LeftItem.DelegateChange(this.Click);
            // The codes A01 to A06 map in turn to BG, KET, CHOL, TG, UA and LAC, as the blocks
            // below assign.
            int num = this.decideOrder("A01");
            int num2 = this.decideOrder("A02");
            int num3 = this.decideOrder("A03");
            int num4 = this.decideOrder("A04");
            int num5 = this.decideOrder("A05");
            int num6 = this.decideOrder("A06");
            this._DBParaOrder = new List<ItemsStruct>();
            if (num >= 0)
            {
                // The order is the position divided by 3, reading ParasOrder as three-character
                // codes. With "A03A01", A03 at position 0 gets order 0 and A01 at position 3 gets
                // order 1.
                ItemsStruct item = new ItemsStruct {
                    Para = LeftTapEnum.BG,
                    ParaItem = this._BG,
                    order = num / 3
                };
                this._DBParaOrder.Add(item);
            }
            if (num2 >= 0)
            {
                ItemsStruct struct2 = new ItemsStruct {
                    Para = LeftTapEnum.KET,
                    ParaItem = this._KET,
                    order = num2 / 3
                };
                this._DBParaOrder.Add(struct2);
            }
            if (num3 >= 0)
            {
                ItemsStruct struct3 = new ItemsStruct {
                    Para = LeftTapEnum.CHOL,
                    ParaItem = this._CHOL,
                    order = num3 / 3
                };
                this._DBParaOrder.Add(struct3);
            }
            if (num4 >= 0)
            {
                ItemsStruct struct4 = new ItemsStruct {
                    Para = LeftTapEnum.TG,
                    ParaItem = this._TG,
                    order = num4 / 3
                };
                this._DBParaOrder.Add(struct4);
            }
            if (num5 >= 0)
            {
                ItemsStruct struct5 = new ItemsStruct {
                    Para = LeftTapEnum.UA,
                    ParaItem = this._UA,
                    order = num5 / 3
                };
                this._DBParaOrder.Add(struct5);
            }
            if (num6 >= 0)
            {
                ItemsStruct struct6 = new ItemsStruct {
                    Para = LeftTapEnum.LAC,
                    ParaItem = this._LAC,
                    order = num6 / 3
                };
                this._DBParaOrder.Add(struct6);
            }
            if ((this._DBParaOrder != null) && (this._DBParaOrder.Count > 0))
            {
                // Sorts ascending, so the code appearing earliest in ParasOrder comes first.
                this._DBParaOrder.Sort((x, y) => (x.order - y.order));
                this._FirstPara = this._DBParaOrder[0].Para;
            }
            else
            {
                this._FirstPara = LeftTapEnum.Non;
            }
        }

        /// <summary>
        /// Places the menu at the top, then each enabled parameter in sorted order, separated by a
        /// scaled 6-unit gap. It then sets the control height to fit them. It depends on initUI
        /// having filled _DBParaOrder.
        /// </summary>
        internal void setUI()
        {
            int height = 6;
            int num2 = 0;
            bool activeBG = false;
            bool flag2 = true;
            // Clearing first means a repeated call rebuilds the strip instead of adding the same
            // items twice.
            base.Controls.Clear();
            this._Menu.reloadSize();
            this._Menu.Location = new Point(0, Public_Function.getReSizeLength(height));
            base.Controls.Add(this._Menu);
            num2++;
            // num2 counts the items already placed, including the menu, so it starts at 1 here.
            for (int i = 0; i < this._DBParaOrder.Count; i++)
            {
                switch (this._DBParaOrder[i].Para)
                {
                    case LeftTapEnum.BG:
                        activeBG = Settings.Default.ActiveBG;
                        break;

                    case LeftTapEnum.KET:
                        activeBG = Settings.Default.ActiveKET;
                        break;

                    case LeftTapEnum.CHOL:
                        activeBG = Settings.Default.ActiveCHOL;
                        break;

                    case LeftTapEnum.TG:
                        activeBG = Settings.Default.ActiveTG;
                        break;

                    case LeftTapEnum.UA:
                        activeBG = Settings.Default.ActiveUA;
                        break;

                    case LeftTapEnum.LAC:
                        activeBG = Settings.Default.ActiveLAC;
                        break;
                }
                // A disabled parameter takes no slot, so later items close up beneath the last one
                // shown.
                if (activeBG)
                {
                    this._DBParaOrder[i].ParaItem.reloadSize();
                    // Each item's top edge is (num2 + 1) gaps plus num2 item heights, using the
                    // menu's ControlsHeight for every item. With gap g and height h, the first
                    // parameter lands at 2g + h, below the menu at g.
                    this._DBParaOrder[i].ParaItem.Location = new Point(0, ((num2 + 1) * Public_Function.getReSizeLength(height)) + (num2 * this._Menu.ControlsHeight));
                    base.Controls.Add(this._DBParaOrder[i].ParaItem);
                    num2++;
                    if (flag2)
                    {
                        this._FirstPara = this._DBParaOrder[i].Para;
                        flag2 = false;
                    }
                }
            }
            // With nothing enabled, FirstPara becomes Non even if initUI found configured
            // parameters.
            if (flag2)
            {
                this._FirstPara = LeftTapEnum.Non;
            }
            // The height leaves a trailing gap: a menu plus two parameters gives 4g + 3h.
            this.Size = new Size(Public_Function.getReSizeLength(0x6d), ((num2 + 1) * Public_Function.getReSizeLength(height)) + (num2 * this._Menu.ControlsHeight));
            base.Invalidate();
        }

        public delegate void DelegateChange(LeftTapEnum item);

        /// <summary>
        /// Pairs a parameter with its tab and its sort key taken from ParasOrder.
        /// </summary>
        internal struct ItemsStruct
        {
            internal NewPCLink.General.SoftwareDefined.LeftTapEnum Para;
            internal int order;
            internal S_LeftItem ParaItem;
        }
    }
}
