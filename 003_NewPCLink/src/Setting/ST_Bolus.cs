/*
 * Lays out five rows of caption, numeric box and unit on a white panel, with an OK button and a
 * calculator picture button below it. The boxes stay empty after construction; unit_change fills
 * them from the current user's profile, converted to the BG unit in use. pb_Ok_Click validates all
 * five boxes, converts them back to stored units, saves them and calls unit_change again to show
 * what was stored. Design bounds are kept in each control's Tag, which reloadSize uses to rescale
 * the page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.Properties;

namespace NewPCLink.Setting
{
    /// <summary>
    /// Bolus settings of the current user: maximum dose (U), insulin action time (h), correction factor (BG drop per U),
    /// carb ratio (g per U) and BG target. The profile keeps the factor in mg/dL per U and the target in mg/dL x 1000
    /// (ST_Log_Bolus reads them so); in mmol/L mode both are shown and entered divided by 18.
    /// OK saves them (setUserProfile_Bolus); the calculator button opens ST_Log_Bolus through ToLogBolus.
    /// </summary>
    public class ST_Bolus : UserControl
    {
        internal delegate void changePage_Event();
        /// <summary>
        /// Raised without arguments. It is null when nothing subscribes, which the calculator
        /// handler allows for.
        /// </summary>
        internal event changePage_Event ToLogBolus;

        private Panel p_Bolus = new Panel();
        private Label l_MaxDose = new Label(), l_DIA = new Label(), l_ISF = new Label(), l_ICR = new Label(), l_Target = new Label();
        private Label l_MaxDoseUnit = new Label(), l_DIAUnit = new Label(), l_ISFUnit = new Label(), l_ICRUnit = new Label(), l_TargetUnit = new Label();
        private UC_MultipleTexbox utb_MaxDose = new UC_MultipleTexbox(), utb_DIA = new UC_MultipleTexbox(), utb_ISF = new UC_MultipleTexbox(),
            utb_ICR = new UC_MultipleTexbox(), utb_Target = new UC_MultipleTexbox();
        private PictureBox pb_Ok = new PictureBox(), pb_Calculator = new PictureBox();

        public ST_Bolus()
        {
            Name = "ST_Bolus";
            Size = new Size(1890, 729);
            p_Bolus.BackColor = SoftwareDefined.color_white;
            p_Bolus.Size = new Size(1044, 430);
            // Centred in the width to the right of a 212 px strip: 212 + (1890 - 1044 - 212) / 2 =
            // 529.
            p_Bolus.Location = new Point(212 + (Size.Width - p_Bolus.Size.Width - 212) / 2, 82);
            Label[] labels = { l_MaxDose, l_DIA, l_ISF, l_ICR, l_Target };
            Label[] units = { l_MaxDoseUnit, l_DIAUnit, l_ISFUnit, l_ICRUnit, l_TargetUnit };
            UC_MultipleTexbox[] boxes = { utb_MaxDose, utb_DIA, utb_ISF, utb_ICR, utb_Target };
            string[] names = { "utb_MaxDose", "utb_DIA", "utb_ISF", "utb_ICR", "utb_Target" };
            for (int i = 0; i < labels.Length; i++)
            {
                foreach (Label l in new[] { labels[i], units[i] })
                {
                    l.AutoSize = false;
                    l.Font = SoftwareDefined.font_L_24;
                    l.ForeColor = SoftwareDefined.color_black;
                    l.TextAlign = ContentAlignment.MiddleLeft;
                    p_Bolus.Controls.Add(l);
                }
                // Rows step 80 px from y 30. The fifth row starts at 350 and ends at 398, inside
                // the 430 px panel.
                labels[i].Location = new Point(40, 30 + i * 80);
                labels[i].Size = new Size(540, 48);
                units[i].Location = new Point(800, 30 + i * 80);
                units[i].Size = new Size(220, 48);
                boxes[i].Name = names[i];
                boxes[i].Location = new Point(600, 30 + i * 80);
                boxes[i].Size = new Size(180, 48);
                boxes[i].SetFont(SoftwareDefined.font_B_18, SoftwareDefined.color_black);
                boxes[i].SetBackColor(SoftwareDefined.color_SFGray);
                // Six characters fit values such as 123.45.
                boxes[i].SetMaxLength(6);
                boxes[i].SetPadding(8, 6, 0, 0);
                boxes[i].setType(UC_MultipleTexbox.eImputType.NumericalAnddecimal);
                boxes[i].SetError(false, null);
                p_Bolus.Controls.Add(boxes[i]);
            }

            // The buttons sit 20 px either side of the panel's centre at x 1051, so they are 40 px
            // apart.
            button(pb_Ok, "ST_OK", p_Bolus.Location.X + p_Bolus.Size.Width / 2 - Resources.ST_ok_click.Width - 20);
            button(pb_Calculator, "ST_Bolus", p_Bolus.Location.X + p_Bolus.Size.Width / 2 + 20);
            // Widened after button() took the image size; the height stays the image's.
            pb_Calculator.Size = new Size(320, pb_Ok.Height);
            pb_Ok.Click += pb_Ok_Click;
            pb_Calculator.Click += (s, e) => ToLogBolus?.Invoke();
            Controls.Add(p_Bolus);
            setLabel();
            // Runs last, so every control already has its design bounds when they are recorded.
            saveUISize();
        }

        /// <summary>A picture button with its text drawn from rm.</summary>
        private void button(PictureBox pb, string key, int x)
        {
            pb.Image = Resources.ST_ok_click;
            pb.Size = pb.Image.Size;
            pb.SizeMode = PictureBoxSizeMode.StretchImage;
            pb.Location = new Point(x, p_Bolus.Bottom + 40);
            pb.Cursor = Cursors.Hand;
            // The text is looked up at each paint, so a new language shows on the next repaint.
            pb.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, MainForm.rm.GetString(key), SoftwareDefined.font_B_18, pb.ClientRectangle,
                SoftwareDefined.color_black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            Controls.Add(pb);
        }

        private void setLabel()
        {
            string bg = Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.BG);
            l_MaxDose.Text = MainForm.rm.GetString("ST_MaxDose");
            l_DIA.Text = MainForm.rm.GetString("ST_DIA");
            l_ISF.Text = MainForm.rm.GetString("ST_ISF");
            l_ICR.Text = MainForm.rm.GetString("ST_ICR");
            l_Target.Text = MainForm.rm.GetString("ST_TG");
            l_MaxDoseUnit.Text = MainForm.rm.GetString("L_Insulin_unit");
            l_DIAUnit.Text = MainForm.rm.GetString("ST_Hour");
            l_ISFUnit.Text = bg + "/" + MainForm.rm.GetString("L_Insulin_unit");
            l_ICRUnit.Text = MainForm.rm.GetString("ST_GramPerUnit");
            l_TargetUnit.Text = bg;
        }

        /// <summary>Shows the current user's bolus settings in the current BG unit.</summary>
        internal void unit_change()
        {
            setLabel();
            // With no profile, the labels are still refreshed but the boxes keep what they showed.
            stUserProfile p = MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString());
            if (p == null)
                return;
            // Any non-zero BG_Unit means mmol/L.
            bool mmol = Settings.Default.BG_Unit != 0;
            utb_MaxDose.setValue(p.B_MaxDose.ToString());
            utb_DIA.setValue(p.B_DIA.ToString());
            utb_ICR.setValue(p.B_ICR.ToString());
            // Only the factor and target are converted: a stored factor of 54 shows as 3.
            utb_ISF.setValue(mmol ? Math.Round(p.B_ISF / 18, 1).ToString() : p.B_ISF.ToString());
            // A target of 100000 shows as 100 mg/dL, or as 100000 / 1000 / 18 = 5.55... rounded to
            // 5.6 mmol/L.
            utb_Target.setValue(mmol ? Math.Round((decimal)p.B_BGTarget / 1000 / 18, 1).ToString() : (p.B_BGTarget / 1000).ToString());
            // Clears red marks left by an earlier failed OK.
            foreach (Control c in p_Bolus.Controls)
                if (c is UC_MultipleTexbox)
                    ((UC_MultipleTexbox)c).SetError(false, null);
        }

        /// <summary>Every value must be a number above 0; the calculator divides by the factor and the ratio.</summary>
        private void pb_Ok_Click(object sender, EventArgs e)
        {
            bool ok = true;
            float[] v = new float[5];
            UC_MultipleTexbox[] boxes = { utb_MaxDose, utb_DIA, utb_ISF, utb_ICR, utb_Target };
            // Every box is checked with no early exit, so each bad one gets its mark. Parsing
            // follows the current culture's decimal separator.
            for (int i = 0; i < boxes.Length; i++)
            {
                bool valid = float.TryParse(boxes[i].getValue(), out v[i]) && v[i] > 0;
                boxes[i].SetError(!valid, valid ? "" : MainForm.rm.GetString("ST_FormatError"));
                ok &= valid;
            }
            if (ok)
            {
                if (Settings.Default.BG_Unit != 0)
                {
                    // Converts back to mg/dL: a factor of 3 becomes 54, and a target of 5.6
                    // becomes 100.8, stored as 100800.
                    v[2] *= 18;
                    v[4] *= 18;
                }
                // The arguments follow the box order: maximum dose, action time, factor, ratio,
                // target.
                ok = MainForm._DBObj.setUserProfile_Bolus(Settings.Default.UserNo.ToString(), v[0], v[1], v[2], v[3], (int)Math.Round(v[4] * 1000));
                // Reloads so the boxes show the stored values, rounded as they will be read next
                // time.
                if (ok)
                    unit_change();
            }
            // A validation failure and a failed save both show the same fail message.
            G_Tick_MessageBox g = ok ? new G_Tick_MessageBox(MainForm.rm.GetString("ST_Success"), true, G_Tick_MessageBox.AutoHide.True_1, false)
                                     : new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail") + ":" + MainForm.rm.GetString("ST_RedMark"), false, G_Tick_MessageBox.AutoHide.False_2, false);
            g.ShowDialog();
        }

        private void saveUISize()
        {
            // Only the direct children of this control and of the panel are tagged.
            foreach (Control c in Controls)
                c.Tag = new UI_info(c);
            foreach (Control c in p_Bolus.Controls)
                c.Tag = new UI_info(c);
        }

        internal void reloadSize()
        {
            setLabel();
            // The captions are refreshed first, then this control and the panel are handed to
            // UI_info.reloadPage.
            UI_info.reloadPage(this, p_Bolus);
        }
    }
}
