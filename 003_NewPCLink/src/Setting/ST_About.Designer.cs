namespace NewPCLink.Setting
{
    partial class ST_About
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
            this.lnk_About = new System.Windows.Forms.LinkLabel();
            this.l_version = new System.Windows.Forms.Label();
            this.pb_About = new System.Windows.Forms.PictureBox();
            this.l_Agreement = new System.Windows.Forms.LinkLabel();
            this.l_Contact = new System.Windows.Forms.Label();
            this.l_UserManual = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pb_About)).BeginInit();
            this.SuspendLayout();
            // 
            // lnk_About
            // 
            this.lnk_About.AutoSize = true;
            this.lnk_About.Location = new System.Drawing.Point(1133, 429);
            this.lnk_About.Name = "lnk_About";
            this.lnk_About.Size = new System.Drawing.Size(55, 12);
            this.lnk_About.TabIndex = 1;
            this.lnk_About.TabStop = true;
            this.lnk_About.Text = "linkLabel1";
            this.lnk_About.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_About_LinkClicked);
            // 
            // l_version
            // 
            this.l_version.AutoSize = true;
            this.l_version.Location = new System.Drawing.Point(1250, 377);
            this.l_version.Name = "l_version";
            this.l_version.Size = new System.Drawing.Size(33, 12);
            this.l_version.TabIndex = 3;
            this.l_version.Text = "label1";
            // 
            // pb_About
            // 
            this.pb_About.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_About.Location = new System.Drawing.Point(56, 0);
            this.pb_About.Name = "pb_About";
            this.pb_About.Size = new System.Drawing.Size(665, 235);
            this.pb_About.TabIndex = 0;
            this.pb_About.TabStop = false;
            // 
            // l_Agreement
            // 
            this.l_Agreement.AutoSize = true;
            this.l_Agreement.Location = new System.Drawing.Point(774, 367);
            this.l_Agreement.Name = "l_Agreement";
            this.l_Agreement.Size = new System.Drawing.Size(33, 12);
            this.l_Agreement.TabIndex = 4;
            this.l_Agreement.TabStop = true;
            this.l_Agreement.Text = "label1";
            this.l_Agreement.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.l_Agreement_LinkClicked);
            // 
            // l_Contact
            // 
            this.l_Contact.AutoSize = true;
            this.l_Contact.Location = new System.Drawing.Point(393, 366);
            this.l_Contact.Name = "l_Contact";
            this.l_Contact.Size = new System.Drawing.Size(50, 12);
            this.l_Contact.TabIndex = 5;
            this.l_Contact.Text = "l_Contact";
            // 
            // l_UserManual
            // 
            this.l_UserManual.AutoSize = true;
            this.l_UserManual.Location = new System.Drawing.Point(471, 559);
            this.l_UserManual.Name = "l_UserManual";
            this.l_UserManual.Size = new System.Drawing.Size(55, 12);
            this.l_UserManual.TabIndex = 6;
            this.l_UserManual.TabStop = true;
            this.l_UserManual.Text = "linkLabel1";
            this.l_UserManual.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.l_UserManual_LinkClicked);
            // 
            // ST_About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.l_UserManual);
            this.Controls.Add(this.l_Contact);
            this.Controls.Add(this.l_Agreement);
            this.Controls.Add(this.l_version);
            this.Controls.Add(this.lnk_About);
            this.Controls.Add(this.pb_About);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ST_About";
            this.Size = new System.Drawing.Size(1890, 729);
            ((System.ComponentModel.ISupportInitialize)(this.pb_About)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pb_About;
        private System.Windows.Forms.LinkLabel lnk_About;
        private System.Windows.Forms.Label l_version;
        private System.Windows.Forms.LinkLabel l_Agreement;
        private System.Windows.Forms.Label l_Contact;
        private System.Windows.Forms.LinkLabel l_UserManual;
    }
}
