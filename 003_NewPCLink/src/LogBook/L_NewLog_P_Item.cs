/*
 * A WinForms user control for entering or editing one logbook entry of a chosen kind (HbA1c, food,
 * exercise, injection or medication): a date, a time with an AM/PM field in 12-hour mode, a
 * numeric value and, depending on the kind, a type drop-down, a name box and a note. After
 * construction, load picks the kind, fills the drop-down, sets the title and images and resets the
 * fields to now, while setValue instead fills them from an existing Log_Records. Saving goes one
 * of two ways: set validates and inserts a new Daily row, and getValue validates and writes the
 * fields back into the record given to setValue. The date and time pickers, the note dialog and
 * the drop-down report back through callbacks that update the shared fields _date, _time,
 * set_sNote and SaveValue. The constructor snapshots each control's layout into its Tag, and
 * reloadSize rescales everything from that snapshot.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.Properties;
using L_Logbook;
using NewMSChart.DataDefine;
using static NewPCLink.General.DataBase;

namespace NewPCLink.LogBook
{
    /// <summary>
    /// New Lofbook Item
    /// </summary>
    public partial class L_NewLog_P_Item : UserControl
    {
        #region Variables
        /// <summary>
        /// Item Types
        /// </summary>
        public enum ItemEnum
        {
            /// <summary>
            /// HbA1c
            /// </summary>
            HbA1cItem,
            /// <summary>
            /// Food
            /// </summary>
            FoodItem,
            /// <summary>
            /// Exercise
            /// </summary>
            ExerciseItem,
            /// <summary>
            /// Injection
            /// </summary>
            InjectionItem,
            /// <summary>
            /// Medication
            /// </summary>
            MedicationItem
        }

        /// <summary>
        /// The entry kind chosen by load; BlankCheck, HasValue, changepb and InitControls all
        /// branch on it.
        /// </summary>
        private ItemEnum _tab;

        /// <summary>
        /// The record being edited, stored by setValue and overwritten in place by getValue; it
        /// stays null for a new entry, which is how the picker handlers tell the two modes apart.
        /// </summary>
        private Log_Records _edit_data = null;

        /// <summary>
        /// The dialogs are created anew on each click and kept only in these fields; the callbacks
        /// attached to them do the real work.
        /// </summary>
        private L_Commments_Messagebox _L_Comment;
        private G_MonthCalendar _L_MonthCalendar;
        private L_TimePicker _L_TimePicker;

        /// <summary>
        /// Start values for the pickers on a new entry; SelectDate and selecttime replace them with
        /// the user's last choice, and reload resets both to now.
        /// </summary>
        private DateTime _date = DateTime.Now;
        private DateTime _time = DateTime.Now;

        /// <summary>
        /// Note text returned by the comment dialog; it is passed back into the dialog on the next
        /// open and stored as Daily.Notes by set.
        /// </summary>
        private string set_sNote;
        /// <summary>
        /// Numeric value of the drop-down's selected item, taken from its string value by
        /// changeitem; set and getValue save it as the exercise or injection type.
        /// </summary>
        private int SaveValue;
        #endregion

        /// <summary>
        /// initialize
        /// </summary>
        public L_NewLog_P_Item()
        {
            // Designer layout must exist first, since every following line changes controls it
            // creates.
            InitializeComponent();

            // Fonts come from SoftwareDefined so all logbook items look alike; title is bold 20,
            // fields light 16.
            l_Title.Font = SoftwareDefined.font_B_20;
            ucb_cb3.setFont(SoftwareDefined.font_L_16);
            ucb_cb3.Custom_Item_Height(32);
            utb_NO4.SetFont(SoftwareDefined.font_L_16, SoftwareDefined.color_black);
            utb_Type.SetFont(SoftwareDefined.font_B_16, SoftwareDefined.color_black);
            l_unit.Font = SoftwareDefined.font_L_16;
            mtb_Date.Font = SoftwareDefined.font_L_16;
            maskedTimeTextBox1.Font = SoftwareDefined.font_L_16;

            // The unit label sits over the panel's background image, so it is made transparent
            // here instead of the designer's white.
            l_unit.BackColor = Color.Transparent;
            p_Item.BackgroundImage = Resources.L_ItemBackground;
            // Sets the value box's padding, background, five-character limit and
            // numeric-with-decimal input.
            setutbType();
            ucb_cb3.Location = new Point(22, 172);
            ucb_cb3.setText_Color(SoftwareDefined.color_black);
            // Each pick in the drop-down calls changeitem, so SaveValue always tracks the visible
            // selection.
            ucb_cb3.select += new UC_Combobox2.Select_Event(changeitem);
            ucb_cb3.setTextAlign(ContentAlignment.MiddleCenter);
            utb_NO4.SetBackColor(SoftwareDefined.color_SFGray);
            utb_NO4.SetImage(Resources.L_ComboBox_E);
            // These sizes and positions replace the designer's; they are set before saveUISize so
            // that the snapshot holds them, for example mtb_Date at (69, 68) and not (75, 68).
            mtb_Date.Size = new Size(200, 0);
            mtb_Date.Location = new Point(69, 68);
            maskedTimeTextBox1.Size = new Size(160, 0);
            maskedTimeTextBox1.Location = new Point(69, 126);
            l_Title.MinimumSize = new System.Drawing.Size(298, 0);
            l_Title.TextAlign = ContentAlignment.MiddleCenter;
            mtb_symbol.Font = SoftwareDefined.font_L_16;
            // "LL" takes exactly two letters; KeyPress and the mask's ">" upper-case them so they can
            // match H_AM or H_PM (Mono's MaskedTextBox ignores a KeyChar changed in KeyPress).
            mtb_symbol.Mask = ">LL";
            // PromptChar '_' shows the two open letter slots while the box is empty.
            mtb_symbol.ValidatingType = typeof(string);
            mtb_symbol.PromptChar = '_';
            mtb_symbol.BorderStyle = BorderStyle.None;
            mtb_symbol.TextAlign = HorizontalAlignment.Center;
            // Selects the whole AM/PM text on entry so typing replaces both letters at once.
            mtb_symbol.Enter += MaskedTextBox_SelectAllOnEnter;
            mtb_symbol.Size = new System.Drawing.Size(40, 0);
            // Placed 110 pixels right of the time box on the same row, for example at (179, 126)
            // with the time box at (69, 126).
            mtb_symbol.Location = new Point(maskedTimeTextBox1.Location.X + 110, maskedTimeTextBox1.Location.Y);
            // Brought forward so the AM/PM box and the icon draw above the picture-box backgrounds
            // they overlap.
            mtb_symbol.BringToFront();
            pb_Icon.BringToFront();
            utb_NO4.SetPadding(10, 12, 10, 0);
            // Must stay last: it records the current location, size and font of every control as
            // the base values for reloadSize.
            saveUISize();
        }

        /// <summary>
        /// Control is reset to default.
        /// </summary>
        public void reload()
        {
            // Resets the form to a fresh entry at the current moment; load calls it after
            // changepb, and its fields are cleared here.
            mtb_Date.DateValue = DateTime.Now;
            _date = DateTime.Now;
            _time = DateTime.Now;
            // TimeFormat "1" is 12-hour mode, where the AM/PM box is shown and filled; any other
            // value hides it.
            if (Settings.Default.TimeFormat == "1")
            {
                DateTime dtNow = DateTime.Now;
                maskedTimeTextBox1.DateValue = DateTime.Now;
                // The 24-hour hour decides AM or PM: "09" gives H_AM, "12" or later gives H_PM.
                if (Convert.ToInt32(dtNow.ToString("HH")) < 12)
                    mtb_symbol.Text = MainForm.rm.GetString("H_AM");
                else
                    mtb_symbol.Text = MainForm.rm.GetString("H_PM");
                mtb_symbol.Visible = true;
            }
            else
            {
                maskedTimeTextBox1.DateValue = DateTime.Now;
                mtb_symbol.Visible = false;
            }
            utb_Type.setValue(string.Empty);
            utb_NO4.setValue(string.Empty);
            // Clearing the note here and restoring the plain note image below keeps a previous
            // entry's note from carrying over.
            set_sNote = string.Empty;
            utb_Type.SetError(false, null);
            utb_NO4.SetError(false, null);

            pb_Commend.Image = Resources.L_Modify_E;
        }

        /// <summary>
        /// Select item changed event
        /// </summary>
        /// <param name="s">item value</param>
        private void changeitem(string s)
        {
            // Throws FormatException if the item value is not a number; InitControls and changepb
            // only use "0" to "4".
            SaveValue = Convert.ToInt32(s);
        }
        // 事件处理方法
        private void MaskedTextBox_SelectAllOnEnter(object sender, EventArgs e)
        {
            // Only hooked to mtb_symbol, so the cast holds.
            MaskedTextBox maskedTextBox = (MaskedTextBox)sender; // 将sender转换为MaskedTextBox类型
            // BeginInvoke queues SelectAll to run after the current focus message is handled, so
            // the selection is applied once the Enter event has finished.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                maskedTextBox.SelectAll();
            }));
         }
        /// <summary>
        /// Item initialize
        /// </summary>
        /// <param name="Item_Tab">Control Type eg.Food,Exercise,Medication,Injection,HbA1c</param>
        public void load(ItemEnum Item_Tab)
        {
            // The order matters: InitControls fills the drop-down before changepb selects an item
            // in it, and reload then clears the values.
            _tab = Item_Tab;
            InitControls(true);
            changepb();
            reload();
            // Clears an error mark on the value box left from an earlier save attempt.
            utb_Type.SetError(false, null);
        }
        /// <summary>
        /// Type on Initialize
        /// </summary>
        private void setutbType()
        {
            // Up to five characters of numbers and a decimal point, for example "12.5".
            utb_Type.SetPadding(5, 10, 0, 0);
            utb_Type.SetBackColor(SoftwareDefined.color_SFGray);
            utb_Type.SetMaxLength(5);
            utb_Type.setType(UC_MultipleTexbox.eImputType.NumericalAnddecimal);
        }

        /// <summary>
        /// Set Item data
        /// </summary>
        /// <param name="edit_data">log record</param>
        internal void setValue(Log_Records edit_data)
        {
            // Kept so getValue can write the edited fields back into this same object.
            _edit_data = edit_data;
        
            // Both branches set the same value; the date text format is left to mtb_Date.
            if (Settings.Default.DateFormat == "0")
            {
                mtb_Date.DateValue = edit_data.dateTime;
            }
            else
            {
                mtb_Date.DateValue = edit_data.dateTime;
            }
            
            // In 12-hour mode the box gets "hh" text and the AM/PM box the half: 15:40 shows as
            // "03:40" with H_PM, 00:15 as "12:15" with H_AM.
            if (Settings.Default.TimeFormat == "1")
            {
                maskedTimeTextBox1.Text = edit_data.dateTime.ToString("hh:mm");
                if (Convert.ToInt32(edit_data.dateTime.ToString("HH")) < 12)
                    mtb_symbol.Text = MainForm.rm.GetString("H_AM");
                else
                    mtb_symbol.Text = MainForm.rm.GetString("H_PM");
            }
            else
            {
                maskedTimeTextBox1.Text = edit_data.dateTime.ToString("HH:mm");
            }
            // The stored value is shown through its default ToString text.
            utb_Type.setValue(edit_data.DailyValue.ToString());

            // Only exercise and insulin records set the drop-down, and only insulin and medication
            // records fill the name box; HbA1c and carbs need nothing more.
            switch (edit_data.dailyType)
            {
                case DailyTypeEnum.HbA1c:

                    break;
                case DailyTypeEnum.Carbs:

                    break;
                case DailyTypeEnum.Exercise:
                    ucb_cb3.setSelect(((int)edit_data.exerciseTyp).ToString());
                    // Called directly so SaveValue matches the record even if the user never
                    // touches the drop-down.
                    changeitem(((int)edit_data.exerciseTyp).ToString());
                    break;
                case DailyTypeEnum.Insulin:
                    ucb_cb3.setSelect(((int)edit_data.injectType).ToString());
                    changeitem(((int)edit_data.injectType).ToString());
                    utb_NO4.setValue(_edit_data.medicationName);
                    break;
                case DailyTypeEnum.MedicationName:
                    utb_NO4.setValue(_edit_data.medicationName);
                    break;
            }
            // The note button is hidden while editing, so the record's note is not changed through
            // this control.
            pb_Commend.Visible = false;
        }

        /// <summary>
        /// Gets the Item data
        /// </summary>
        /// <returns>Data or Empty </returns>
        internal Log_Records getValue()
        {
            // Returns null, with the blank fields marked, when a required field is empty;
            // otherwise it needs a prior setValue because it writes into _edit_data.
            if (BlankCheck() == false)
                return null;

            // The value text is parsed as a float, so "12.5" becomes 12.5f.
            _edit_data.DailyValue = Convert.ToSingle(utb_Type.getValue());
           
            // Takes the date part from the date box; the next block replaces the hour and minute.
            // A null DateValue makes .Value throw InvalidOperationException.
            _edit_data.dateTime = mtb_Date.DateValue.Value;

            if (Settings.Default.TimeFormat == "1")
            {
                // In 12-hour mode the hour 01-12 is taken with mtb_symbol: 12 AM is 00, 03 PM is 15.
                DateTime dt = DateTime.ParseExact(maskedTimeTextBox1.Text, "hh:mm", null);
                // For example "12:30" with H_PM gives 12 % 12 + 12 = 12, so 12:30 in 24-hour time.
                int hour = dt.Hour % 12 + (mtb_symbol.Text == MainForm.rm.GetString("H_PM") ? 12 : 0);
                // Seconds are always set to zero, since the boxes only hold hours and minutes.
                _edit_data.dateTime = new DateTime(_edit_data.dateTime.Year, _edit_data.dateTime.Month, _edit_data.dateTime.Day, hour, dt.Minute, 0);
            }
            else
            {
                // In 24-hour mode the text is read directly, "18:05" giving hour 18 and minute 5.
                DateTime dt = DateTime.ParseExact(maskedTimeTextBox1.Text, "HH:mm", null);
                _edit_data.dateTime = new DateTime(_edit_data.dateTime.Year, _edit_data.dateTime.Month, _edit_data.dateTime.Day, dt.Hour, dt.Minute, 0);
            }

            // Mirrors setValue: the drop-down value and name are written back only for the kinds
            // that show those controls.
            switch (_edit_data.dailyType)
            {
                case DailyTypeEnum.HbA1c:

                    break;
                case DailyTypeEnum.Carbs:

                    break;
                case DailyTypeEnum.Exercise:
                    // SaveValue is the type setValue selected or the user picked since.
                    _edit_data.exerciseTyp = (ExerciseTypeEnum)((int)SaveValue);
                    break;
                case DailyTypeEnum.Insulin:
                    // Insulin records take both the drop-down type and the name box text.
                    _edit_data.injectType = (InjectionTypeEnum)((int)SaveValue);
                    _edit_data.medicationName = utb_NO4.getValue();
                    break;
                case DailyTypeEnum.MedicationName:
                    _edit_data.medicationName = utb_NO4.getValue();
                    break;
            }
            return _edit_data;
        }

        /// <summary>
        /// Determined whether the Item has data
        /// </summary>
        /// <returns>true:Have data,false:empty</returns>
        internal bool HasValue()
        {
            // Reports whether the user typed anything: the value box for food, exercise and HbA1c,
            // or either the value or the name box for medication and injection.
            switch (_tab)
            {
                case ItemEnum.FoodItem:
                    if (utb_Type.getValue() != string.Empty)
                        return true;
                    else
                        return false;
                case ItemEnum.ExerciseItem:
                    if (utb_Type.getValue() != string.Empty)
                        return true;
                    else
                        return false;
                case ItemEnum.MedicationItem:
                    if (utb_Type.getValue() != string.Empty || utb_NO4.getValue() != string.Empty)
                        return true;
                    else
                        return false;
                case ItemEnum.InjectionItem:
                    if (utb_Type.getValue() != string.Empty || utb_NO4.getValue() != string.Empty)
                        return true;
                    else
                        return false;
                case ItemEnum.HbA1cItem:
                    if (utb_Type.getValue() != string.Empty)
                        return true;
                    else
                        return false;
                // Any other value counts as holding data.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Check if data is empty
        /// </summary>
        /// <returns>true:Have data,false:empty</returns>
        internal bool BlankCheck()
        {
            // Errors from a previous check are cleared first so only the fields empty now stay
            // marked.
            utb_NO4.SetError(false, null);
            utb_Type.SetError(false, null);

            switch (_tab)
            {
                case ItemEnum.FoodItem:
                    if (utb_Type.getValue() == string.Empty)
                    {
                        TypeBlank();
                        return false;
                    }
                    else
                    {
                        utb_Type.SetError(false, null);
                    }
                    break;
                case ItemEnum.ExerciseItem:
                    if (utb_Type.getValue() == string.Empty)
                    {
                        TypeBlank();
                        return false;
                    }
                    else
                    {
                        utb_Type.SetError(false, null);
                    }
                    break;
                case ItemEnum.MedicationItem:
                    // Both fields are tested separately before returning, so when both are empty
                    // both show an error at once instead of one per attempt.
                    if (utb_Type.getValue() == string.Empty || utb_NO4.getValue() == string.Empty)
                    {
                        if (utb_Type.getValue() == string.Empty)
                            TypeBlank();
                        if (utb_NO4.getValue() == string.Empty)
                            utbBlank();
                        return false;
                    }
                    else
                    {
                        utb_NO4.SetError(false, null);
                        utb_Type.SetError(false, null);
                    }
                    break;
                case ItemEnum.InjectionItem:
                    if (utb_Type.getValue() == string.Empty || utb_NO4.getValue() == string.Empty)
                    {
                        if (utb_Type.getValue() == string.Empty)
                            TypeBlank();
                        if (utb_NO4.getValue() == string.Empty)
                            utbBlank();
                        return false;
                    }
                    else
                    {
                        utb_NO4.SetError(false, null);
                        utb_Type.SetError(false, null);
                    }
                    break;
                case ItemEnum.HbA1cItem:
                    if (utb_Type.getValue() == string.Empty)
                    {
                        TypeBlank();
                        return false;
                    }
                    else
                    {
                        utb_Type.SetError(false, null);
                    }
                    break;
            }
            // Reached when every required field for the current kind holds text.
            return true;// Don't have to check
        }

        /// <summary>
        ///The value text box to determine whether the text is empty
        /// </summary>
        internal void TypeBlank()
        {
            // Marks the value box with the localized ST_Blank message.
            utb_Type.SetError(true, MainForm.rm.GetString("ST_Blank"));
        }

        /// <summary>
        /// The value text box to determine whether the text is empty
        /// </summary>
        internal void utbBlank()
        {
            // Same error, shown on the name box used by medication and injection items.
            utb_NO4.SetError(true, MainForm.rm.GetString("ST_Blank"));
        }

        /// <summary>
        /// Cancel the text field error is empty
        /// </summary>
        internal void BlankDispose()
        {
            // Removes both error marks; set calls it after a successful check.
            utb_NO4.SetError(false, null);
            utb_Type.SetError(false, null);
        }

        /// <summary>
        /// Replace the represent image and text
        /// </summary>
        private void changepb()
        {
            // Sets which controls each kind shows, plus its title, images and initial selection;
            // reloadSize also calls it, so it resets the drop-down selection there too.
            switch (_tab)
            {
                case ItemEnum.FoodItem:
                    // Food shows only date, time, value and note; the drop-down and name box are
                    // hidden.
                    ucb_cb3.Visible = false;
                    utb_NO4.Visible = false;
                    l_Title.Text = MainForm.rm.GetString("L_NewLog_Food");
                    pb_Icon.Image = Resources.L_newlog_Food_E;
                    pb_Commend.Image = Resources.L_Modify_E;
                    pb_cb1.Image = Resources.L_ComboBox_E;
                    pb_cb2.Image = Resources.L_ComboBox_E;
                    pb_Clendar.Image = Resources.L_Calendar;
                    pb_Time.Image = Resources.L_Time;
                    pb_cb1.Enabled = true;
                    pb_cb2.Enabled = true;
                    pb_Commend.Enabled = true;
                    utb_Type.Enabled = true;
                    break;
                case ItemEnum.ExerciseItem:
                    l_Title.Text = MainForm.rm.GetString("S_Exercise");
                    ucb_cb3.Visible = true;
                    utb_NO4.Visible = false;
                    // Exercise starts on item value "1"; changeitem is called too, so SaveValue is
                    // 1 before any user pick.
                    ucb_cb3.setSelect("1");
                    changeitem("1");
                    utb_NO4.Visible = false;
                    pb_Icon.Image = Resources.L_newlog_Exercise_E;
                    pb_Commend.Image = Resources.L_Modify_E;
                    pb_cb1.Image = Resources.L_ComboBox_E;
                    pb_cb2.Image = Resources.L_ComboBox_E;
                    ucb_cb3.setBackgroundImage(Resources.L_ComboBox_E_C);
                    pb_Clendar.Image = Resources.L_Calendar;
                    pb_Time.Image = Resources.L_Time;
                    pb_cb1.Enabled = true;
                    pb_cb2.Enabled = true;
                    ucb_cb3.Enabled = true;
                    pb_Commend.Enabled = true;
                    utb_Type.Enabled = true;
                    break;
                // Medication shows the name box but not the drop-down; InitControls moved the name
                // box into the drop-down's place.
                case ItemEnum.MedicationItem:
                    l_Title.Text = MainForm.rm.GetString("L_NewLog_Medication");
                    ucb_cb3.Visible = false;
                    utb_NO4.Visible = true;
                    pb_Icon.Image = Resources.L_newlog_Medication_E;
                    pb_Commend.Image = Resources.L_Modify_E;
                    pb_cb1.Image = Resources.L_ComboBox_E;
                    pb_cb2.Image = Resources.L_ComboBox_E;
                    ucb_cb3.setBackgroundImage(Resources.L_ComboBox_E_C);
                    pb_Clendar.Image = Resources.L_Calendar;
                    pb_Time.Image = Resources.L_Time;
                    pb_cb1.Enabled = true;
                    pb_cb2.Enabled = true;
                    utb_NO4.Enabled = true;
                    pb_Commend.Enabled = true;
                    utb_Type.Enabled = true;
                    break;
                case ItemEnum.InjectionItem:
                    l_Title.Text = MainForm.rm.GetString("S_Injection");
                    ucb_cb3.Visible = true;
                    utb_NO4.Visible = true;
                    // Injection starts on item value "0" and shows both the drop-down and the name
                    // box.
                    ucb_cb3.setSelect("0");
                    changeitem("0");
                    pb_Icon.Image = Resources.L_newlog_Injection_E;
                    pb_Commend.Image = Resources.L_Modify_E;
                    pb_cb1.Image = Resources.L_ComboBox_E;
                    pb_cb2.Image = Resources.L_ComboBox_E;
                    ucb_cb3.setBackgroundImage(Resources.L_ComboBox_E_C);
                    pb_Clendar.Image = Resources.L_Calendar;
                    pb_Time.Image = Resources.L_Time;
                    pb_cb1.Enabled = true;
                    pb_cb2.Enabled = true;
                    ucb_cb3.Enabled = true;
                    utb_NO4.Enabled = true;
                    pb_Commend.Enabled = true;
                    utb_Type.Enabled = true;
                    break;
                // HbA1c, like food, needs only the value box.
                case ItemEnum.HbA1cItem:
                    l_Title.Text = MainForm.rm.GetString("L_NewLog_HbA1c");
                    ucb_cb3.Visible = false;
                    utb_NO4.Visible = false;
                    pb_Icon.Image = Resources.L_newlog_HbA1c_E;
                    pb_Commend.Image = Resources.L_Modify_E;
                    pb_cb1.Image = Resources.L_ComboBox_E;
                    pb_cb2.Image = Resources.L_ComboBox_E;
                    pb_Clendar.Image = Resources.L_Calendar;
                    pb_Time.Image = Resources.L_Time;
                    pb_cb1.Enabled = true;
                    pb_cb2.Enabled = true;
                    pb_Commend.Enabled = true;
                    utb_Type.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Select item initialize 
        /// </summary>
        /// <param name="bTag">--</param>
        private void InitControls(bool bTag)
        {
            // Items are cleared first so repeated calls from load and reloadSize don't add the
            // list twice.
            ucb_cb3.Clear_All_Item();
            switch (_tab)
            {    
                case ItemEnum.FoodItem:
                    l_unit.Text = MainForm.rm.GetString("L_grams");
                    break;
                case ItemEnum.ExerciseItem:
                    // Exercise adds three items with the values "0", "1" and "2", each labelled by
                    // the L_Exercise_n text.
                    for (int i = 0; i < 3; i++)
                        ucb_cb3.addItem(MainForm.rm.GetString("L_Exercise_" + i.ToString()), i.ToString());
                    l_unit.Text = MainForm.rm.GetString("L_mins");
                    break;
                case ItemEnum.MedicationItem:
                    // Only load passes true: the name box moves to the drop-down's recorded base
                    // location and its snapshot is replaced, so reloadSize later scales it from
                    // there. This needs ucb_cb3.Tag, which saveUISize set in the constructor.
                    if (bTag == true)
                    {
                        utb_NO4.Location = ((UI_info)ucb_cb3.Tag).getLocalPoint();
                        utb_NO4.Tag = new UI_info(utb_NO4);
                    }
                    l_unit.Text = MainForm.rm.GetString("ST_Unit_s");
                    break;
                case ItemEnum.InjectionItem:
                    // Injection adds values 0, 1, 2 and 4; value 3 is skipped, so it can never be
                    // chosen.
                    for (int i = 0; i < 5; i++)
                    {
                        if (i == 3) continue;
                        else
                            ucb_cb3.addItem(MainForm.rm.GetString("L_Injection_" + i.ToString()), i.ToString());
                    }
                    l_unit.Text = MainForm.rm.GetString("L_Insulin_unit");
                    break;
                case ItemEnum.HbA1cItem:
                    l_unit.Text = MainForm.rm.GetString("S_Unit_4");
                    break;
            }
        }

        /// <summary>
        /// Remarks button clicked
        /// </summary>
        /// <param name="sender">--</param>
        /// <param name="e">--</param>
        private void pb_comment_Click(object sender, EventArgs e)
        {
            // Opens a modal note editor holding up to 100 characters and preloaded with the
            // current note; the comment callback receives the result.
            _L_Comment = new L_Commments_Messagebox();
            _L_Comment.Comment += new L_Commments_Messagebox.Comment_Event(comment);
            _L_Comment.SetTextLength(100);
            _L_Comment.setNote = set_sNote;
            _L_Comment.SetValue();
            // ShowDialog blocks until the dialog closes, which is why the callback is attached
            // beforehand.
            _L_Comment.ShowDialog();
        }

        /// <summary>
        /// Date button clicked
        /// </summary>
        /// <param name="sender">--</param>
        /// <param name="e">--</param>
        private void pb_cb1_Click(object sender, EventArgs e)
        {
            // Wired to the calendar icon. When editing it always opens on the record's stored
            // date, otherwise on _date, the last pick or now.
            if (_edit_data == null)
                _L_MonthCalendar = new G_MonthCalendar(_date, _date, false);
            else
                _L_MonthCalendar = new G_MonthCalendar(_edit_data.dateTime, _edit_data.dateTime, false);
            _L_MonthCalendar.SelectDateTime += new G_MonthCalendar.SelectDateTime_Event(SelectDate);
            _L_MonthCalendar.ShowDialog();
        }

        /// <summary>
        /// Date chose
        /// </summary>
        /// <param name="dt">DateTime time</param>
        private void SelectDate(DateTime dt)
        {
            // Updates both the visible date and _date, so the next open of a new entry's calendar
            // starts on this date.
            mtb_Date.DateValue = dt;
            _date = dt;
        }

        /// <summary>
        /// Time button clicked
        /// </summary>
        /// <param name="sender">--</param>
        /// <param name="e">--</param>
        private void pb_cb2_Click(object sender, EventArgs e)
        {
            // Wired to the clock icon. It opens on the edited record's time, or on _time for a new
            // entry.
            if (_edit_data != null)
                _L_TimePicker = new L_TimePicker(_edit_data.dateTime);
            else
                _L_TimePicker = new L_TimePicker(_time);
            _L_TimePicker.SelectTime += new L_TimePicker.SelectTime_Event(selecttime);
            _L_TimePicker.ShowDialog();
        }

        /// <summary>
        /// Time chose
        /// </summary>
        /// <param name="_dt">DateTime time</param>
        private void selecttime(DateTime _dt)
        {
            // The picker returns a full DateTime; only its hour and minute reach the time box.
            if (Settings.Default.TimeFormat == "1")
            {
                // The 24-hour hour is moved to 12-hour text: 13:05 shows as 01:05 PM, 12:xx as
                // 12:xx PM and 00:xx as 12:xx AM.
                if (Convert.ToInt32(_dt.ToString("HH")) >= 12)
                {
                    // For example 23:59 gives 23 - 12 = 11, shown as "11:59" with H_PM.
                    maskedTimeTextBox1.Text = (_dt.Hour > 12 ? _dt.Hour - 12 : _dt.Hour).ToString("00") + ":" + _dt.Minute.ToString("00");
                    mtb_symbol.Text = MainForm.rm.GetString("H_PM");
                }
                else
                {
                    // For example 07:03 shows as "07:03" with H_AM.
                    maskedTimeTextBox1.Text = (_dt.Hour == 0 ? 12 : _dt.Hour).ToString("00") + ":" + _dt.Minute.ToString("00");
                    mtb_symbol.Text = MainForm.rm.GetString("H_AM");
                }
                _time = _dt;
                mtb_symbol.Visible = true;
            }
            else
            {
                // In 24-hour mode the text comes from Public_Function.getTimeTrans and the AM/PM
                // box is hidden.
                maskedTimeTextBox1.Text = Public_Function.getTimeTrans(_dt);
                mtb_symbol.Visible = false;
                _time = _dt;
            }
        }

        /// <summary>
        /// Remarks chose
        /// </summary>
        /// <param name="sNote">Message string</param>
        private void comment(string sNote)
        {
            // The note is kept even when blank; only non-blank text switches the button to the
            // changed-note image.
            set_sNote = sNote;
            if (sNote != null && sNote.Trim() != string.Empty)
            {
                pb_Commend.Image = Resources.L_NoteChange;
            }
            else
            {
                pb_Commend.Image = Resources.L_Modify_E;
            }
        }

        /// <summary>
        /// Display box confirm blank value
        /// </summary>
        /// <returns></returns>
        public bool mtbcheck()
        {
            // All three boxes must pass: time, date, then the AM/PM text. The third check always
            // passes when TimeFormat is "0".
            if (TimeValidate(maskedTimeTextBox1) && DateValidate(mtb_Date) && IsValidDate(mtb_symbol))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Into the database control item
        /// </summary>
        /// <param name="Type">Control Type eg.Food,Exercise,Medication,Injection,HbA1c</param>
        /// <returns>Prepare to write up or not</returns>
        public bool set(ItemEnum Type)
        {
            // Writes a new Daily row only when the required fields hold text and the date, time
            // and AM/PM boxes pass; otherwise nothing is written and false is returned.
            if (BlankCheck() && mtbcheck())
            {
                this.BlankDispose();
                Daily dy = new Daily();
                dy.UserNo = Settings.Default.UserNo;
                // The date text is split on '/' or '.' into three parts, whose order depends on
                // DateFormat.
                String[] sDate = mtb_Date.Text.Split('/', '.');

                if (Settings.Default.DateFormat == "0")
                {
                    // "0" means month first: "03/15/2024" gives "2024.03.15".
                    string str = sDate[2] + "." + sDate[0] + "." + sDate[1];
                    dy.mDate = str; //mm.dd.yyyy
                }
                else
                {
                    // Otherwise day first: "15/03/2024" also gives "2024.03.15".
                    string str = sDate[2] + "." + sDate[1] + "." + sDate[0];
                    dy.mDate = str; //dd.mm.yyyy
                }
                String[] sTime = maskedTimeTextBox1.Text.Split(':', '.');
                // The stored time is always 24-hour "HH:mm:00", so in 12-hour mode the AM/PM text
                // is folded in.
                if (Settings.Default.TimeFormat == "1")
                {
                    if (mtb_symbol.Text == MainForm.rm.GetString("H_AM"))
                    {
                        // AM turns "12" into "00", so "12:20" AM is stored as "00:20:00" and
                        // "09:05" AM as "09:05:00".
                        string stime = (sTime[0] == "12" ? "00" : sTime[0]) + ":" + sTime[1] + ":00";
                        dy.mTime = stime;
                    }
                    else
                    {
                        // PM keeps 12 as it is and adds 12 to other hours: "12:10" PM is
                        // "12:10:00" and "03:30" PM is "15:30:00".
                        if (Convert.ToInt32(sTime[0]) == 12)
                        {
                            string stime = sTime[0] + ":" + sTime[1] + ":00";
                            dy.mTime = stime;
                        }
                        else
                        {
                            string stime = (Convert.ToInt32(sTime[0]) + 12).ToString() + ":" + sTime[1] + ":00";
                            dy.mTime = stime;
                        }
                    }
                }
                else
                {
                    string stime = sTime[0] + ":" + sTime[1] + ":00";
                    dy.mTime = stime;
                }
                // The kind is stored as the enum's position: HbA1cItem 0, FoodItem 1, ExerciseItem
                // 2, InjectionItem 3, MedicationItem 4.
                dy.DailyType = ((int)Type).ToString();
                // The value is only parsed when present; an empty box leaves mValue at its
                // default.
                if (utb_Type.getValue() != string.Empty)
                {
                    dy.mValue = Convert.ToSingle(utb_Type.getValue());
                }
                // Each kind adds its own fields and sets its ActiveD or ActiveA1C flag in
                // Settings.
                if (Type == ItemEnum.InjectionItem)
                {
                    dy.InjectType = SaveValue.ToString();
                    dy.MedicationName = utb_NO4.getValue();
                    Settings.Default.ActiveD_Injection = true;
                }
                if (Type == ItemEnum.ExerciseItem)
                {
                    dy.ExerciseMode = SaveValue.ToString();
                    Settings.Default.ActiveD_Exercise = true;
                }
                if (Type == ItemEnum.MedicationItem)
                {
                    dy.MedicationName = utb_NO4.getValue();
                    Settings.Default.ActiveD_Medicine = true;
                }
                if (Type == ItemEnum.FoodItem)
                {
                    Settings.Default.ActiveD_Carbs = true;
                }
                if (Type == ItemEnum.HbA1cItem)
                {
                    Settings.Default.ActiveA1C = true;
                }
                // The note comes from the comment dialog, or is empty after reload.
                dy.Notes = set_sNote;
                // The row goes to the shared database object on MainForm; set returns true once
                // this call returns.
                MainForm._DBObj.Insert_DailyRecord(dy); //insert data
                return true;
            }
            return false;
        }

        /// <summary>
        /// Time null check
        /// </summary>
        /// <param name="dateTextBox">date textbox</param>
        /// <returns>true:is not empty;false:empty</returns>
        private bool TimeValidate(MaskedTimeTextBox dateTextBox)
        {
            // Separators are removed, so text made only of ':' or '.' counts as empty.
            string str = dateTextBox.Text.Replace(":", "").Trim();
            str = str.Replace(".", "").Trim();
            // Passes only if the box's own IsValidDate check succeeds and some digits remain after
            // stripping.
            if (dateTextBox.IsValidDate(dateTextBox))
            {
                if (String.IsNullOrEmpty(str) || str == "")
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Date null check
        /// </summary>
        /// <param name="dateTextBox">maskdatetextbox</param>
        /// <returns>true:is not empty;false:empty</returns>
        private bool DateValidate(MaskedDateTextBox dateTextBox)
        {
            // Same rule as TimeValidate, with '/' and '-' as the stripped separators.
            string str = dateTextBox.Text.Replace("/", "").Trim();
            str = str.Replace("-", "").Trim();
            if (dateTextBox.IsValidDate(dateTextBox))
            {
                if (String.IsNullOrEmpty(str) || str == "")
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Symbol check
        /// </summary>
        /// <param name="dateTextBox">maskdtextbox</param>
        /// <returns>true:combination a and P;false:not</returns>
        private bool IsValidDate(MaskedTextBox dateTextBox)
        {
            // Checks the AM/PM text against the settings: with TimeFormat "0" anything passes;
            // with "1" it must equal the localized H_AM or H_PM exactly; any other setting with
            // non-empty text fails.
            string str = dateTextBox.Text.Trim();
            if (Settings.Default.TimeFormat != "0" && (String.IsNullOrEmpty(str) || str == ""))
            {
                return false;
            }
            else if ((Settings.Default.TimeFormat == "1" && dateTextBox.Text == MainForm.rm.GetString("H_AM"))
                || (Settings.Default.TimeFormat == "1" && dateTextBox.Text == MainForm.rm.GetString("H_PM"))
                || Settings.Default.TimeFormat == "0")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stored in the label height and width of
        /// </summary>
        private void saveUISize()
        {
            // Snapshots this control's own layout, then every direct child and every child of a
            // panel, as the base values that reloadSize scales.
            this.Tag = new UI_info(this);
            foreach (Control item in Controls)
            {
                // Picture boxes are set to stretch so their images fill the new size after
                // rescaling.
                if (item is PictureBox)
                {
                    (item as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
                    (item as PictureBox).BackgroundImageLayout = ImageLayout.Stretch;
                }
                else if (item is Panel)
                {
                    foreach (Control item2 in item.Controls)
                    {
                        if (item2 is PictureBox)
                        {
                            (item2 as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
                            (item2 as PictureBox).BackgroundImageLayout = ImageLayout.Stretch;
                        }
                        // Each panel child gets its own snapshot in Tag; the panel itself is
                        // recorded below like any direct child.
                        UI_info inf2 = new UI_info(item2);
                        item2.Tag = inf2;
                    }
                }
                UI_info inf = new UI_info(item);
                item.Tag = inf;
            }
        }

        /// <summary>
        /// Restore size width and height
        /// </summary>
        internal void reloadSize()
        {
            // Rebuilds the drop-down and images first; false keeps the name box where the earlier
            // load put it.
            InitControls(false);
            changepb();
            // Size and location are scaled from the constructor's snapshot by the Public_Function
            // helpers, never from the current values, so repeated calls don't compound.
            this.Size = Public_Function.getReSize(((UI_info)Tag).getSize());
            this.Location = Public_Function.getReLocation(((UI_info)Tag).getLocalPoint());
            foreach (Control item in Controls)
            {
                if (item is Panel)
                {
                    (item as Panel).BackgroundImageLayout = ImageLayout.Stretch;
                    // Each panel child is scaled from its own snapshot; the custom text boxes and
                    // drop-down also resize their insides.
                    foreach (Control item2 in item.Controls)
                    {
                        if (item2 is UC_MultipleTexbox)
                        {
                            (item2 as UC_MultipleTexbox).reloadSize();
                        }
                        else if (item2 is UC_Combobox2)
                        {
                            (item2 as UC_Combobox2).reloadSize();
                            // The drop-down takes only a scaled location here; continue skips the
                            // shared size and font step, so its size comes from its own
                            // reloadSize.
                            item2.Location = Public_Function.getReLocation(((UI_info)item2.Tag).getLocalPoint());
                            continue;
                        }
                        // UC_MultipleTexbox falls through to here as well, getting its location,
                        // size and font scaled after its own reloadSize.
                        UI_info ui = (UI_info)item2.Tag;
                        item2.Location = Public_Function.getReLocation(ui.getLocalPoint());
                        item2.Size = Public_Function.getReSize(ui.getSize());
                        item2.Font = Public_Function.getReFont(ui.getFont());
                    }
                }
                UI_info inf = (UI_info)item.Tag;
                item.Location = Public_Function.getReLocation(inf.getLocalPoint());
                item.Size = Public_Function.getReSize(inf.getSize());
                item.Font = Public_Function.getReFont(inf.getFont());
                // Keeps the title at least the scaled width of the 298-pixel panel row so the
                // centred text stays centred.
                l_Title.MinimumSize = new System.Drawing.Size(Public_Function.getReSizeLength(298), 0);
            }
            // Placed after the loop because it depends on the scaled position of pb_cb1: 10 scaled
            // units right of it and 15 from the top.
            pb_Icon.Location = new System.Drawing.Point(pb_cb1.Location.X + Public_Function.getReSizeLength(10), Public_Function.getReSizeLength(15));
            // The unit label sits just right of the value box, two scaled units beyond its edge
            // and a quarter of its height down.
            l_unit.Location = new Point(utb_Type.Location.X + utb_Type.Size.Width + Public_Function.getReSizeLength(2), utb_Type.Location.Y + utb_Type.Size.Height / 4);
        }

        /// <summary>
        /// Checks the AM/PM text when focus moves away; a failure shows a warning but keeps the
        /// text.
        /// </summary>
        private void mtb_symbol_Leave(object sender, EventArgs e)
        {
            if (!IsValidDate(mtb_symbol))
            {
                Warning();
            }
        }

        /// <summary>
        /// The same check for the time box, using the box's own IsValidDate.
        /// </summary>
        private void maskedTimeTextBox1_Leave(object sender, EventArgs e)
        {
            if (!maskedTimeTextBox1.IsValidDate(maskedTimeTextBox1))
            {
                Warning();
            }
        }

        /// <summary>
        /// Shows the localized H_DateError text in a modal G_Tick_MessageBox.
        /// </summary>
        private void Warning()
        {
            G_Tick_MessageBox gTick = new G_Tick_MessageBox(MainForm.rm.GetString("H_DateError"), false, 1, false);
            gTick.ShowDialog();
        }

        /// <summary>
        /// Pressing Enter runs the same check as leaving the box.
        /// </summary>
        private void maskedTimeTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!maskedTimeTextBox1.IsValidDate(maskedTimeTextBox1))
                {
                    Warning();
                }
            }
        }

        /// <summary>
        /// Enter in the AM/PM box runs the AM/PM check.
        /// </summary>
        private void mtb_symbol_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!IsValidDate(mtb_symbol))
                {
                    Warning();
                }
            }
        }

        /// <summary>
        /// Enter in the date box runs the date box's own check.
        /// </summary>
        private void mtb_Date_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!mtb_Date.IsValidDate(mtb_Date))
                {
                    Warning();
                }
            }
        }

        /// <summary>
        /// The date box gets the same check when it loses focus.
        /// </summary>
        private void mtb_Date_Leave(object sender, EventArgs e)
        {
            if (!mtb_Date.IsValidDate(mtb_Date))
            {
                Warning();
            }
        }

        /// <summary>
        /// A hand cursor marks the note image as clickable.
        /// </summary>
        private void pb_Commend_MouseEnter(object sender, EventArgs e)
        {
            pb_Commend.Cursor = Cursors.Hand;
        }

        private void pb_Commend_MouseLeave(object sender, EventArgs e)
        {
            pb_Commend.Cursor = Cursors.Default;
        }

        private void mtb_symbol_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Upper-cases every typed character, so "pm" is entered as "PM".
            e.KeyChar = Char.ToUpper(e.KeyChar);
        }
    }
}
