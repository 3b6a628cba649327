// One tile of the left tab strip: the filter menu (its icon and name) or a test's name; a click reports the tile.
using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.Statistics
{
    public class S_LeftItem : UserControl
    {
        public delegate void DelegateChange(SoftwareDefined.LeftTapEnum item);
        public event DelegateChange ClickItem;

        private SoftwareDefined.LeftTapEnum _Item;
        private Label l_Name = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.Transparent };
        /// <summary>
        /// Design size of a tile; reloadSize and ControlsHeight scale it with the Public_Function
        /// helpers.
        /// </summary>
        private const int thisWidth = 109, thisHeight = 80;

        internal S_LeftItem(SoftwareDefined.LeftTapEnum item)
        {
            _Item = item;
            this.BackColor = Color.Transparent;
            this.Cursor = Cursors.Hand;
            l_Name.ForeColor = SoftwareDefined.color_SysBlack;
            // Only the Menu tile has an icon, set at the top centre, with its text in the label's
            // middle.
            if (item == SoftwareDefined.LeftTapEnum.Menu)
            {
                l_Name.Image = Properties.Resources.L_Filter;
                l_Name.ImageAlign = ContentAlignment.TopCenter;
            }
            // The label fills the tile, so clicks land on it, and it reports the tile's own
            // LeftTapEnum value.
            l_Name.Click += (s, e) => ClickItem(_Item);
            this.Controls.Add(l_Name);
            reloadSize();
        }

        /// <summary>
        /// The scaled tile height, for use when stacking tiles.
        /// </summary>
        internal int ControlsHeight { get { return Public_Function.getReSizeLength(thisHeight); } }

        internal void reloadSize()
        {
            // The text is fetched from the resource manager again here, so calling this after a
            // language change relabels the tile.
            switch (_Item)
            {
                case SoftwareDefined.LeftTapEnum.Menu: l_Name.Text = MainForm.rm.GetString("S_Filter"); break;
                case SoftwareDefined.LeftTapEnum.BG: l_Name.Text = MainForm.rm.GetString("S_BG_C"); break;
                case SoftwareDefined.LeftTapEnum.KET: l_Name.Text = MainForm.rm.GetString("S_KET_C"); break;
                case SoftwareDefined.LeftTapEnum.CHOL: l_Name.Text = MainForm.rm.GetString("S_CHOL_C"); break;
                case SoftwareDefined.LeftTapEnum.TG: l_Name.Text = MainForm.rm.GetString("G_TG"); break;
                case SoftwareDefined.LeftTapEnum.UA: l_Name.Text = MainForm.rm.GetString("G_UA"); break;
                case SoftwareDefined.LeftTapEnum.LAC: l_Name.Text = MainForm.rm.GetString("S_LAC_C"); break;
            }
            // Size and font are scaled from the design values on every call, so repeated calls do
            // not compound the scaling.
            this.Size = Public_Function.getReSize(new Size(thisWidth, thisHeight));
            l_Name.Font = Public_Function.getReFont(SoftwareDefined.font_R_12);
        }
    }
}
