namespace MyLink_Update
{
    partial class G_Tick_MessageBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(G_Tick_MessageBox));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lb_Message = new System.Windows.Forms.Label();
            this.pb_Tick = new System.Windows.Forms.PictureBox();
            this.lb_Message2 = new System.Windows.Forms.Label();
            this.pb_ok = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Tick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_ok)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // lb_Message
            // 
            this.lb_Message.AutoSize = true;
            this.lb_Message.BackColor = System.Drawing.Color.White;
            this.lb_Message.Location = new System.Drawing.Point(231, 283);
            this.lb_Message.MaximumSize = new System.Drawing.Size(500, 0);
            this.lb_Message.Name = "lb_Message";
            this.lb_Message.Size = new System.Drawing.Size(33, 12);
            this.lb_Message.TabIndex = 1;
            this.lb_Message.Text = "label1";
            this.lb_Message.Click += new System.EventHandler(this.All_Click);
            // 
            // pb_Tick
            // 
            this.pb_Tick.BackColor = System.Drawing.Color.White;
            this.pb_Tick.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_Tick.Location = new System.Drawing.Point(155, 97);
            this.pb_Tick.Name = "pb_Tick";
            this.pb_Tick.Size = new System.Drawing.Size(189, 129);
            this.pb_Tick.TabIndex = 1;
            this.pb_Tick.TabStop = false;
            this.pb_Tick.Click += new System.EventHandler(this.All_Click);
            // 
            // lb_Message2
            // 
            this.lb_Message2.AutoSize = true;
            this.lb_Message2.BackColor = System.Drawing.Color.White;
            this.lb_Message2.Location = new System.Drawing.Point(231, 349);
            this.lb_Message2.MaximumSize = new System.Drawing.Size(500, 0);
            this.lb_Message2.Name = "lb_Message2";
            this.lb_Message2.Size = new System.Drawing.Size(33, 12);
            this.lb_Message2.TabIndex = 2;
            this.lb_Message2.Text = "label1";
            this.lb_Message2.Visible = false;
            // 
            // pb_ok
            // 
            this.pb_ok.BackColor = System.Drawing.Color.White;
            this.pb_ok.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_ok.BackgroundImage")));
            this.pb_ok.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pb_ok.Location = new System.Drawing.Point(195, 378);
            this.pb_ok.Name = "pb_ok";
            this.pb_ok.Size = new System.Drawing.Size(145, 60);
            this.pb_ok.TabIndex = 4;
            this.pb_ok.TabStop = false;
            this.pb_ok.Click += new System.EventHandler(this.pb_ok_Click);
            // 
            // G_Tick_MessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(254)))));
            this.ClientSize = new System.Drawing.Size(535, 472);
            this.Controls.Add(this.pb_ok);
            this.Controls.Add(this.lb_Message2);
            this.Controls.Add(this.pb_Tick);
            this.Controls.Add(this.lb_Message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "G_Tick_MessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "G_Tick_MessageBox";
            this.Click += new System.EventHandler(this.All_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.G_Tick_MessageBox_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Tick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_ok)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lb_Message;
        private System.Windows.Forms.PictureBox pb_Tick;
        private System.Windows.Forms.Label lb_Message2;
        private System.Windows.Forms.PictureBox pb_ok;
    }
}
