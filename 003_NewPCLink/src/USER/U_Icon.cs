// The avatar picker of the user pages: choose an image file (Change, with the file's extension) or delete the avatar
// (Del, no image); closing it otherwise answers No_change. bOpen is true while the user has no avatar, and then Delete is off.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.USER
{
    public class U_Icon : Form
    {
        public enum U_Icon_status { No_change, Change, Del }
        public delegate void Reply_Event(U_Icon_status status, Image img, string sFormat);
        public delegate void isShow_Event(bool bShow);
        public event Reply_Event Reply;
        public event isShow_Event IsShow;

        private string _IconFilePath;

        public U_Icon(string iconFilePath, bool bOpen, Image img)
        {
            _IconFilePath = iconFilePath;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            Size = new Size(360, 150);
            Button b_Choose = new Button { Text = MainForm.rm.GetString("U_Icon_Choose"), Bounds = new Rectangle(10, 10, 330, 30) };
            Button b_Delete = new Button { Text = MainForm.rm.GetString("U_Icon_Delete"), Bounds = new Rectangle(10, 45, 330, 30), Enabled = !bOpen };
            Button b_Exit = new Button { Text = MainForm.rm.GetString("H_Exit"), Bounds = new Rectangle(10, 80, 330, 30) };
            b_Choose.Click += b_Choose_Click;
            b_Delete.Click += (s, e) => answer(U_Icon_status.Del, null, "");
            b_Exit.Click += (s, e) => answer(U_Icon_status.No_change, null, null);
            Controls.AddRange(new Control[] { b_Choose, b_Delete, b_Exit });
        }

        private void answer(U_Icon_status status, Image img, string sFormat)
        {
            Reply?.Invoke(status, img, sFormat);
            IsShow?.Invoke(false);
        }

        private void b_Choose_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
                if (File.Exists(_IconFilePath))
                    ofd.InitialDirectory = Path.GetDirectoryName(_IconFilePath);
                if (ofd.ShowDialog() == DialogResult.OK)
                    answer(U_Icon_status.Change, readImage(ofd.FileName), Path.GetExtension(ofd.FileName).ToLower());
                else
                    answer(U_Icon_status.No_change, null, null);
            }
        }

        /// <summary>
        /// The picture is copied so that the chosen file is not kept open.
        /// </summary>
        private static Image readImage(string file)
        {
            using (Image img = Image.FromFile(file))
                return new Bitmap(img);
        }
    }
}
