/*
 * A user control that shows one logbook record for editing and lets the user change its omit flag
 * and marker. setValue rescales the layout, fills the date, time, type, value and marker segments
 * from a Log_Records item, and presets the toggle images through setButton. getValue then reads
 * the toggles back as an omit flag and a numeric tag. Toggle state lives in six boolean fields
 * that only pb_Click flips, and pb_Click also redraws the images. The constructor must run
 * saveUISize after InitializeComponent, because reloadSize rescales every child from the geometry
 * stored then.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;
using NewMSChart.DataDefine;

namespace NewPCLink.LogBook
{
    public partial class L_Edit_Group1 : UserControl
    {
        /// <summary>
        /// bX is the omit flag and toggles on its own. The other five are kept mutually exclusive
        /// by pb_Click, so at most one of them is true at a time.
        /// </summary>
        private Boolean bX, bAC, bPC, bExercise, bFasting, bBedTime;
        /// <summary>
        /// Holds the multi-line hint shown over the bolus image.
        /// </summary>
        private ToolTip tooltip_1 = new ToolTip();

        public L_Edit_Group1()
        {
            InitializeComponent();
            initUI();
            // Records design-time sizes, locations and fonts before any rescaling happens. Every
            // later reloadSize call scales from these saved values.
            saveUISize();
        }
        private void initUI()
        {
            // The six captions share one font and start hidden; pb_MouseEnter shows one at a time.
            lab_1.Font = lab_2.Font = lab_3.Font = lab_4.Font = lab_5.Font = lab_6.Font = SoftwareDefined.font_L_10;
            lab_1.Visible = lab_2.Visible = lab_3.Visible = lab_4.Visible = lab_5.Visible = lab_6.Visible = false;
            label1.Text = MainForm.rm.GetString("L_modifyMarker"); 
            lab_1.Text = MainForm.rm.GetString("L_Omit");
            lab_2.Text = MainForm.rm.GetString("L_AC");
            lab_3.Text = MainForm.rm.GetString("L_PC");
            lab_4.Text = MainForm.rm.GetString("S_Exercise");
            lab_5.Text = MainForm.rm.GetString("L_Fasting");
            lab_6.Text = MainForm.rm.GetString("L_BedTime");

            // The hint is three resource strings joined with line breaks.
            tooltip_1.SetToolTip(pb_Bolus, MainForm.rm.GetString("L_Bolus_Msg_1") + Environment.NewLine + MainForm.rm.GetString("L_Bolus_Msg_2") + Environment.NewLine + MainForm.rm.GetString("L_Bolus_Msg_3"));
        }

        /// <summary>
        /// Reloads the seven caption texts from MainForm.rm, without the font, visibility and
        /// tooltip setup that initUI also does.
        /// </summary>
        private void setLabel()
        {
            label1.Text = MainForm.rm.GetString("L_modifyMarker");
            lab_1.Text = MainForm.rm.GetString("L_Omit");
            lab_2.Text = MainForm.rm.GetString("L_AC");
            lab_3.Text = MainForm.rm.GetString("L_PC");
            lab_4.Text = MainForm.rm.GetString("S_Exercise");
            lab_5.Text = MainForm.rm.GetString("L_Fasting");
            lab_6.Text = MainForm.rm.GetString("L_BedTime");
        }

        #region 'Event'
        internal delegate void changeBolus_Event();
        /// <summary>
        /// Raised when the bolus image is clicked.
        /// </summary>
        internal event changeBolus_Event change2Bolus;

        #endregion

        #region 'Button'
        private void pb_Bolus_Click(object sender, EventArgs e)
        {
            // The event is invoked without a null check, so a handler must be attached before the
            // bolus image can be clicked.
            change2Bolus();
        }
        #endregion

        #region 'public Function'
        /// <summary>
        /// Converts the toggle state into output values. The checks go AC→1, PC→2, Exercise→4,
        /// Fasting→6, BedTime→5, and none→0. For example, after the fasting image is turned on,
        /// PCTag becomes 6. Since at most one marker flag is set, the order of the checks does not
        /// change the result.
        /// </summary>
        internal void getValue(ref Boolean bOmitTag, ref Int32 PCTag)
        {
            bOmitTag = bX;
            PCTag = 0;
            if (bAC) PCTag = 1;
            else if (bPC) PCTag = 2;
            else if (bExercise) PCTag = 4;
            else if (bFasting) PCTag = 6;
            else if (bBedTime) PCTag = 5;
        }

        /// <summary>
        /// reloadSize runs first; it also re-runs initUI, so the captions and tooltip are refreshed
        /// before the record is shown.
        /// </summary>
        internal void setValue(L_Logbook.Log_Records edit_data)
        {
            reloadSize();
            // A plain white 200x52 bitmap serves as both background arguments for the date and
            // time segments.
            Bitmap bg1 = new Bitmap(200, 52, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics gs1 = Graphics.FromImage(bg1); gs1.Clear(Color.White);
            String date_str = String.Empty;
            // Setting "0" gives month/day/year; any other value gives day/month/year. For 5 March
            // 2021 that is "03/05/2021" versus "05/03/2021". The year is not padded.
            if (Properties.Settings.Default.DateFormat == "0")
                date_str = edit_data.dateTime.Month.ToString("00") + "/" + edit_data.dateTime.Day.ToString("00") + "/" + edit_data.dateTime.Year;
            else
                date_str = edit_data.dateTime.Day.ToString("00") + "/" + edit_data.dateTime.Month.ToString("00") + "/" + edit_data.dateTime.Year;
            
            String time_str = String.Empty;
            time_str = Public_Function.getTimeTrans(edit_data.dateTime);
            uC_image_label1.setUI(bg1, Properties.Resources.U_calendar, date_str, bg1, Properties.Resources.U_calendar);
            uC_image_label2.setUI(bg1, Properties.Resources.L_Time, time_str, bg1, Properties.Resources.L_Time);
            uC_image_label1.setTextAlign(ContentAlignment.MiddleLeft);
            uC_image_label2.setTextAlign(ContentAlignment.MiddleLeft);

            Label label_unit = new Label();
            // Meter records show their parameter type text. Other records show their daily type
            // converted to a string.
            if (edit_data.bIs_MRecord)
                label_unit.Text = edit_data.sParameterType;
            else
                label_unit.Text = Public_Function.DailyType2String(edit_data.dailyType);    
                
            label_unit.Font = Public_Function.getReFont(SoftwareDefined.font_L_16);
            label_unit.ForeColor = SoftwareDefined.color_black;
            label_unit.TextAlign = ContentAlignment.MiddleCenter;
            // Left segment of the three-part strip, rounded on the left side.
            uC_Label_11.setUI(SoftwareDefined.color_SFGray, Public_Function.getReSize(new Size(200, 57)), label_unit, L_Label_1.UI_Arc.Left);

            Label label_value = new Label();
            if (edit_data.bIs_MRecord)
            {
                // A ValueRange of "1" or "2" shows the low or high text instead of a number.
                // Otherwise RowValue is converted to an integer and run through the unit
                // conversion for the record's parameter type and unit.
                switch (edit_data.ValueRange)
                {
                    case "1": label_value.Text = MainForm.rm.GetString("H_lo"); break;
                    case "2": label_value.Text = MainForm.rm.GetString("H_hi"); break;
                    default:
                        float value;
                        NewMSChart.General.UnitConversion.MP_MeterValueToOthers((MPParaTypeEnum)(Byte)edit_data.iParameterType,
                            Public_Function.ParameterUnit2UnitEnum(edit_data.iParameterType), Convert.ToInt32(edit_data.RowValue), out value);
                        label_value.Text = value.ToString(); break;
                }
            }
            else
            {
                label_value.Text = edit_data.DailyValue.ToString();
            }

            // German text gets the 28-point bold font; every other language uses 30-point.
            if (MainForm.APPLang == "de")
                label_value.Font = Public_Function.getReFont(SoftwareDefined.font_B_28);
            else
                label_value.Font = Public_Function.getReFont(SoftwareDefined.font_B_30);
            label_value.ForeColor = SoftwareDefined.color_black;
            label_value.TextAlign = ContentAlignment.MiddleRight;

            Label label_unit2 = new Label();
            label_unit2.Text = edit_data.sParameterUnit;
            label_unit2.Font = Public_Function.getReFont(SoftwareDefined.font_L_16);
            label_unit2.ForeColor = SoftwareDefined.color_black;
            label_unit2.TextAlign = ContentAlignment.MiddleLeft;
            label_value.Padding = Padding.Empty;
            label_unit2.Padding = Padding.Empty;

            // Middle segment. The value is right-aligned and the unit left-aligned, with zero
            // padding on both so they sit next to each other.
            uC_Label_12.setUI(SoftwareDefined.color_SFGray, Public_Function.getReSize(new Size(271, 57)), new List<Label>() { label_value, label_unit2 }, L_Label_1.UI_Arc.no);
            // There are three cases. A control-tagged meter record shows its marker image with the
            // marker toggles hidden. A meter record with parameter type 0 shows its marker with
            // the toggles available. Anything else hides the toggles and shows a blank 1x1 image.
            // EnableButton never hides pb_1, so the omit toggle stays usable in every case.
            if (edit_data.bIs_MRecord && edit_data.MeterTag == (int)BGTagEnum.Control)
            {
                EnableButton(false);
                uC_Label_13.setUI(SoftwareDefined.color_SFGray, Public_Function.getReSize(new Size(200, 57)), findMarker_Image_PC(edit_data.MeterTag), L_Label_1.UI_Arc.Right);
            }
            else if (edit_data.bIs_MRecord && edit_data.iParameterType == 0)
            {
                EnableButton(true);
                uC_Label_13.setUI(SoftwareDefined.color_SFGray, Public_Function.getReSize(new Size(200, 57)), findMarker_Image_PC(edit_data.MeterTag), L_Label_1.UI_Arc.Right);
            }
            else
            {
                EnableButton(false);
                uC_Label_13.setUI(SoftwareDefined.color_SFGray, Public_Function.getReSize(new Size(200, 57)), new Bitmap(1, 1), L_Label_1.UI_Arc.Right);
            }

            // Meter records preset both the omit flag and the marker; other records preset only
            // the omit flag.
            if (edit_data.bIs_MRecord) setButton(edit_data.OmitTag, edit_data.PCTag);
            else setButton(edit_data.OmitTag);

            pb_Bolus.Visible = isBolus(edit_data);
        }

        /// <summary>
        /// Clears the state, then simulates a click on pb_1. This way bX and its image change
        /// through the same path a user click takes.
        /// </summary>
        private void setButton(Boolean bOmit)
        {
            init_Status();
            if (bOmit) pb_Click(pb_1, EventArgs.Empty);
        }

        private void EnableButton(Boolean v)
        {
            // Shows or hides the heading and the five marker images together.
            label1.Visible = pb_2.Visible = pb_3.Visible = pb_4.Visible = pb_5.Visible = pb_6.Visible = v;
        }

        /// <summary>
        /// The tag is narrowed to a byte and cast to BGTagEnum. General, Control and any value not
        /// listed leave every marker off.
        /// </summary>
        private void setButton(Boolean bOmit, Int32 pCTag)
        {
            init_Status();
            if (bOmit) pb_Click(pb_1, EventArgs.Empty);
            switch ((BGTagEnum)(Byte)pCTag)
            {
                case BGTagEnum.General: break;
                case BGTagEnum.Control: break;
                case BGTagEnum.AC: pb_Click(pb_2, EventArgs.Empty); break;
                case BGTagEnum.PC: pb_Click(pb_3, EventArgs.Empty); break;
                case BGTagEnum.Exercise: pb_Click(pb_4, EventArgs.Empty); break;
                case BGTagEnum.Fasting: pb_Click(pb_5, EventArgs.Empty); break;
                case BGTagEnum.Bedtime: pb_Click(pb_6, EventArgs.Empty); break;
            }
        }
        /// <summary>
        /// This reset is required before presetting, because pb_Click toggles. Without it, a preset
        /// click on an already-set flag would turn that flag off.
        /// </summary>
        private void init_Status()
        {
            bX = bAC = bPC = bExercise = bFasting = bBedTime = false;
            pb_1.BackgroundImage = Properties.Resources.L_Omit_D;
            pb_2.BackgroundImage = Properties.Resources.S_AC;
            pb_3.BackgroundImage = Properties.Resources.S_PC;
            pb_4.BackgroundImage = Properties.Resources.S_Exercise;
            pb_5.BackgroundImage = Properties.Resources.S_Fasting;
            pb_6.BackgroundImage = Properties.Resources.S_BedTime;
        }

        /// <summary>
        /// Maps a meter tag to its active marker image. A tag not listed returns null.
        /// </summary>
        private Bitmap findMarker_Image_PC(Int32 meterTag)
        {    
            Bitmap image = null;
            switch ((BGTagEnum)(Byte)meterTag)
            {
                case BGTagEnum.General: image = Properties.Resources.S_Gen_Active; break;
                case BGTagEnum.AC: image = Properties.Resources.S_AC_Active; break;
                case BGTagEnum.PC: image = Properties.Resources.S_PC_Active; break;
                case BGTagEnum.Control: image = Properties.Resources.L_QC; break;
                case BGTagEnum.Exercise: image = Properties.Resources.S_Exercise_Active; break;
                case BGTagEnum.Bedtime: image = Properties.Resources.S_BedTime_Active; break;
                case BGTagEnum.Fasting: image = Properties.Resources.S_Fasting_Active; break;
            }
            return image;
        }

        /// <summary>
        /// All of these must hold: the ActiveBolus setting is on, the record is a meter record with
        /// parameter type 0, RowValue is at least 70, and the record time falls in a one-hour
        /// window. The window's start is inclusive and its end exclusive.
        /// </summary>
        private Boolean isBolus(L_Logbook.Log_Records edit_data)
        {
            if (!Properties.Settings.Default.ActiveBolus) return false;

            Boolean isBolusPeriod = false;
            DateTime date1 = edit_data.dateTime;
            DateTime date2 = DateTime.Now.AddHours(-1);
            // Seconds are dropped from both bounds. For example, if it is now 10:30:45, the window
            // runs from 09:30:00 inclusive to 10:30:00 exclusive, so a record at 10:30:10 is
            // outside it.
            date2 = new DateTime(date2.Year, date2.Month, date2.Day, date2.Hour, date2.Minute, 0);
            DateTime date3 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
            if ((DateTime.Compare(date1, date2) >= 0 && DateTime.Compare(date3, date1) > 0))
                isBolusPeriod = true;

            Boolean isBolus = false;
            if (edit_data.bIs_MRecord && edit_data.iParameterType == 0 && isBolusPeriod && !(edit_data.RowValue < 70))
                isBolus = true;
            return isBolus;
        }


        #endregion

        #region 'Layout'

        /// <summary>
        /// Both image labels send their Load event here, and each run fills both labels with sample
        /// date and time text. setValue later overwrites that text with the record's values. The
        /// bitmap is sized with getReSizeLength, unlike the fixed 200x52 bitmap in setValue.
        /// </summary>
        private void uC_image_label1_Load(object sender, EventArgs e)
        {
            Bitmap bg1 = new Bitmap(Public_Function.getReSizeLength(200), Public_Function.getReSizeLength(52), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics gs1 = Graphics.FromImage(bg1); gs1.Clear(Color.White);
            uC_image_label1.setUI(bg1, Properties.Resources.U_calendar, "Apr 19,2020", bg1, Properties.Resources.U_calendar);
            uC_image_label2.setUI(bg1, Properties.Resources.L_Time, "11:26 AM", bg1, Properties.Resources.L_Time);
            uC_image_label1.setTextAlign(ContentAlignment.MiddleLeft);
            uC_image_label2.setTextAlign(ContentAlignment.MiddleLeft);

        }

        private void pb_MouseEnter(Object sender, EventArgs e)
        {
            // Shows the caption under whichever image the pointer entered.
            PictureBox pb = (PictureBox)sender;
            if (pb == pb_1) lab_1.Visible = true;
            else if (pb == pb_2) lab_2.Visible = true;
            else if (pb == pb_3) lab_3.Visible = true;
            else if (pb == pb_4) lab_4.Visible = true;
            else if (pb == pb_5) lab_5.Visible = true;
            else if (pb == pb_6) lab_6.Visible = true;
        }
        private void pb_MouseLeave(Object sender, EventArgs e)
        {
            // Leaving any image hides all six captions.
            lab_1.Visible = lab_2.Visible = lab_3.Visible = lab_4.Visible = lab_5.Visible = lab_6.Visible = false;
        }

        /// <summary>
        /// pb_1 flips the omit flag alone. Each of pb_2 to pb_6 flips its own flag and clears the
        /// other four, so clicking the active marker again leaves no marker selected. After that,
        /// all six images are redrawn from the flags, whichever one was clicked.
        /// </summary>
        private void pb_Click(Object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            if (pb == pb_1)
            {
                bX = !bX;
            }
            else if (pb == pb_2)
            {
                bAC = !bAC;
                bPC = bExercise = bFasting = bBedTime = false;
            }
            else if (pb == pb_3)
            {
                bPC = !bPC;
                bAC = bExercise = bFasting = bBedTime = false;
            }
            else if (pb == pb_4)
            {
                bExercise = !bExercise;
                bAC = bPC = bFasting = bBedTime = false;
            }
            else if (pb == pb_5)
            {
                bFasting = !bFasting;
                bAC = bPC = bExercise = bBedTime = false;
            }
            else if (pb == pb_6)
            {
                bBedTime = !bBedTime;
                bAC = bPC = bExercise = bFasting = false;
            }

            if (bX) pb_1.BackgroundImage = Properties.Resources.L_Omit_E;
            else pb_1.BackgroundImage = Properties.Resources.L_Omit_D;
            if (bAC) pb_2.BackgroundImage = Properties.Resources.S_AC_Active;
            else pb_2.BackgroundImage = Properties.Resources.S_AC;
            if (bPC) pb_3.BackgroundImage = Properties.Resources.S_PC_Active;
            else pb_3.BackgroundImage = Properties.Resources.S_PC;
            if (bExercise) pb_4.BackgroundImage = Properties.Resources.S_Exercise_Active;
            else pb_4.BackgroundImage = Properties.Resources.S_Exercise;
            if (bFasting) pb_5.BackgroundImage = Properties.Resources.S_Fasting_Active;
            else pb_5.BackgroundImage = Properties.Resources.S_Fasting;
            if (bBedTime) pb_6.BackgroundImage = Properties.Resources.S_BedTime_Active;
            else pb_6.BackgroundImage = Properties.Resources.S_BedTime;
        }

        #endregion

        #region 'Re-Layout'
        /// <summary>
        /// Overwrites Tag on the control and on each direct child with a UI_info snapshot.
        /// reloadSize casts each Tag back, so a child added after this call would fail that cast.
        /// </summary>
        private void saveUISize()
        {
            this.Tag = new UI_info(this);
            foreach (Control c in this.Controls)
            {
                UI_info ui_info = new UI_info(c);
                c.Tag = ui_info;
            }
        }

        private void reloadSize()
        {
            initUI();
            // Sizes are always computed from the saved originals, so repeated reloadSize calls do
            // not compound the scaling.
            this.Size = Public_Function.getReSize(((UI_info)this.Tag).getSize());
            this.BackgroundImageLayout = ImageLayout.Stretch;
            foreach (Control c in this.Controls)
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                // Image labels also rescale their own contents before their outer geometry is
                // reset below.
                if (c is L_image_label)
                {
                    ((L_image_label)c).reloadSize();
                }
                UI_info ui_info = (UI_info)c.Tag;
                c.Location = Public_Function.getReLocation(ui_info.getLocalPoint());
                c.Size = Public_Function.getReSize(ui_info.getSize());
                c.Font = Public_Function.getReFont(ui_info.getFont());
            }
            // After scaling, the middle and right segments are chained 1 pixel to the right of the
            // previous one at the left segment's Y. This keeps the three segments side by side at
            // their rescaled widths.
            uC_Label_12.Location = new Point(uC_Label_11.Location.X + uC_Label_11.Size.Width + 1, uC_Label_11.Location.Y);
            uC_Label_13.Location = new Point(uC_Label_12.Location.X + uC_Label_12.Size.Width + 1, uC_Label_11.Location.Y);
        }
        #endregion


    }
}
