// The header tile (icon and caption) above one category of the new-log page.
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.Properties;

namespace NewPCLink.LogBook
{
    /// <summary>
    /// Header tile of one new-log category: a zoomed icon on the left and a white caption filling
    /// the rest, both laid out from the tile's rescaled height.
    /// </summary>
    public class L_NewLog_P_Tab : UserControl
    {
        internal enum TabEnum { Food, Exercise, Medication, Injection, HbA1c }

        private TabEnum _tab;
        private PictureBox pb_Icon = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };
        private Label lb_Text = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, ForeColor = SoftwareDefined.color_white };

        internal L_NewLog_P_Tab(TabEnum tab)
        {
            _tab = tab;
            BackColor = SoftwareDefined.color_SysBlack;
            Size = new Size(352, 60);
            Font = SoftwareDefined.font_B_20;
            Controls.Add(pb_Icon);
            Controls.Add(lb_Text);
            // Set after Size and before reloadSize, which casts Tag to UI_info and scales the size
            // it returns.
            Tag = new UI_info(this);
            reloadSize();
        }

        internal void reloadSize()
        {
            // Refreshes the image and caption as well, so a language change reaches the tile on
            // the next call.
            switch (_tab)
            {
                case TabEnum.Food: pb_Icon.Image = Resources.L_newlog_Food_E; lb_Text.Text = MainForm.rm.GetString("L_NewLog_Food"); break;
                case TabEnum.Exercise: pb_Icon.Image = Resources.L_newlog_Exercise_E; lb_Text.Text = MainForm.rm.GetString("S_Exercise"); break;
                case TabEnum.Medication: pb_Icon.Image = Resources.L_newlog_Medication_E; lb_Text.Text = MainForm.rm.GetString("L_NewLog_Medication"); break;
                case TabEnum.Injection: pb_Icon.Image = Resources.L_newlog_Injection_E; lb_Text.Text = MainForm.rm.GetString("S_Injection"); break;
                case TabEnum.HbA1c: pb_Icon.Image = Resources.L_newlog_HbA1c_E; lb_Text.Text = MainForm.rm.GetString("L_NewLog_HbA1c"); break;
            }
            Size s = Public_Function.getReSize(((UI_info)Tag).getSize());
            // The icon is a square of 2/3 of the height, inset by 1/6; the caption starts one
            // height in. At 352 x 60, the icon sits at 10,10 with size 40, and the caption sits at
            // x 60 with width 292.
            pb_Icon.Bounds = new Rectangle(s.Height / 6, s.Height / 6, s.Height * 2 / 3, s.Height * 2 / 3);
            lb_Text.Bounds = new Rectangle(s.Height, 0, s.Width - s.Height, s.Height);
            lb_Text.Font = Public_Function.getReFont(SoftwareDefined.font_B_20);
        }
    }
}
