/*
 * Builds the page for entering a new log record: a row of category headers and a row of entry
 * panels for food, exercise, medication, injection and HbA1c, plus back and OK picture buttons.
 * The constructor creates all five header/panel pairs, but adds to the page only those whose
 * MainForm._sysDefine.ShowParas flag is set, then records each child's layout in its Tag. OK
 * checks the panels through BlankCheck, mtbcheck and HasValue. It then either passes every panel
 * to set, clears them, confirms and raises change2DataDisplay, or clears some panels and shows a
 * failure dialog. reloadSize later rescales the page and its children from the recorded layout.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.LogBook
{
    public partial class L_NewLog_P : UserControl
    {
        /// <summary>
        /// Raised by Back and after a successful save. It is invoked without a null check, so a
        /// handler must be attached before either button is clicked.
        /// </summary>
        internal delegate void changePage_Event();
        internal event changePage_Event change2DataDisplay;

        /// <summary>
        /// Header for each category. All five always exist, but only the enabled ones are added to
        /// Controls.
        /// </summary>
        private L_NewLog_P_Tab _Food;
        private L_NewLog_P_Tab _Exercise;
        private L_NewLog_P_Tab _Medication;
        private L_NewLog_P_Tab _Injection;
        private L_NewLog_P_Tab _HbA1c;

        /// <summary>
        /// Entry panel for each category, paired with the header of the same name. Like the
        /// headers, all five always exist.
        /// </summary>
        private L_NewLog_P_Item _FoodItem;
        private L_NewLog_P_Item _ExerciseItem;
        private L_NewLog_P_Item _MedicationItem;
        private L_NewLog_P_Item _InjectionItem;
        private L_NewLog_P_Item _HbA1cItem;



        public L_NewLog_P()
        {
            InitializeComponent();
            // InitControls must run before the adds below, because it creates the tab and item
            // objects those adds use.
            InitControls();
            // Each enabled category adds its header and panel together, so a shown header always
            // has its panel shown with it.
            if (MainForm._sysDefine.ShowParas.IsCarbs)
            {
                this.Controls.Add(_Food);
                this.Controls.Add(_FoodItem);
            }
            if (MainForm._sysDefine.ShowParas.IsExercise)
            {
                this.Controls.Add(_Exercise);
                this.Controls.Add(_ExerciseItem);
            }
            if (MainForm._sysDefine.ShowParas.IsMedication)
            {
                this.Controls.Add(_Medication);
                this.Controls.Add(_MedicationItem);
            }
            if (MainForm._sysDefine.ShowParas.IsInjection)
            {
                this.Controls.Add(_Injection);
                this.Controls.Add(_InjectionItem);
            }
            if (MainForm._sysDefine.ShowParas.IsHbA1c)
            {
                this.Controls.Add(_HbA1c);
                this.Controls.Add(_HbA1cItem);
            }
            // Runs last so that every child added above gets its baseline UI_info Tag, which
            // reloadSize later reads.
            saveUISize();
        }

        /// <summary>
        /// Reloads all five panels, hidden ones included, since every one of them is created in
        /// InitControls.
        /// </summary>
        internal void load()
        {
            _FoodItem.reload();
            _ExerciseItem.reload();
            _MedicationItem.reload();
            _InjectionItem.reload();
            _HbA1cItem.reload();
        }

        private void InitControls()
        {
            pb_Back.Image = Properties.Resources.L_Previous;
            pb_OK.Image = Properties.Resources.H_ok_click;
            // Sets the title text, font and position. reloadSize later refreshes only the text
            // from resources.
            LabelType(l_NewLog, MainForm.rm.GetString("L_NewLog"), SoftwareDefined.font_B_36, 30, 20);

            //Tab
            _Food = new L_NewLog_P_Tab(L_NewLog_P_Tab.TabEnum.Food);
            _Exercise = new L_NewLog_P_Tab(L_NewLog_P_Tab.TabEnum.Exercise);
            _Medication = new L_NewLog_P_Tab(L_NewLog_P_Tab.TabEnum.Medication);
            _Injection = new L_NewLog_P_Tab(L_NewLog_P_Tab.TabEnum.Injection);
            _HbA1c = new L_NewLog_P_Tab(L_NewLog_P_Tab.TabEnum.HbA1c); 
            // Counts the enabled categories; the two centring formulas below use this count.
            int count = 0;
            if (MainForm._sysDefine.ShowParas.IsCarbs) count++;
            if (MainForm._sysDefine.ShowParas.IsExercise) count++;
            if (MainForm._sysDefine.ShowParas.IsMedication) count++;
            if (MainForm._sysDefine.ShowParas.IsInjection) count++;
            if (MainForm._sysDefine.ShowParas.IsHbA1c) count++;
            // Centres count tabs of the food tab's width with 20-pixel gaps, using the designer
            // width of 1890. E.g. count 3 and tab width 300: (1890 - (900 + 40)) / 2 = 475. With
            // count 0 it gives (1890 + 20) / 2 = 955.
            int margin = (this.Size.Width - (_Food.Size.Width * count + 20 * (count - 1))) / 2;
            _Food.Location = new Point(margin, 90);
            // Each later header sits one food-tab width plus 20 to the right of the previous one.
            // The slots follow a fixed order whether or not a category is enabled.
            _Exercise.Location = new Point(_Food.Location.X + _Food.Size.Width + 20, _Food.Location.Y);
            _Medication.Location = new Point(_Exercise.Location.X + _Food.Size.Width + 20, _Food.Location.Y);
            _Injection.Location = new Point(_Medication.Location.X + _Food.Size.Width + 20, _Food.Location.Y);
            _HbA1c.Location = new Point(_Injection.Location.X + _Food.Size.Width + 20, _Food.Location.Y);
            // Raises the headers above the designer controls in z-order.
            _Food.BringToFront();
            _Exercise.BringToFront();
            _Medication.BringToFront();
            _Injection.BringToFront();
            _HbA1c.BringToFront();

            //Item
            _FoodItem = new L_NewLog_P_Item();
            _FoodItem.load(L_NewLog_P_Item.ItemEnum.FoodItem);
            // Centres the panels with 30-pixel gaps, then shifts them right by 5 per enabled
            // category. E.g. count 3 and panel width 340: (1890 - (1020 + 60)) / 2 + 15 = 420.
            int itemmargin = (this.Size.Width - (_FoodItem.Size.Width * count + 30 * (count - 1))) / 2 + 5 * count;
            // Panels sit one and a half header heights below the headers. The multiply runs before
            // the integer divide, so a header height of 75 gives 90 + 112 = 202.
            _FoodItem.Location = new Point(itemmargin, _Food.Location.Y + _Food.Size.Height * 3 / 2);

            _ExerciseItem = new L_NewLog_P_Item();
            _ExerciseItem.load(L_NewLog_P_Item.ItemEnum.ExerciseItem);
            // Panels step a fixed 370 pixels, regardless of count or panel width.
            _ExerciseItem.Location = new Point(_FoodItem.Location.X + 370, _FoodItem.Location.Y);
            _MedicationItem = new L_NewLog_P_Item();
            _MedicationItem.load(L_NewLog_P_Item.ItemEnum.MedicationItem);
            _MedicationItem.Location = new Point(_ExerciseItem.Location.X + 370, _FoodItem.Location.Y);
            _InjectionItem = new L_NewLog_P_Item();
            _InjectionItem.load(L_NewLog_P_Item.ItemEnum.InjectionItem);
            _InjectionItem.Location = new Point(_MedicationItem.Location.X + 370, _FoodItem.Location.Y);
            _HbA1cItem = new L_NewLog_P_Item();
            _HbA1cItem.load(L_NewLog_P_Item.ItemEnum.HbA1cItem);
            _HbA1cItem.Location = new Point(_InjectionItem.Location.X + 370, _FoodItem.Location.Y);
            _FoodItem.BringToFront();
            _ExerciseItem.BringToFront();
            _MedicationItem.BringToFront();
            _InjectionItem.BringToFront();
            _HbA1cItem.BringToFront();


            //pb_OK
            this.pb_OK.Location = new Point(830, 630);
            // Resizes both buttons to their images, replacing the designer sizes. This is why the
            // images are assigned first.
            this.pb_OK.Size = new System.Drawing.Size(pb_OK.Image.Size.Width, pb_OK.Image.Size.Height);

            pb_Back.Size = new System.Drawing.Size(pb_Back.Image.Size.Width, pb_Back.Image.Size.Height);
            pb_Back.Location = new Point(33, 33);


        }

        /// <summary>
        /// Leaves without checking or saving anything in the panels.
        /// </summary>
        private void pb_Back_Click(object sender, EventArgs e)
        {
            change2DataDisplay();
        }

        /// <summary>
        /// Sets a label's text, font and position in one call.
        /// </summary>
        private void LabelType(Label l, String s, Font f, int x, int y)
        {
            l.Text = s;
            l.Font = f;
            l.Location = new Point(x, y);
        }

        /// <summary>
        /// Tests use BlankCheck, mtbcheck and HasValue on each panel. Because &amp;&amp; binds
        /// tighter than ||, this condition holds when any single panel has both BlankCheck and
        /// mtbcheck true.
        /// </summary>
        private void pb_OK_Click(object sender, EventArgs e)
        {
            if (_FoodItem.BlankCheck() && _FoodItem.mtbcheck() || _ExerciseItem.BlankCheck() && _ExerciseItem.mtbcheck() || _MedicationItem.BlankCheck() && _MedicationItem.mtbcheck() || _InjectionItem.BlankCheck() && _InjectionItem.mtbcheck() || _HbA1cItem.BlankCheck() && _HbA1cItem.mtbcheck())
            {
                // The branches below test items in a fixed order: food, exercise, medication with
                // injection, medication or injection alone, then HbA1c. Only the first match acts,
                // and it calls BlankDispose on every other item but leaves the matched one alone.
                // After them, a filled item whose date or time fails its check refuses the page.
                if (!_FoodItem.BlankCheck() && _FoodItem.HasValue())
                {
                    _ExerciseItem.BlankDispose();
                    _MedicationItem.BlankDispose();
                    _InjectionItem.BlankDispose();
                    _HbA1cItem.BlankDispose();
                    Warning();
                }
                else if (!_ExerciseItem.BlankCheck() && _ExerciseItem.HasValue())
                {
                    _FoodItem.BlankDispose();
                    _MedicationItem.BlankDispose();
                    _InjectionItem.BlankDispose();
                    _HbA1cItem.BlankDispose();
                    Warning();
                }
                else if (!_MedicationItem.BlankCheck() && _MedicationItem.HasValue() && !_InjectionItem.BlankCheck() && _InjectionItem.HasValue())
                {
                    _FoodItem.BlankDispose();
                    _ExerciseItem.BlankDispose();
                    _HbA1cItem.BlankDispose();
                    Warning();
                }
                else if (!_MedicationItem.BlankCheck() && _MedicationItem.HasValue() || !_InjectionItem.BlankCheck() && _InjectionItem.HasValue())
                {
                    // Chooses between the two by HasValue alone: if medication has a value,
                    // medication is kept and injection is cleared; otherwise injection is kept.
                    if (_MedicationItem.HasValue())
                    {
                        _ExerciseItem.BlankDispose();
                        _InjectionItem.BlankDispose();
                        _FoodItem.BlankDispose();
                        _HbA1cItem.BlankDispose();
                        Warning();
                    }
                    else
                    {
                        _ExerciseItem.BlankDispose();
                        _MedicationItem.BlankDispose();
                        _FoodItem.BlankDispose();
                        _HbA1cItem.BlankDispose();
                        Warning();
                    }
                }
                else if (!_HbA1cItem.BlankCheck() && _HbA1cItem.HasValue())
                {
                    _ExerciseItem.BlankDispose();
                    _MedicationItem.BlankDispose();
                    _InjectionItem.BlankDispose();
                    _FoodItem.BlankDispose();
                    Warning();
                }                
                else if (_FoodItem.BlankCheck() && !_FoodItem.mtbcheck() || _ExerciseItem.BlankCheck() && !_ExerciseItem.mtbcheck() || _MedicationItem.BlankCheck() && !_MedicationItem.mtbcheck() || _InjectionItem.BlankCheck() && !_InjectionItem.mtbcheck() || _HbA1cItem.BlankCheck() && !_HbA1cItem.mtbcheck())
                {
                    // Clears only the panels without a value, so entries already typed stay in
                    // place for correction.
                    foreach (L_NewLog_P_Item item in new L_NewLog_P_Item[] { _FoodItem, _ExerciseItem, _MedicationItem, _InjectionItem, _HbA1cItem })
                        if (!item.HasValue())
                            item.BlankDispose();
                    Warning();
                }
                else
                {
                    // Reached only when no branch above matched. Every panel, hidden ones
                    // included, is passed to set before any panel is cleared.
                    _FoodItem.set(L_NewLog_P_Item.ItemEnum.FoodItem);
                    _ExerciseItem.set(L_NewLog_P_Item.ItemEnum.ExerciseItem);
                    _MedicationItem.set(L_NewLog_P_Item.ItemEnum.MedicationItem);
                    _InjectionItem.set(L_NewLog_P_Item.ItemEnum.InjectionItem);
                    _HbA1cItem.set(L_NewLog_P_Item.ItemEnum.HbA1cItem);
                    // Clearing follows set, so the panel contents are handed to set before
                    // BlankDispose runs on them.
                    _FoodItem.BlankDispose();
                    _ExerciseItem.BlankDispose();
                    _MedicationItem.BlankDispose();
                    _InjectionItem.BlankDispose();
                    _HbA1cItem.BlankDispose();
                    // ShowDialog blocks, so the page changes only after the success box is closed.
                    Success();
                    change2DataDisplay();
                }
            }
            else
            {
                // No panel passed BlankCheck together with mtbcheck. The same clearing cascade
                // runs, and then one failure dialog follows whichever branch matched, including
                // none.
                if (!_FoodItem.BlankCheck() && _FoodItem.HasValue())
                {
                    _ExerciseItem.BlankDispose();
                    _MedicationItem.BlankDispose();
                    _InjectionItem.BlankDispose();
                    _HbA1cItem.BlankDispose();
                }
                else if (!_ExerciseItem.BlankCheck() && _ExerciseItem.HasValue())
                {
                    _FoodItem.BlankDispose();
                    _MedicationItem.BlankDispose();
                    _InjectionItem.BlankDispose();
                    _HbA1cItem.BlankDispose();
                }
                else if (!_MedicationItem.BlankCheck() && _MedicationItem.HasValue() && !_InjectionItem.BlankCheck() && _InjectionItem.HasValue())
                {
                    _FoodItem.BlankDispose();
                    _ExerciseItem.BlankDispose();
                    _HbA1cItem.BlankDispose();
                }
                else if (!_MedicationItem.BlankCheck() && _MedicationItem.HasValue() || !_InjectionItem.BlankCheck() && _InjectionItem.HasValue())
                {
                    if (_MedicationItem.HasValue())
                    {
                        _ExerciseItem.BlankDispose();
                        _InjectionItem.BlankDispose();
                        _FoodItem.BlankDispose();
                        _HbA1cItem.BlankDispose();
                    }
                    else
                    {
                        _ExerciseItem.BlankDispose();
                        _MedicationItem.BlankDispose();
                        _FoodItem.BlankDispose();
                        _HbA1cItem.BlankDispose();
                    }
                }
                else if (!_HbA1cItem.BlankCheck() && _HbA1cItem.HasValue())
                {
                    _ExerciseItem.BlankDispose();
                    _MedicationItem.BlankDispose();
                    _InjectionItem.BlankDispose();
                    _FoodItem.BlankDispose();
                }
                // Shown on every path through this branch, so this path never saves.
                Warning();
            }

        }

        /// <summary>
        /// Shows the success message from resources as a modal G_Tick_MessageBox.
        /// </summary>
        private void Success()
        {
            G_Tick_MessageBox success = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Success"), true, 1,false);
            success.ShowDialog();
        }

        /// <summary>
        /// Shows the failure message from resources in the same modal box. The only difference in
        /// the arguments is the second one, false instead of true.
        /// </summary>
        private void Warning()
        {
            G_Tick_MessageBox fail = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false);
            fail.ShowDialog();
        }

        /// <summary>
        /// Records the baseline layout of the page and of each child. reloadSize scales every later
        /// layout from these values.
        /// </summary>
        private void saveUISize()
        {
            // The page's own baseline is kept in its Tag, which reloadSize reads for the page
            // size.
            Tag = new UI_info(this);
            foreach (Control con in Controls)
            {
                // Picture buttons are set to stretch so their images follow the rescaled sizes
                // applied in reloadSize.
                if (con is PictureBox)
                {
                    ((PictureBox)con).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)con).BackgroundImageLayout = ImageLayout.Stretch;
                }
                // Saved after the stretch settings, so each child's baseline reflects its state at
                // that point.
                UI_info info = new UI_info(con);
                con.Tag = info;
            }
        }

        /// <summary>
        /// Rescales the page and every child from the baselines stored by saveUISize. Each child's
        /// Tag must therefore be a UI_info, or the cast below fails.
        /// </summary>
        internal void reloadSize()
        {
            // Re-reads the title from the resource manager, so a changed language shows on the
            // next resize.
            l_NewLog.Text = MainForm.rm.GetString("L_NewLog");
            // The page size comes from its own stored baseline, not from its current size.
            Size = Public_Function.getReSize(((UI_info)Tag).getSize());

            foreach (Control con in Controls)
            {

                // Holds the child's baseline from saveUISize. A child added after that call would
                // have no such Tag.
                UI_info info = (UI_info)con.Tag;

                // Composite children rescale their own contents first; their outer location, size
                // and font are then set from this page's baselines.
                if (con is L_NewLog_P_Item)
                    ((L_NewLog_P_Item)con).reloadSize();
                else if (con is L_NewLog_P_Tab)
                    ((L_NewLog_P_Tab)con).reloadSize();
                else if (con is G_Capture) 
                    ((G_Capture)con).reloadSize();
                // Every child gets its location, size and font from the unscaled baseline, so
                // repeated calls do not compound the scaling.
                con.Location = Public_Function.getReLocation(info.getLocalPoint());
                con.Size = Public_Function.getReSize(info.getSize());
                con.Font = Public_Function.getReFont(info.getFont());
            }
            // The title's minimum width is five times the food panel's width plus a scaled 15,
            // whatever the enabled count. A height of 0 means no minimum height.
            l_NewLog.MinimumSize = new Size((_FoodItem.Size.Width + Public_Function.getReSizeLength(15)) * 5, 0);
        }
    }
}
