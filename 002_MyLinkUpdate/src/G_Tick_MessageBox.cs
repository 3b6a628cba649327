/*
 * Shows a borderless, always-on-top message box with rounded corners, an icon and one or two lines
 * of text. The constructor picks the icon and lays out the labels for either a tick message or a
 * warning, then clips the window to a rounded region; the Paint handler draws a grey rounded
 * outline built by Create. The box closes on a click on the form, the first message label, the
 * icon or the OK image, or when a timer ticks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MyLink_Update
{
    public partial class G_Tick_MessageBox : Form
    {
        /// <summary>
        /// Win32 GDI call returning a rounded-rectangle region handle; the constructor wraps it
        /// with Region.FromHrgn to cut the window's corners.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse); 

        public G_Tick_MessageBox(string sMSG, bool bType, int Line)
        {
            InitializeComponent();

            this.Size = new Size(535, 472);

            // Clips the full 535×472 window, sized just above, with 40×40 corner ellipses.
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 40, 40)); 

            if (bType)
            {
                pb_Tick.Image = MyLink_Update.Properties.Resources.ST__188;
                pb_Tick.Size = new Size(pb_Tick.Image.Width, pb_Tick.Image.Height);
                // The icon is centred horizontally with its top at half the window height; the
                // text is then placed at a y equal to the icon's height.
                pb_Tick.Location = new Point(this.Size.Width / 2 - pb_Tick.Size.Width / 2, this.Size.Height / 2 );
                lb_Message.Text = sMSG;
                // Text over 60 characters drops to 18 point; shorter text gets 22.
                if (sMSG.Length > 60)
                    lb_Message.Font = new Font(new FontFamily("Arial"), 18, FontStyle.Regular);
                else
                    lb_Message.Font = new Font(new FontFamily("Arial"), 22, FontStyle.Regular );

                lb_Message.ForeColor = Color.Black;
                // Centring uses the AutoSize label's width after its text and font have been set.
                lb_Message.Location = new Point(this.Size.Width / 2 - lb_Message.Size.Width / 2, pb_Tick.Size.Height);
            }
            else
            {
                pb_Tick.Image = MyLink_Update.Properties.Resources.H_warning;
                pb_Tick.Size = new Size(pb_Tick.Image.Width, pb_Tick.Image.Height);
                pb_Tick.Location = new Point(this.Size.Width / 2 - pb_Tick.Size.Width / 2, this.Size.Height / 5);
                if (Line == 2)
                {
                    lb_Message2.Visible = true;
                    // Text before the first colon goes on line one and the piece after it on line
                    // two, e.g. "Update failed:Try later" becomes "Update failed" and "Try later";
                    // any later pieces are dropped.
                    string[] SplitMessage = sMSG.Split(new char[] { ':' });
                    lb_Message.Text = SplitMessage[0];
                    lb_Message2.Text = SplitMessage[1];                    
                    lb_Message.Font = new Font(new FontFamily("Arial"), 18, FontStyle.Regular);
                    lb_Message2.Font = new Font(new FontFamily("Arial"), 18, FontStyle.Regular);
                    lb_Message.Location = new Point(this.Size.Width / 2 - lb_Message.Size.Width / 2, this.Size.Height * 3 / 5);
                    lb_Message.ForeColor = Color.Black;
                    // The second line's top is two label heights below the first line's top,
                    // leaving one line of gap.
                    lb_Message2.Location = new Point(this.Size.Width / 2 - lb_Message2.Size.Width / 2, lb_Message.Location.Y + lb_Message.Size.Height * 2);
                    lb_Message2.ForeColor = Color.Black;
                }
                else
                {
                    lb_Message2.Visible = false;
                    lb_Message.Text = sMSG;
                    // Both length tests give 18 point; a message of 60 characters or fewer gets
                    // 22.
                    if (sMSG.Length > 120)
                        lb_Message.Font = new Font(new FontFamily("Arial"), 18, FontStyle.Regular);
                    else if(sMSG.Length > 60 && sMSG.Length < 120)
                        lb_Message.Font = new Font(new FontFamily("Arial"), 18 , FontStyle.Regular);
                    else
                        lb_Message.Font = new Font(new FontFamily("Arial"), 22, FontStyle.Regular);
                    lb_Message.Location = new Point(this.Size.Width / 2 - lb_Message.Size.Width / 2, this.Size.Height * 3 / 5 );
                    lb_Message.ForeColor = Color.Black;
                }
            }
            // Caps width at 500 with no height limit (0), so long text wraps inside the 535-wide
            // box.
            lb_Message.MaximumSize = new Size(500, 0);
            TopMost = true;
        }

       
        /// <summary>
        /// Builds a closed rounded-rectangle path from four quarter arcs, clockwise from top-left,
        /// joined by straight edges. For Paint's call (535×472, radius 20) right is 533, bottom
        /// 471, each arc box is 40 wide, and the right and bottom arcs start at 493 and 431, held
        /// in bottomArcDiameter and bottomArchHeight.
        /// </summary>
        private static GraphicsPath Create(int x, int y, int width, int height, int radius)
        {
            int right = x + width - 2;
            int bottom = y + height - 1;
            int bottomArcLeft = right - radius;
            int bottomArcTop = bottom - radius;
            int topArcLeft = x + radius;
            int topArcTop = y + radius;
            int diameter = radius * 2;
            int bottomArcDiameter = right - diameter;
            int bottomArchHeight = bottom - diameter;
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            path.AddArc(x, y, diameter, diameter, 180, 90);
            path.AddLine(topArcLeft, y, bottomArcLeft, y);
            path.AddArc(bottomArcDiameter, y, diameter, diameter, 270, 90);
            path.AddLine(right, topArcTop, right, bottomArcTop);
            path.AddArc(bottomArcDiameter, bottomArchHeight, diameter, diameter, 0, 90);
            path.AddLine(bottomArcLeft, bottom, topArcLeft, bottom);
            path.AddArc(x, bottomArchHeight, diameter, diameter, 90, 90);
            path.AddLine(x, bottomArcTop, x, topArcTop);
            path.CloseFigure();
            return path;
        } 

        /// <summary>
        /// Closes the box after 1.5 seconds when type is true and after 3 seconds otherwise,
        /// through Timer_Tick.
        /// </summary>
        private void StartCount(bool type)
        {
            Timer timer = new Timer();
            if (type)
            {
                timer.Interval = 1500;
            }
            else
            {
                timer.Interval = 3000;
            }

            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();
        }

        /// <summary>
        /// Stops whichever timer fired before closing, so it cannot tick again.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            ((Timer)sender).Stop();
            this.Close();
        }

        private void All_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Tells Windows Forms to show the box without activating it.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }
        private void pb_ok_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void G_Tick_MessageBox_Paint(object sender, PaintEventArgs e)
        {
            // A 6-pixel light grey pen traced along Create's radius-20 path draws the border at
            // the window's edge.
            Pen pen = new Pen(Color.FromArgb( 231,  231,231), 6);
            GraphicsPath gp2 = Create(0, 0, Size.Width, Size.Height, 20);
            e.Graphics.DrawPath(pen, gp2);
            e.Graphics.SetClip(gp2);
            e.Graphics.ResetClip();
        }


    }
}
