/*
 * Builds the add-user page: a profile editor, date and time format pickers, an avatar picker and
 * OK and Cancel buttons. On its first call, InitUI lays the controls out for one of two modes and
 * records their design positions. reloadSize rescales from those recorded positions, and InitUI
 * then seeds the editor with the system default target ranges and units. Clicking the avatar opens
 * a U_Icon window; its replies set the image that a Paint handler draws inside a white ring. OK
 * stores the format settings, adds the profile to the database and saves any icon under the new
 * user number, then raises AddNewUser_Success; Cancel raises ClosePage.
 */
using NewPCLink.General;
using static NewPCLink.General.DataBase;
using NewPCLink.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
namespace NewPCLink.USER
{
  public class U_AddNewUser : UserControl
  {
    /// <summary>
    /// Passed to each new U_Icon window; after any reply from that window it ends up equal to
    /// !userIcon.
    /// </summary>
    private bool bOpen = true;
    /// <summary>
    /// True once a custom image was chosen (Change) and false again after Del.
    /// </summary>
    private bool userIcon = false;
    /// <summary>
    /// Mode from the last InitUI call; when false, reloadSize recentres the profile editor and the
    /// OK button.
    /// </summary>
    private bool isFastTimeAdd = false;
    private IContainer components = null;
    private U_Icon u_Icon;
    /// <summary>
    /// Image drawn in the avatar box and saved to disk on OK; a non-null value marks the new
    /// profile as having an icon.
    /// </summary>
    private Image imgICon;
    /// <summary>
    /// Suffix appended to the user number to form the saved icon file name.
    /// </summary>
    private string sIconFormat;
    /// <summary>
    /// True after the Paint handler substituted the default avatar; while set, later paints skip
    /// drawing.
    /// </summary>
    private bool b_oringalimage;
    private Label lb_title;
    private U_basic_profile uC_basic_profile1;
    private PictureBox pb_AddnewUser_cancel;
    private PictureBox pb_AddnewUser;
    private U_Format uC_Format_Date;
    private U_Format uC_Format_Time;
    private PictureBox pb_Avatar;
    private G_Capture g_Capture1;
    internal event U_AddNewUser.close_AddNewUser_Page_Event ClosePage;
    internal event U_AddNewUser.AddNewUser_Success_Event AddNewUser_Success;
    public U_AddNewUser()
    {
      this.InitializeComponent();
      this.init_Font_color();
      // Records the control's own design size and position now, because reloadSize casts this Tag
      // to UI_info.
      this.Tag = new UI_info(this);
    }
    private void init_Font_color()
    {
      this.lb_title.Text = MainForm.rm.GetString("U_add_new_user");
      this.lb_title.BackColor = Color.Transparent;
      this.lb_title.Font = SoftwareDefined.font_B_36;
      this.lb_title.ForeColor = SoftwareDefined.color_black;
      this.uC_Format_Date.setTitle(MainForm.rm.GetString("U_Date_format"), SoftwareDefined.font_B_28, SoftwareDefined.color_black);
      this.uC_Format_Date.setLeft(MainForm.rm.GetString("U_Date_format_MMDDYYYY"), SoftwareDefined.font_L_18, SoftwareDefined.color_white);
      this.uC_Format_Date.setRight(MainForm.rm.GetString("U_Date_format_DDMMYYYY"), SoftwareDefined.font_L_18, SoftwareDefined.color_white);
      this.uC_Format_Time.setTitle(MainForm.rm.GetString("U_Time_format"), SoftwareDefined.font_B_28, SoftwareDefined.color_black);
      // In these three languages the time selector shows a single 24-hour option and is
      // preselected. Elsewhere the 12H/24H choice follows the saved setting, where "0" (24 h)
      // preselects the right (24H) option.
      if (MainForm.APPLang.ToLower() == "de" || MainForm.APPLang.ToLower() == "fr" || MainForm.APPLang.ToLower() == "es")
      {
        this.uC_Format_Time.VisibleRight(false);
        this.uC_Format_Time.setLeft(MainForm.rm.GetString("U_Time_format_24H"), SoftwareDefined.font_L_18, SoftwareDefined.color_white);
        this.uC_Format_Time.setValue(true);
      }
      else
      {
        this.uC_Format_Time.VisibleRight(true);
        this.uC_Format_Time.setLeft(MainForm.rm.GetString("U_Time_format_12H"), SoftwareDefined.font_L_18, SoftwareDefined.color_white);
        this.uC_Format_Time.setRight(MainForm.rm.GetString("U_Time_format_24H"), SoftwareDefined.font_L_18, SoftwareDefined.color_white);
        // A stored "0" gives false here, and pb_AddnewUser_Click turns false back into "0", so the
        // saved choice survives a round trip.
        this.uC_Format_Time.setValue(!Settings.Default.TimeFormat.Equals("0"));
      }
      this.uC_basic_profile1.setCombobox();
      // Same round trip as for time: "0" gives true, and a true value is saved back as "0".
      this.uC_Format_Date.setValue(Settings.Default.DateFormat.Equals("0"));
    }
    private void pb_AddnewUser_Click(object sender, EventArgs e)
    {
      stUserProfile user = this.uC_basic_profile1.getValue();
      if (user == null)
      {
        // getValue returned null, so nothing is written to the settings or the database.
        new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false).ShowDialog();
      }
      else
      {
        // userIcon marks the profile as having an image file, which is written below once the user
        // number is known.
        if (this.imgICon != null)
          user.userIcon = 1;
        else
          user.userIcon = 0;
        user.sIconFormat = this.sIconFormat;
        // The format settings are written before the add, so they change even when the add fails.
        Settings.Default.DateFormat = this.uC_Format_Date.getValue().Equals(true) ? "0" : "1";
        if (MainForm.APPLang.ToLower() == "de" || MainForm.APPLang.ToLower() == "fr" || MainForm.APPLang.ToLower() == "es")
          Settings.Default.TimeFormat = "0";
        else
          Settings.Default.TimeFormat = this.uC_Format_Time.getValue().Equals(false) ? "0" : "1";
        MainForm._DBObj.setDateTime(Settings.Default.DateFormat, Settings.Default.TimeFormat);
        UserProfile_Reply userProfile_Reply = MainForm._DBObj.UserProfile_add(user);
        if (userProfile_Reply == UserProfile_Reply.Success)
        {
          UserQueryClass userDefaultQuery = MainForm._sysDefine.UserDefaultQuery;
          // The user number is only known after the insert, so it is looked up by the user ID just
          // added.
          userDefaultQuery.UserNo = MainForm._DBObj.FindUserNo(user.UserID);
          MainForm._DBObj.Update_UserQuery(userDefaultQuery);
          if (this.imgICon != null)
          {
            // The file is named after the user number plus the chosen format; for example, user
            // number 7 with ".png" gives "7.png" in that folder.
            string str = Application.StartupPath + "\\veltavanData\\" + userDefaultQuery.UserNo + user.sIconFormat;
            // Any earlier file of that name is deleted before the new image is saved.
            if (File.Exists(str))
              File.Delete(str);
            // The backslashes are swapped for the platform separator before saving.
            this.imgICon.Save(str.Replace('\\', Path.DirectorySeparatorChar));
          }
          new G_Tick_MessageBox(MainForm.rm.GetString("ST_Success"), true, 1, false).ShowDialog();
          this.AddNewUser_Success(user.UserID);
        }
        else if (userProfile_Reply == UserProfile_Reply.UserID_Exist)
        {
          new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false).ShowDialog();
          // Lets the profile editor react to the duplicate user ID.
          this.uC_basic_profile1.User_repeat();
        }
        else
          new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false).ShowDialog();
      }
    }
    private void pb_AddnewUser_cancel_Click(object sender, EventArgs e)
    {
      this.ClosePage();
    }
    /// <summary>
    /// p selects the layout: true shows the format pickers, hides Cancel and centres OK; false
    /// hides the pickers and puts Cancel and OK side by side.
    /// </summary>
    internal void InitUI(bool p)
    {
      this.isFastTimeAdd = p;
      // A null avatar Tag means this is the first call, so the layout is set in design units and
      // captured by saveUISize; later calls keep those captured positions whatever p is.
      if (this.pb_Avatar.Tag == null)
      {
        if (p)
        {
          this.uC_Format_Date.Visible = this.uC_Format_Time.Visible = true;
          this.uC_basic_profile1.Location = new Point(275, 87);
          // Puts the date picker 28 units right of the editor: 275 + 656 + 28 = 959.
          this.uC_Format_Date.Location = new Point(this.uC_basic_profile1.Location.X + this.uC_basic_profile1.Size.Width + 28, 87);
          // Puts the time picker 17 units below the date picker: 87 + 206 + 17 = 310.
          this.uC_Format_Time.Location = new Point(this.uC_Format_Date.Location.X, this.uC_Format_Date.Location.Y + this.uC_Format_Date.Size.Height + 17);
          this.pb_AddnewUser_cancel.Visible = false;
          // Centres OK on the page: (1890 - 221) / 2 = 834.
          this.pb_AddnewUser.Location = new Point((this.Size.Width - this.pb_AddnewUser.Size.Width) / 2, this.pb_AddnewUser.Location.Y);
        }
        else
        {
          this.uC_Format_Date.Visible = this.uC_Format_Time.Visible = false;
          // Centres the editor on the page: (1890 - 656) / 2 = 617.
          this.uC_basic_profile1.Location = new Point((this.Size.Width - this.uC_basic_profile1.Size.Width) / 2, 87);
          this.pb_AddnewUser_cancel.Visible = true;
          this.pb_AddnewUser_cancel.Location = new Point(710, 600);
          // Puts OK 21 units right of Cancel: 710 + 221 + 21 = 952.
          this.pb_AddnewUser.Location = new Point(this.pb_AddnewUser_cancel.Location.X + this.pb_AddnewUser_cancel.Size.Width + 21, this.pb_AddnewUser_cancel.Location.Y);
        }
        // Puts the avatar 20 units left of the editor: 617 - 161 - 20 = 436 in the centred layout,
        // or 275 - 161 - 20 = 94 in the side layout.
        this.pb_Avatar.Location = new Point(this.uC_basic_profile1.Location.X - this.pb_Avatar.Size.Width - 20, this.uC_basic_profile1.Location.Y);
        this.uC_basic_profile1.Tag = new UI_info(this.uC_basic_profile1);
        this.uC_Format_Date.Tag = new UI_info(this.uC_Format_Date);
        this.uC_Format_Time.Tag = new UI_info(this.uC_Format_Time);
        this.pb_AddnewUser_cancel.Tag = new UI_info(this.pb_AddnewUser_cancel);
        this.pb_AddnewUser.Tag = new UI_info(this.pb_AddnewUser);
        this.pb_Avatar.Tag = new UI_info(this.pb_Avatar);
        this.saveUISize();
      }
      // Visibility is set again on every call, because the layout block above runs only once.
      if (p)
      {
        this.uC_Format_Date.Visible = this.uC_Format_Time.Visible = true;
        this.pb_AddnewUser_cancel.Visible = false;
      }
      else
      {
        this.uC_Format_Date.Visible = this.uC_Format_Time.Visible = false;
        this.pb_AddnewUser_cancel.Visible = true;
      }
      this.reloadSize();
      if (!p)
      {
        // Recentres using the scaled widths, since the captured x positions come from whichever
        // layout the first call chose.
        this.uC_basic_profile1.Location = new Point((this.Size.Width - this.uC_basic_profile1.Size.Width) / 2, this.uC_basic_profile1.Location.Y);
        this.pb_AddnewUser.Location = new Point(this.pb_AddnewUser_cancel.Location.X + this.pb_AddnewUser_cancel.Size.Width + 21, this.pb_AddnewUser_cancel.Location.Y);
      }
      // A fresh profile copies every target range and unit from the system defaults, so the editor
      // opens with them filled in.
      stUserProfile user = new stUserProfile();
      SysDefineClass.TargetRangeDV sysDefineTargetRange = MainForm._sysDefine.SysDefineTargetRange;
      user.TG_BGGen_Lo = sysDefineTargetRange.TG_BGGen_Lo;
      user.TG_BGGen_Hi = sysDefineTargetRange.TG_BGGen_Hi;
      user.TG_BGAC_Lo = sysDefineTargetRange.TG_BGAC_Lo;
      user.TG_BGAC_Hi = sysDefineTargetRange.TG_BGAC_Hi;
      user.TG_BGPC_Lo = sysDefineTargetRange.TG_BGPC_Lo;
      user.TG_BGPC_Hi = sysDefineTargetRange.TG_BGPC_Hi;
      user.TG_BGExercise_Lo = sysDefineTargetRange.TG_BGExercise_Lo;
      user.TG_BGExercise_Hi = sysDefineTargetRange.TG_BGExercise_Hi;
      user.TG_BGFast_Lo = sysDefineTargetRange.TG_BGFasting_Lo;
      user.TG_BGFast_Hi = sysDefineTargetRange.TG_BGFasting_Hi;
      user.TG_BGBedTime_Lo = sysDefineTargetRange.TG_BGBedTime_Lo;
      user.TG_BGBedTime_Hi = sysDefineTargetRange.TG_BGBedTime_Hi;
      user.TG_KT_Lo = sysDefineTargetRange.TG_KT_Lo;
      user.TG_KT_Hi = sysDefineTargetRange.TG_KT_Hi;
      user.TG_CHOL_Lo = sysDefineTargetRange.TG_CHOL_Lo;
      user.TG_CHOL_Hi = sysDefineTargetRange.TG_CHOL_Hi;
      user.TG_UA_Lo = sysDefineTargetRange.TG_UA_Lo;
      user.TG_UA_Hi = sysDefineTargetRange.TG_UA_Hi;
      user.TG_Lac_Lo = sysDefineTargetRange.TG_Lac_Lo;
      user.TG_Lac_Hi = sysDefineTargetRange.TG_Lac_Hi;
      user.TG_TG_Lo = sysDefineTargetRange.TG_TG_Lo;
      user.TG_TG_Hi = sysDefineTargetRange.TG_TG_Hi;
      user.TG_BGGen_Lo_1 = sysDefineTargetRange.TG_BGGen_Lo_1;
      user.TG_BGGen_Hi_1 = sysDefineTargetRange.TG_BGGen_Hi_1;
      user.TG_BGAC_Lo_1 = sysDefineTargetRange.TG_BGAC_Lo_1;
      user.TG_BGAC_Hi_1 = sysDefineTargetRange.TG_BGAC_Hi_1;
      user.TG_BGPC_Lo_1 = sysDefineTargetRange.TG_BGPC_Lo_1;
      user.TG_BGPC_Hi_1 = sysDefineTargetRange.TG_BGPC_Hi_1;
      user.TG_BGExercise_Lo_1 = sysDefineTargetRange.TG_BGExercise_Lo_1;
      user.TG_BGExercise_Hi_1 = sysDefineTargetRange.TG_BGExercise_Hi_1;
      user.TG_BGFast_Lo_1 = sysDefineTargetRange.TG_BGFasting_Lo_1;
      user.TG_BGFast_Hi_1 = sysDefineTargetRange.TG_BGFasting_Hi_1;
      user.TG_BGBedTime_Lo_1 = sysDefineTargetRange.TG_BGBedTime_Lo_1;
      user.TG_BGBedTime_Hi_1 = sysDefineTargetRange.TG_BGBedTime_Hi_1;
      user.TG_CHOL_Lo_1 = sysDefineTargetRange.TG_CHOL_Lo_1;
      user.TG_CHOL_Hi_1 = sysDefineTargetRange.TG_CHOL_Hi_1;
      // These limits use the _2 suffix on both sides, unlike the _1 pairs above.
      user.TG_UA_Lo_2 = sysDefineTargetRange.TG_UA_Lo_2;
      user.TG_UA_Hi_2 = sysDefineTargetRange.TG_UA_Hi_2;
      user.TG_TG_Lo_1 = sysDefineTargetRange.TG_TG_Lo_1;
      user.TG_TG_Hi_1 = sysDefineTargetRange.TG_TG_Hi_1;
      SysDefineClass.UnitDV sysDefineUnit = MainForm._sysDefine.SysDefineUnit;
      user.BGUnit = sysDefineUnit.S_BG_Unit;
      user.KTUnit = sysDefineUnit.S_KT_Unit;
      user.CHOLUnit = sysDefineUnit.S_CHOL_Unit;
      user.UAUnit = sysDefineUnit.S_UA_Unit;
      user.LACUnit = sysDefineUnit.S_Lac_Unit;
      user.HCTUnit = sysDefineUnit.S_HCT_Unit;
      user.TGUnit = sysDefineUnit.S_TG_Unit;
      user.IsClearRecord = false;
      user.IsPowerOff = true;
      this.uC_basic_profile1.setValue(user);
    }
    private void pb_Avatar_Click(object sender, EventArgs e)
    {
      // Each click opens a new U_Icon window, seeded with the current image and bOpen.
      this.u_Icon = new U_Icon("", this.bOpen, this.imgICon);
      this.u_Icon.Reply += new U_Icon.Reply_Event(this.User_icon);
      this.u_Icon.IsShow += new U_Icon.isShow_Event(this.Show_User_icon);
      this.u_Icon.StartPosition = FormStartPosition.Manual;
      // Centres the window over the main form; for example, a 1920-wide form and an 800-wide
      // window give an x offset of 560.
      this.u_Icon.Location = new Point(MainForm.Default.Location.X + (MainForm.Default.Size.Width - this.u_Icon.Size.Width) / 2, MainForm.Default.Location.Y + (MainForm.Default.Size.Height - this.u_Icon.Size.Height) / 2);
      this.u_Icon.Show();
    }
    /// <summary>
    /// Lets the U_Icon window ask to be shown again or closed.
    /// </summary>
    private void Show_User_icon(bool bShow)
    {
      if (bShow)
        this.u_Icon.Show();
      else
        this.u_Icon.Close();
    }
    private void User_icon(U_Icon.U_Icon_status _status, Image img, string sFormat)
    {
      switch (_status)
      {
        case U_Icon.U_Icon_status.No_change:
          // With no change, bOpen is reset to match whether a custom image is held.
          if (this.userIcon)
          {
            this.bOpen = false;
            break;
          }
          this.bOpen = true;
          break;
        case U_Icon.U_Icon_status.Change:
          this.imgICon = img;
          this.sIconFormat = sFormat;
          this.b_oringalimage = false;
          // Removing the handler before adding it keeps exactly one subscription when Change
          // arrives several times.
          this.pb_Avatar.Paint -= new PaintEventHandler(this.pb_Avatar_Paint);
          this.pb_Avatar.Paint += new PaintEventHandler(this.pb_Avatar_Paint);
          // The flag is cleared first, so this repaint draws the new image.
          this.pb_Avatar.Invalidate();
          this.userIcon = true;
          this.bOpen = false;
          break;
        case U_Icon.U_Icon_status.Del:
          this.imgICon = img;
          this.sIconFormat = sFormat;
          // After the handler is removed, the stock avatar background shows again.
          this.pb_Avatar.Paint -= new PaintEventHandler(this.pb_Avatar_Paint);
          this.pb_Avatar.BackgroundImage = Resources.U_Avatar;
          this.userIcon = false;
          this.bOpen = true;
          break;
      }
    }
    private void pb_Avatar_Paint(object sender, PaintEventArgs e)
    {
      if (this.imgICon != null)
      {
        if (this.b_oringalimage)
        {
          e.Dispose();
        }
        else
        {
          Pen pen = new Pen(Color.White, 3f);
          // Clears the background so the stretched stock avatar is not drawn under the image.
          this.pb_Avatar.BackgroundImage = null;
          e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
          e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
          e.Graphics.DrawImage(this.imgICon, 0, 0, this.pb_Avatar.Size.Width, this.pb_Avatar.Size.Height);
          // Uses the width for the centre and radius on both axes, so the ring fits a square box:
          // 161 / 2 gives a centre of (80, 80) and a radius of 80.
          global::GraphicsExtensions.DrawCircle(e.Graphics, pen, this.pb_Avatar.Size.Width / 2, this.pb_Avatar.Size.Width / 2, this.pb_Avatar.Size.Width / 2);
          this.b_oringalimage = false;
        }
      }
      else
      {
        e.Dispose();
        // Substitutes the stock avatar and sets the flag, so later paints skip drawing.
        this.imgICon = Resources.U_Avatar;
        this.b_oringalimage = true;
      }
    }
    /// <summary>
    /// Captures the current design layout of the page and each child into its Tag; reloadSize
    /// scales from these values.
    /// </summary>
    private void saveUISize()
    {
      this.Tag = new UI_info(this);
      foreach (Control control in this.Controls)
      {
        if (control is PictureBox)
        {
          ((PictureBox) control).SizeMode = PictureBoxSizeMode.StretchImage;
          control.BackgroundImageLayout = ImageLayout.Stretch;
        }
        UI_info uiInfo = new UI_info(control);
        control.Tag = uiInfo;
      }
    }
    internal void reloadSize()
    {
      // Scales the page itself from its captured design values before the children are placed.
      this.Size = Public_Function.getReSize(((UI_info) this.Tag).getSize());
      this.Location = Public_Function.getReLocation(((UI_info) this.Tag).getLocalPoint());
      foreach (Control control in this.Controls)
      {
        // Every child Tag must be null or a UI_info, or this cast throws.
        UI_info tag = (UI_info) control.Tag;
        // Composite children rescale their own contents first; then their outer bounds and font
        // are set from the captured Tag.
        if (control is U_basic_profile)
          ((U_basic_profile) control).reloadSize();
        else if (control is U_Format)
          ((U_Format) control).reloadSize();
        else if (control is G_Capture)
          ((G_Capture) control).reloadSize();
        if (tag != null)
        {
          control.Location = Public_Function.getReLocation(tag.getLocalPoint());
          control.Size = Public_Function.getReSize(tag.getSize());
          control.Font = Public_Function.getReFont(tag.getFont());
        }
      }
      if (!this.isFastTimeAdd)
      {
        this.uC_basic_profile1.Location = new Point((this.Size.Width - this.uC_basic_profile1.Size.Width) / 2, this.uC_basic_profile1.Location.Y);
        this.pb_AddnewUser.Location = new Point(this.pb_AddnewUser_cancel.Location.X + this.pb_AddnewUser_cancel.Size.Width + 21, this.pb_AddnewUser_cancel.Location.Y);
      }
      // The 20-unit gap to the editor is scaled as well, so the avatar keeps its spacing at every
      // size.
      this.pb_Avatar.Location = new Point(this.uC_basic_profile1.Location.X - this.pb_Avatar.Size.Width - Public_Function.getReSizeLength(20), this.uC_basic_profile1.Location.Y);
    }
    /// <summary>
    /// Changes the window style taken from the base class with a bit mask whenever the handle is
    /// created.
    /// </summary>
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams createParams = base.CreateParams;
        createParams.Style &= -33554433;
        return createParams;
      }
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }
    /// <summary>
    /// Designer layout in design units on a 1890 x 729 page with DPI autoscaling; the positions
    /// below are what saveUISize captures unless InitUI moves them first.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof (U_AddNewUser));
      this.lb_title = new Label();
      this.pb_AddnewUser_cancel = new PictureBox();
      this.pb_AddnewUser = new PictureBox();
      this.uC_Format_Time = new U_Format();
      this.uC_Format_Date = new U_Format();
      this.uC_basic_profile1 = new U_basic_profile();
      this.pb_Avatar = new PictureBox();
      this.g_Capture1 = new G_Capture();
      ((ISupportInitialize) this.pb_AddnewUser_cancel).BeginInit();
      ((ISupportInitialize) this.pb_AddnewUser).BeginInit();
      ((ISupportInitialize) this.pb_Avatar).BeginInit();
      this.SuspendLayout();
      this.lb_title.Font = new Font("新細明體", 22.2f, FontStyle.Bold, GraphicsUnit.Point, (byte) 136);
      this.lb_title.Location = new Point(0, 0);
      this.lb_title.Margin = new Padding(2, 0, 2, 0);
      this.lb_title.Name = "lb_title";
      this.lb_title.Size = new Size(1890, 75);
      this.lb_title.TabIndex = 0;
      this.lb_title.Text = "Add New User";
      this.lb_title.TextAlign = ContentAlignment.BottomCenter;
      this.pb_AddnewUser_cancel.BackgroundImage = Resources.H_cancel;
      this.pb_AddnewUser_cancel.BackgroundImageLayout = ImageLayout.None
;
      this.pb_AddnewUser_cancel.Location = new Point(710, 600);
      this.pb_AddnewUser_cancel.Name = "pb_AddnewUser_cancel";
      this.pb_AddnewUser_cancel.Size = new Size(221, 91);
      this.pb_AddnewUser_cancel.TabIndex = 2;
      this.pb_AddnewUser_cancel.TabStop = false;
      this.pb_AddnewUser_cancel.Click += new EventHandler(this.pb_AddnewUser_cancel_Click);
      this.pb_AddnewUser.BackgroundImage = Resources.H_ok_click;
      this.pb_AddnewUser.BackgroundImageLayout = ImageLayout.None
;
      this.pb_AddnewUser.Location = new Point(959, 600);
      this.pb_AddnewUser.Name = "pb_AddnewUser";
      this.pb_AddnewUser.Size = new Size(221, 91);
      this.pb_AddnewUser.TabIndex = 2;
      this.pb_AddnewUser.TabStop = false;
      this.pb_AddnewUser.Click += new EventHandler(this.pb_AddnewUser_Click);
      this.uC_Format_Time.BackgroundImageLayout = ImageLayout.Stretch;
      this.uC_Format_Time.Location = new Point(959, 311);
      this.uC_Format_Time.Name = "uC_Format_Time";
      this.uC_Format_Time.Size = new Size(711, 206);
      this.uC_Format_Time.TabIndex = 3;
      this.uC_Format_Date.BackgroundImageLayout = ImageLayout.Stretch;
      this.uC_Format_Date.Location = new Point(959, 87);
      this.uC_Format_Date.Name = "uC_Format_Date";
      this.uC_Format_Date.Size = new Size(711, 206);
      this.uC_Format_Date.TabIndex = 3;
      this.uC_basic_profile1.BackgroundImageLayout = ImageLayout.None
;
      this.uC_basic_profile1.Location = new Point(275, 87);
      this.uC_basic_profile1.Margin = new Padding(2);
      this.uC_basic_profile1.Name = "uC_basic_profile1";
      this.uC_basic_profile1.Size = new Size(656, 431);
      this.uC_basic_profile1.TabIndex = 1;
      this.pb_Avatar.BackgroundImage = Resources.U_Avatar;
      this.pb_Avatar.BackgroundImageLayout = ImageLayout.None
;
      this.pb_Avatar.Location = new Point(24, 87);
      this.pb_Avatar.Name = "pb_Avatar";
      this.pb_Avatar.Size = new Size(161, 161);
      this.pb_Avatar.TabIndex = 1;
      this.pb_Avatar.TabStop = false;
      this.pb_Avatar.Click += new EventHandler(this.pb_Avatar_Click);
      this.g_Capture1.Location = new Point(1776, 626);
      this.g_Capture1.Name = "g_Capture1";
      this.g_Capture1.Size = new Size(83, 83);
      this.g_Capture1.TabIndex = 4;
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Controls.Add(this.g_Capture1);
      this.Controls.Add(this.uC_Format_Time);
      this.Controls.Add(this.uC_Format_Date);
      this.Controls.Add(this.pb_AddnewUser);
      this.Controls.Add(this.pb_AddnewUser_cancel);
      this.Controls.Add(this.uC_basic_profile1);
      this.Controls.Add(this.lb_title);
      this.Controls.Add(this.pb_Avatar);
      this.Margin = new Padding(2);
      this.Name = "U_AddNewUser";
      this.Size = new Size(1890, 729);
      ((ISupportInitialize) this.pb_AddnewUser_cancel).EndInit();
      ((ISupportInitialize) this.pb_AddnewUser).EndInit();
      ((ISupportInitialize) this.pb_Avatar).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Carries the ID of the user that was just added.
    /// </summary>
    internal delegate void AddNewUser_Success_Event(string sUserID);

    /// <summary>
    /// Raised by Cancel, with no arguments.
    /// </summary>
    internal delegate void close_AddNewUser_Page_Event();
  }
}
