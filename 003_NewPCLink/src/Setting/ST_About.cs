/*
 * Builds the settings "about" page, which shows a banner picture, a version line and labels for an
 * agreement, contact text, a website and a user manual. PictureAndLink fills in the images, texts
 * and fonts, then stacks each label below the previous one under the picture. saveUISize and
 * setLabel then store each control's layout as a UI_info in its Tag. reloadSize rescales every
 * control from those stored values through Public_Function. All link clicks go through open.
 */
using System;
using System.Text;
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.Properties;
using System.Diagnostics;
using System.IO;

namespace NewPCLink.Setting
{
    /// <summary>
    /// 設定功能關於的頁面
    /// </summary>
    public partial class ST_About : UserControl
    {
        /// <summary>
        /// 關於頁面  的Component
        /// </summary>
        public ST_About()
        {
            InitializeComponent();
            PictureAndLink();
            // Must run after PictureAndLink so the stored layout is the final placed one that
            // reloadSize later scales from.
            saveUISize();
        }

        /// <summary>
        /// 圖片和位置
        /// </summary>
        void PictureAndLink()
        {
            pb_About.Image = Resources.ST_AboutPbnV;
            pb_About.Size = new System.Drawing.Size(pb_About.Image.Size.Width, pb_About.Image.Size.Height);

            // Default parts used when the updater executable is not beside the program, so the
            // bracketed part of the version then reads 000000.
            string[] asVerData = new string[] { "0", "0", "0", "0" };
     
            if (System.IO.File.Exists(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\SolleNor_Update.exe"))
                asVerData = FileVersionInfo.GetVersionInfo(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\SolleNor_Update.exe").FileVersion.ToString().Split('.');
            
            string[] sTmp = Application.ProductVersion.Split('.');

            if (MainForm.bIsRelease)
                l_version.Text = String.Format("V{0}.{1} ({2}{3}{4})", sTmp[0], sTmp[1], asVerData[0].ToString(), Convert.ToInt32(asVerData[1]).ToString("00"), Convert.ToInt32(asVerData[2]).ToString("000"));
            else
                l_version.Text = String.Format("V{0}.{1}.{5} ({2}{3}{4})", sTmp[0], sTmp[1], asVerData[0].ToString(), Convert.ToInt32(asVerData[1]).ToString("00"), Convert.ToInt32(asVerData[2]).ToString("000"), Convert.ToInt32(sTmp[2]).ToString("000"));


            // Texts come from the resource manager, so calling this again picks up the current
            // language.
            l_Agreement.Text = MainForm.rm.GetString("ST_Agreement");
            l_Contact.Text = MainForm.rm.GetString("ST_LinkTextBack");
            l_UserManual.Text = MainForm.rm.GetString("ST_UserManual");
            lnk_About.Text = MainForm.rm.GetString("ST_Link");

            l_Agreement.Font = SoftwareDefined.font_L_16;
            l_Contact.Font = SoftwareDefined.font_L_16;
            lnk_About.Font = SoftwareDefined.font_L_16;
            l_version.Font = SoftwareDefined.font_L_16;
            l_UserManual.Font = SoftwareDefined.font_L_16;


            // Centres the picture in the width left after a 212-pixel strip at the left, at a
            // fixed y of 175. With the designer width 1890 and a 665-wide image, x = 212 + 1013/2
            // = 718, plus this control's own x.
            pb_About.Location = new System.Drawing.Point(Location.X + 212 + (Size.Width - pb_About.Size.Width - 212) / 2, 175);

        
            // The version label's bottom edge lands 23 pixels below the picture's bottom. Each
            // following label sits under the previous one, aligned to the picture's left edge,
            // with gaps of 15, 25, 5 and 35 pixels.
            l_version.Location = new System.Drawing.Point(pb_About.Location.X, pb_About.Location.Y + pb_About.Size.Height - l_version.Height + 23);
            l_Agreement.Location = new System.Drawing.Point(pb_About.Location.X, l_version.Location.Y + l_version.Height + 15);
            l_Contact.Location = new System.Drawing.Point(l_Agreement.Location.X, l_Agreement.Location.Y + l_Agreement.Height + 25);
            lnk_About.Location = new System.Drawing.Point(l_Contact.Location.X, l_Contact.Location.Y + l_Contact.Height + 5);
            l_UserManual.Location = new System.Drawing.Point(lnk_About.Location.X, lnk_About.Location.Y + lnk_About.Height + 35);
        }

        /// <summary>
        /// 設定語系顯示文字
        /// </summary>
        public void setLabel()
        {
            // Re-runs the full layout and then replaces the Tag of every Label, LinkLabels
            // included. Only the picture box keeps the Tag it got from saveUISize.
            PictureAndLink();
            foreach (Control c in Controls)
            {
                if (c is Label)
                {
                    UI_info u = new UI_info(c);
                    c.Tag = u;

                }
            }
        }


        #region 各項Link處理

        /// <summary>
        /// 網站連結動作處理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnk_About_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The displayed link text itself is the address that gets opened.
            open(new ProcessStartInfo(lnk_About.Text));
        }

        /// <summary>
        /// 同意書連結動作處理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void l_Agreement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();

            // The relative name resolves against the current working directory; if the file is
            // absent the click does nothing.
            if (File.Exists("Agreement_TeldaLor.pdf"))
            {
                startInfo.FileName = "Agreement_TeldaLor.pdf";
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                open(startInfo);
            }
        }

        /// <summary>
        /// Opens a file or an address with the system's program for it. Where there is none (Mono on a machine
        /// without a desktop answers Win32Exception), a failure box is shown instead of ending the program.
        /// </summary>
        private static void open(ProcessStartInfo startInfo)
        {
            try
            {
                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Shows the localized failure text in a modal box.
                new G_Tick_MessageBox(MainForm.rm.GetString("ST_Fail"), false, 1, false).ShowDialog();
            }
        }
        #endregion

        private void l_UserManual_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Looked up by this fixed name in the current working directory, the same way as the
            // agreement file.
            string sUserManual = "SolleNor GOLD & XL Software_user manual_V4.pdf";

            if (File.Exists(sUserManual))
            {
                startInfo.FileName = sUserManual;
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                open(startInfo);
            }
        }

        /// <summary>
        /// 存起Size資料
        /// </summary>
        private void saveUISize()
        {
            foreach (Control i in Controls)
            {
                // Stretch mode makes the picture scale with the control when reloadSize changes
                // its size.
                if (i is PictureBox)
                {
                    ((PictureBox)i).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)i).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info u = new UI_info(i);
                i.Tag = u;
            }
        }

        /// <summary>
        /// 根據頁面大小縮小關於的大小設定
        /// </summary>
        internal void reloadSize()
        {
            // Resets labels to their unscaled layout first, so scaling starts from base values
            // rather than compounding on an earlier rescale.
            setLabel();
            pb_About.Size = Public_Function.getReSize(((UI_info)pb_About.Tag).getSize());
            //调整其它控件 
            foreach (Control c in Controls)
            {  //根据Tag属性重新设置控件大小 
                // Each control's Tag must already hold a UI_info, set by saveUISize or setLabel,
                // or this cast fails.
                UI_info u = (UI_info)c.Tag;
                c.Location = Public_Function.getReLocation(u.getLocalPoint());
                c.Size = Public_Function.getReSize(u.getSize());
                c.Font = Public_Function.getReFont(u.getFont());
            }
        }
    }
}
