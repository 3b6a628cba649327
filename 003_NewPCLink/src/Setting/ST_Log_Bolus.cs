/*
 * A settings page that suggests an insulin bolus from current and target blood glucose,
 * carbohydrate intake and an earlier dose still in effect. The constructor lays out the controls,
 * prefills recent values from the database and snapshots the layout. loadcheck or SetValue then
 * refreshes the fields before use. On Calculate, the entries are validated and TOInit copies the
 * profile and field values into shared fields. Depending on how long ago the earlier dose was,
 * IOBBefore or IOBAfter subtracts the insulin still on board from the carbohydrate and correction
 * amounts, and the result is shown or rejected against the profile's maximum dose. saveUISize
 * records original geometry in each control's Tag so that reloadSize can rescale everything.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NewPCLink.Properties;
using static NewPCLink.General.DataBase;
using NewPCLink.General;

namespace NewPCLink.Setting
{
    public partial class ST_Log_Bolus : UserControl
    {

        /// <summary>
        /// Starts at -1 so that the first loadcheck always runs LoadUser, whatever the stored user
        /// number is.
        /// </summary>
        private int nUser = -1;
        stUserProfile _UserProfile;
        stMRecords Record;
        /// <summary>
        /// Minutes after the earlier dose at which its activity curve peaks, scaled from the action
        /// time in hours (Dia); for example, Dia 3 gives 75 and Dia 4 gives 100.
        /// </summary>
        double Peak;
        double Dia;
        double CHO;
        double ICR;
        double CurrentBG;
        double TargetBG;
        double CF;
        double IOB;
        double Dose;
        double _BolusInsulin;
        double MaxDose;
        /// <summary>
        /// Minutes between the earlier dose and now, taken as NOW minus PickerTime. Both are
        /// minutes since midnight (for example 14:05 is 845), so the date of the dose plays no
        /// part.
        /// </summary>
        int minsAgo;
        /// <summary>
        /// Length in hours of the reference curve used by IOBBefore and IOBAfter; elapsed minutes
        /// are scaled by Defult_Dia / Dia onto it. It is an int, but dividing it by the double Dia
        /// still yields a fractional result.
        /// </summary>
        int Defult_Dia;
        int NOW;
        int PickerTime;
        /// <summary>
        /// Raw glucose text handed in through Current or SetValue, kept in the stored scale before
        /// any unit conversion.
        /// </summary>
        string currentBG;

        /// <summary>
        /// Order matters here. Init fixes sizes from images and text, RecordLoad fills values, and
        /// saveUISize then snapshots that final geometry for reloadSize.
        /// </summary>
        public ST_Log_Bolus()
        {

            InitializeComponent();
            Init();
            RecordLoad();
            saveUISize();
        }

        private void Init()
        {

            LabelType(l_Title, MainForm.rm.GetString("ST_Bolus"), SoftwareDefined.font_B_36, SoftwareDefined.color_black);
            LabelType(l_Current, MainForm.rm.GetString("ST_Current"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Target, MainForm.rm.GetString("ST_TG"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Intake, MainForm.rm.GetString("ST_Intake"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Pre, MainForm.rm.GetString("ST_PreDose"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Recommend, MainForm.rm.GetString("ST_Recommend"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Gram, MainForm.rm.GetString("ST_Gram_s"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Units1, MainForm.rm.GetString("ST_Unit_s"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Units2, MainForm.rm.GetString("ST_Unit_s"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Time, MainForm.rm.GetString("H_Time"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_Dose, MainForm.rm.GetString("ST_Dose"), SoftwareDefined.font_L_18, SoftwareDefined.color_black);
            LabelType(l_NeedDose, "", SoftwareDefined.font_B_32, SoftwareDefined.color_black);
            l_mgdl1.Font = SoftwareDefined.font_L_18;
            l_mgdl2.Font = SoftwareDefined.font_L_18;

            foreach (Control c in p_Up.Controls)
            {
                if (c is UC_MultipleTexbox)
                {
                    UC_MultipleTexbox o = c as UC_MultipleTexbox;
                    // With a measured width of 100 and height of 30, the other boxes become 120 x
                    // 45 and the dose box 80 x 45. The dose box is reassigned on every pass, but
                    // the value stays the same.
                    Size size = TextRenderer.MeasureText("WWWWW", SoftwareDefined.font_B_18);
                    o.Size = new Size(size.Width + size.Width / 5, size.Height + size.Height / 2);
                    utb_Dose.Size = new Size(size.Width-size.Width/5, size.Height + size.Height / 2);
                    o.SetFont(SoftwareDefined.font_B_18, SoftwareDefined.color_black);
                    o.SetBackColor(SoftwareDefined.color_SFGray);
                    // Each numeric box accepts at most five characters, enough for values such as
                    // 250.5 or 13.9.
                    o.SetMaxLength(5);
                    o.SetPadding(8,6,0,0);
                   o.setType(UC_MultipleTexbox.eImputType.NumericalAnddecimal);
                }
            }
            picker_Time.BackColor = SoftwareDefined.color_SFGray;
            utb_Current.setForeColor(SoftwareDefined.color_red);
            picker_Time.Font = SoftwareDefined.font_B_18;

            pb_Back.Image = global::NewPCLink.Properties.Resources.L_Previous;
            p_Up.BackgroundImage = global::NewPCLink.Properties.Resources.ST_Up;
            p_Down.BackgroundImage = global::NewPCLink.Properties.Resources.ST_Down;
            // The back button and both panels take the natural size of their images, replacing the
            // designer sizes before saveUISize records them.
            pb_Back.Size = new Size(pb_Back.Image.Size.Width, pb_Back.Image.Size.Height);
            p_Up.Size = new Size(p_Up.BackgroundImage.Size.Width, p_Up.BackgroundImage.Size.Height);
            p_Down.Size = new Size(p_Down.BackgroundImage.Size.Width, p_Down.BackgroundImage.Size.Height);

            pb_Back.Location = new Point(33, 33);
            utb_Dose.setValue("0");
            // Clears any error marks left on the input boxes.
            setDispose();
        }

        /// <summary>
        /// Restores every caption and empties the result label; reloadSize calls this before
        /// rescaling, and the captions match those set in Init.
        /// </summary>
        private void setLabel()
        {
            l_Title.Text = MainForm.rm.GetString("ST_Bolus");
            l_Current.Text = MainForm.rm.GetString("ST_Current");
            l_Target.Text = MainForm.rm.GetString("ST_TG");
            l_Intake.Text = MainForm.rm.GetString("ST_Intake");
            l_Pre.Text = MainForm.rm.GetString("ST_PreDose");
            l_Recommend.Text = MainForm.rm.GetString("ST_Recommend");
            l_Gram.Text = MainForm.rm.GetString("ST_Gram_s");
            l_Units1.Text = MainForm.rm.GetString("ST_Unit_s");
            l_Units2.Text = MainForm.rm.GetString("ST_Unit_s");
            l_Time.Text = MainForm.rm.GetString("H_Time");
            l_Dose.Text = MainForm.rm.GetString("ST_Dose");
            l_NeedDose.Text = "";
        }

        private void setLocation()
        {
            // The current and target boxes share one column, placed after whichever of the two
            // captions is wider plus a rescaled 15-pixel gap. Each box is raised 10 rescaled
            // pixels so that it lines up with its caption.
            SizeF size = l_Current.CreateGraphics().MeasureString(l_Current.Text, l_Current.Font);
            SizeF size2 = l_Target.CreateGraphics().MeasureString(l_Target.Text, l_Target.Font);
            int l = 0;
            if (size.Width >= size2.Width)
                l = Convert.ToInt32(size.Width);
            else
                l = Convert.ToInt32(size2.Width);

            utb_Current.Location = new Point(l_Current.Location.X + l + General.Public_Function.getReSizeLength(15), l_Current.Location.Y - General.Public_Function.getReSizeLength(10));
            utb_Target.Location = new Point(utb_Current.Location.X, l_Target.Location.Y - General.Public_Function.getReSizeLength(10));

            // Unit labels sit directly after the right edge of their box, on the caption's row.
            l_mgdl1.Location = new Point(utb_Current.Location.X + utb_Current.Size.Width , l_Current.Location.Y);
            l_mgdl2.Location = new Point(l_mgdl1.Location.X, l_Target.Location.Y);

            // Unlike the glucose column, the intake box is placed from the intake label's control
            // Size rather than from a measured text width.
            utb_Intake.Location = new Point(l_Intake.Location.X + l_Intake.Size.Width + General.Public_Function.getReSizeLength(15), l_Intake.Location.Y - General.Public_Function.getReSizeLength(10));
            l_Gram.Location = new Point(utb_Intake.Location.X + utb_Intake.Size.Width, l_Intake.Location.Y);

        }

        /// <summary>
        /// Raised by the back button after the form is cleared, so the owner can switch pages.
        /// </summary>
        internal delegate void changePage_Event();  // event declaration
        internal event changePage_Event ToBolus;

        /// <summary>
        /// Refreshes the page for the stored user: it clears error marks, prefills from the latest
        /// records, loads the target and re-enables the current-glucose box that SetValue may have
        /// locked.
        /// </summary>
        internal void loadcheck()
        {
            if (nUser != Settings.Default.UserNo) LoadUser();
            setDispose();
            RecordLoad();
            load_DB();
            utb_Current.Enabled = true;
        }

        /// <summary>
        /// Remembers which user was loaded, so later loadcheck calls skip this while the stored
        /// user number is unchanged.
        /// </summary>
        private void LoadUser()
        {
            Record = MainForm._DBObj.getLastRecord(Settings.Default.UserNo.ToString());
            nUser = Settings.Default.UserNo;
        }

        /// <summary>
        /// Write-only; it stores the text without updating the box, unlike SetValue.
        /// </summary>
        public string Current
        {
            set { currentBG = value; }
        }

        /// <summary>
        /// Fills the current-glucose box from a value supplied by another page and locks it, so the
        /// user cannot edit it until loadcheck runs again.
        /// </summary>
        public void SetValue(string sValue)
        {
            currentBG = sValue;
            if (Properties.Settings.Default.BG_Unit == 0)
            {
                utb_Current.setValue(currentBG);
            }
            else
            {
                // Divides by 18 with no rounding, so 200 shows as 11.1111 up to the box's length
                // limit. RecordLoad instead floors to one decimal.
                utb_Current.setValue((Convert.ToSingle(currentBG)/18).ToString());
            }
            l_mgdl1.Text = General.Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.BG);
            l_mgdl2.Text = General.Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.BG);
            load_DB();
            utb_Current.Enabled = false;
        }

        /// <summary>
        /// Clears the error state on every numeric box in the upper panel; BlankCheck later sets it
        /// again for the empty ones.
        /// </summary>
        private void setDispose()
        {
            foreach (Control c in p_Up.Controls)
            {
                if (c is UC_MultipleTexbox)
                {
                    UC_MultipleTexbox o = c as UC_MultipleTexbox;
                    o.SetError(false,null);
                }
            }
        }

        /// <summary>
        /// Prefills the earlier dose and its time from the user's last insulin entry, and the
        /// current glucose from the last reading. Stale or missing data leaves a dose of 0, the
        /// time set to now, and an empty glucose box.
        /// </summary>
        private void RecordLoad()
        {
            General.DataBase.Daily _daily = new General.DataBase.Daily();
            _daily = MainForm._DBObj.get_insulin(Settings.Default.UserNo);

            if (_daily != null)
            {
                string[] sDate = _daily.mDate.Split('.');
                string[] sTime = _daily.mTime.Split(':');
                // Day number of the calendar date, compared against the same for now. mDate is
                // expected as "y.m.d" and mTime as "h:m:s". Other shapes throw during parsing.
                decimal nValue = new DateTime(Convert.ToInt32(sDate[0]), Convert.ToInt32(sDate[1]), Convert.ToInt32(sDate[2])).Ticks / TimeSpan.TicksPerDay;
                decimal nValue2 = (((Convert.ToInt32(sTime[0])) * 60) + Convert.ToInt32(sTime[1])) * 60 + Convert.ToInt32(sTime[2]);
                // Seconds since the start of the calendar, built the same way for the entry and
                // for now so the two can be subtracted directly.
                decimal dbtime = nValue * 24 * 60 * 60 + nValue2;

                decimal date_a = Convert.ToDecimal(DateTime.Now.Year);
                decimal date_b = Convert.ToDecimal(DateTime.Now.Month);
                decimal date_c = Convert.ToDecimal(DateTime.Now.Day);
                decimal date_d = Convert.ToDecimal(DateTime.Now.Hour);
                decimal date_e = Convert.ToDecimal(DateTime.Now.Minute);
                decimal date_f = Convert.ToDecimal(DateTime.Now.Second);
                decimal nValue3 = new DateTime(Convert.ToInt32(date_a), Convert.ToInt32(date_b), Convert.ToInt32(date_c)).Ticks / TimeSpan.TicksPerDay;
                decimal nValue4 = (((Convert.ToInt32(date_d)) * 60) + Convert.ToInt32(date_e)) * 60 + Convert.ToInt32(date_f);
                decimal time = nValue3 * 24 * 60 * 60 + nValue4;

                // 21600 seconds is six hours. An entry at 08:00 checked at 13:30 the same day
                // differs by 19800 and is reused, while one at 07:00 differs by 23400 and is not.
                // An entry dated after now gives a negative difference, which also passes.
                if (time - dbtime < 21600)
                {
                    utb_Dose.setValue(_daily.mValue.ToString());
                    // Only the time string is parsed, so the picker takes today's date with the
                    // stored clock time.
                    picker_Time.Value = Convert.ToDateTime(_daily.mTime);
                }
                else
                {
                    utb_Dose.setValue("0");
                    picker_Time.Value = DateTime.Now;
                }
            }
            else
            {
                utb_Dose.setValue("0");
                picker_Time.Value = DateTime.Now;
            }


            stMRecords lastRecord = new stMRecords();
            lastRecord = MainForm._DBObj.getLastRecord(Settings.Default.UserNo.ToString());
            // A user without readings leaves the current-BG field untouched.
            if (lastRecord != null)
            {
                // Prefill current BG only when the last reading is from earlier today within the
                // past 60 minutes, comparing minutes of the day. Readings from before midnight
                // never qualify.
                if (Convert.ToDateTime(lastRecord.mDate).Date == DateTime.Today && Convert.ToDateTime(lastRecord.mTime).Hour * 60 + Convert.ToDateTime(lastRecord.mTime).Minute < DateTime.Now.Hour * 60 + DateTime.Now.Minute && DateTime.Now.Hour * 60 + DateTime.Now.Minute - Convert.ToDateTime(lastRecord.mTime).Hour * 60 - Convert.ToDateTime(lastRecord.mTime).Minute < 60)
                {
                    if (Properties.Settings.Default.BG_Unit == 0)
                    {
                        utb_Current.setValue(lastRecord.Para1Value);
                    }
                    else
                    {
                        // For the non-zero unit setting the stored reading is divided by 18 and
                        // floored to one decimal; 200 gives 11.11, which becomes 111.1, then 111
                        // and 11.1.
                        utb_Current.setValue((Math.Floor(Convert.ToSingle(lastRecord.Para1Value) / 18 * 10) / 10).ToString());
                    }
                }
                else {
                    utb_Current.setValue(string.Empty);
                }
            }
        }

        /// <summary>
        /// Draws the localized Calculate caption centered in white over the button image on each
        /// repaint.
        /// </summary>
        private void pb_Calculate_Paint(object sender, PaintEventArgs e)
        {
            StringFormat sf = new StringFormat();
            Brush brush = new SolidBrush(SoftwareDefined.color_white);
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;

            e.Graphics.DrawString(MainForm.rm.GetString("ST_Calculate"), SoftwareDefined.font_B_18, brush, pb_Calculate.ClientRectangle, sf);
        }

        private void LabelType(Label l, string s, Font f, Color c)
        {
            l.Text = s;
            l.Font = f;
            l.ForeColor = c;
        }

        /// <summary>
        /// Fills the target box from the user profile, where the target is stored scaled by 1000.
        /// With the unit setting at 0, 120000 shows as 120; otherwise it becomes 120 / 18 = 6.67,
        /// floored to 6.6.
        /// </summary>
        public void load_DB()
        {

            _UserProfile = new stUserProfile();
            _UserProfile = MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString());     
            if (Properties.Settings.Default.BG_Unit == 0)
            {
                utb_Target.setValue((_UserProfile.B_BGTarget / 1000).ToString());
            }
            else {
                utb_Target.setValue((Math.Floor((decimal)_UserProfile.B_BGTarget / 1000 / 18 * 10) / 10).ToString());
            }
            l_mgdl1.Text = General.Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.BG);
            l_mgdl2.Text = General.Public_Function.getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum.BG);

        }


        /// <summary>
        /// Copies the profile's bolus values into the shared fields and, only when every input is
        /// filled, parses the inputs and derives Peak and minsAgo. When any field is blank, those
        /// fields keep their previous values.
        /// </summary>
        private void TOInit()
        {
            // The profile is read again for its bolus values; the target stays as entered.
            _UserProfile = MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString());
            MaxDose = _UserProfile.B_MaxDose;
            Dia = _UserProfile.B_DIA;
            CF = _UserProfile.B_ISF;
            ICR = _UserProfile.B_ICR;

            if (utb_Dose.getValue() != string.Empty && utb_Intake.getValue()!=string.Empty
                && utb_Target.getValue() != string.Empty && picker_Time.Text != string.Empty
                && utb_Current.getValue() != string.Empty)
            {

                // Values entered in the divided unit are multiplied back by 18, so the formula
                // always works on the stored scale; the target 6.6 becomes 118.8.
                if (Properties.Settings.Default.BG_Unit != 0)
                {
                    TargetBG = Convert.ToDouble(utb_Target.getValue()) * 18;
                    CurrentBG = Convert.ToDouble(utb_Current.getValue()) * 18;
                }
                else {
                    TargetBG = Convert.ToDouble(utb_Target.getValue());
                    CurrentBG = Convert.ToDouble(utb_Current.getValue());
                }

                NOW = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
                PickerTime = picker_Time.Value.Hour * 60 + picker_Time.Value.Minute;
                Dose = Convert.ToDouble(utb_Dose.getValue());
                CHO = Convert.ToDouble(utb_Intake.getValue());


                // Peak is placed at 75/180 of the action time, so on the 3-hour reference curve
                // the peak always falls at 75 minutes.
                Peak = Dia * 60 * 75 / 180;
                // A dose timed at 12:30 with the clock at 13:45 gives 825 - 750 = 75 minutes.
                minsAgo = NOW - PickerTime;
                Defult_Dia = 3;
            }




        }

        /// <summary>
        /// Chooses the curve segment from minsAgo against Peak, then shows the suggestion only when
        /// it lies between 0 and MaxDose. Otherwise it clears the entries and warns.
        /// </summary>
        private void checkBeforeAfter()
        {
            TOInit();

            // The two branches together cover every value of minsAgo; the second test is the
            // complement of the first.
            if (minsAgo > Peak)
            {
                IOBAfter();
                if (_BolusInsulin > MaxDose)
                {
                    ClearData();
                    Warning(MainForm.rm.GetString("ST_AboveMax"));
                }
                else if (_BolusInsulin < 0)
                {
                    ClearData();
                    Warning(MainForm.rm.GetString("ST_LessMax"));
                }
                else
                {
                    // The result is shown already rounded to one decimal by the IOB methods, in a
                    // rescaled bold font.
                    LabelType(l_NeedDose, _BolusInsulin.ToString(), General.Public_Function.getReFont(SoftwareDefined.font_B_32), SoftwareDefined.color_black);
                }

            }
            else if (minsAgo <= Peak)
            {
                IOBBefore();
                if (_BolusInsulin > MaxDose)
                {
                    ClearData();
                    Warning(MainForm.rm.GetString("ST_AboveMax"));
                }
                else if (_BolusInsulin < 0)
                {
                    ClearData();
                    Warning(MainForm.rm.GetString("ST_LessMax"));
                }
                else
                {
                    LabelType(l_NeedDose, _BolusInsulin.ToString(), General.Public_Function.getReFont(SoftwareDefined.font_B_32), SoftwareDefined.color_black);
                }

            }




        }

        /// <summary>
        /// Marks each empty numeric box in the upper panel with the localized blank message; all
        /// four names receive the same message.
        /// </summary>
        private void BlankCheck()
        {
            foreach (Control c in p_Up.Controls)
            {
                if (c is UC_MultipleTexbox)
                {
                    UC_MultipleTexbox o = c as UC_MultipleTexbox;
                    if (o.getValue()== string.Empty)
                    {
                        switch (o.Name)
                        {
                           
                            case "utb_Current":
                                o.SetError(true, MainForm.rm.GetString("ST_Blank"));
                                break;
                            case "utb_Target":
                                o.SetError(true,MainForm.rm.GetString("ST_Blank"));
                                break;
                            case "utb_Intake":
                                o.SetError(true, MainForm.rm.GetString("ST_Blank"));
                                break;
                            case "utb_Dose":
                                o.SetError(true, MainForm.rm.GetString("ST_Blank"));
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validation runs in order: any blank field, then low current glucose, then a dose time
        /// later than now. The bolus is computed only when all of these pass, and each failure
        /// clears the dose, intake and result.
        /// </summary>
        private void pb_Calculate_Click(object sender, EventArgs e)
        {
            setDispose();
            // TOInit runs before the checks so that NOW and PickerTime are fresh for the time
            // comparison below.
            TOInit();
            if (utb_Dose.getValue() == string.Empty || utb_Intake.getValue() == string.Empty 
                || utb_Target.getValue() == string.Empty || picker_Time.Text == string.Empty
                || utb_Current.getValue() == string.Empty)
            {
                Warning(MainForm.rm.GetString("ST_OutOfRangeFore") + MainForm.rm.GetString("ST_Period") + " "+MainForm.rm.GetString("ST_OutOfRangeBack") + MainForm.rm.GetString("ST_Period"));
                BlankCheck();
                ClearData();
            }
            else
            {
                // The low limit is 70 with unit setting 0 and 3.88 with setting 1; other settings
                // skip this check.
                if (Properties.Settings.Default.BG_Unit == 0 && Convert.ToSingle(utb_Current.getValue()) < 70)
                {
                    ClearData();
                    Warning(MainForm.rm.GetString("ST_LessMax"));
                }
                else if (Properties.Settings.Default.BG_Unit == 1 && Convert.ToSingle(utb_Current.getValue()) < 3.88)
                {
                    ClearData();
                    Warning(MainForm.rm.GetString("ST_LessMax"));
                }
                else
                {
                    // Because both values are minutes since midnight, a dose picked at 23:30
                    // yesterday and checked at 00:15 counts as being in the future and is
                    // rejected.
                    if (PickerTime > NOW)
                    {
                        ClearData();
                        Warning(MainForm.rm.GetString("ST_OutOfRangeFore") + MainForm.rm.GetString("ST_Period") + " " + MainForm.rm.GetString("ST_OutOfRangeBack") + MainForm.rm.GetString("ST_Period"));
                    }
                    else
                    {
                        checkBeforeAfter();
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the current and target glucose and resets only the dose, intake, time and result.
        /// </summary>
        private void ClearData()
        {
            utb_Dose.setValue(string.Empty);
            utb_Intake.setValue(string.Empty);
            picker_Time.Value = DateTime.Now;
            l_NeedDose.Text = string.Empty;
        }

        /// <summary>
        /// Shows the message in a modal dialog and returns only after it closes.
        /// </summary>
        private void Warning(string s)
        {
            General.G_Tick_MessageBox MBox = new General.G_Tick_MessageBox(s, false, 1, false);
            MBox.ShowDialog();
        }

        /// <summary>
        /// Clearing happens before the page-change event, so the page is reset when it is shown
        /// again.
        /// </summary>
        private void pb_Back_Click(object sender, EventArgs e)
        {
            ClearData();
            ToBolus.Invoke();
        }



        /// <summary>
        /// Insulin on board up to the peak, using a falling quadratic in p on the 3-hour scale. At
        /// minsAgo 0, p is 1 and the factor is 1, so the whole dose still counts; at 75 minutes, p
        /// is 16 and the factor is 0.5555.
        /// </summary>
        private void IOBBefore()
        {
            TOInit();

            double p;
            // With Dia 4 and minsAgo 100, x is 3 / 4 * 100 = 75, the same point on the curve as 75
            // minutes at Dia 3.
            double x = Defult_Dia / Dia * minsAgo;
            p = (x / 5) + 1;
            IOB = (Dose) * ((-0.001852 * p * p) + (0.001852 * p) + 1.000000);
            // Carbohydrate cover plus correction minus insulin on board. With 60 g at ICR 10,
            // glucose 180 against target 120 at CF 40, and an IOB of 2, this gives 6 + 1.5 - 2 =
            // 5.5, which is rounded to one decimal.
            _BolusInsulin = Math.Round((CHO / ICR + (CurrentBG - TargetBG) / CF - IOB), 1);


        }

        /// <summary>
        /// Insulin on board after the peak, used when minsAgo exceeds Peak; it continues from the
        /// value IOBBefore reaches at the peak.
        /// </summary>
        private void IOBAfter()
        {
            TOInit();
            double tmp;
            // Elapsed minutes scaled onto the 3-hour curve as in IOBBefore, held at its end (180)
            // once the action time is over; the peak is scaled the same way (75).
            double m = Defult_Dia / Dia * Math.Min(minsAgo, Dia * 60);
            tmp = (m - Defult_Dia / Dia * Peak) / 5;
            // Post-peak remaining fraction: 0.556 at the peak (tmp = 0), as IOBBefore ends, and
            // ≈ 0.0 at the end of action (tmp = 21: 0.583 - 1.139 + 0.556).
            IOB = (Dose) * ((0.001323 * tmp * tmp) + (-0.054233 * tmp) + 0.555560);
            _BolusInsulin = Math.Round((CHO / ICR + (CurrentBG - TargetBG) / CF - IOB), 1);
        }

        /// <summary>
        /// Snapshots the geometry and font of this control, both panels, the back button, the title
        /// and every child of the two panels into their Tag properties. reloadSize casts those
        /// Tags, so this must run before it.
        /// </summary>
        private void saveUISize()
        {
            this.Tag = new UI_info(this);
            this.p_Up.Tag= new UI_info(this.p_Up);
            this.p_Down.Tag = new UI_info(this.p_Down);
            this.pb_Back.Tag = new UI_info(this.pb_Back);
            this.l_Title.Tag = new UI_info(this.l_Title);

            // Pictures in the panels are switched to stretch mode so that rescaled sizes scale the
            // images rather than cropping them.
            foreach (Control c in this.p_Up.Controls)
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info o = new UI_info(c);
                c.Tag = o;
            }


            foreach (Control c in this.p_Down.Controls)
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info o = new UI_info(c);
                c.Tag = o;
            }


        }

        /// <summary>
        /// Rebuilds the layout from the saved Tag snapshots through the shared rescaling helpers,
        /// for size, location and font.
        /// </summary>
        internal void reloadSize()
        {
            setLabel();

            this.p_Up.BackgroundImageLayout = ImageLayout.Stretch;
            this.p_Down.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_Back.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_Back.SizeMode = PictureBoxSizeMode.StretchImage;

            // Every size comes from the original snapshot, not the current size, so repeated calls
            // do not compound the scaling.
            this.Size = General.Public_Function.getReSize(((UI_info)this.Tag).getSize());
            this.p_Up.Size = General.Public_Function.getReSize(((UI_info)this.p_Up.Tag).getSize());
            this.p_Down.Size = General.Public_Function.getReSize(((UI_info)this.p_Down.Tag).getSize());
            this.pb_Back.Size = General.Public_Function.getReSize(((UI_info)this.pb_Back.Tag).getSize());
            this.l_Title.Size = General.Public_Function.getReSize(((UI_info)this.l_Title.Tag).getSize());
            l_Title.Font = General.Public_Function.getReFont(((UI_info)l_Title.Tag).getFont());

            foreach (Control c in this.p_Up.Controls)
            {
                UI_info uiF = (UI_info)c.Tag;

                // Numeric boxes rescale their inner parts first; their outer location, size and
                // font are then set like those of any other child.
                if(c is UC_MultipleTexbox)
                {
                    ((UC_MultipleTexbox)c).reloadSize();
                }

                c.Location = General.Public_Function.getReLocation(uiF.getLocalPoint());
                c.Size = General.Public_Function.getReSize(uiF.getSize());
                c.Font = General.Public_Function.getReFont(uiF.getFont());
            }
            foreach (Control c in this.p_Down.Controls)
            {
                UI_info uiF = (UI_info)c.Tag;

                if (c is UC_MultipleTexbox)
                {
                    ((UC_MultipleTexbox)c).reloadSize();
                }

                c.Location = General.Public_Function.getReLocation(uiF.getLocalPoint());
                c.Size = General.Public_Function.getReSize(uiF.getSize());
                c.Font = General.Public_Function.getReFont(uiF.getFont());
            }

            this.Location = General.Public_Function.getReLocation(((UI_info)this.Tag).getLocalPoint());
            this.p_Up.Location = General.Public_Function.getReLocation(((UI_info)this.p_Up.Tag).getLocalPoint());
            this.p_Down.Location = General.Public_Function.getReLocation(((UI_info)this.p_Down.Tag).getLocalPoint());
            this.pb_Back.Location = General.Public_Function.getReLocation(((UI_info)this.pb_Back.Tag).getLocalPoint());
            this.l_Title.Location = General.Public_Function.getReLocation(((UI_info)this.l_Title.Tag).getLocalPoint());
            // This runs last because it reads the rescaled caption positions and measured widths
            // and overrides the glucose and intake box positions set above.
            setLocation();
        }
    }
}
