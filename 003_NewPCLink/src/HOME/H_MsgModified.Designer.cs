namespace NewPCLink.HOME
{
    partial class H_MsgModified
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.l_MsgTitle = new System.Windows.Forms.Label();
            this.pb_Back = new System.Windows.Forms.PictureBox();
            this.pb_Delete = new System.Windows.Forms.PictureBox();
            this.dataGV = new NewPCLink.HOME.H_dataGridView();
            this.H_SCBar = new NewPCLink.HOME.H_ScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Back)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Delete)).BeginInit();
            this.SuspendLayout();
            // 
            // l_MsgTitle
            // 
            this.l_MsgTitle.AutoSize = true;
            this.l_MsgTitle.Location = new System.Drawing.Point(476, 38);
            this.l_MsgTitle.MinimumSize = new System.Drawing.Size(932, 0);
            this.l_MsgTitle.Name = "l_MsgTitle";
            this.l_MsgTitle.Size = new System.Drawing.Size(932, 12);
            this.l_MsgTitle.TabIndex = 5;
            this.l_MsgTitle.Text = "label1";
            this.l_MsgTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pb_Back
            // 
            this.pb_Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_Back.Location = new System.Drawing.Point(30, 20);
            this.pb_Back.Name = "pb_Back";
            this.pb_Back.Size = new System.Drawing.Size(57, 58);
            this.pb_Back.TabIndex = 6;
            this.pb_Back.TabStop = false;
            this.pb_Back.Click += new System.EventHandler(this.pb_Back_Click);
            // 
            // pb_Delete
            // 
            this.pb_Delete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_Delete.Location = new System.Drawing.Point(779, 609);
            this.pb_Delete.Name = "pb_Delete";
            this.pb_Delete.Size = new System.Drawing.Size(260, 107);
            this.pb_Delete.TabIndex = 7;
            this.pb_Delete.TabStop = false;
            this.pb_Delete.Click += new System.EventHandler(this.pb_Delete_Click);
            // 
            // dataGV
            // 
            this.dataGV.BackColor = System.Drawing.Color.White;
            this.dataGV.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dataGV.Location = new System.Drawing.Point(478, 120);
            this.dataGV.Margin = new System.Windows.Forms.Padding(2);
            this.dataGV.Name = "dataGV";
            this.dataGV.Size = new System.Drawing.Size(932, 448);
            this.dataGV.TabIndex = 4;
            this.dataGV.TabStop = false;
            this.dataGV.Load += new System.EventHandler(this.dataGV_Load);
            // 
            // H_SCBar
            // 
            this.H_SCBar.BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(66)))));
            this.H_SCBar.Location = new System.Drawing.Point(1415, 120);
            this.H_SCBar.MouseDownSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(239)))));
            this.H_SCBar.MouseOverSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(158)))), ((int)(((byte)(158)))));
            this.H_SCBar.Name = "H_SCBar";
            this.H_SCBar.Size = new System.Drawing.Size(20, 446);
            this.H_SCBar.SliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.H_SCBar.SliderHeight = 100;
            this.H_SCBar.SliderWidthPercent = 0.5D;
            this.H_SCBar.SmallChange = 1;
            this.H_SCBar.TabIndex = 3;
            this.H_SCBar.Value = 0;
            this.H_SCBar.ValueChanged += new System.EventHandler(this.uC_ScrollBar1_ValueChanged);
            // 
            // H_MsgModified
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pb_Delete);
            this.Controls.Add(this.pb_Back);
            this.Controls.Add(this.l_MsgTitle);
            this.Controls.Add(this.dataGV);
            this.Controls.Add(this.H_SCBar);
            this.Name = "H_MsgModified";
            this.Size = new System.Drawing.Size(1486, 813);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Back)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Delete)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label l_MsgTitle;
        private H_dataGridView dataGV;
        private H_ScrollBar H_SCBar;
        private System.Windows.Forms.PictureBox pb_Back;
        private System.Windows.Forms.PictureBox pb_Delete;
    }
}
