/*
 * Shows a settings page whose dropdowns and toggle edit four pending fields (_Date, _Time, _Lang,
 * _QC) that nothing saves until OK is clicked. load must run before the page is shown: it copies
 * the stored values into those fields and fills the lists with them. Each list's select event
 * overwrites its field, and picking a language also rebuilds the time list. OK writes the fields
 * back, applies a changed language to the main window, then calls load and reloadSize again so the
 * page shows what was actually stored before a success or failure box appears.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.Properties;

namespace NewPCLink.Setting
{
    /// <summary>
    /// Display settings: date format, time format, language and whether control-solution (QC) readings are shown.
    /// OK stores them in SoftwareSetting (DataBase.setDateTime / setLang / setQC, which also set Settings); a new
    /// language is applied to the whole window through MainForm.setLocalResource and reloadSize.
    /// </summary>
    public class ST_Display : UserControl
    {
        /// <summary>Values are Lang.LangNo.</summary>
        public enum LanguageEnum { German = 2, Franch = 3 }

        private Panel p_Display = new Panel();
        private Label l_Date = new Label(), l_Time = new Label(), l_Lang = new Label(), l_QC = new Label();
        private UC_Combobox2 uC_Date = new UC_Combobox2(), uC_Time = new UC_Combobox2(), uC_Lang = new UC_Combobox2();
        private PictureBox pb_QC = new PictureBox();
        private PictureBox pb_Ok = new PictureBox();
        /// <summary>
        /// These defaults are item keys of the lists and only last until load replaces them.
        /// </summary>
        private string _Date = "0", _Time = "0", _Lang = "1";
        private bool _QC;

        public ST_Display()
        {
            Name = "ST_Display";
            Size = new Size(1890, 729);
            p_Display.BackColor = SoftwareDefined.color_white;
            p_Display.Size = new Size(1044, 500);
            // Centres the panel in the width to the right of a 212-px column: 212 + (1890 - 1044 -
            // 212) / 2 = 529.
            p_Display.Location = new Point(212 + (Size.Width - p_Display.Size.Width - 212) / 2, 82);
            Label[] labels = { l_Date, l_Time, l_Lang, l_QC };
            UC_Combobox2[] lists = { uC_Date, uC_Time, uC_Lang };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = false;
                labels[i].Font = SoftwareDefined.font_L_24;
                labels[i].ForeColor = SoftwareDefined.color_black;
                labels[i].TextAlign = ContentAlignment.MiddleLeft;
                // Rows are 80 px apart, at y = 30, 110, 190 and 270; the fourth row (QC) lines up
                // with pb_QC at 30 + 3 * 80.
                labels[i].Location = new Point(40, 30 + i * 80);
                labels[i].Size = new Size(560, 48);
                p_Display.Controls.Add(labels[i]);
                // Only the first three rows get a dropdown; the QC row gets the picture-box toggle
                // instead.
                if (i < lists.Length)
                {
                    lists[i].Location = new Point(640, 30 + i * 80);
                    lists[i].Size = new Size(300, 48);
                    lists[i].BackColor = SoftwareDefined.color_white;
                    lists[i].setBackgroundImage(Resources.U_HeightWeight);
                    lists[i].setText_Color(SoftwareDefined.color_white);
                    lists[i].setFont(SoftwareDefined.font_L_14);
                    p_Display.Controls.Add(lists[i]);
                }
            }
            uC_Date.select += key => _Date = key;
            uC_Time.select += key => _Time = key;
            // The time list is rebuilt because whether 12 h is offered depends on the language
            // just chosen.
            uC_Lang.select += key => { _Lang = key; setTimeList(); };

            pb_QC.Location = new Point(640, 30 + 3 * 80);
            pb_QC.Size = Resources.U_off.Size;
            pb_QC.Cursor = Cursors.Hand;
            // Flips only the pending flag and its image; the value is stored when OK is clicked.
            pb_QC.Click += (s, e) => { _QC = !_QC; pb_QC.Image = _QC ? Resources.U_on : Resources.U_off; };
            p_Display.Controls.Add(pb_QC);

            pb_Ok.Image = Resources.ST_ok_click;
            pb_Ok.Size = pb_Ok.Image.Size;
            // Centres OK under the panel (X = 529 + (1044 - width) / 2), 40 px below its bottom
            // edge.
            pb_Ok.Location = new Point(p_Display.Location.X + (p_Display.Size.Width - pb_Ok.Size.Width) / 2, p_Display.Bottom + 40);
            pb_Ok.Cursor = Cursors.Hand;
            // The caption is fetched at every paint, so it follows the current resource language
            // without being reset.
            pb_Ok.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, MainForm.rm.GetString("ST_OK"), SoftwareDefined.font_B_18, pb_Ok.ClientRectangle,
                SoftwareDefined.color_black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            pb_Ok.Click += pb_Ok_Click;
            Controls.Add(p_Display);
            Controls.Add(pb_Ok);
            setLabel();
            saveUISize();
        }

        private void setLabel()
        {
            l_Date.Text = MainForm.rm.GetString("U_Date_format");
            l_Time.Text = MainForm.rm.GetString("U_Time_format");
            l_Lang.Text = MainForm.rm.GetString("ST_Language");
            l_QC.Text = MainForm.rm.GetString("ST_ShowQC");
        }

        /// <summary>German, French and Spanish offer only the 24-hour clock (as U_AddNewUser does).</summary>
        private static bool only24h(string sLangNo)
        {
            DataBase.Language lang = MainForm._DBObj.getLangFromLang(Convert.ToInt32(sLangNo));
            // An unknown language number gives an empty id, which matches no prefix, so both time
            // formats are offered.
            string id = lang == null ? "" : lang.LangID.ToLower();
            return id.StartsWith("de") || id.StartsWith("fr") || id.StartsWith("es");
        }

        private void setTimeList()
        {
            uC_Time.Clear_All_Item();
            uC_Time.addItem(MainForm.rm.GetString("U_Time_format_24H"), "0");
            // For a 24-hour-only language, a pending 12 h choice ("1") is forced back to "0", so
            // 12 h can never be stored for it.
            if (only24h(_Lang))
                _Time = "0";
            else
                uC_Time.addItem(MainForm.rm.GetString("U_Time_format_12H"), "1");
            uC_Time.setSelect(_Time);
        }

        /// <summary>Shows the stored settings ("0" = MM/DD/YYYY and 24 h, "1" = DD/MM/YYYY and 12 h).</summary>
        internal void load()
        {
            int iLang = Settings.Default.LangNo;
            // The current values are passed by reference, so anything the read leaves unset keeps
            // its value; iLang starts from Settings.LangNo.
            MainForm._DBObj.Read_SoftwareSetting(ref _Date, ref _Time, ref iLang, ref _QC);
            _Lang = iLang.ToString();
            setLabel();
            uC_Date.Clear_All_Item();
            uC_Date.addItem(MainForm.rm.GetString("U_Date_format_MMDDYYYY"), "0");
            uC_Date.addItem(MainForm.rm.GetString("U_Date_format_DDMMYYYY"), "1");
            uC_Date.setSelect(_Date);
            uC_Lang.Clear_All_Item();
            // Language numbers are tried from 1 to the count inclusive, and numbers that return no
            // row are skipped.
            for (int i = 1; i <= MainForm._DBObj.getLangCount(); i++)
            {
                DataBase.Language lang = MainForm._DBObj.getLangFromLang(i);
                if (lang != null)
                    uC_Lang.addItem(CultureInfo.GetCultureInfo(lang.LangID).NativeName, lang.LangNo.ToString());
            }
            uC_Lang.setSelect(_Lang);
            // This runs after _Lang is set, so the time list reflects the stored language.
            setTimeList();
            pb_QC.Image = _QC ? Resources.U_on : Resources.U_off;
        }

        /// <summary>Stores the choices; a new language reloads every page's texts.</summary>
        private void pb_Ok_Click(object sender, EventArgs e)
        {
            // The comparison must come before setLang, which updates Settings.Default.LangNo.
            bool langChanged = _Lang != Settings.Default.LangNo.ToString();
            // The single & evaluates both calls, so the QC flag is still saved when setDateTime
            // fails.
            bool ok = MainForm._DBObj.setDateTime(_Date, _Time) & MainForm._DBObj.setQC(_QC);
            if (langChanged)
            {
                ok &= MainForm._DBObj.setLang(Convert.ToInt32(_Lang));
                // Reads the LangNo that setLang has just stored, so the whole window switches to
                // the new language.
                MainForm.Default.setLocalResource(Settings.Default.LangNo);
                MainForm.Default.reloadSize();
            }
            // Reloading re-reads the stored values, so any failed write shows up as the old value.
            load();
            reloadSize();
            G_Tick_MessageBox g = ok ? new G_Tick_MessageBox(MainForm.rm.GetString("ST_Success"), true, G_Tick_MessageBox.AutoHide.True_1, false)
                                     : new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, G_Tick_MessageBox.AutoHide.True_1, false);
            g.ShowDialog();
        }

        private void saveUISize()
        {
            // Each control's layout at design size is saved in its Tag so that UI_info.reloadPage
            // can rescale from it later.
            foreach (Control c in Controls)
                c.Tag = new UI_info(c);
            foreach (Control c in p_Display.Controls)
            {
                // Picture boxes are set to stretch so their images scale along with their rescaled
                // bounds.
                if (c is PictureBox)
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                c.Tag = new UI_info(c);
            }
            pb_Ok.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        internal void reloadSize()
        {
            setLabel();
            // setLabel runs first so the rescaled labels already hold the current language's text.
            UI_info.reloadPage(this, p_Display);
        }
    }
}
