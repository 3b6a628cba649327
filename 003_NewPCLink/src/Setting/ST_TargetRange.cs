/*
 * Lets the user view and edit low and high target values for six BG rows (BG, AC, PC, Ex, Fast,
 * Bed) and for Ketone, Chole, UA, Lactate and TG, and saves them to the user profile in two unit
 * forms. The constructor styles and places every control in code and records each control's
 * geometry in its Tag. load() then fills the boxes from the database profile, in the unit codes
 * held in application settings, and snapshots the screen in InitArr. Choosing a unit in a combo
 * box converts that analyte's boxes in place. Clicking OK checks the format, returns early when
 * nothing changed, checks ordering and spec limits, converts every value into both unit forms,
 * writes two profile records, stores the units in settings and runs load() and reloadSize() again.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace NewPCLink.Setting
{
    public partial class ST_TargetRange : UserControl
    {
        /// <summary>
        /// Shared objects read from MainForm's static _sysDefine when the control is constructed.
        /// _SpecRange supplies every limit that InitSpec copies into the Or* and transpec* fields.
        /// </summary>
        General.UserQueryClass _UserQuery = MainForm._sysDefine.UserDefaultQuery;
        General.SysDefineClass.SpecRangeDV _SpecRange = MainForm._sysDefine.SysDefineSpecRange;

        //=================================================================
        //Definitions of range of a single Raw Data.
        //The object has its unit. (Ex : BG is g/L, mmol/L)  
        //=================================================================
        #region Normal Spec

        private stUserProfile _User_Profile;
        /// <summary>
        /// Whole-number range values in unit code 0, one pair for each BG row and one for Chole.
        /// ValueCheck fills them and only the setUserProfile_TargetRange call reads them.
        /// Convert.ToInt32 rounds half to even, so a box holding 100.5 in unit 0 is stored as 100.
        /// </summary>
        private int int_BG_L;
        private int int_BG_R;
        private int int_AC_L;
        private int int_AC_R;
        private int int_PC_L;
        private int int_PC_R;
        private int int_Ex_L;
        private int int_Ex_R;
        private int int_F_L;
        private int int_F_R;
        private int int_B_L;
        private int int_B_R;
        private int int_CHOL_L;
        private int int_CHOL_R;
        /// <summary>
        /// Despite the d_ prefix these are ints. They hold the UA range in unit code 2, are
        /// produced by ValueCheck, and are passed only to setUserProfile_transTargetRange.
        /// </summary>
        private int d_UA_L2;
        private int d_UA_R2;

        /// <summary>
        /// Decimal range values. For the BG rows and Chole they hold the unit-1 form that is passed
        /// to setUserProfile_transTargetRange. Ketone and Lactate hold the box text as entered and
        /// go to both database calls.
        /// </summary>
        private decimal d_BG_L;
        private decimal d_BG_R;
        private decimal d_AC_L;
        private decimal d_AC_R;
        private decimal d_PC_L;
        private decimal d_PC_R;
        private decimal d_Ex_L;
        private decimal d_Ex_R;
        private decimal d_F_L;
        private decimal d_F_R;
        private decimal d_B_L;
        private decimal d_B_R;
        private decimal d_KT_L;
        private decimal d_KT_R;
        private decimal d_CHOL_L;
        private decimal d_CHOL_R;
        /// <summary>
        /// UA in unit code 0 as a decimal, sent with the int_* values to
        /// setUserProfile_TargetRange. The unit-2 form lives in d_UA_L2 and d_UA_R2.
        /// </summary>
        private decimal d_UA_L;
        private decimal d_UA_R;
        private decimal d_LAC_L;
        private decimal d_LAC_R;
        /// <summary>
        /// TG in unit code 0, for setUserProfile_TargetRange. d_TG_L2 and d_TG_R2 carry the unit-1
        /// form, rounded to two decimals, for setUserProfile_transTargetRange.
        /// </summary>
        private decimal d_TG_L;
        private decimal d_TG_R;
        private decimal d_TG_L2;
        private decimal d_TG_R2;

        /// <summary>
        /// Unit codes as strings, in the same form as the combo items' values, so each Select_
        /// handler can compare the incoming choice with the unit currently on screen. load() sets
        /// them from the int unit fields, and the handlers keep the string and int forms in step.
        /// </summary>
        private string BG_UnitValue;
        private string Cholesterol_UnitValue;
        private string UA_UnitValue;
        private string TG_UnitValue;
        #endregion

        /// <summary>
        /// BG Target Range Unit refers to the unit of BG when showing BG High and Low of Target Range
        /// not the unit of BG of a single Raw Data.
        /// but there is a combo box next to the BG Target range to change its unit. 
        /// </summary>
        /// <remarks> the type is integer</remarks>
        private int BGUnit = Properties.Settings.Default.BG_Unit ;
        /// <summary>
        /// Only the BG, UA, TG and Chole units can change on this screen. KetoneUnit and LacUnit
        /// come from settings alone and are written back unchanged when saving.
        /// </summary>
        private int KetoneUnit = Properties.Settings.Default.KET_Unit ;
        private int UAUnit = Properties.Settings.Default.UA_Unit ;
        private int TGUnit = Properties.Settings.Default.TG_Unit ;
        private int CholeUnit = Properties.Settings.Default.CHOL_Unit ;
        private int LacUnit = Properties.Settings.Default.LAC_Unit ;
        private System.Drawing.Font f = General.SoftwareDefined.font_L_10;

        #region LOW Spec
        /// <summary>
        /// Spec limits applied when an analyte's unit code is 0. InitSpec copies them from the
        /// Spec*0 properties of _SpecRange, and the BG, Chole, UA and TG range checks test boxes
        /// against them.
        /// </summary>
        private double OrGlucoseLow;
        private double OrGlucoseHigh;
        private double OrKetoneLow;
        private double OrKetoneHigh;
        private double OrCHOLLow;
        private double OrCHOLHigh;
        private double OrUALow;
        private double OrUAHigh;
        private double OrLacLow;
        private double OrLacHigh;
        private double OrTGLow;
        private double OrTGHigh;
        #endregion
        #region HIGH Spec
        /// <summary>
        /// Limits applied when the unit code is not 0, copied from the Spec*1 properties (Spec*2
        /// for UA, matching its unit code 2). Ketone and Lactate boxes are always checked against
        /// these.
        /// </summary>
        private double transpecGlucoseLow;
        private double transpecGlucoseHigh;
        private double transpecKetoneLow;
        private double transpecKetoneHigh;

        private double transpecCHOLLow;
        private double transpecCHOLHigh;
        private double transpecUALow;
        private double transpecUAHigh;
        private double transpecLacLow;
        private double transpecLacHigh;
        private double transpecTGLow;
        private double transpecTGHigh;
        #endregion

        /// <summary>
        /// Two snapshots in one fixed order: 22 box texts (BG, AC, PC, Ex, Fast, Bed, Ketone,
        /// Chole, UA, Lactate and TG, low then high), followed by the six unit codes. InitArr is
        /// taken at the end of load() and LoadArr on each OK click. If they match element by
        /// element, the click saves nothing.
        /// </summary>
        string[] InitArr;
        string[] LoadArr;

        #region Control Sequence

        /// <summary>
        /// Setup order matters. Labels get their text and fonts first and InitSpec fills the
        /// limits, then setutbTotal sizes the boxes and setTotal lays them out. saveUISize runs
        /// last so each Tag holds the finished layout that reloadSize later scales.
        /// </summary>
        public ST_TargetRange()
        {
            InitializeComponent();
            l_totalType();
            InitSpec();
            // Box sizes must be set before setTotal, which derives every row and column position
            // from utb_BG_L.Size.
            setutbTotal();
            setTotal();
            saveUISize();
        }
        /// <summary>
        /// The geometry is captured again when the control loads, before disableUI hides the
        /// Ketone, Chole, UA, Lactate and TG controls. As a result every control, hidden or not,
        /// has a Tag that reloadSize can read.
        /// </summary>
        private void ST_TargetRange_Load(object sender, EventArgs e)
        {
            saveUISize();
            disableUI();
        }
        /// <summary>
        /// Hides the non-BG rows: their boxes, dash and title labels, unit combos and the two fixed
        /// unit labels. The hidden boxes stay in p_TatgetRange.Controls, so checkValue still parses
        /// them, FinalCheck still checks their ranges, and OK still saves whatever they hold.
        /// </summary>
        void disableUI()
        {
            uC_TG.Visible = false;
            uC_UA.Visible = false;
            uC_Chole.Visible = false;
            label2.Visible = false;
            label1.Visible = false;
            utb_TG_R.Visible = false;
            utb_TG_L.Visible = false;
            utb_Lactate_R.Visible = false;
            utb_Lactate_L.Visible = false;
            utb_UA_R.Visible = false;
            utb_UA_L.Visible = false;
            utb_Chole_R.Visible = false;
            utb_Chole_L.Visible = false;
            utb_Ketone_R.Visible = false;
            utb_Ketone_L.Visible = false;
            l_dash_TG.Visible = false;
            l_TG.Visible = false;
            l_dash_Lactate.Visible = false;
            l_dash_UA.Visible = false;
            l_dash_Chole.Visible = false;
            l_dash_Ketone.Visible = false;
            l_Lactate.Visible = false;
            l_UA.Visible = false;
            l_Chole.Visible = false;
            l_Ketone.Visible = false;
        }
        /// <summary>
        /// Copies the limits from _SpecRange into fields. It is called from the constructor and
        /// again at the start of setTotal, so the fields match _SpecRange as it stood at the latest
        /// of those calls.
        /// </summary>
        void InitSpec()
        {
            #region LOW Unit
            OrGlucoseLow = _SpecRange.SpecGlucoseLow0;
            OrGlucoseHigh = _SpecRange.SpecGlucoseHigh0;
            OrKetoneLow = _SpecRange.SpecKetoneLow0;
            OrKetoneHigh = _SpecRange.SpecKetoneHigh0;

            OrCHOLLow = _SpecRange.SpecCHOLLow0;
            OrCHOLHigh = _SpecRange.SpecCHOLHigh0;
            OrUALow = _SpecRange.SpecUALow0;
            OrUAHigh = _SpecRange.SpecUAHigh0;
            OrTGLow = _SpecRange.SpecTGLow0;
            OrTGHigh = _SpecRange.SpecTGHigh0;
            #endregion
            #region
            transpecGlucoseLow = _SpecRange.SpecGlucoseLow1;
            transpecGlucoseHigh = _SpecRange.SpecGlucoseHigh1;
            transpecCHOLLow = _SpecRange.SpecCHOLLow1;
            transpecCHOLHigh = _SpecRange.SpecCHOLHigh1;
            // UA's converted unit is code 2, so its limits come from the Spec*2 properties rather
            // than Spec*1.
            transpecUALow = _SpecRange.SpecUALow2;
            transpecUAHigh = _SpecRange.SpecUAHigh2;
            transpecTGLow = _SpecRange.SpecTGLow1;
            transpecTGHigh = _SpecRange.SpecTGHigh1;
            transpecKetoneLow = _SpecRange.SpecKetoneLow1;
            transpecKetoneHigh = _SpecRange.SpecKetoneHigh1;
            transpecLacLow = _SpecRange.SpecLACLow1;
            transpecLacHigh = _SpecRange.SpecLACHigh1;
            #endregion

        }
        /// <summary>
        /// Refreshes the screen from the stored profile. It must run before the first OK click,
        /// because InitArr is assigned only here and Enumerable.SequenceEqual throws on a null
        /// sequence. Steps in order: rebuild the combo items, fetch the profile for the current
        /// user number, read the units from settings, select them in the combos, fill each box pair
        /// in its unit, then take the InitArr snapshot.
        /// </summary>
        internal void load()
        {
            UpdateUnit_Item();
            _User_Profile = new stUserProfile();
            _User_Profile = MainForm._DBObj.getUserProfile(Properties.Settings.Default.UserNo.ToString());
            BGUnit = Properties.Settings.Default.BG_Unit ;
            KetoneUnit = Properties.Settings.Default.KET_Unit ;
            UAUnit = Properties.Settings.Default.UA_Unit ;
            TGUnit = Properties.Settings.Default.TG_Unit ;
            CholeUnit = Properties.Settings.Default.CHOL_Unit ;
            LacUnit = Properties.Settings.Default.LAC_Unit ;
            // These string forms must match the combo item values ("0", "1", "2") that the Select_
            // handlers compare against.
            BG_UnitValue = BGUnit.ToString();
            Cholesterol_UnitValue = CholeUnit.ToString();
            UA_UnitValue = UAUnit.ToString();
            TG_UnitValue = TGUnit.ToString();
            uC_BG.setSelect(BGUnit.ToString());
            uC_Chole.setSelect(CholeUnit.ToString());
            uC_UA.setSelect(UAUnit.ToString());
            uC_TG.setSelect(TGUnit.ToString());
            #region BG

            // Unit 0 shows the profile values as stored. Any other code shows the _1 fields cut to
            // one decimal by Math.Floor(x * 10) / 10, which truncates rather than rounds: 5.67
            // becomes 56.7, floors to 56 and shows as 5.6.
            if (BGUnit == 0)
            {
                utb_BG_L.setValue(_User_Profile.TG_BGGen_Lo.ToString());
                utb_AC_L.setValue(_User_Profile.TG_BGAC_Lo.ToString());
                utb_PC_L.setValue(_User_Profile.TG_BGPC_Lo.ToString());
                utb_Ex_L.setValue(_User_Profile.TG_BGExercise_Lo.ToString());
                utb_Fast_L.setValue(_User_Profile.TG_BGFast_Lo.ToString());
                utb_Bed_L.setValue(_User_Profile.TG_BGBedTime_Lo.ToString());

                utb_BG_R.setValue(_User_Profile.TG_BGGen_Hi.ToString());
                utb_AC_R.setValue(_User_Profile.TG_BGAC_Hi.ToString());
                utb_PC_R.setValue(_User_Profile.TG_BGPC_Hi.ToString());
                utb_Ex_R.setValue(_User_Profile.TG_BGExercise_Hi.ToString());
                utb_Fast_R.setValue(_User_Profile.TG_BGFast_Hi.ToString());
                utb_Bed_R.setValue(_User_Profile.TG_BGBedTime_Hi.ToString());
            }
            else
            {
                utb_BG_L.setValue((Math.Floor(_User_Profile.TG_BGGen_Lo_1 * 10) / 10).ToString("0.0"));
                utb_AC_L.setValue((Math.Floor(_User_Profile.TG_BGAC_Lo_1 * 10) / 10).ToString("0.0"));
                utb_PC_L.setValue((Math.Floor(_User_Profile.TG_BGPC_Lo_1 * 10) / 10).ToString("0.0"));
                utb_Ex_L.setValue((Math.Floor(_User_Profile.TG_BGExercise_Lo_1 * 10) / 10).ToString("0.0"));
                utb_Fast_L.setValue((Math.Floor(_User_Profile.TG_BGFast_Lo_1 * 10) / 10).ToString("0.0"));
                utb_Bed_L.setValue((Math.Floor(_User_Profile.TG_BGBedTime_Lo_1 * 10) / 10).ToString("0.0"));

                utb_BG_R.setValue((Math.Floor(_User_Profile.TG_BGGen_Hi_1 * 10) / 10).ToString("0.0"));
                utb_AC_R.setValue((Math.Floor(_User_Profile.TG_BGAC_Hi_1 * 10) / 10).ToString("0.0"));
                utb_PC_R.setValue((Math.Floor(_User_Profile.TG_BGPC_Hi_1 * 10) / 10).ToString("0.0"));
                utb_Ex_R.setValue((Math.Floor(_User_Profile.TG_BGExercise_Hi_1 * 10) / 10).ToString("0.0"));
                utb_Fast_R.setValue((Math.Floor(_User_Profile.TG_BGFast_Hi_1 * 10) / 10).ToString("0.0"));
                utb_Bed_R.setValue((Math.Floor(_User_Profile.TG_BGBedTime_Hi_1 * 10) / 10).ToString("0.0"));
            }
            #endregion

            #region Ketone
            // Ketone and Lactate have a single unit here, so they are always shown truncated to
            // one decimal.
            utb_Ketone_L.setValue((Math.Floor(_User_Profile.TG_KT_Lo * 10) / 10).ToString("0.0"));
            utb_Ketone_R.setValue((Math.Floor(_User_Profile.TG_KT_Hi * 10) / 10).ToString("0.0"));
            #endregion

            #region Chole
            if (CholeUnit == 0)
            {
                utb_Chole_L.setValue(_User_Profile.TG_CHOL_Lo.ToString());
                utb_Chole_R.setValue(_User_Profile.TG_CHOL_Hi.ToString());
            }
            else
            {
                utb_Chole_L.setValue((Math.Floor(_User_Profile.TG_CHOL_Lo_1 * 10) / 10).ToString("0.0"));
                utb_Chole_R.setValue((Math.Floor(_User_Profile.TG_CHOL_Hi_1 * 10) / 10).ToString("0.0"));
            }

            #endregion

            #region UA

            // UA in unit 0 is formatted to one decimal by the format string, which rounds rather
            // than truncates. Unit code 2 shows the _2 fields as they are.
            if (UAUnit == 0)
            {
                utb_UA_L.setValue((_User_Profile.TG_UA_Lo).ToString("0.0"));
                utb_UA_R.setValue((_User_Profile.TG_UA_Hi).ToString("0.0"));
            }
            else
            {
                utb_UA_L.setValue((_User_Profile.TG_UA_Lo_2).ToString());
                utb_UA_R.setValue((_User_Profile.TG_UA_Hi_2).ToString());

            }
            #endregion

            #region Lac
            utb_Lactate_L.setValue((Math.Floor(_User_Profile.TG_Lac_Lo * 10) / 10).ToString("0.0"));
            utb_Lactate_R.setValue((Math.Floor(_User_Profile.TG_Lac_Hi * 10) / 10).ToString("0.0"));
            #endregion

            #region TG
            // TG keeps one decimal in unit 0 and two in unit 1, both truncated. For example, a
            // stored 1.698 shows as 1.69 in unit 1.
            if (TGUnit == 0)
            {
                utb_TG_L.setValue((Math.Floor(_User_Profile.TG_TG_Lo * 10) / 10).ToString("0.0"));
                utb_TG_R.setValue((Math.Floor(_User_Profile.TG_TG_Hi * 10) / 10).ToString("0.0"));
            }
            else
            {
                utb_TG_L.setValue((Math.Floor(_User_Profile.TG_TG_Lo_1 * 100) / 100).ToString("0.00"));
                utb_TG_R.setValue((Math.Floor(_User_Profile.TG_TG_Hi_1 * 100) / 100).ToString("0.00"));
            }
            #endregion

            #region Spec_Save
            // Snapshot of the screen as loaded. The element order must stay identical to LoadArr
            // in pb_Ok_Click, since the two are compared position by position.
            InitArr = new string[]{
                utb_BG_L.getValue(),
                utb_BG_R.getValue(),
                utb_AC_L.getValue(),
                utb_AC_R.getValue(),
                utb_PC_L.getValue(),
                utb_PC_R.getValue(),
                utb_Ex_L.getValue(),
                utb_Ex_R.getValue(),
                utb_Fast_L.getValue(),
                utb_Fast_R.getValue(),
                utb_Bed_L.getValue(),
                utb_Bed_R.getValue(),
                utb_Ketone_L.getValue(),
                utb_Ketone_R.getValue(),
                utb_Chole_L.getValue(),
                utb_Chole_R.getValue(),
                utb_UA_L.getValue(),
                utb_UA_R.getValue(),
                utb_Lactate_L.getValue(),
                utb_Lactate_R.getValue(),
                utb_TG_L.getValue(),
                utb_TG_R.getValue(),
                BGUnit.ToString(),
                KetoneUnit.ToString(),
                CholeUnit.ToString(),
                UAUnit.ToString(),
                LacUnit.ToString(),
                TGUnit.ToString()
            };
            #endregion

        }

        #endregion

        #region Get RawData of Panel

        /// <summary>
        /// Builds the layout in code, replacing the designer positions. BG rows go in the left half
        /// of the panel and the other analytes in the right half. A dash label is centred between
        /// each low and high box, and row titles sit at the left of each half. The OK button goes
        /// under the panel, and a unit combo or fixed unit label sits right of each high box. It
        /// reads utb_BG_L.Size, so setutbTotal must have sized the boxes first.
        /// </summary>
        internal void setTotal()
        {
            l_totalType();
            InitSpec();
            setUC();
            this.p_TatgetRange.BackColor = Color.Transparent;
            // Worked positions for a box height h. The BG row is at y = 25 and AC at y = 25 + h +
            // 20. Each later row adds location_y + combo_y - 15 = h + 30, so with h = 40 the rows
            // sit at 25, 85, 155, 225, 295 and 365.
            Point BG_Label = new Point(280, 25);
            int combo_x = 80;
            int combo_y = 20;
            // location_x is the low box's right edge and location_y the BG row's bottom edge. High
            // boxes start combo_x = 80 pixels right of location_x.
            int location_x = BG_Label.X + utb_BG_L.Size.Width;
            int location_y = BG_Label.Y + utb_BG_L.Size.Height;
            utb_BG_L.Location = BG_Label; //BG
            utb_BG_R.Location = new Point(location_x + combo_x, BG_Label.Y);

            utb_AC_L.Location = new Point(BG_Label.X, location_y + combo_y);    //AC
            utb_AC_R.Location = new Point(location_x + combo_x, location_y + combo_y);

            utb_PC_L.Location = new Point(BG_Label.X, utb_AC_L.Location.Y + location_y + combo_y - 15);   //PC
            utb_PC_R.Location = new Point(location_x + combo_x, utb_AC_L.Location.Y + location_y + combo_y - 15);

            utb_Ex_L.Location = new Point(BG_Label.X, utb_PC_L.Location.Y + location_y + combo_y - 15);   //Ex
            utb_Ex_R.Location = new Point(location_x + combo_x, utb_PC_L.Location.Y + location_y + combo_y - 15);

            utb_Fast_L.Location = new Point(BG_Label.X, utb_Ex_L.Location.Y + location_y + combo_y - 15);     //FS
            utb_Fast_R.Location = new Point(location_x + combo_x, utb_Ex_L.Location.Y + location_y + combo_y - 15);

            utb_Bed_L.Location = new Point(BG_Label.X, utb_Fast_L.Location.Y + location_y + combo_y - 15);     //Bed
            utb_Bed_R.Location = new Point(location_x + combo_x, utb_Fast_L.Location.Y + location_y + combo_y - 15);

            // The right column reuses the left rows' y values, shifted right by half the panel
            // width (integer division). Ketone lines up with BG, Chole with AC, UA with PC,
            // Lactate with Ex and TG with Fast, and no right-hand row pairs with Bed.
            utb_Ketone_L.Location = new Point(BG_Label.X + p_TatgetRange.Size.Width / 2, utb_BG_L.Location.Y);      //Ketone
            utb_Ketone_R.Location = new Point(location_x + p_TatgetRange.Size.Width / 2 + combo_x, utb_BG_R.Location.Y);

            utb_Chole_L.Location = new Point(BG_Label.X + p_TatgetRange.Size.Width / 2, utb_AC_L.Location.Y);    //Chole
            utb_Chole_R.Location = new Point(location_x + p_TatgetRange.Size.Width / 2 + combo_x, utb_AC_R.Location.Y);

            utb_UA_L.Location = new Point(BG_Label.X + p_TatgetRange.Size.Width / 2, utb_PC_L.Location.Y);        //UA
            utb_UA_R.Location = new Point(location_x + p_TatgetRange.Size.Width / 2 + combo_x, utb_PC_R.Location.Y);

            utb_Lactate_L.Location = new Point(BG_Label.X + p_TatgetRange.Size.Width / 2, utb_Ex_L.Location.Y);   //Lactate
            utb_Lactate_R.Location = new Point(location_x + p_TatgetRange.Size.Width / 2 + combo_x, utb_Ex_R.Location.Y);

            utb_TG_L.Location = new Point(BG_Label.X + p_TatgetRange.Size.Width / 2, utb_Fast_L.Location.Y);    //TG
            utb_TG_R.Location = new Point(location_x + p_TatgetRange.Size.Width / 2 + combo_x, utb_Fast_R.Location.Y);
            #region Label_dash
            // The gap between a low box's right edge and its high box is 80 wide, so the high
            // box's x minus 40 is the gap's centre. Subtracting half of l_dash_BG's width centres
            // the dash there. That single width is used for every row, so all dash labels are
            // placed as if they were as wide as l_dash_BG.
            l_dash_BG.Location = new Point(utb_BG_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_BG_L.Location.Y + 3);     //BG
            l_dash_AC.Location = new Point(utb_AC_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_AC_L.Location.Y + 3);     //AC
            l_dash_PC.Location = new Point(utb_PC_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_PC_L.Location.Y + 3);     //PC
            l_dash_Ex.Location = new Point(utb_Ex_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_Ex_L.Location.Y + 3);     //Ex
            l_dash_Fast.Location = new Point(utb_Fast_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_Fast_L.Location.Y + 3);     //Fast
            l_dash_Bed.Location = new Point(utb_Bed_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_Bed_L.Location.Y + 3);     //Bed
            l_dash_Ketone.Location = new Point(utb_Ketone_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_Ketone_L.Location.Y + 3);     //Ketone
            l_dash_Chole.Location = new Point(utb_Chole_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_Chole_L.Location.Y + 3);     //Chlo
            l_dash_UA.Location = new Point(utb_UA_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_UA_L.Location.Y + 3);     //UA
            l_dash_Lactate.Location = new Point(utb_Lactate_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_Lactate_L.Location.Y + 3);     //Lactate
            l_dash_TG.Location = new Point(utb_TG_R.Location.X - combo_x / 2 - l_dash_BG.Size.Width / 2, utb_TG_L.Location.Y + 3);     //TG
            #endregion
            #region Label_Line
            // Every row title gets a minimum width equal to the measured width of l_BG's text in
            // l_BG's font. With the MiddleRight alignment set in the designer, this keeps the
            // titles' right edges together. reloadSize later replaces these widths through
            // setMinSize.
            l_BG.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_AC.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_PC.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_Ex.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_Fast.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_Bed.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);

            l_Ketone.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_Chole.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_UA.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_Lactate.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);
            l_TG.MinimumSize = new Size(TextRenderer.MeasureText(l_BG.Text, l_BG.Font).Width, 0);

            // Titles sit 4 pixels below the top of their boxes. Left titles start at x = 10 and
            // right titles at the panel's mid-point.
            l_BG.Location = new Point(10, utb_BG_L.Location.Y + 4);
            l_AC.Location = new Point(10, utb_AC_L.Location.Y + 4);
            l_PC.Location = new Point(10, utb_PC_L.Location.Y + 4);
            l_Ex.Location = new Point(10, utb_Ex_L.Location.Y + 4);
            l_Fast.Location = new Point(10, utb_Fast_L.Location.Y + 4);
            l_Bed.Location = new Point(10, utb_Bed_L.Location.Y + 4);

            l_Ketone.Location = new Point(p_TatgetRange.Size.Width / 2, utb_Ketone_L.Location.Y + 4);
            l_Chole.Location = new Point(p_TatgetRange.Size.Width / 2, utb_Chole_L.Location.Y + 4);
            l_UA.Location = new Point(p_TatgetRange.Size.Width / 2, utb_UA_L.Location.Y + 4);
            l_Lactate.Location = new Point(p_TatgetRange.Size.Width / 2, utb_Lactate_L.Location.Y + 4);
            l_TG.Location = new Point(p_TatgetRange.Size.Width / 2, utb_TG_L.Location.Y + 4);
            #endregion

            // The button takes its size from the image. Its x centres it under the panel using
            // p_TatgetRange.Location as it stands here, before the panel is moved below. Its
            // bottom edge meets this control's bottom edge.
            pb_Ok.Image = Properties.Resources.ST_ok_click;
            pb_Ok.Size = new Size(pb_Ok.Image.Size.Width, pb_Ok.Image.Size.Height);
            pb_Ok.Location = new Point(p_TatgetRange.Location.X + (p_TatgetRange.Size.Width - pb_Ok.Size.Width) / 2, this.Size.Height - pb_Ok.Size.Height);
            // The caption is drawn on each paint rather than set as text, using the localized
            // ST_OK string centred in the client rectangle. The handler is attached inside
            // setTotal.
            pb_Ok.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, MainForm.rm.GetString("ST_OK"), General.SoftwareDefined.font_B_18, pb_Ok.ClientRectangle,
                General.SoftwareDefined.color_black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

            // Centres the panel in the area right of a 212-pixel strip. With the designer sizes
            // (width 1890, panel 1599), (1890 - 1599 - 212) / 2 = 39, so x = Location.X + 251, at
            // a fixed y of 82.
            p_TatgetRange.Location = new Point(this.Location.X + 212 + (this.Size.Width - p_TatgetRange.Size.Width - 212) / 2, 82);

            #region Combox

            // Each unit combo sits 25 pixels right of its high box, on the same row. Ketone and
            // Lactate have no combo and get label1 and label2 instead.
            uC_BG.Location = new Point(utb_BG_R.Location.X + utb_BG_R.Size.Width + 25, utb_BG_R.Location.Y);
            uC_Chole.Location = new Point(utb_Chole_R.Location.X + utb_Chole_R.Size.Width + 25, utb_Chole_R.Location.Y);
            uC_UA.Location = new Point(utb_UA_R.Location.X + utb_UA_R.Size.Width + 25, utb_UA_R.Location.Y);
            uC_TG.Location = new Point(utb_TG_R.Location.X + utb_TG_R.Size.Width + 25, utb_TG_R.Location.Y);

            // Handlers are attached before the saved units are selected. The combos are then
            // brought to the front of the panel's z-order.
            uC_BG.select += Select_BG;
            uC_Chole.select += Select_Cholesterol;
            uC_UA.select += Select_UA;
            uC_TG.select += Select_TG;
            uC_BG.setSelect(BGUnit.ToString());
            uC_Chole.setSelect(CholeUnit.ToString());
            uC_UA.setSelect(UAUnit.ToString());
            uC_TG.setSelect(TGUnit.ToString());
            uC_BG.BringToFront();
            uC_TG.BringToFront();
            uC_UA.BringToFront();
            uC_Chole.BringToFront();
            #endregion

            #region Unit
            // Ketone and Lactate are shown only in unit code 1, so their unit labels carry the
            // fixed S_Unit_1 text beside their high boxes.
            label1.Text = MainForm.rm.GetString("S_Unit_1");
            label2.Text = MainForm.rm.GetString("S_Unit_1");
            label1.Font = General.SoftwareDefined.font_L_18;
            label2.Font = General.SoftwareDefined.font_L_18;
            label1.Location = new Point(utb_Ketone_R.Location.X + utb_Ketone_R.Size.Width + 25, utb_Ketone_R.Location.Y + 6);
            label2.Location = new Point(utb_Lactate_R.Location.X + utb_Lactate_R.Size.Width + 25, utb_Lactate_L.Location.Y + 6);
            label1.BackColor = Color.White;
            label2.BackColor = Color.White;
            #endregion
        }
        /// <summary>
        /// Gives every UC_Combobox2 in the panel the same background image, text colour and font,
        /// empties it, then refills the four unit combos through UpdateUnit_Item.
        /// </summary>
        private void setUC()
        {
            foreach (Control item in p_TatgetRange.Controls)
            {
                if (item is General.UC_Combobox2)
                {
                    General.UC_Combobox2 uC = item as General.UC_Combobox2;
                    uC.setBackgroundImage(Properties.Resources.U_HeightWeight);
                    uC.Clear_All_Item();
                    uC.setText_Color(General.SoftwareDefined.color_white);
                    uC.setFont(General.SoftwareDefined.font_L_18);
                    
                }
            }
            UpdateUnit_Item();
            
            
        }
        /// <summary>
        /// BG, Chole and TG offer codes 0 and 1, while UA offers 0 and 2. These item values are the
        /// strings the Select_ handlers receive and compare, and they become the unit codes saved
        /// to settings.
        /// </summary>
        private void UpdateUnit_Item()
        {
            uC_BG.Clear_All_Item();
            uC_BG.addItem(MainForm.rm.GetString("S_Unit_0"), "0");
            uC_BG.addItem(MainForm.rm.GetString("S_Unit_1"), "1");
            uC_Chole.Clear_All_Item();
            uC_Chole.addItem(MainForm.rm.GetString("S_Unit_0"), "0");
            uC_Chole.addItem(MainForm.rm.GetString("S_Unit_1"), "1");
            uC_UA.Clear_All_Item();
            uC_UA.addItem(MainForm.rm.GetString("S_Unit_0"), "0");
            uC_UA.addItem(MainForm.rm.GetString("S_Unit_2"), "2");
            uC_TG.Clear_All_Item();
            uC_TG.addItem(MainForm.rm.GetString("S_Unit_0"), "0");
            uC_TG.addItem(MainForm.rm.GetString("S_Unit_1"), "1");
        }
        /// <summary>
        /// Called with the chosen item value when the BG combo changes. It converts all twelve BG
        /// boxes (six rows, low and high) together, so every BG row always shows the same unit.
        /// </summary>
        private void Select_BG(string select)
        {
            // Clears marks left by an earlier check before checkValue marks the boxes again.
            setDispose();
            // The unit is converted only when the choice differs from the unit on screen, so
            // picking the current unit again leaves the text as it is. If a box does not hold a
            // number, it is marked, nothing is converted and the list shows the unit on screen again.
            if (!checkValue())
            {
                uC_BG.setSelect(BG_UnitValue);
                return;
            }
            if (select == "1" && BG_UnitValue != select)    //changed to mmol/L
            {
                // Worked round trip: 100 in unit 0 becomes 100 / 18 = 5.55… and is rounded to 5.6.
                // Converting back gives 5.6 × 18 = 100.8, which Math.Ceiling raises to 101, so a
                // round trip can end one above where it started.
                utb_BG_L.setValue(BGmgdLTommol(Convert.ToDecimal(utb_BG_L.getValue())).ToString("0.0"));
                utb_BG_R.setValue(BGmgdLTommol(Convert.ToDecimal(utb_BG_R.getValue())).ToString("0.0"));

                utb_AC_L.setValue(BGmgdLTommol(Convert.ToDecimal(utb_AC_L.getValue())).ToString("0.0"));
                utb_AC_R.setValue(BGmgdLTommol(Convert.ToDecimal(utb_AC_R.getValue())).ToString("0.0"));

                utb_PC_L.setValue(BGmgdLTommol(Convert.ToDecimal(utb_PC_L.getValue())).ToString("0.0"));
                utb_PC_R.setValue(BGmgdLTommol(Convert.ToDecimal(utb_PC_R.getValue())).ToString("0.0"));

                utb_Ex_L.setValue(BGmgdLTommol(Convert.ToDecimal(utb_Ex_L.getValue())).ToString("0.0"));
                utb_Ex_R.setValue(BGmgdLTommol(Convert.ToDecimal(utb_Ex_R.getValue())).ToString("0.0"));

                utb_Fast_L.setValue(BGmgdLTommol(Convert.ToDecimal(utb_Fast_L.getValue())).ToString("0.0"));
                utb_Fast_R.setValue(BGmgdLTommol(Convert.ToDecimal(utb_Fast_R.getValue())).ToString("0.0"));

                utb_Bed_L.setValue(BGmgdLTommol(Convert.ToDecimal(utb_Bed_L.getValue())).ToString("0.0"));
                utb_Bed_R.setValue(BGmgdLTommol(Convert.ToDecimal(utb_Bed_R.getValue())).ToString("0.0"));
                // Both unit fields change together. compareCheck, BGValueCheck and ValueCheck read
                // BGUnit, while the next selection is compared against BG_UnitValue.
                BG_UnitValue = "1";
                BGUnit = 1;
                
            }
            else if (select == "0" && BG_UnitValue != select) //changed to mg/dL
            {
                // The Ceiling result is a whole number, so it is shown without a format string.
                utb_BG_L.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_BG_L.getValue())).ToString() );
                utb_BG_R.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_BG_R.getValue())).ToString());

                utb_AC_L.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_AC_L.getValue())).ToString());
                utb_AC_R.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_AC_R.getValue())).ToString());

                utb_PC_L.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_PC_L.getValue())).ToString());
                utb_PC_R.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_PC_R.getValue())).ToString());

                utb_Ex_L.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_Ex_L.getValue())).ToString());
                utb_Ex_R.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_Ex_R.getValue())).ToString());

                utb_Fast_L.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_Fast_L.getValue())).ToString());
                utb_Fast_R.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_Fast_R.getValue())).ToString());

                utb_Bed_L.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_Bed_L.getValue())).ToString());
                utb_Bed_R.setValue(BGmmolTomgdL(Convert.ToDecimal(utb_Bed_R.getValue())).ToString());
                BG_UnitValue = "0";
                BGUnit = 0;
            }
        }
        /// <summary>
        /// Same pattern as Select_BG for the Chole pair. For example, 200 becomes 200 / 38.665 =
        /// 5.17… and rounds to 5.2. Going back, 5.2 × 38.665 = 201.058, and Math.Ceiling gives 202.
        /// </summary>
        private void Select_Cholesterol(string select)
        {
            setDispose();
            if (!checkValue())
            {
                uC_Chole.setSelect(Cholesterol_UnitValue);
                return;
            }
            if (select == "1" && Cholesterol_UnitValue != select)    //changed to mmol/L
            {
                utb_Chole_L.setValue( CholemgdLTommol(Convert.ToDecimal(utb_Chole_L.getValue())).ToString("0.0"));
                utb_Chole_R.setValue(CholemgdLTommol(Convert.ToDecimal(utb_Chole_R.getValue())).ToString("0.0"));
                Cholesterol_UnitValue = "1";
                CholeUnit = 1;
            }
            else if (select == "0" && Cholesterol_UnitValue != select) //changed to mg/dL
            {
                utb_Chole_L.setValue(CholemmolTomgdL(Convert.ToDecimal(utb_Chole_L.getValue())).ToString());
                utb_Chole_R.setValue(CholemmolTomgdL(Convert.ToDecimal(utb_Chole_R.getValue())).ToString());
                Cholesterol_UnitValue = "0";
                CholeUnit = 0;
            }
        }
        /// <summary>
        /// For UA the converted unit is code 2 and the arithmetic runs the other way. Code 2
        /// multiplies by 59.48 and rounds to a whole number, so 6.0 becomes 356.88 and then 357.
        /// Going back, 357 / 59.48 = 6.002…, which times 10 is 60.02, ceilings to 61 and divides
        /// back to 6.1.
        /// </summary>
        private void Select_UA(string select)
        {
            setDispose();
            if (!checkValue())
            {
                uC_UA.setSelect(UA_UnitValue);
                return;
            }
            if (select == "2" && UA_UnitValue != select)    //changed to µmol/L
            {
                utb_UA_L.setValue( UAmgdLTommol(Convert.ToDecimal(utb_UA_L.getValue() )).ToString());
                utb_UA_R.setValue(UAmgdLTommol(Convert.ToDecimal(utb_UA_R.getValue())).ToString());
                UA_UnitValue = "2";
                UAUnit = 2;
            }
            else if (select == "0" && UA_UnitValue != select) //changed to mg/dL
            {
                // Shown to one decimal, since UAmmolTomgdL already produces tenths.
                utb_UA_L.setValue(UAmmolTomgdL(Convert.ToDecimal(utb_UA_L.getValue())).ToString("0.0"));
                utb_UA_R.setValue(UAmmolTomgdL(Convert.ToDecimal(utb_UA_R.getValue())).ToString("0.0"));
                UA_UnitValue = "0";
                UAUnit = 0;
            }
        }
        /// <summary>
        /// TG in unit 1 is shown to two decimals: 150 / 88.574 = 1.6935… rounds to 1.69. Going
        /// back, 1.69 × 88.574 = 149.69, which Math.Ceiling raises to 150, and the "0.0" format
        /// shows it as 150.0.
        /// </summary>
        private void Select_TG(string select)
        {
            setDispose();
            if (!checkValue())
            {
                uC_TG.setSelect(TG_UnitValue);
                return;
            }
            if (select == "1" && TG_UnitValue != select)    //changed to mmol/L
            {
                utb_TG_L.setValue(TGmgdLTommol(Convert.ToDecimal(utb_TG_L.getValue())  ).ToString("0.00"));
                utb_TG_R.setValue(TGmgdLTommol(Convert.ToDecimal(utb_TG_R.getValue())).ToString("0.00"));
                TG_UnitValue = "1";
                TGUnit = 1;
            }
            else if (select == "0" && TG_UnitValue != select) //changed to mg/dL
            {
                utb_TG_L.setValue(TGmmolTomgdL(Convert.ToDecimal(utb_TG_L.getValue())).ToString("0.0"));
                utb_TG_R.setValue(TGmmolTomgdL(Convert.ToDecimal(utb_TG_R.getValue())).ToString("0.0"));
                TG_UnitValue = "0";
                TGUnit = 0;
            }
        }

        #endregion

        #region transfate
        /// <summary>
        /// Conversions between unit code 0 and the other code. Each conversion towards code 0 uses
        /// Math.Ceiling, so any fraction rounds up. The other direction uses Math.Round, whose
        /// decimal default rounds a midpoint to the even digit: 5.25 to one decimal gives 5.2.
        /// </summary>
        public decimal BGmgdLTommol(decimal d)
        {
            return  Math.Round((Decimal) (d / ((decimal)18)), 1);
        }
        /// <summary>
        /// Static, so it can be called without an instance. BG_mmoltoRaw uses it to get the
        /// whole-number unit-0 value.
        /// </summary>
        public static decimal BGmmolTomgdL(decimal d)
        {
            return  Math.Ceiling((Decimal) (d * ((decimal)18)));
        }
        public decimal CholemgdLTommol(decimal d)
        {
            return Math.Round((Decimal)(d / ((decimal)38.665)), 1);
        }
        public static decimal CholemmolTomgdL(decimal d)
        {
            return  Math.Ceiling((Decimal) (d * ((decimal)38.665)));
        }
        public decimal UAmgdLTommol(decimal d)
        {
            return  Math.Round((Decimal) (d * ((decimal)59.48)), 0);
        }
        public static decimal UAmmolTomgdL(decimal d)
        {
            // Ceiling at one decimal: the quotient is multiplied by 10, raised, then divided by
            // 10, so 5.01 becomes 5.1 rather than 5.0.
            return  Math.Ceiling((Decimal) ((d / ((decimal)59.48)) * 10 ))/10;
        }
        public decimal TGmgdLTommol(decimal d)
        {
            // Rounds to two decimals, matching the "0.00" display used for TG in unit 1.
            return Math.Round((Decimal)(d / ((decimal)88.574)), 2);
        }
        public static decimal TGmmolTomgdL(decimal d)
        {
            return Math.Ceiling((Decimal)(d * ((decimal)88.574)));
        }
        public void RawBGmgdLTommol(decimal rawBG)
        {
            BGmgdLTommol(rawBG);
        }
        public void RawBGmmolTomgdL(decimal rawBG)
        {
            BGmmolTomgdL(rawBG);
        }
        public void RawCholemgdLTommol(decimal rawChole)
        {
            CholemgdLTommol(rawChole);
        }
        public void RawCholemmolTomgdL(decimal rawChole)
        {
            CholemmolTomgdL(rawChole);
        }
        public void RawUAmgdLTommol(decimal rawUA)
        {
            UAmgdLTommol(rawUA);
        }
        public void RawUAmmolTomgdL(decimal rawUA)
        {
            UAmmolTomgdL(rawUA);
        }
        public void RawTGmgdLTommol(decimal rawTG)
        {
            TGmgdLTommol(rawTG);
        }
        public void RawTGmmolTomgdL(decimal rawTG)
        {
            TGmmolTomgdL(rawTG);
        }
        #endregion

        #region Method

        /// <summary>
        /// Sets the text, font and white background of every title and dash label from the resource
        /// strings. The BG title and the five analyte titles use the bold 20 font, and the five BG
        /// sub-rows use the light one.
        /// </summary>
        private void l_totalType()
        {
            l_Type(MainForm.rm.GetString("S_BG_C"), l_BG, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("L_AC"), l_AC, General.SoftwareDefined.font_L_20);
            l_Type(MainForm.rm.GetString("L_PC"), l_PC, General.SoftwareDefined.font_L_20);
            l_Type(MainForm.rm.GetString("S_Exercise"), l_Ex, General.SoftwareDefined.font_L_20);
            l_Type(MainForm.rm.GetString("L_Fasting"), l_Fast, General.SoftwareDefined.font_L_20);
            l_Type(MainForm.rm.GetString("L_BedTime"), l_Bed, General.SoftwareDefined.font_L_20);

            l_Type(MainForm.rm.GetString("G_Ketone"), l_Ketone, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Chole"), l_Chole, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_UA"), l_UA, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("G_Lactate"), l_Lactate, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("S_TG"), l_TG, General.SoftwareDefined.font_B_20);

            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_BG, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_AC, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_PC, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_Ex, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_Fast, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_Bed, General.SoftwareDefined.font_B_20);


            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_Ketone, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_Chole, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_UA, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_Lactate, General.SoftwareDefined.font_B_20);
            l_Type(MainForm.rm.GetString("ST_Dash"), l_dash_TG, General.SoftwareDefined.font_B_20);
        }
        /// <summary>
        /// Text-only counterpart of l_totalType. reloadSize calls it after ResetText has cleared
        /// the panel's controls, and it leaves the fonts as reloadSize scaled them.
        /// </summary>
        private void setLabel()
        {            
            l_BG.Text =  MainForm.rm.GetString("S_BG_C");
            l_AC.Text =   MainForm.rm.GetString("L_AC");
            l_PC.Text =  MainForm.rm.GetString("L_PC");
            l_Ex.Text =  MainForm.rm.GetString("S_Exercise");
            l_Fast.Text =  MainForm.rm.GetString("L_Fasting");
            l_Bed.Text =  MainForm.rm.GetString("L_BedTime");

            l_Ketone.Text =  MainForm.rm.GetString("G_Ketone");
            l_Chole.Text =  MainForm.rm.GetString("ST_Chole");
            l_UA.Text =  MainForm.rm.GetString("ST_UA");
            l_Lactate.Text =  MainForm.rm.GetString("G_Lactate");
            l_TG.Text =  MainForm.rm.GetString("S_TG");

            l_dash_BG.Text =  MainForm.rm.GetString("ST_Dash");
            l_dash_AC.Text =   MainForm.rm.GetString("ST_Dash");
            l_dash_PC.Text =  MainForm.rm.GetString("ST_Dash");
            l_dash_Ex.Text =  MainForm.rm.GetString("ST_Dash");
            l_dash_Fast.Text =  MainForm.rm.GetString("ST_Dash");
            l_dash_Bed.Text =  MainForm.rm.GetString("ST_Dash");


            l_dash_Ketone.Text =  MainForm.rm.GetString("ST_Dash");
            l_dash_Chole.Text =  MainForm.rm.GetString("ST_Dash");
            l_dash_UA.Text =  MainForm.rm.GetString("ST_Dash");
            l_dash_Lactate.Text =  MainForm.rm.GetString("ST_Dash");
            l_dash_TG.Text =  MainForm.rm.GetString("ST_Dash");

            label1.Text = MainForm.rm.GetString("S_Unit_1");
            label2.Text = MainForm.rm.GetString("S_Unit_1");
        }

        /// <summary>
        /// Finds the widest text among all labels in the panel, including the dashes and the two
        /// unit labels. It gives that width to every row title as its minimum, so the right-aligned
        /// titles end on one column.
        /// </summary>
        private void setMinSize()
        {
            int length = 0;
            foreach (Control item in p_TatgetRange.Controls)
            {
                if (item is Label)
                {
                    if (TextRenderer.MeasureText(item.Text, item.Font).Width > length)
                        length = TextRenderer.MeasureText(item.Text, item.Font).Width;
                }
            }
            l_BG.MinimumSize = new Size(length, 0);
            l_AC.MinimumSize = new Size(length, 0);
            l_PC.MinimumSize = new Size(length, 0);
            l_Ex.MinimumSize = new Size(length, 0);
            l_Fast.MinimumSize = new Size(length, 0);
            l_Bed.MinimumSize = new Size(length, 0);

            l_Ketone.MinimumSize = new Size(length, 0);
            l_Chole.MinimumSize = new Size(length, 0);
            l_UA.MinimumSize = new Size(length, 0);
            l_Lactate.MinimumSize = new Size(length, 0);
            l_TG.MinimumSize = new Size(length, 0);
        }
        /// <summary>
        /// Sizes every box from the measured size of "WWWWW" in the bold 24 font, using four fifths
        /// of the width and five fourths of the height with integer division: a measure of 150 × 37
        /// gives 120 × 46. Each box also gets the NumericalAnddecimal input type and a maximum
        /// length of 5, enough for text such as 100.5.
        /// </summary>
        private void setutbTotal()
        {
            foreach (Control item in p_TatgetRange.Controls)
            {
                if (item is General.UC_MultipleTexbox)
                {
                    General.UC_MultipleTexbox utb = item as General.UC_MultipleTexbox;
                    Size s = TextRenderer.MeasureText("WWWWW", General.SoftwareDefined.font_B_24);
                    utb.Size = new Size(s.Width - s.Width / 5, s.Height + s.Height / 4);
                    utb.SetFont(General.SoftwareDefined.font_B_24, General.SoftwareDefined.color_black);
                    utb.SetPadding(6, 6, 0, 0);
                    utb.SetBackColor(General.SoftwareDefined.color_SFGray);
                    utb.setType(General.UC_MultipleTexbox.eImputType.NumericalAnddecimal);
                    utb.SetMaxLength(5);
                   
                   
                }
            }
        }
        /// <summary>
        /// Clears the error mark on every box in the panel. It runs before each unit conversion,
        /// before the OK comparison and in reloadSize, so old marks do not linger.
        /// </summary>
        private void setDispose()
        {
            foreach (Control item in p_TatgetRange.Controls)
            {
                if (item is General.UC_MultipleTexbox)
                {
                    General.UC_MultipleTexbox utb = item as General.UC_MultipleTexbox;
                    utb.SetError(false,null);
                }
            }
        }
        /// <param name="t">text</param>
        /// <param name="l">label</param>
        /// <param name="f">font</param>
        private void l_Type(string t , Label l , Font f)
        {
            l.Font = f;
            l.BackColor = General.SoftwareDefined.color_white;             
            l.Text = t;
        }
        /// <summary>
        /// Marks each empty box with the ST_Blank message and clears the mark on each non-empty
        /// one, Bed boxes included.
        /// </summary>
        private void checkBlank()
        {
            foreach (Control item in p_TatgetRange.Controls)
            {
                if (item is General.UC_MultipleTexbox)
                {
                    General.UC_MultipleTexbox utb = item as General.UC_MultipleTexbox;
                    if (utb.getValue() == string.Empty)
                        utb.SetError(true, MainForm.rm.GetString("ST_Blank"));
                    else
                        utb.SetError(false, null);
                }
            }
        }

        #region Spec Compare
        /// <summary>
        /// Fails when the high value is less than or equal to the low one, so equal bounds are
        /// rejected: Lo 100 and Hi 100 marks the high box with ST_GreaterValue, 100 and the unit
        /// text. Convert.ToDecimal throws on text that is not a number, so checkValue must have
        /// passed first.
        /// </summary>
        private bool compare(General.UC_MultipleTexbox Lo ,General.UC_MultipleTexbox Hi,string Unit)
        {
            if (Convert.ToDecimal(Hi.getValue()) <= Convert.ToDecimal(Lo.getValue()))
            {
                Hi.SetError(true, MainForm.rm.GetString("ST_GreaterValue") + " " + Convert.ToDecimal(Lo.getValue())+" "+ Unit);
                return false;
            }
            return true;
        }
        /// <summary>
        /// All eleven pairs are compared before the results are combined, so every out-of-order
        /// pair gets its mark in one pass. The unit text in each message follows the current unit
        /// code, while Ketone and Lactate always show S_Unit_1.
        /// </summary>
        private bool compareCheck()
        {
            bool retval1, retval2, retval3, retval4, retval6,retval8;
            
            if(BGUnit == 0)
            {
                retval1 = compare(utb_BG_L, utb_BG_R, MainForm.rm.GetString("S_Unit_0"));
                retval2 = compare(utb_AC_L, utb_AC_R, MainForm.rm.GetString("S_Unit_0"));
                retval3 = compare(utb_PC_L, utb_PC_R, MainForm.rm.GetString("S_Unit_0"));
                retval4 = compare(utb_Ex_L, utb_Ex_R, MainForm.rm.GetString("S_Unit_0"));
                retval6 = compare(utb_Fast_L, utb_Fast_R, MainForm.rm.GetString("S_Unit_0"));
                retval8 = compare(utb_Bed_L, utb_Bed_R, MainForm.rm.GetString("S_Unit_0"));
            }
            else
            {
                retval1 = compare(utb_BG_L, utb_BG_R, MainForm.rm.GetString("S_Unit_1"));
                retval2 = compare(utb_AC_L, utb_AC_R, MainForm.rm.GetString("S_Unit_1"));
                retval3 = compare(utb_PC_L, utb_PC_R, MainForm.rm.GetString("S_Unit_1"));
                retval4 = compare(utb_Ex_L, utb_Ex_R, MainForm.rm.GetString("S_Unit_1"));
                retval6 = compare(utb_Fast_L, utb_Fast_R, MainForm.rm.GetString("S_Unit_1"));
                retval8 = compare(utb_Bed_L, utb_Bed_R, MainForm.rm.GetString("S_Unit_1"));
            }
            bool retval5,retval16;
            if(CholeUnit == 0)
            {
                retval5 = compare(utb_Chole_L, utb_Chole_R, MainForm.rm.GetString("S_Unit_0"));
            }
            else
            {
                retval5 = compare(utb_Chole_L, utb_Chole_R, MainForm.rm.GetString("S_Unit_1"));
            }

            bool retval7_1,retval11_1;
            if(UAUnit == 0)
            {
                retval7_1 = compare(utb_UA_L, utb_UA_R,MainForm.rm.GetString("S_Unit_0"));
            }
            else
            {
                retval7_1 = compare(utb_UA_L, utb_UA_R, MainForm.rm.GetString("S_Unit_2"));
            }
            bool retval13_1;
            if(TGUnit == 0)
            {
                retval13_1 = compare(utb_TG_L, utb_TG_R, MainForm.rm.GetString("S_Unit_0"));
            }
            else
            {
                retval13_1 = compare(utb_TG_L, utb_TG_R, MainForm.rm.GetString("S_Unit_1"));
            }
            retval16 = compare(utb_Ketone_L, utb_Ketone_R, MainForm.rm.GetString("S_Unit_1"));
            retval11_1 = compare(utb_Lactate_L, utb_Lactate_R, MainForm.rm.GetString("S_Unit_1"));
            if (retval1 == true && retval2 != false && retval3 != false && retval4 != false 
                && retval6 != false && retval8 != false && retval16 != false
                && retval5 != false && retval7_1 != false 
                && retval11_1 != false && retval13_1 != false) 
                return true;
            return false;
        }
        #endregion

        
        /// <summary>
        /// 各個檢查
        /// </summary>
        /// <param name="Lo">Low text</param>
        /// <param name="LoSpec">Low Spec</param>
        /// <param name="HiSpec">High Spec</param>
        /// <param name="Unit">value unit</param>
        private bool EachValue(General.UC_MultipleTexbox Lo,string LoSpec,string HiSpec, string Unit)
        {
            // Checks a low box against the inclusive range LoSpec to HiSpec. The limits arrive as
            // formatted text, so they are compared at that text's precision: a limit of 33.33
            // formatted with "0.0" compares as 33.3, and the message shows the same text. ToString
            // and Convert.ToDecimal both use the current culture, so the decimal separator
            // survives the trip through text.
            decimal LoSpec_dec = Convert.ToDecimal(LoSpec);
            decimal HiSpec_dec = Convert.ToDecimal(HiSpec);
            if (Convert.ToDecimal(Lo.getValue()) < LoSpec_dec )
            {
                Lo.SetError(true, MainForm.rm.GetString("ST_GreaterValue") + " " + LoSpec + " " + Unit);
                return false;
            }
            else if (Convert.ToDecimal(Lo.getValue()) > HiSpec_dec)
            {
                Lo.SetError(true, MainForm.rm.GetString("ST_LessValue") + " " + HiSpec + " " + Unit);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The same inclusive range test for a high box, checking the upper limit first. It does
        /// not compare the high box with its low box; compareCheck does that.
        /// </summary>
        private bool EachValueHigh(General.UC_MultipleTexbox Hi, string LoSpec,string HiSpec, string Unit)
        {
            decimal LoSpec_dec = Convert.ToDecimal(LoSpec);
            decimal HiSpec_dec = Convert.ToDecimal(HiSpec);
            if (Convert.ToDecimal(Hi.getValue()) > HiSpec_dec)
            {
                Hi.SetError(true, MainForm.rm.GetString("ST_LessValue") + " " + HiSpec + " " + Unit);
                return false;
            }
            else if (Convert.ToDecimal(Hi.getValue()) < LoSpec_dec)
            {
                Hi.SetError(true, MainForm.rm.GetString("ST_GreaterValue") + " " + LoSpec + " " + Unit);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks all twelve BG boxes against one shared range. When BGUnit is 0 it uses the Or*
        /// limits as unformatted text; otherwise it uses the transpec* limits formatted to one
        /// decimal. Every check runs before the results are combined, so each failing box is
        /// marked.
        /// </summary>
        private bool BGValueCheck()
        {
            bool retval1, retval2, retval3, retval4, retval5, retval6, retval1_1, retval2_1, retval3_1, retval4_1, retval5_1,retval6_1;
            if (BGUnit == 0)
            {
                retval1 = EachValue(utb_BG_L, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval2 = EachValue(utb_AC_L, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval3 = EachValue(utb_PC_L, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval4 = EachValue(utb_Ex_L, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval5 = EachValue(utb_Fast_L, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval6 = EachValue(utb_Bed_L, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                
                retval1_1 = EachValueHigh(utb_BG_R, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval2_1 = EachValueHigh(utb_AC_R, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval3_1 = EachValueHigh(utb_PC_R, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval4_1 = EachValueHigh(utb_Ex_R, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval5_1 = EachValueHigh(utb_Fast_R, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval6_1 = EachValueHigh(utb_Bed_R, OrGlucoseLow.ToString(), OrGlucoseHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));

                if (retval1 != false && retval2 != false && retval3 != false && retval4 != false && retval5 != false && retval6 != false 
                    && retval1_1 != false && retval2_1 != false && retval3_1 != false && retval4_1 != false && retval5_1 != false && retval6_1 != false)
                    return true;
                return false;
            }
            else
            {
                retval1 = EachValue(utb_BG_L, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval2 = EachValue(utb_AC_L, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval3 = EachValue(utb_PC_L, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval4 = EachValue(utb_Ex_L, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval5 = EachValue(utb_Fast_L, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval6 = EachValue(utb_Bed_L, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval1_1 = EachValueHigh(utb_BG_R, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval2_1 = EachValueHigh(utb_AC_R, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval3_1 = EachValueHigh(utb_PC_R, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval4_1 = EachValueHigh(utb_Ex_R, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval5_1 = EachValueHigh(utb_Fast_R, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval6_1 = EachValueHigh(utb_Bed_R, transpecGlucoseLow.ToString("0.0"), transpecGlucoseHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                if (retval1 != false && retval2 != false && retval3 != false && retval4 != false && retval5 != false && retval6 != false
                    && retval1_1 != false && retval2_1 != false && retval3_1 != false && retval4_1 != false && retval5_1 != false && retval6_1 != false)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Always uses the converted-unit limits and the S_Unit_1 text, since Ketone has no unit
        /// choice here.
        /// </summary>
        private bool KetoneValueCheck()
        {
            bool retval1 = EachValue(utb_Ketone_L, transpecKetoneLow.ToString("0.0"), transpecKetoneHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
           bool retval1_1 = EachValueHigh(utb_Ketone_R, transpecKetoneLow.ToString("0.0"), transpecKetoneHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
            if (retval1 != false && retval1_1 != false)
                return true;
            return false;
        }
        /// <summary>
        /// Unit 0 passes the limits unformatted. Unit 1 passes them to one decimal, the same
        /// precision load() shows for that unit.
        /// </summary>
        private bool CholeValueCheck()
        {
            bool retval1,retval1_1;
            if (CholeUnit == 0)
            {
                retval1 = EachValue(utb_Chole_L, OrCHOLLow.ToString(), OrCHOLHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                retval1_1 = EachValueHigh(utb_Chole_R, OrCHOLLow.ToString(), OrCHOLHigh.ToString(), MainForm.rm.GetString("S_Unit_0"));
                if (retval1 != false && retval1_1 != false)
                    return true;
                return false;
            }
            else
            {
                retval1 = EachValue(utb_Chole_L, transpecCHOLLow.ToString("0.0"), transpecCHOLHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                retval1_1 = EachValueHigh(utb_Chole_R, transpecCHOLLow.ToString("0.0"), transpecCHOLHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
                if (retval1 != false && retval1_1 != false)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// The formatting is the reverse of Chole. Unit 0 limits become one-decimal text, while
        /// code 2 limits are passed unformatted, matching the whole numbers shown in that unit.
        /// </summary>
        private bool UAValueCheck()
        {
            bool retval1,retval1_1;
            if (UAUnit == 0)
            {
                retval1 = EachValue(utb_UA_L, OrUALow.ToString("0.0"), OrUAHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_0"));
                retval1_1 = EachValueHigh(utb_UA_R, OrUALow.ToString("0.0"), OrUAHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_0"));

                if (retval1 != false && retval1_1 != false)
                    return true;
                return false;
            }
            else
            {
                retval1 = EachValue(utb_UA_L, transpecUALow.ToString(), transpecUAHigh.ToString(), MainForm.rm.GetString("S_Unit_2"));
                retval1_1 = EachValueHigh(utb_UA_R, transpecUALow.ToString(), transpecUAHigh.ToString(), MainForm.rm.GetString("S_Unit_2"));
                if (retval1 != false && retval1_1 != false)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// A single-unit check, built the same way as KetoneValueCheck.
        /// </summary>
        private bool LactateValueCheck()
        {
            bool retval1 = EachValue(utb_Lactate_L, transpecLacLow.ToString("0.0"), transpecLacHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
            bool retval1_1 = EachValueHigh(utb_Lactate_R, transpecLacLow.ToString("0.0"), transpecLacHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_1"));
            if (retval1 != false && retval1_1 != false)
                return true;
            return false;
        }
        /// <summary>
        /// Unit 1 limits use two decimals, matching the two decimals that load() and Select_TG
        /// show.
        /// </summary>
        private bool TGValueCheck()
        {
            bool retval1,retval1_1;
            if (TGUnit == 0)
            {
                retval1 = EachValue(utb_TG_L, OrTGLow.ToString("0.0"), OrTGHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_0"));
                retval1_1 = EachValueHigh(utb_TG_R, OrTGLow.ToString("0.0"), OrTGHigh.ToString("0.0"), MainForm.rm.GetString("S_Unit_0"));
                if (retval1 != false && retval1_1 != false)
                    return true;
                return false;
            }
            else
            {
                retval1 = EachValue(utb_TG_L, transpecTGLow.ToString("0.00"), transpecTGHigh.ToString("0.00"), MainForm.rm.GetString("S_Unit_1"));
                retval1_1 = EachValueHigh(utb_TG_R, transpecTGLow.ToString("0.00"), transpecTGHigh.ToString("0.00"), MainForm.rm.GetString("S_Unit_1"));
                if (retval1 != false && retval1_1 != false)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// 邏輯(spCHK)
        /// </summary>
        private bool FinalCheck()
        {
            // Runs the ordering checks first, then each analyte's range checks, and succeeds only
            // if all pass. No check is skipped after a failure, so the user sees every mark at
            // once. A high box can be marked by both compareCheck and EachValueHigh, and the range
            // mark, if any, is set last.
            bool retval1,retval2,retval3,retval4,retval5,retval6;
            bool retval6_1 = compareCheck();
            retval1 = BGValueCheck();
            retval2 = KetoneValueCheck();
            retval3 = CholeValueCheck();
            retval4 = UAValueCheck();
            retval5 = LactateValueCheck();
            retval6 = TGValueCheck();
            if(retval1 != false && retval2 != false && retval3 != false && retval4 != false && retval5 != false && retval6 != false && retval6_1 != false)
                return true;
            return false;
        }

        /// <summary>
        /// Fills both unit forms of every value from the boxes, whatever unit is on screen: the box
        /// text gives one form directly and a conversion method gives the other. It runs only after
        /// FinalCheck succeeds, because Convert.ToDecimal throws on text that is not a number.
        /// </summary>
        private void ValueCheck()
        {
            // Any nonzero code counts as the converted unit, including UA's code 2.
            if (BGUnit != 0)
                BG_mmoltoRaw();
            else
                BG_mgdLtoRaw();
            if (CholeUnit != 0)
                Chole_mmoltoRaw();
            else
                Chole_mgdLtoRaw();
            if (UAUnit != 0)
                UA_mmoltoRaw();
            else
                UA_mgdLtoRaw();
            if (TGUnit != 0)
                TG_mmoltoRaw();
            else
                TG_mgdLtoRaw();
            Ketone_mmoltoRow();
            LAC_mmoltoRow();
        }

        #region wired
        /// <summary>
        /// Unit 0 on screen: the int fields take the box values, and the decimal fields take
        /// BGmgdLTommol of the same text. For example, 126 gives 126 and 7.0.
        /// </summary>
        private void BG_mgdLtoRaw()
        {
            int_BG_L = Convert.ToInt32(Convert.ToDecimal(utb_BG_L.getValue()));
            int_BG_R = Convert.ToInt32(Convert.ToDecimal(utb_BG_R.getValue()));
            int_AC_L = Convert.ToInt32(Convert.ToDecimal(utb_AC_L.getValue()));
            int_AC_R = Convert.ToInt32(Convert.ToDecimal(utb_AC_R.getValue()));
            int_PC_L = Convert.ToInt32(Convert.ToDecimal(utb_PC_L.getValue()));
            int_PC_R = Convert.ToInt32(Convert.ToDecimal(utb_PC_R.getValue()));
            int_Ex_L = Convert.ToInt32(Convert.ToDecimal(utb_Ex_L.getValue()));
            int_Ex_R = Convert.ToInt32(Convert.ToDecimal(utb_Ex_R.getValue()));
            int_F_L = Convert.ToInt32(Convert.ToDecimal(utb_Fast_L.getValue()));
            int_F_R = Convert.ToInt32(Convert.ToDecimal(utb_Fast_R.getValue()));
            int_B_L = Convert.ToInt32(Convert.ToDecimal(utb_Bed_L.getValue()));
            int_B_R = Convert.ToInt32(Convert.ToDecimal(utb_Bed_R.getValue()));
            d_BG_L = BGmgdLTommol(Convert.ToDecimal(utb_BG_L.getValue()));
            d_BG_R = BGmgdLTommol(Convert.ToDecimal(utb_BG_R.getValue()));
            d_AC_L = BGmgdLTommol(Convert.ToDecimal(utb_AC_L.getValue()));
            d_AC_R = BGmgdLTommol(Convert.ToDecimal(utb_AC_R.getValue()));
            d_PC_L = BGmgdLTommol(Convert.ToDecimal(utb_PC_L.getValue()));
            d_PC_R = BGmgdLTommol(Convert.ToDecimal(utb_PC_R.getValue()));
            d_Ex_L = BGmgdLTommol(Convert.ToDecimal(utb_Ex_L.getValue()));
            d_Ex_R = BGmgdLTommol(Convert.ToDecimal(utb_Ex_R.getValue()));
            d_F_L = BGmgdLTommol(Convert.ToDecimal(utb_Fast_L.getValue()));
            d_F_R = BGmgdLTommol(Convert.ToDecimal(utb_Fast_R.getValue()));
            d_B_L = BGmgdLTommol(Convert.ToDecimal(utb_Bed_L.getValue()));
            d_B_R = BGmgdLTommol(Convert.ToDecimal(utb_Bed_R.getValue()));
        }
        /// <summary>
        /// Unit 1 on screen: the decimal fields keep the text as is, and the int fields take the
        /// Ceiling conversion. For example, 7.0 gives 126 and 5.6 gives 101.
        /// </summary>
        private void BG_mmoltoRaw()
        {
            int_BG_L = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_BG_L.getValue())));
            int_BG_R = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_BG_R.getValue())));
            int_AC_L = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_AC_L.getValue())));
            int_AC_R = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_AC_R.getValue())));
            int_PC_L = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_PC_L.getValue())));
            int_PC_R = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_PC_R.getValue())));
            int_Ex_L = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_Ex_L.getValue())));
            int_Ex_R = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_Ex_R.getValue())));
            int_F_L = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_Fast_L.getValue())));
            int_F_R = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_Fast_R.getValue())));
            int_B_L = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_Bed_L.getValue())));
            int_B_R = Convert.ToInt32(BGmmolTomgdL(Convert.ToDecimal(utb_Bed_R.getValue())));
            d_BG_L = Convert.ToDecimal(utb_BG_L.getValue());
            d_BG_R = Convert.ToDecimal(utb_BG_R.getValue());
            d_AC_L = Convert.ToDecimal(utb_AC_L.getValue());
            d_AC_R = Convert.ToDecimal(utb_AC_R.getValue());
            d_PC_L = Convert.ToDecimal(utb_PC_L.getValue());
            d_PC_R = Convert.ToDecimal(utb_PC_R.getValue());
            d_Ex_L = Convert.ToDecimal(utb_Ex_L.getValue());
            d_Ex_R = Convert.ToDecimal(utb_Ex_R.getValue());
            d_F_L = Convert.ToDecimal(utb_Fast_L.getValue());
            d_F_R = Convert.ToDecimal(utb_Fast_R.getValue());
            d_B_L = Convert.ToDecimal(utb_Bed_L.getValue());
            d_B_R = Convert.ToDecimal(utb_Bed_R.getValue());
        }
        /// <summary>
        /// The same split for Chole: 200 in unit 0 stores 200 and 5.2 (200 / 38.665 = 5.17…).
        /// </summary>
        private void Chole_mgdLtoRaw()
        {
            int_CHOL_L = Convert.ToInt32(Convert.ToDecimal(utb_Chole_L.getValue()));
            int_CHOL_R = Convert.ToInt32(Convert.ToDecimal(utb_Chole_R.getValue()));
            d_CHOL_L = CholemgdLTommol(Convert.ToDecimal(utb_Chole_L.getValue()));
            d_CHOL_R = CholemgdLTommol(Convert.ToDecimal(utb_Chole_R.getValue()));
        }
        /// <summary>
        /// 5.2 in unit 1 stores 202 as the int value and 5.2 as the decimal.
        /// </summary>
        private void Chole_mmoltoRaw()
        {
            int_CHOL_L = Convert.ToInt32(CholemmolTomgdL(Convert.ToDecimal(utb_Chole_L.getValue())));
            int_CHOL_R = Convert.ToInt32(CholemmolTomgdL(Convert.ToDecimal(utb_Chole_R.getValue())));
            d_CHOL_L = Convert.ToDecimal(utb_Chole_L.getValue());
            d_CHOL_R = Convert.ToDecimal(utb_Chole_R.getValue());
        }
        /// <summary>
        /// UA keeps unit 0 as a decimal and code 2 as an int. For example, 6.0 stores d_UA_L = 6.0
        /// and d_UA_L2 = 357.
        /// </summary>
        private void UA_mgdLtoRaw()
        {
            d_UA_L = Convert.ToDecimal(utb_UA_L.getValue());
            d_UA_R = Convert.ToDecimal(utb_UA_R.getValue());
            d_UA_L2 = Convert.ToInt32(UAmgdLTommol(Convert.ToDecimal(utb_UA_L.getValue())));
            d_UA_R2 = Convert.ToInt32(UAmgdLTommol(Convert.ToDecimal(utb_UA_R.getValue())));
        }
        /// <summary>
        /// Code 2 on screen: 357 stores 6.1 as the unit-0 decimal and 357 as the int.
        /// </summary>
        private void UA_mmoltoRaw()
        {
            d_UA_L = UAmmolTomgdL(Convert.ToDecimal(utb_UA_L.getValue()));
            d_UA_R = UAmmolTomgdL(Convert.ToDecimal(utb_UA_R.getValue()));
            d_UA_L2 = Convert.ToInt32(Convert.ToDecimal(utb_UA_L.getValue()));
            d_UA_R2 = Convert.ToInt32(Convert.ToDecimal(utb_UA_R.getValue()));
        }
        /// <summary>
        /// 150 in unit 0 stores d_TG_L = 150 and d_TG_L2 = 1.69.
        /// </summary>
        private void TG_mgdLtoRaw()
        {
            d_TG_L = Convert.ToDecimal(utb_TG_L.getValue());
            d_TG_R = Convert.ToDecimal(utb_TG_R.getValue());
            d_TG_L2 = TGmgdLTommol(Convert.ToDecimal(utb_TG_L.getValue()));
            d_TG_R2 = TGmgdLTommol(Convert.ToDecimal(utb_TG_R.getValue()));
        }
        /// <summary>
        /// 1.69 in unit 1 stores d_TG_L = 150 (149.69 raised by Math.Ceiling) and d_TG_L2 = 1.69.
        /// </summary>
        private void TG_mmoltoRaw()
        {
            d_TG_L = TGmmolTomgdL(Convert.ToDecimal(utb_TG_L.getValue()));
            d_TG_R = TGmmolTomgdL(Convert.ToDecimal(utb_TG_R.getValue()));
            d_TG_L2 = Convert.ToDecimal(utb_TG_L.getValue());
            d_TG_R2 = Convert.ToDecimal(utb_TG_R.getValue());
        }
        /// <summary>
        /// Lactate and Ketone have one unit here, so their box values go unchanged to both database
        /// calls.
        /// </summary>
        private void LAC_mmoltoRow()
        {
            d_LAC_L = Convert.ToDecimal(utb_Lactate_L.getValue());
            d_LAC_R = Convert.ToDecimal(utb_Lactate_R.getValue());
        }
        private void Ketone_mmoltoRow()
        {
            d_KT_L = Convert.ToDecimal(utb_Ketone_L.getValue());
            d_KT_R = Convert.ToDecimal(utb_Ketone_R.getValue()); ;
        }
        #endregion

        /// <summary>
        /// Shows the localized ST_Success message modally with the AutoHide.True_1 option, while
        /// Warning uses AutoHide.False_2. ShowDialog blocks until the box closes.
        /// </summary>
        private void Success()
        {
            General.G_Tick_MessageBox g = new General.G_Tick_MessageBox(MainForm.rm.GetString("ST_Success"), true , General.G_Tick_MessageBox.AutoHide.True_1, false);
            g.ShowDialog();
        }
        private void Warning(string s)
        {
            General.G_Tick_MessageBox g = new General.G_Tick_MessageBox(s, false, General.G_Tick_MessageBox.AutoHide.False_2, false);
            g.ShowDialog();
        }

        #endregion

        /// <summary>
        /// Make sure the value is correct, and save the value as User setting.
        /// </summary>
        private void pb_Ok_Click(object sender, EventArgs e)
        {
            this.DoubleBuffered = true;
            // Any box whose text does not parse as a decimal stops the save with ST_FormatError.
            // checkValue has already marked each such box.
            if (!checkValue())
            {
                General.G_Tick_MessageBox g = new General.G_Tick_MessageBox(MainForm.rm.GetString("ST_FormatError"), false, General.G_Tick_MessageBox.AutoHide.True_1, false);
                g.ShowDialog();
                return;
            }
            // Must list the same items in the same order as InitArr in load().
            LoadArr = new string[]{
                utb_BG_L.getValue(),
                utb_BG_R.getValue(),
                utb_AC_L.getValue(),
                utb_AC_R.getValue(),
                utb_PC_L.getValue(),
                utb_PC_R.getValue(),
                utb_Ex_L.getValue(),
                utb_Ex_R.getValue(),
                utb_Fast_L.getValue(),
                utb_Fast_R.getValue(),
                utb_Bed_L.getValue(),
                utb_Bed_R.getValue(),
                utb_Ketone_L.getValue(),
                utb_Ketone_R.getValue(),
                utb_Chole_L.getValue(),
                utb_Chole_R.getValue(),
                utb_UA_L.getValue(),
                utb_UA_R.getValue(),
                utb_Lactate_L.getValue(),
                utb_Lactate_R.getValue(),
                utb_TG_L.getValue(),
                utb_TG_R.getValue(),
                BGUnit.ToString(),
                KetoneUnit.ToString(),
                CholeUnit.ToString(),
                UAUnit.ToString(),
                LacUnit.ToString(),
                TGUnit.ToString()
            };
            setDispose();
            // If neither any box nor any unit changed since load(), the click returns here without
            // saving or showing a message.
            bool retVal1 = Enumerable.SequenceEqual(InitArr, LoadArr);
            if (retVal1)
                return;
            // The save below runs only when the sender is pb_Ok.
            PictureBox pb = (PictureBox)sender;
            // If any listed box is empty, a warning is shown and checkBlank marks every empty box.
            if (utb_BG_L.getValue() == string.Empty ||
                utb_BG_R.getValue() == string.Empty ||
                utb_AC_L.getValue() == string.Empty ||
                utb_AC_R.getValue() == string.Empty ||
                utb_PC_L.getValue() == string.Empty ||
                utb_PC_R.getValue() == string.Empty ||
                utb_Ex_L.getValue() == string.Empty ||
                utb_Ex_R.getValue() == string.Empty ||
                utb_Fast_L.getValue() == string.Empty ||
                utb_Fast_R.getValue() == string.Empty ||
                utb_Ketone_L.getValue() == string.Empty|| 
                utb_Ketone_R.getValue() == string.Empty||
                utb_Chole_L.getValue() == string.Empty|| 
                utb_Chole_R.getValue() == string.Empty|| 
                utb_UA_L.getValue() == string.Empty|| 
                utb_UA_R.getValue() == string.Empty|| 
                utb_Lactate_L.getValue() == string.Empty|| 
                utb_Lactate_R.getValue() == string.Empty|| 
                utb_TG_L.getValue() == string.Empty || 
                utb_TG_R.getValue() == string.Empty)
            {
                Warning(MainForm.rm.GetString("ST_Fail") + ":" + MainForm.rm.GetString("ST_RedMark"));
                checkBlank();
                return;
            }
            // FinalCheck has already marked every failing box, and the warning adds the ST_RedMark
            // text.
            if(!FinalCheck())
            {
                Warning(MainForm.rm.GetString("ST_Fail") + ":" + MainForm.rm.GetString("ST_RedMark"));
                return;
            }
            if (pb == pb_Ok)
            {
                // ValueCheck must run before the two writes, so that every int_* and d_* field
                // holds the current boxes in both unit forms.
                ValueCheck();
                // Stores the unit-0 form. Each pair is passed high value first, then low.
                MainForm._DBObj.setUserProfile_TargetRange(Properties.Settings.Default.UserNo.ToString(),
                    int_BG_R, int_BG_L,
                    int_AC_R, int_AC_L,
                    int_PC_R, int_PC_L,
                    int_Ex_R, int_Ex_L,
                    int_F_R, int_F_L,
                    int_B_R, int_B_L,
                    d_KT_R, d_KT_L,
                    int_CHOL_R, int_CHOL_L,
                    d_UA_R, d_UA_L,
                    d_LAC_R, d_LAC_L,
                    d_TG_R, d_TG_L,
                    BGUnit,
                    KetoneUnit,
                    CholeUnit, 
                    UAUnit,
                    LacUnit, 
                    TGUnit);
                // Stores the converted form: the d_* fields for BG, Ketone, Chole and Lactate, the
                // unit-2 ints for UA, and the two-decimal unit-1 TG values. Pairs are again high
                // first.
                MainForm._DBObj.setUserProfile_transTargetRange(Properties.Settings.Default.UserNo.ToString(),
                    d_BG_R, d_BG_L,
                    d_AC_R, d_AC_L,
                    d_PC_R, d_PC_L,
                    d_Ex_R, d_Ex_L,
                    d_F_R, d_F_L,
                    d_B_R, d_B_L,
                    d_KT_R, d_KT_L,
                    d_CHOL_R, d_CHOL_L,
                    d_UA_R2, d_UA_L2,
                    d_LAC_R, d_LAC_L,
                    d_TG_R2, d_TG_L2,
                    BGUnit,
                    KetoneUnit,
                    CholeUnit, 
                    UAUnit,
                    LacUnit, 
                    TGUnit);
                // The units go back into settings here, because load() reads them from there when
                // it rebuilds the screen.
                Properties.Settings.Default.BG_Unit = (byte)BGUnit;
                Properties.Settings.Default.KET_Unit = (byte)KetoneUnit;
                Properties.Settings.Default.UA_Unit = (byte)UAUnit;
                Properties.Settings.Default.TG_Unit = (byte)TGUnit;
                Properties.Settings.Default.CHOL_Unit = (byte)CholeUnit;
                Properties.Settings.Default.LAC_Unit = (byte)LacUnit;

                // load() re-reads the saved profile and retakes InitArr, so a second click with no
                // further edits returns early. reloadSize then reapplies the scaled geometry and
                // label texts.
                load();
                reloadSize();
                Success();
            }
        }

        /// <summary>
        /// Clears each box's mark, then tries decimal.TryParse on its text with the current
        /// culture. Each failure is marked with ST_FormatError and the loop goes on, so all bad
        /// boxes are marked. Empty text fails the parse, and hidden boxes are checked too, since
        /// they stay in the panel.
        /// </summary>
        private bool checkValue()
        {
            string str = "";
            decimal temp;
            temp = 0;
            bool retVal = true;
            foreach (Control item in p_TatgetRange.Controls)
            {
                if (item is General.UC_MultipleTexbox)
                {
                    General.UC_MultipleTexbox utb = item as General.UC_MultipleTexbox;
                    utb.SetError(false, "");
                    str = utb.getValue();
                    if (!decimal.TryParse(str, out temp))
                    {
                        utb.SetError(true, MainForm.rm.GetString("ST_FormatError"));
                        retVal = false;
                    }
                }
            }
            return retVal;
        }   //check Values have correct format

        #region zoom in out

        /// <summary>
        /// Stores a General.UI_info built from each control in its Tag: first for this control, the
        /// panel and pb_Ok, then for every direct child of this control and of the panel, which
        /// re-creates the panel's and pb_Ok's tags. Every PictureBox is set to stretch its image
        /// and background. reloadSize casts every Tag back to UI_info, so this must run first.
        /// </summary>
        private void saveUISize()
        {
            Tag = new General.UI_info(this);
            p_TatgetRange.Tag = new General.UI_info(p_TatgetRange);
            pb_Ok.Tag = new General.UI_info(pb_Ok);
            foreach (Control item in this.Controls)
            {
                if (item is PictureBox)
                {
                    ((PictureBox)item).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)item).BackgroundImageLayout = ImageLayout.Stretch;
                }
                General.UI_info tag = new General.UI_info(item);
                item.Tag = tag;
            }
            foreach (Control item in p_TatgetRange.Controls)
            {
                if (item is PictureBox)
                {
                    ((PictureBox)item).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)item).BackgroundImageLayout = ImageLayout.Stretch;
                }
                General.UI_info tag = new General.UI_info(item);
                item.Tag = tag;
            }
        }
        /// <summary>
        /// Rescales every control from the geometry in its Tag through the General.Public_Function
        /// helpers. Box and combo children rescale themselves first, then each panel child gets
        /// location, minimum size, size and font, and its text is reset. setLabel and setMinSize
        /// must stay after the loop, to restore the titles and recompute their widths.
        /// </summary>
        internal void reloadSize()
        {
            setDispose();
            f = General.SoftwareDefined.font_L_10;
            foreach (Control item in this.Controls)
            {
                General.UI_info uitag = (General.UI_info)item.Tag;
                item.Location = General.Public_Function.getReLocation(uitag.getLocalPoint());
                item.Size = General.Public_Function.getReSize(uitag.getSize());
                item.Font = General.Public_Function.getReFont(uitag.getFont());
            }
            foreach (Control item in p_TatgetRange.Controls)
            {
                General.UI_info uitag = (General.UI_info)item.Tag;
                if (item is General.UC_MultipleTexbox)
                {
                    ((General.UC_MultipleTexbox)item).reloadSize();
                }
                if (item is General.UC_Combobox2)
                {
                    ((General.UC_Combobox2)item).reloadSize();
                }
                item.Location = General.Public_Function.getReLocation(uitag.getLocalPoint());
                item.MinimumSize = General.Public_Function.getReSize(uitag.getSize());
                item.Size = General.Public_Function.getReSize(uitag.getSize());
                item.Font = General.Public_Function.getReFont(uitag.getFont());
                // Control.ResetText sets Text to the empty string, which is why setLabel runs
                // after this loop.
                item.ResetText();
            }
            f = General.Public_Function.getReFont(f);
            setLabel();
            setMinSize();
        }
        #endregion

        /// <summary>
        /// Clears WS_CLIPCHILDREN from the window style when the handle is created, so this
        /// control's own painting is not clipped out of the areas its child windows cover.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style &= ~0x2000000; // Turn off WS_CLIPCHILDREN
                return cp;
            }
        }

    }
}
