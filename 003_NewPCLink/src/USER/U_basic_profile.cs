// The profile form of the add-user and profile pages: name, birthday, gender, height and weight with their units.
// getValue gives back the profile handed to setValue with these fields taken from the form, or null when one is invalid.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.USER
{
    /// <summary>
    /// Profile editor that edits the stUserProfile given to setValue in place.
    /// </summary>
    public class U_basic_profile : UserControl
    {
        private Label lb_Name = new Label(), lb_Birthday = new Label(), lb_Gender = new Label(), lb_Height = new Label(), lb_Weight = new Label();
        private TextBox tb_Name = new TextBox(), tb_Height = new TextBox(), tb_Weight = new TextBox();
        private MaskedDateTextBox mtb_Birthday = new MaskedDateTextBox();
        private PictureBox pb_Calendar = new PictureBox();
        private UC_Combobox2 uC_Gender = new UC_Combobox2(), uC_HeightUnit = new UC_Combobox2(), uC_WeightUnit = new UC_Combobox2();
        /// <summary>
        /// getValue writes into this object and returns it, so a valid getValue changes the
        /// caller's profile before any save.
        /// </summary>
        private stUserProfile _Profile;
        /// <summary>
        /// The current units and gender are kept here, updated by the list select events; getValue
        /// reads these and not the lists.
        /// </summary>
        private HeightUnitEnum _HeightUnit;
        private WeightUnitEnum _WeightUnit;
        private eGender _Gender;

        public U_basic_profile()
        {
            Size = new Size(656, 431);
            BackColor = Color.White;
            mtb_Birthday.Mask = "00/00/0000";
            // Overwrite mode lets digits be typed over the mask's placeholders.
            mtb_Birthday.InsertKeyMode = InsertKeyMode.Overwrite;
            mtb_Birthday.BorderStyle = tb_Name.BorderStyle = tb_Height.BorderStyle = tb_Weight.BorderStyle = BorderStyle.FixedSingle;
            pb_Calendar.BackgroundImage = Properties.Resources.U_calendar;
            pb_Calendar.BackgroundImageLayout = ImageLayout.Stretch;
            pb_Calendar.Cursor = Cursors.Hand;
            pb_Calendar.Click += pb_Calendar_Click;
            foreach (UC_Combobox2 uc in new[] { uC_Gender, uC_HeightUnit, uC_WeightUnit })
            {
                uc.setBackgroundImage(Properties.Resources.U_HeightWeight);
                uc.setText_Color(SoftwareDefined.color_black);
                uc.setFont(SoftwareDefined.font_L_18);
            }
            // Item keys are the enum's byte values as strings; the select handlers turn them back
            // with Convert.ToByte.
            uC_HeightUnit.addItem("cm", ((byte)HeightUnitEnum.cm).ToString());
            uC_HeightUnit.addItem("inch", ((byte)HeightUnitEnum.inch).ToString());
            uC_WeightUnit.addItem("kg", ((byte)WeightUnitEnum.kg).ToString());
            uC_WeightUnit.addItem("lb", ((byte)WeightUnitEnum.pound).ToString());
            uC_HeightUnit.select += HeightUnit_select;
            uC_WeightUnit.select += WeightUnit_select;
            uC_Gender.select += key => _Gender = (eGender)Convert.ToByte(key);
            // Editing the name clears the MistyRose mark set by User_repeat.
            tb_Name.TextChanged += (s, e) => tb_Name.BackColor = Color.White;
            Controls.AddRange(new Control[] { lb_Name, tb_Name, lb_Birthday, mtb_Birthday, pb_Calendar, lb_Gender, lb_Height, tb_Height, lb_Weight, tb_Weight, uC_WeightUnit, uC_HeightUnit, uC_Gender });
            Tag = new UI_info(this);
        }

        /// <summary>
        /// Fills the texts and the gender list in the current language.
        /// </summary>
        public void setCombobox()
        {
            lb_Name.Text = MainForm.rm.GetString("U_basic_name");
            lb_Birthday.Text = MainForm.rm.GetString("U_basic_Birthday");
            lb_Gender.Text = MainForm.rm.GetString("U_basic_Gender");
            lb_Height.Text = MainForm.rm.GetString("U_basic_Height");
            lb_Weight.Text = MainForm.rm.GetString("U_basic_Weight");
            // The items are cleared first so calling this again, as on a language change, does not
            // add the genders twice.
            uC_Gender.Clear_All_Item();
            uC_Gender.addItem(MainForm.rm.GetString("U_basic_Male"), ((byte)eGender.Male).ToString());
            uC_Gender.addItem(MainForm.rm.GetString("U_basic_Female"), ((byte)eGender.Female).ToString());
            uC_Gender.addItem(MainForm.rm.GetString("U_basic_Unspecified"), ((byte)eGender.Unspecified).ToString());
            reloadSize();
        }

        public void setValue(stUserProfile user)
        {
            _Profile = user;
            tb_Name.Text = user.UserID;
            tb_Name.BackColor = Color.White;
            mtb_Birthday.DateValue = user.Birthday;
            _Gender = user.Gender;
            uC_Gender.setSelect(((byte)_Gender).ToString());
            _HeightUnit = user.HeightUnit;
            _WeightUnit = user.WeightUnit;
            uC_HeightUnit.setSelect(((byte)_HeightUnit).ToString());
            uC_WeightUnit.setSelect(((byte)_WeightUnit).ToString());
            // A missing height or weight shows as an empty box; current-culture formatting matches
            // the current-culture float.TryParse in getValue.
            tb_Height.Text = user.Height.HasValue ? user.Height.Value.ToString(CultureInfo.CurrentCulture) : "";
            tb_Weight.Text = user.Weight.HasValue ? user.Weight.Value.ToString(CultureInfo.CurrentCulture) : "";
        }

        public stUserProfile getValue()
        {
            float height = 0, weight = 0;
            DateTime? birthday = mtb_Birthday.DateValue;
            // Null for an empty name, no birthday, a birthday after today, or a non-empty height
            // or weight that does not parse; "abc" fails, while an empty box passes.
            if (tb_Name.Text.Trim() == string.Empty || !birthday.HasValue || birthday.Value > DateTime.Today
                || (tb_Height.Text.Trim() != "" && !float.TryParse(tb_Height.Text, out height))
                || (tb_Weight.Text.Trim() != "" && !float.TryParse(tb_Weight.Text, out weight)))
                return null;
            // The name is stored trimmed, so "  Ann " is saved as "Ann".
            _Profile.UserID = tb_Name.Text.Trim();
            _Profile.Birthday = birthday.Value;
            _Profile.Gender = _Gender;
            // An empty box becomes null; a number is stored as typed, in the selected unit,
            // without conversion.
            _Profile.Height = tb_Height.Text.Trim() == "" ? (float?)null : height;
            _Profile.Weight = tb_Weight.Text.Trim() == "" ? (float?)null : weight;
            _Profile.HeightUnit = _HeightUnit;
            _Profile.WeightUnit = _WeightUnit;
            return _Profile;
        }

        /// <summary>
        /// Marks the name as one that another user already has.
        /// </summary>
        public void User_repeat()
        {
            tb_Name.BackColor = Color.MistyRose;
            tb_Name.Focus();
        }

        private void HeightUnit_select(string key)
        {
            HeightUnitEnum unit = (HeightUnitEnum)Convert.ToByte(key);
            // A filled box is converted from the old unit to the new one and rounded to one
            // decimal, so switching from cm to inch rewrites the number in inches.
            if (tb_Height.Text.Trim() != "" && unit != _HeightUnit)
                tb_Height.Text = Math.Round(Public_Function.chFormValue_Height(tb_Height.Text, _HeightUnit, unit), 1).ToString(CultureInfo.CurrentCulture);
            // The unit is updated after the conversion so the next switch converts from the right
            // unit.
            _HeightUnit = unit;
        }

        private void WeightUnit_select(string key)
        {
            WeightUnitEnum unit = (WeightUnitEnum)Convert.ToByte(key);
            if (tb_Weight.Text.Trim() != "" && unit != _WeightUnit)
                tb_Weight.Text = Math.Round(Public_Function.chFormValue_Weight(tb_Weight.Text, _WeightUnit, unit), 1).ToString(CultureInfo.CurrentCulture);
            _WeightUnit = unit;
        }

        private void pb_Calendar_Click(object sender, EventArgs e)
        {
            // The calendar opens at the typed birthday, or at today if none can be read; the
            // chosen date is written back into the box.
            DateTime from = mtb_Birthday.DateValue ?? DateTime.Today;
            G_MonthCalendar calendar = new G_MonthCalendar(from, from, false);
            calendar.SelectDateTime += dt => mtb_Birthday.DateValue = dt;
            calendar.ShowDialog();
        }

        /// <summary>
        /// Lays the form out at its design size scaled by MainForm.dRatioBase; the rows leave room for the open unit lists.
        /// </summary>
        public void reloadSize()
        {
            Label[] labels = { lb_Name, lb_Birthday, lb_Gender, lb_Height, lb_Weight };
            Control[] fields = { tb_Name, mtb_Birthday, uC_Gender, tb_Height, tb_Weight };
            for (int i = 0; i < labels.Length; i++)
            {
                // Rows are 70 design pixels apart, so height is at y 210 and weight at 280, the
                // same y as the unit lists placed below.
                labels[i].Bounds = new Rectangle(Public_Function.getReLocation(new Point(0, i * 70)), Public_Function.getReSize(new Size(200, 48)));
                labels[i].Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                labels[i].TextAlign = ContentAlignment.MiddleLeft;
                fields[i].Location = Public_Function.getReLocation(new Point(210, i * 70));
                fields[i].Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
                // The name box is 440 wide and the other fields 200.
                fields[i].Width = Public_Function.getReSizeLength(i == 0 ? 440 : 200);
            }
            // The birthday box is narrowed to 180 so it ends at x 390, before the calendar icon at
            // 400.
            mtb_Birthday.Width = Public_Function.getReSizeLength(180);
            pb_Calendar.Bounds = new Rectangle(Public_Function.getReLocation(new Point(400, 78)), Public_Function.getReSize(new Size(38, 32)));
            // The icon is lined up with the birthday box, not with its design y of 78.
            pb_Calendar.Top = mtb_Birthday.Top;
            foreach (UC_Combobox2 uc in new[] { uC_Gender, uC_HeightUnit, uC_WeightUnit })
                uc.reloadSize();
            uC_HeightUnit.Location = Public_Function.getReLocation(new Point(430, 210));
            uC_WeightUnit.Location = Public_Function.getReLocation(new Point(430, 280));
        }
    }
}
