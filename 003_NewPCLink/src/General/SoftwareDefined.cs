/*
 * A struct with no instance members, used only as a shared holder of constants, enums, colors and
 * fonts for a Windows Forms UI. The fonts are built from MainForm._FontFamily and
 * MainForm._FontLight during static initialization. That runs no later than the first read of any
 * static field here, so both values must be set before then. Const fields are copied into calling
 * code at compile time, so changing one means recompiling every assembly that uses it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.General
{
   public struct SoftwareDefined
   {
       #region Other Veriables

       /// <summary>
       /// These constants never trigger the static initializer, because the compiler substitutes
       /// their values at each use.
       /// </summary>
       public const int IosVersion = 149;
       public const int AndroidVersion = 129;
       public const float ScalingRatio = 1f;
       public const int ChartWidth = 1500;
       public const int ChartHeight = 450;
       public const int ChartPading = 10;
       public const int ChartTitleHeight = 60;
       /// <summary>
       /// The "_false" wait (3000) is twice the "_true" wait (1500).
       /// </summary>
       public const int MessageBox_waitingTime_false = 3000;
       public const int MessageBox_waitingTime_true = 1500;
       public const int DownLoad_Progress_waitingTime = 500;
       public const int ScrollBar_Padding = 5;

       #endregion //Other Veriables


       #region General color define

       /// <summary>
       /// Holds the same RGB as color_SFGray, but it is a separate field, so reassigning one does
       /// not change the other.
       /// </summary>
       public static Color S_lineColor = Color.FromArgb(231, 231, 231);

       /// <summary>
       /// Every page has an explicit number except StartingPage, which the compiler numbers one
       /// past SettingBolus, giving 9.
       /// </summary>
       public enum UI_Page_Status
       {
           Main = 0,
           Home = 1,
           LogBook = 2,
           Statistics = 3,
           Setting = 4,
           AddNewUser = 5,
           ModifyUser = 6,
           MessageList = 7,
           SettingBolus=8,
           StartingPage,
       }

       #endregion

       #region Left header title and TAB control settings.


       /// <summary>
       /// Stored as a byte, so Menu = 255 is the largest value the type allows. Each measurement
       /// sits one above its LeftFilterEnum counterpart because Non takes 0; for example KET is 4
       /// here and 3 in LeftFilterEnum.
       /// </summary>
       public enum LeftTapEnum : byte
       {
           Non = 0,
           BG = 1,  //血糖
           CHOL = 2,  //胆固醇
           TG = 3,  //三酸甘油脂
           KET = 4,  //血酮
           UA = 5,  //尿酸
           LAC = 6,  //血乳酸
           Menu=255,//左边Menu页
       }
       /// <summary>
       /// Measurements take 0–5 and entry kinds start at 10, leaving 6–9 unused, so a value cannot
       /// be mapped to LeftTapEnum just by adding one.
       /// </summary>
       public enum LeftFilterEnum : byte
       {
           BG=0,  //血糖
           CHOL=1,  //胆固醇
           TG=2,  //三酸甘油脂
           KET=3,  //血酮
           UA=4,  //尿酸
           LAC=5,  //血乳酸

           Carbs=10,  //餐点碳水化合物
           Exercise=11,  //运动
           Medication=12,  //药物
           Injection=13,  //注射
       }

       #endregion

       #region Main right side tital info and buttons region

       /// <summary>
       /// Marked internal, so these values are visible only within this assembly.
       /// </summary>
       internal const int BaseX = 1920;
       internal const int BaseY = 1080;

       #endregion 

       /// <summary>
       /// Declared as decimal, so using it with float or double values needs an explicit cast,
       /// while int operands convert to decimal implicitly.
       /// </summary>
       internal const decimal SecondSize = 0.7m;
       
       #region right logbook part

       /// <summary>
       /// Only two values exist, so code that reads or casts a byte into this enum can meet values
       /// that match neither.
       /// </summary>
       public enum QueryActionEnum : byte
       {
           Previous = 0,
           Next = 1,
       }

       #endregion 

       #region right settings page info region

       #region right  User setting
       public static Color U_Add_new_User_radioButton_1_Color = Color.FromArgb(204, 204, 204);
       #endregion

       #region right Report setting region

       /// <summary>
       /// Values run from 0 to 5 with no gaps.
       /// </summary>
       public enum TagItemEnum : byte
       {
           Gen = 0,
           AC = 1,
           PC = 2,
           Exercise = 3,
           BedTime = 4,
           Fasting = 5
       }

       #endregion

       #endregion 
       #region Font define


       /// <summary>
       /// Each Font is one shared GDI+ object used by every caller. Disposing it anywhere would
       /// break all later drawing that uses it. These fields are also public and not readonly, so
       /// any code can replace them for the whole program.
       /// </summary>
       public static Font font_R_10 = new Font(MainForm._FontFamily, 10);
       public static Font font_R_12 = new Font(MainForm._FontFamily, 12);
       public static Font font_R_14 = new Font(MainForm._FontFamily, 14);
       public static Font font_R_16 = new Font(MainForm._FontFamily, 16);
       public static Font font_R_18 = new Font(MainForm._FontFamily, 18);
       public static Font font_R_20 = new Font(MainForm._FontFamily, 20);
       public static Font font_R_22 = new Font(MainForm._FontFamily, 22);
       public static Font font_R_28 = new Font(MainForm._FontFamily, 28);
       public static Font font_R_30 = new Font(MainForm._FontFamily, 30);
       public static Font font_R_32 = new Font(MainForm._FontFamily, 32);

       public static Font font_B_10 = new Font(MainForm._FontFamily, 10, FontStyle.Bold);
       public static Font font_B_13 = new Font(MainForm._FontFamily, 13, FontStyle.Bold);
       public static Font font_B_14 = new Font(MainForm._FontFamily, 14, FontStyle.Bold);
       public static Font font_B_16 = new Font(MainForm._FontFamily, 16, FontStyle.Bold);
       public static Font font_B_18 = new Font(MainForm._FontFamily, 18, FontStyle.Bold);
       public static Font font_B_20 = new Font(MainForm._FontFamily, 20, FontStyle.Bold);
       public static Font font_B_22 = new Font(MainForm._FontFamily, 22, FontStyle.Bold);
       public static Font font_B_24 = new Font(MainForm._FontFamily, 24, FontStyle.Bold);
       public static Font font_B_28 = new Font(MainForm._FontFamily, 28, FontStyle.Bold);
       public static Font font_B_30 = new Font(MainForm._FontFamily, 30, FontStyle.Bold);
       public static Font font_B_32 = new Font(MainForm._FontFamily, 32, FontStyle.Bold);
       public static Font font_B_36 = new Font(MainForm._FontFamily, 36, FontStyle.Bold);
       public static Font font_B_48 = new Font(MainForm._FontFamily, 48, FontStyle.Bold);

       /// <summary>
       /// The light fonts use MainForm._FontLight and explicitly pass FontStyle.Regular. The 9.7
       /// and 9.5 sizes are fractional point sizes.
       /// </summary>
       public static Font font_L_9_7 = new Font(MainForm._FontLight, 9.7F, FontStyle.Regular);
       public static Font font_L_9_5 = new Font(MainForm._FontLight, 9.5F, FontStyle.Regular);
       public static Font font_L_10 = new Font(MainForm._FontLight, 10, FontStyle.Regular);
       public static Font font_L_12 = new Font(MainForm._FontLight, 12, FontStyle.Regular);
       public static Font font_L_14 = new Font(MainForm._FontLight, 14, FontStyle.Regular);
       public static Font font_L_16 = new Font(MainForm._FontLight, 16, FontStyle.Regular);
       public static Font font_L_18 = new Font(MainForm._FontLight, 18, FontStyle.Regular);
       public static Font font_L_20 = new Font(MainForm._FontLight, 20, FontStyle.Regular);
       public static Font font_L_22 = new Font(MainForm._FontLight, 22, FontStyle.Regular);
       public static Font font_L_24 = new Font(MainForm._FontLight, 24, FontStyle.Regular);
       public static Font font_L_28 = new Font(MainForm._FontLight, 28, FontStyle.Regular);
       public static Font font_L_30 = new Font(MainForm._FontLight, 30, FontStyle.Regular);
       public static Font font_L_31 = new Font(MainForm._FontLight, 31, FontStyle.Regular);
       public static Font font_L_32 = new Font(MainForm._FontLight, 32, FontStyle.Regular);
       public static Font font_L_36 = new Font(MainForm._FontLight, 36, FontStyle.Regular);
       public static Font font_L_48 = new Font(MainForm._FontLight, 48, FontStyle.Regular);

       /// <summary>
       /// Unlike the fonts above, this one passes GraphicsUnit.Point and a character-set byte
       /// explicitly, so it takes the five-argument Font constructor.
       /// </summary>
       public static Font F_User_Combobox_Font = new Font(MainForm._FontFamily, 20, FontStyle.Bold, GraphicsUnit.Point, (byte)(136));

       #endregion

       #region Color define

       /// <summary>
       /// Colors are value types, so a reader gets a copy. Reassigning a field here affects only
       /// code that reads it afterwards.
       /// </summary>
       public static Color color_Blue = Color.FromArgb(0, 122, 255);
       public static Color color_SFGray = Color.FromArgb(231, 231, 231);
       public static Color color_white = Color.White;
       public static Color color_black = Color.Black;
       public static Color color_transparent = Color.Transparent;
       public static Color color_red = Color.Red;
       public static Color color_Copyright = Color.FromArgb(119, 119, 119);
       /// <summary>
       /// color_ScrollBar and color_SysBlack hold the same RGB value but are separate fields.
       /// </summary>
       public static Color color_ScrollBar = Color.FromArgb(51, 51, 51);
       public static Color color_SysBlack = Color.FromArgb(51, 51, 51);
       /// <summary>
       /// The odd and even marker colors are two shades of the same brown tone.
       /// </summary>
       public static Color color_Marker_BackColor_odd = Color.FromArgb(190, 156, 110);
       public static Color color_Marker_BackColor_even = Color.FromArgb(143, 117, 82);
       /// <summary>
       /// Low and high readings use the named Blue and Red colors, and in-range readings use a
       /// custom green.
       /// </summary>
       public static Color color_Lo = Color.Blue;
       public static Color color_Hi = Color.Red;
       public static Color color_InRange = Color.FromArgb(0, 148, 0);

       public static Color color_UserComboBox = Color.FromArgb(208, 208, 208);//User title Combobox border color setting


       #endregion

       #region Font Style
       /// <summary>
       /// Built like F_User_Combobox_Font but at 18 points, with the same explicit unit and
       /// character-set byte.
       /// </summary>
       public static Font U_basic_User_Title_Font = new Font(MainForm._FontFamily, 18, FontStyle.Bold, GraphicsUnit.Point, (byte)(136));
       #endregion

   }
}
