// Filter dialog shared by the statistics page and the logbook: which tests (Active*) and which diary
// entries (ActiveD_*) are shown; only the items the system shows are offered. OK stores them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.LogBook
{
    /// <summary>
    /// Checkboxes are created only for the items the system shows, and they start unticked.
    /// setValue ticks them from the stored Active flags, and OK writes every box back through flag
    /// and saves the settings.
    /// </summary>
    public class L_Filter : Form
    {
        /// <summary>
        /// Holds one box per shown item. Insertion order is the row order, because addItem places
        /// each box from the current count.
        /// </summary>
        internal Dictionary<SoftwareDefined.LeftFilterEnum, CheckBox> _Items = new Dictionary<SoftwareDefined.LeftFilterEnum, CheckBox>();
        internal Button b_OK = new Button { DialogResult = DialogResult.OK };
        private Button b_Cancel = new Button { DialogResult = DialogResult.Cancel };

        internal L_Filter(bool logbook)
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
            this.BackColor = SoftwareDefined.color_white;
            this.Font = SoftwareDefined.font_R_12;
            // These Is/IsShow flags decide which of the ten items get a row.
            SysDefineClass.ShowParasDV p = MainForm._sysDefine.ShowParas;
            addItem(SoftwareDefined.LeftFilterEnum.BG, "S_BG_C", p.IsSHowBG);
            addItem(SoftwareDefined.LeftFilterEnum.KET, "S_KET_C", p.IsShowKET);
            addItem(SoftwareDefined.LeftFilterEnum.CHOL, "S_CHOL_C", p.IsShowCHOL);
            addItem(SoftwareDefined.LeftFilterEnum.TG, "G_TG", p.IsShowTG);
            addItem(SoftwareDefined.LeftFilterEnum.UA, "G_UA", p.IsShowUA);
            addItem(SoftwareDefined.LeftFilterEnum.LAC, "S_LAC_C", p.IsShowLAC);
            addItem(SoftwareDefined.LeftFilterEnum.Carbs, "L_Carb", p.IsCarbs);
            addItem(SoftwareDefined.LeftFilterEnum.Exercise, "S_Exercise", p.IsExercise);
            addItem(SoftwareDefined.LeftFilterEnum.Medication, "L_Medicine", p.IsMedication);
            addItem(SoftwareDefined.LeftFilterEnum.Injection, "S_Injection", p.IsInjection);
            // The buttons go 10 px under the last row. With all ten items shown, y = 15 + 10 * 35
            // + 10 = 375 and the client height is 431; with none shown, y = 25.
            int y = 15 + _Items.Count * 35 + 10;
            b_OK.Text = "OK";
            b_Cancel.Text = MainForm.rm.GetString("S_Cancel");
            this.Text = MainForm.rm.GetString("S_Filter");
            b_OK.Bounds = new Rectangle(20, y, 120, 36);
            b_Cancel.Bounds = new Rectangle(160, y, 120, 36);
            // Click writes the settings, and the button's DialogResult closes the dialog when it
            // is shown modally. Enter and Esc reach the two buttons through AcceptButton and
            // CancelButton.
            b_OK.Click += b_OK_Click;
            this.Controls.Add(b_OK);
            this.Controls.Add(b_Cancel);
            this.AcceptButton = b_OK;
            this.CancelButton = b_Cancel;
            this.ClientSize = new Size(300, y + 56);
        }

        private void addItem(SoftwareDefined.LeftFilterEnum item, string key, bool shown)
        {
            // A hidden item gets no box, so its stored flag is neither shown nor changed by OK.
            if (!shown) return;
            CheckBox cb = new CheckBox { Text = MainForm.rm.GetString(key), Location = new Point(20, 15 + _Items.Count * 35), Size = new Size(260, 30) };
            _Items.Add(item, cb);
            this.Controls.Add(cb);
        }

        /// <summary>Ticks the items that the settings show now.</summary>
        internal void setValue()
        {
            // Reads each flag without a value to set, so nothing is written here.
            foreach (KeyValuePair<SoftwareDefined.LeftFilterEnum, CheckBox> it in _Items)
                it.Value.Checked = flag(it.Key);
        }

        private void b_OK_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<SoftwareDefined.LeftFilterEnum, CheckBox> it in _Items)
                flag(it.Key, it.Value.Checked);
            // Save persists the changed flags; without it they would last only for this run.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Acts as getter and setter in one. With set null it only reads; with a value it writes
        /// that flag first and returns the value now stored. Test items map to Active* flags and
        /// diary items to ActiveD_* flags.
        /// </summary>
        private static bool flag(SoftwareDefined.LeftFilterEnum item, bool? set = null)
        {
            Properties.Settings s = Properties.Settings.Default;
            switch (item)
            {
                case SoftwareDefined.LeftFilterEnum.BG: if (set.HasValue) s.ActiveBG = set.Value; return s.ActiveBG;
                case SoftwareDefined.LeftFilterEnum.KET: if (set.HasValue) s.ActiveKET = set.Value; return s.ActiveKET;
                case SoftwareDefined.LeftFilterEnum.CHOL: if (set.HasValue) s.ActiveCHOL = set.Value; return s.ActiveCHOL;
                case SoftwareDefined.LeftFilterEnum.TG: if (set.HasValue) s.ActiveTG = set.Value; return s.ActiveTG;
                case SoftwareDefined.LeftFilterEnum.UA: if (set.HasValue) s.ActiveUA = set.Value; return s.ActiveUA;
                case SoftwareDefined.LeftFilterEnum.LAC: if (set.HasValue) s.ActiveLAC = set.Value; return s.ActiveLAC;
                case SoftwareDefined.LeftFilterEnum.Carbs: if (set.HasValue) s.ActiveD_Carbs = set.Value; return s.ActiveD_Carbs;
                case SoftwareDefined.LeftFilterEnum.Exercise: if (set.HasValue) s.ActiveD_Exercise = set.Value; return s.ActiveD_Exercise;
                case SoftwareDefined.LeftFilterEnum.Medication: if (set.HasValue) s.ActiveD_Medicine = set.Value; return s.ActiveD_Medicine;
                // Injection, and any enum value not listed above, falls to ActiveD_Injection.
                default: if (set.HasValue) s.ActiveD_Injection = set.Value; return s.ActiveD_Injection;
            }
        }
    }
}
