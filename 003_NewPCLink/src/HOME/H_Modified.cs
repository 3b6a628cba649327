/*
 * Shows a small menu of four picture-box buttons whose labels are drawn as bitmaps at run time,
 * with black text on a blank canvas normally and white text over a slide image while the pointer
 * is over a button. A click raises the matching event to whoever subscribed and then closes the
 * menu. When shown, it also opens a half-opaque gray form over the main window's bounds and closes
 * it again with the menu. Sizes come from design-time values kept in each control's Tag, so the
 * constructor must record them before rescaling.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.Properties;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace NewPCLink.HOME
{
    public partial class H_Modified : NewPCLink.General.G_OverrideForm
    {
        /// <summary>
        /// The controls are cleared and added again so that the Controls collection is walked in
        /// the order Read, delete, Manage, Exit. saveUISize has to run before reloadSize, because
        /// reloadSize casts every Tag to UI_info and would fail on a control without one.
        /// </summary>
        public H_Modified()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.Clear();
            this.Controls.Add(this.pb_Read);
            this.Controls.Add(this.pb_delete);
            this.Controls.Add(this.pb_Manage);
            this.Controls.Add(this.pb_Exit);

            this.TopMost = true;
            this.saveUISize();
            this.reloadSize();
        }
        /// <summary>
        /// These events are invoked directly from pb_Click, so a handler must be attached before
        /// the matching button can be clicked.
        /// </summary>
        internal delegate void changePage_Event();
        internal delegate void ClickAll_Event(bool bClick);        //選取所有
        internal delegate void DeleteAll_Event(bool bDele);        //刪除所有

        /// <summary>
        /// Both brushes are reused by every redraw: black for the resting state and white over the
        /// hover image.
        /// </summary>
        private Brush _bBrush = new SolidBrush(Color.Black);
        private Brush _wBrush = new SolidBrush(Color.White);

        internal event changePage_Event ToModified;
        internal event ClickAll_Event ClickAll;
        internal event DeleteAll_Event DeleteAll;
        

        /// <summary>
        /// Gray overlay form, created once per menu instance, shown from OnShown and closed in
        /// H_Modified_FormClosing.
        /// </summary>
        Form f = new Form();

        /// <summary>
        /// The sender is compared with each field in turn. pb_Exit matches none of them, so
        /// clicking it only closes the menu. Close comes after the event, so the subscriber's
        /// handler runs while the menu is still open, and closing then also closes the overlay.
        /// </summary>
        private void pb_Click(object sender, EventArgs e)
        {
            PictureBox p = (PictureBox)sender;

            if (p == pb_Manage)
            {
                ToModified();
            }
            if (p == pb_delete)
            {
                DeleteAll(true);
            }
            if (p == pb_Read)
            {
                ClickAll(true);
            }
            this.Close();
           
        }

        /// <summary>
        /// Builds a new bitmap the size of the button and assigns it to Image. It then draws the
        /// slide resource at the top-left and centres the localized label in white. ClientRectangle
        /// is the text box because it has the same size as the bitmap.
        /// </summary>
        private void pb_MouseEnter(object sender, EventArgs e)
        {
            StringFormat strFormat = new StringFormat();
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Alignment = StringAlignment.Center;
            PictureBox p = (PictureBox)sender;
            Image originPic = Resources.H_Msg_slide;
            Bitmap canvasPic = new Bitmap(p.Size.Width, p.Size.Height);//創畫布
            p.Image = canvasPic;
            Graphics g = Graphics.FromImage(canvasPic); //創建 graphics 用來繪製底片
            //繪製設定
            g.SmoothingMode = SmoothingMode.Default;
            g.InterpolationMode = InterpolationMode.Default;
            g.CompositingQuality = CompositingQuality.Default;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            g.DrawImage(originPic, 0, 0);
            switch (p.Name)
            {
                case "pb_Read":
                    g.DrawString(MainForm.rm.GetString("H_ReadAll"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                        _wBrush, this.pb_Read.ClientRectangle, strFormat);  
                    break;
                case "pb_delete":
                    g.DrawString(MainForm.rm.GetString("H_DelAll"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                       _wBrush, this.pb_delete.ClientRectangle, strFormat);  
                    break;
                case "pb_Manage":
                    g.DrawString(MainForm.rm.GetString("H_MngList"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                        _wBrush, this.pb_Manage.ClientRectangle, strFormat);  
                    break;
                case "pb_Exit":
                    g.DrawString(MainForm.rm.GetString("H_Exit"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                       _wBrush, this.pb_Exit.ClientRectangle, strFormat);  
                    break;
            }
            g.Dispose();
        }

        /// <summary>
        /// Restores the resting look. The new bitmap starts fully transparent, so only the black
        /// centred label shows over the form's background.
        /// </summary>
        private void pb_MouseLeave(object sender, EventArgs e)
        {
            StringFormat strFormat = new StringFormat();
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Alignment = StringAlignment.Center;

            PictureBox p = (PictureBox)sender;
            //創畫布
            Bitmap canvasPic = new Bitmap(p.Size.Width, p.Size.Height);
            p.Image = canvasPic;

            Graphics g = Graphics.FromImage(canvasPic); //創建 graphics 用來繪製底片
            //繪製設定
            g.SmoothingMode = SmoothingMode.Default;
            g.InterpolationMode = InterpolationMode.Default;
            g.CompositingQuality = CompositingQuality.Default;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.DrawImage(canvasPic, 0, 0);
            switch (p.Name)
            {
                case "pb_Read":
                    g.DrawString(MainForm.rm.GetString("H_ReadAll"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                        _bBrush, this.pb_Read.ClientRectangle, strFormat);  
                    break;
                case "pb_delete":
                    g.DrawString(MainForm.rm.GetString("H_DelAll"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                       _bBrush, this.pb_delete.ClientRectangle, strFormat);  
                    break;
                case "pb_Manage":
                    g.DrawString(MainForm.rm.GetString("H_MngList"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                       _bBrush, this.pb_Manage.ClientRectangle, strFormat);  
                    break;
                case "pb_Exit":
                    g.DrawString(MainForm.rm.GetString("H_Exit"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                        _bBrush, this.pb_Exit.ClientRectangle, strFormat);  
                    break;
            }
            g.Dispose();
        }
        /// <summary>
        /// Returning true means showing the menu does not take focus from the window that is
        /// active.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        #region 重繪UI
        /// <summary>
        /// Records the form's and each control's design-time size, location and font as UI_info in
        /// their Tag. Picture boxes are set to stretch so their images fill the boxes once they are
        /// rescaled.
        /// </summary>
        private void saveUISize()
        {
            this.Tag = new NewPCLink.General.UI_info(this);
            foreach (Control c in this.Controls)
            {
                if (c is PictureBox)
                {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                NewPCLink.General.UI_info info = new NewPCLink.General.UI_info(c);
                c.Tag = info;
            }
        }

        /// <summary>
        /// Rescales the form and then each control's location, size and font from the stored
        /// UI_info through Public_Function. It can be called again to reapply the scaling.
        /// </summary>
        internal void reloadSize()
        {
            this.Size = NewPCLink.General.Public_Function.getReSize(((NewPCLink.General.UI_info)Tag).getSize());
            
            foreach (Control c in this.Controls)
            {
                NewPCLink.General.UI_info info = (NewPCLink.General.UI_info)c.Tag;
                c.Location = NewPCLink.General.Public_Function.getReLocation(info.getLocalPoint());
                c.Size = NewPCLink.General.Public_Function.getReSize(info.getSize());
                c.Font = NewPCLink.General.Public_Function.getReFont(info.getFont());
            }
        }
        #endregion

        #region 處理Parent視窗和子視窗的關係

        /// <summary>
        /// The overlay is given 0.5 opacity and placed at the main form's location. The main form's
        /// outer Width and Height become the overlay's client size.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.CreateForm(.5, new Point(MainForm.Default.Location.X, MainForm.Default.Location.Y), new Size(MainForm.Default.Width, MainForm.Default.Height));
        }

        /// <summary>
        /// Works out how far the first owned form is from this form's client origin in screen
        /// coordinates and moves every owned form by that distance. For example, with the origin at
        /// (500,300) and the first owned form at (100,100), the offset is (400,200). The first
        /// owned form lands on (500,300), and the others keep their position relative to it.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {

            base.OnMove(e);
            if (OwnedForms.Length > 0)
            {
                Point p = PointToScreen(new Point(0, 0));
                int newX = p.X - OwnedForms[0].Location.X;
                int newY = p.Y - OwnedForms[0].Location.Y;
                foreach (Form f in this.OwnedForms)
                    f.Location = new Point((f.Location.X + newX), (f.Location.Y + newY));
            }
        }
        /// <summary>
        /// The overlay is owned by whichever form is active when this runs, not necessarily by this
        /// menu. Manual start position makes it use the given location exactly.
        /// </summary>
        private void CreateForm(double opacity, Point location, Size size)
        {
            f.FormBorderStyle = FormBorderStyle.None;
            f.BackColor = Color.Gray;
            f.Opacity = opacity;
            f.StartPosition = FormStartPosition.Manual;
            f.ClientSize = size;
            f.Owner = Form.ActiveForm;
            f.ShowInTaskbar = false;
            f.Location = location;
            f.Show();
        }
        

        #endregion

        /// <summary>
        /// Whether the menu closes from a button or by other means, the overlay goes with it.
        /// </summary>
        private void H_Modified_FormClosing(object sender, FormClosingEventArgs e)
        {
            f.Close();
        }

        /// <summary>
        /// Draws the resting label, black text on a blank canvas, for every picture box. Load runs
        /// after the constructor's reloadSize, so the canvases use the scaled sizes.
        /// </summary>
        private void H_Modified_Load(object sender, EventArgs e)
        {
            StringFormat strFormat = new StringFormat();
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Alignment = StringAlignment.Center;

            foreach (Control c in this.Controls)
            {
                if (c is PictureBox)
                {
                    //創畫布
                    Bitmap canvasPic = new Bitmap(c.Size.Width, c.Size.Height);
                    ((PictureBox)c).Image = canvasPic;
                    Graphics g = Graphics.FromImage(canvasPic); //創建 graphics 用來繪製底片
                    //繪製設定
                    g.SmoothingMode = SmoothingMode.Default;
                    g.InterpolationMode = InterpolationMode.Default;
                    g.CompositingQuality = CompositingQuality.Default;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;

                    g.DrawImage(canvasPic, 0, 0);
                    switch (c.Name)
                    {
                        case "pb_Read":
                            g.DrawString(MainForm.rm.GetString("H_ReadAll"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                                _bBrush, this.pb_Read.ClientRectangle, strFormat);  
                            break;
                        case "pb_delete":
                            g.DrawString(MainForm.rm.GetString("H_DelAll"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                                _bBrush, this.pb_delete.ClientRectangle, strFormat);  
                            break;
                        case "pb_Manage":
                            g.DrawString(MainForm.rm.GetString("H_MngList"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                               _bBrush, this.pb_Manage.ClientRectangle, strFormat);  
                            break;
                        case "pb_Exit":
                            g.DrawString(MainForm.rm.GetString("H_Exit"), NewPCLink.General.Public_Function.getReFont(NewPCLink.General.SoftwareDefined.font_L_24),
                              _bBrush, this.pb_Exit.ClientRectangle, strFormat);  
                            break;
                    }
                    g.Dispose();
                }
            }
        }
    }
}
