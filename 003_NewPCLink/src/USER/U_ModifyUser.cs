/*
 * Shows and edits one stored user profile. set_UserProfile loads the profile, sets the delete-data
 * switch from it, loads any saved picture file, and hands the fields to the embedded basic-profile
 * control. The icon window reports its result through User_icon, which updates imgICon,
 * sIconFormat and bOpen. Saving reads the edited fields back, rewrites the picture file in the
 * startup folder's veltavanData directory, updates the database and then raises UpdateUser.
 * Deleting the user removes its database row and picture file, then raises Go2FirstUser.
 * reloadSize rescales every child from the geometry captured at construction and then lays out the
 * delete-data row for the current language.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.Properties;

namespace NewPCLink.USER
{
    public partial class U_ModifyUser : UserControl
    {
        /// <summary>
        /// 刷新使用者選單
        /// </summary>
        internal event UpdateUser_Event UpdateUser;
        /// <summary>
        /// Raised after a profile is saved successfully; it is invoked without a null check, so the
        /// owner must subscribe before the save button can be used.
        /// </summary>
        internal delegate void UpdateUser_Event();
        /// <summary>
        /// 回主頁面
        /// </summary>
        internal event Go2FirstUser_Event Go2FirstUser;
        /// <summary>
        /// Raised after a confirmed delete, whether or not the database delete succeeded; it also
        /// needs a subscriber attached beforehand.
        /// </summary>
        internal delegate void Go2FirstUser_Event();

        /// <summary>
        /// 使用者icon
        /// </summary>
        U_Icon u_Icon;
        /// <summary>
        /// 使用者icon 格式
        /// </summary>
        string sIconFormat;
        /// <summary>
        /// 原使用者資訊
        /// </summary>
        stUserProfile _Source_Profile;
        /// <summary>
        /// 刪除開關
        /// </summary>
        Boolean bDelete_On_off = false;
        /// <summary>
        /// 暫時的icon
        /// </summary>
        Image imgICon = null;
        /// <summary>
        /// 是否開啟icon
        /// </summary>
        Boolean bOpen = true;
        Image tmpImage = null;

        /// <summary>
        /// Order matters here. saveUISize records each child's location, size and font as the
        /// baseline for reloadSize, so it runs after InitializeComponent creates the children and
        /// after init_Font_color applies the shared fonts. A child added later would have no
        /// UI_info tag for reloadSize to read.
        /// </summary>
        public U_ModifyUser()
        {
            InitializeComponent();
            init_Font_color();
            saveUISize();
        }

        /// <summary>
        /// 載語言
        /// </summary>
        private void Load_rmString()
        {
            // Visibility is restored at the start of every call so that leaving the "sl" language
            // brings the delete-data switch back after that branch hid it.
            label1.Visible = true;
            pb_deleteData.Visible = true;
            pb_deleteData.Enabled = true;

            lb_title.Text   = MainForm.rm.GetString("U_UserProfile");
            label2.Text     = MainForm.rm.GetString("U_DELETEDATA_1");
            // English splits the caption over label2 and label1. For "sl" the caption and switch
            // are hidden and the flag is forced off, so a save from this screen stores
            // IsClearRecord as false. Other languages put the whole caption in label1.
            if (MainForm.APPLang == "en")
                label1.Text = MainForm.rm.GetString("U_DELETEDATA_2");
            else if (MainForm.APPLang == "sl")
                label1.Visible = pb_deleteData.Visible = pb_deleteData.Enabled = bDelete_On_off = false;
            else
                label1.Text = MainForm.rm.GetString("U_DELETEDATA");
        }
        /// <summary>
        /// 字體及顏色
        /// </summary>
        private void init_Font_color()
        {
            lb_title.BackColor  = Color.Transparent;
            lb_title.Font       = SoftwareDefined.font_B_36;
            lb_title.ForeColor  = SoftwareDefined.color_black;

            label2.Font     = SoftwareDefined.font_B_18;

            label1.Font = SoftwareDefined.font_L_18;

            uC_basic_profile1.setCombobox();
        }
        /// <summary>
        /// 決定顯示
        /// </summary>
        /// <param name="stUserProfile"></param>
        internal void set_UserProfile(stUserProfile stUserProfile)
        {
            // The source profile is kept because del_Icon and pb_Avatar_Click build the picture
            // path from its sIconFormat, and User_icon updates its userIcon flag.
            _Source_Profile = stUserProfile;
            // Clearing imgICon first keeps a previous user's picture from carrying over when this
            // profile has no icon or its file fails to load.
            imgICon = null;
            sIconFormat = stUserProfile.sIconFormat;
            if (stUserProfile.IsClearRecord == true)
            {
                bDelete_On_off = true;
                pb_deleteData.BackgroundImage = Resources.U_on;
            }
            else
            {
                bDelete_On_off = false;
                pb_deleteData.BackgroundImage = Resources.U_off;
            }
            // A userIcon of 1 means a picture file is expected in veltavanData, named by the user
            // number followed directly by sIconFormat; for user 7 the name is "7" plus that format
            // string.
            if (stUserProfile.userIcon == 1)
            {
                try
                {
                    // 設定圖檔路徑
                    string sIcon_FilePath = Application.StartupPath +
                                            @"\veltavanData\" +
                                            stUserProfile.UserNo +
                                            stUserProfile.sIconFormat;
                    // The file is copied into a memory stream that stays open for the image's
                    // lifetime, so closing the file stream does not affect imgICon.
                    FileStream fs = null;
                    fs = new FileStream(sIcon_FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    imgICon = Image.FromStream(new MemoryStream(new BinaryReader(fs).ReadBytes((int)fs.Length)));
                    // Removing the handler before adding it keeps repeated set_UserProfile calls
                    // from stacking several paint handlers on the box.
                    pb_Avatar.Paint -= new PaintEventHandler(pb_Avatar_Paint);
                    pb_Avatar.Paint +=new PaintEventHandler(pb_Avatar_Paint);
                    // bOpen set to false marks that a custom picture is shown; it is passed to the
                    // icon window and reset by User_icon.
                    bOpen = false;

                    fs.Close();

                }
                catch (Exception ex)
                {
                    // Any failure opening or decoding the file falls back to the default avatar,
                    // leaving imgICon null so a later save records no icon.
                    pb_Avatar.BackgroundImage = Resources.U_Avatar;
                    bOpen = true;
                }
            }
            else
            {
                pb_Avatar.BackgroundImage = Resources.U_Avatar;
                bOpen = true;
            }
            // The basic-profile control receives the whole profile; its getValue is what the save
            // path reads back.
            uC_basic_profile1.setValue(stUserProfile);
        }

        /// <summary>
        /// 決定icon繪製
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_Avatar_Paint(object sender, PaintEventArgs e)
        {
            // Work is done only when a custom picture is loaded; otherwise the default background
            // image stays.
            if (imgICon != null)
            {
                Pen p = new Pen(Color.White, 3);
                // Dropping the background image stops the default avatar from being drawn under
                // the custom picture.
                pb_Avatar.BackgroundImage = null;
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                // The picture is stretched to the full box, then a 3-pixel white circle is drawn
                // centred at half the width on both axes, which fits because the box is square.
                e.Graphics.DrawImage(imgICon, 0, 0, pb_Avatar.Size.Width, pb_Avatar.Size.Height);
                e.Graphics.DrawCircle(p, pb_Avatar.Size.Width / 2, pb_Avatar.Size.Width / 2, pb_Avatar.Size.Width / 2);
            }
        }
        /// <summary>
        /// 按鈕觸發
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_deleteData_Click(object sender, EventArgs e)
        {
            /// 刪除使用者的開關
            bDelete_On_off = !bDelete_On_off;
            /// 轉換開關圖片
            if (bDelete_On_off)
                pb_deleteData.BackgroundImage = Resources.U_on;
            else
                pb_deleteData.BackgroundImage = Resources.U_off;
        }
        /// <summary>
        /// Nothing happens unless the user confirms. The delete targets the user number held in
        /// Settings.Default, and the picture file is removed only when the database delete
        /// succeeds.
        /// </summary>
        private void pb_DeleteUser_Click(object sender, EventArgs e)
        {
            G_Ask_MessageBox g_Ask = new G_Ask_MessageBox(MainForm.rm.GetString("U_ask_delete_user"));
            g_Ask.ShowDialog();
            if (g_Ask.DialogResult == DialogResult.OK)
            {
                if (MainForm._DBObj.DeleteUser(Settings.Default.UserNo.ToString()))
                {
                    del_Icon(Settings.Default.UserNo.ToString());
                    G_Tick_MessageBox g_Tick = new G_Tick_MessageBox(MainForm.rm.GetString("G_DeleteSuccess"), true, 1, false);
                    g_Tick.ShowDialog();
                }
                else
                {
                    G_Tick_MessageBox g_Tick = new G_Tick_MessageBox(MainForm.rm.GetString("G_DeleteFail"), true, 1, false);
                    g_Tick.ShowDialog();
                }
                // The screen returns to the first user after either outcome.
                Go2FirstUser();
            }
        }
        /// <summary>
        /// Builds the path from the source profile's format, so it removes the file written under
        /// the previously stored format; a missing file is simply skipped.
        /// </summary>
        private void del_Icon(string sU_No)
        {
            string sIcon_FilePath = Application.StartupPath +
                                    @"\veltavanData\" +
                                    sU_No +
                                    _Source_Profile.sIconFormat;
            if (File.Exists(sIcon_FilePath))
                File.Delete(sIcon_FilePath);
        }
        private void pb_Modify_user_Click(object sender, EventArgs e)
        {
            // A null result from getValue means the edited fields were not accepted; a failure
            // message is shown and nothing is changed.
            stUserProfile _newUserProfile = uC_basic_profile1.getValue();
            if (_newUserProfile == null)
            {
                G_Tick_MessageBox g_Tick = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false);
                g_Tick.ShowDialog();
                return;
            }
            _newUserProfile.IsClearRecord = bDelete_On_off;
            // The old picture file is deleted before any new one is written. A change of format
            // therefore does not leave the earlier file behind, and clearing the icon removes it.
            del_Icon(_newUserProfile.UserNo.ToString());

            // A null image stores the profile as having no icon and an empty format. This happens
            // after a failed load, or after a Del from the icon window that passed no image.
            if (imgICon == null)
            {
                _newUserProfile.userIcon = 0;
                _newUserProfile.sIconFormat = "";
            }
            else
            {
                string sIcon_FilePath = Application.StartupPath +
                                        @"\veltavanData\" +
                                        _newUserProfile.UserNo.ToString() +
                                        sIconFormat;
                // Image.Save picks the encoder from the path, so sIconFormat decides the file name
                // while the stored bytes may stay in the source format. GDI+ opens the file itself,
                // so the path takes the system's separators.
                imgICon.Save(sIcon_FilePath.Replace('\\', Path.DirectorySeparatorChar));
                _newUserProfile.userIcon = 1;
                _newUserProfile.sIconFormat = sIconFormat;
            }
            // Only on success do the shared profile and the source profile take the new values, so
            // the next del_Icon uses the format just saved.
            if (MainForm._DBObj.UpdateUserProfile(_newUserProfile))
            {
                MainForm._User_Profile = _newUserProfile;
                _Source_Profile = MainForm._User_Profile;
                G_Tick_MessageBox g_Tick = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Success"), true, 1, false);
                g_Tick.ShowDialog();
                UpdateUser();
            }
            else
            {
                G_Tick_MessageBox g_Tick = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false);
                g_Tick.ShowDialog();
            }
            
        }

        internal void set_DeviceList(List<string[]> list)
        {
            uC_deviceList1.setDeviceList(list);
        }
        #region icon

        /// <summary>
        /// Each click builds a new non-modal icon window pointed at the current picture file,
        /// passing bOpen and the current image. The window is centred over the main form. The
        /// u_Icon field always refers to the latest window, which is the one Show_User_icon acts
        /// on.
        /// </summary>
        private void pb_Avatar_Click(object sender, EventArgs e)
        {
            u_Icon = new U_Icon(Application.StartupPath +
                                @"\veltavanData\" +
                                Settings.Default.UserNo.ToString() +
                                _Source_Profile.sIconFormat , bOpen , imgICon);
            u_Icon.Reply +=new U_Icon.Reply_Event(User_icon);
            u_Icon.IsShow +=new U_Icon.isShow_Event(Show_User_icon);
            u_Icon.StartPosition = FormStartPosition.Manual;
            // Centring example: a main form at X 100 and 1900 wide, with a 600-wide window, gives
            // X = 100 + (1900 - 600) / 2 = 750.
            u_Icon.Location = new Point(
                                            MainForm.Default.Location.X + (MainForm.Default.Size.Width - u_Icon.Size.Width) / 2,
                                            MainForm.Default.Location.Y + (MainForm.Default.Size.Height - u_Icon.Size.Height) / 2
                                        );
            u_Icon.Show();
        }

        private void Show_User_icon(bool bShow)
        {
            if (bShow)
                u_Icon.Show();
            else
                u_Icon.Close();
        }

        /// <summary>
        /// Receives the icon window's result. No_change restores bOpen from the stored userIcon.
        /// Change keeps the new image and format for the next save and marks the profile as having
        /// an icon. Del keeps whatever image and format were passed, shows the default avatar and
        /// marks the profile as having none.
        /// </summary>
        private void User_icon(U_Icon.U_Icon_status _status ,Image img, string sFormat)
        {
            switch (_status)
            {
                case U_Icon.U_Icon_status.No_change:
                    if (_Source_Profile.userIcon == 1)
                        bOpen = false;
                    else
                        bOpen = true;
                    break;
                case U_Icon.U_Icon_status.Change:
                    imgICon             = img;
                    sIconFormat         = sFormat;
                    pb_Avatar.BackgroundImage = img;
                    _Source_Profile.userIcon = 1;
                    bOpen = false;
                    break;
                case U_Icon.U_Icon_status.Del:
                    imgICon             = img;
                    sIconFormat         = sFormat;
                    pb_Avatar.BackgroundImage  = Resources.U_Avatar;
                    _Source_Profile.userIcon    = 0;
                    bOpen                       = true;
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Stores a UI_info snapshot for this control and for each direct child in their Tag
        /// properties; reloadSize reads these as the unscaled baseline.
        /// </summary>
        private void saveUISize()
        {
            Tag = new UI_info(this);
            foreach (Control _control in this.Controls)
            {
                UI_info myTag;
                myTag = new UI_info(_control);
                _control.Tag = myTag;
            }
        }
        /// <summary>
        /// Every child is resized from its baseline rather than its current bounds, so repeated
        /// calls do not compound the scaling.
        /// </summary>
        internal void reloadSize()
        {
            //redraw children controls
            this.Size = Public_Function.getReSize((Tag as UI_info).getSize());

            foreach (Control _control in this.Controls)
            {
                // Picture boxes switch to stretching so their images follow the new size.
                if (_control is PictureBox)
                {
                    (_control as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
                    (_control as PictureBox).BackgroundImageLayout = ImageLayout.Stretch;

                }
                else if (_control is U_basic_profile)
                {
                    (_control as U_basic_profile).reloadSize();

                }
                else if (_control is U_deviceList)
                {
                    (_control as U_deviceList).reloadSize();
                }

                UI_info myTag = _control.Tag as UI_info;
                if (_control is G_Capture)
                    (_control as G_Capture).reloadSize();

                _control.Location = Public_Function.getReLocation(myTag.getLocalPoint());
                _control.Size       = Public_Function.getReSize(myTag.getSize());
                _control.Font       = Public_Function.getReFont(myTag.getFont());
            }
            // The texts are loaded before the measurements below, since MeasureText uses the
            // current caption and font.
            Load_rmString();
            if (MainForm.APPLang == "en")
            {
                label2.Visible = true;
                label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

                Size tmpsize_1 = TextRenderer.MeasureText(label2.Text, label2.Font);
                Size tmpsize_2 = TextRenderer.MeasureText(label1.Text, label1.Font);

                // The caption-and-switch row is centred horizontally. For example, widths of 110,
                // 222 and 79 on a 1890-wide control give a start X of (1890 - 411) / 2 = 739.
                int tmpInt = (this.Size.Width - (tmpsize_1.Width + tmpsize_2.Width + pb_deleteData.Width)) / 2;
                label2.Size = new Size(tmpsize_1.Width, pb_deleteData.Height);
                label1.Size = new Size(tmpsize_2.Width, pb_deleteData.Height);

                label2.Location = new Point(tmpInt, Public_Function.getReSizeLength(551));
                // label1 starts a scaled 12 pixels inside label2's right edge, and the switch
                // follows label1 directly; label2 is then brought to the front because of that
                // overlap.
                label1.Location = new Point(label2.Location.X + label2.Size.Width - Public_Function.getReSizeLength(12), Public_Function.getReSizeLength(551));
                pb_deleteData.Location = new Point(label1.Location.X + label1.Size.Width, Public_Function.getReSizeLength(551));
                label2.BringToFront();
            }
            else
            {
                // Outside English, label2 is hidden and only label1 and the switch are centred,
                // using the same formula without label2's width.
                label2.Visible = false;
                label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                Size tmpsize_2 = TextRenderer.MeasureText(label1.Text, label1.Font);

                int tmpInt = (this.Size.Width - (tmpsize_2.Width + pb_deleteData.Width)) / 2;
                label1.Size = new Size(tmpsize_2.Width, pb_deleteData.Height);
                label1.Location = new Point(tmpInt, Public_Function.getReSizeLength(551));
                pb_deleteData.Location = new Point(label1.Location.X + label1.Size.Width, Public_Function.getReSizeLength(551));
            }
        }
        /// <summary>
        /// Adds the WS_EX_COMPOSITED extended style, which makes Windows paint this control and its
        /// children double-buffered from bottom to top, reducing flicker when the layout changes.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
    }
}
