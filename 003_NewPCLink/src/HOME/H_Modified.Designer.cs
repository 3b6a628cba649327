namespace NewPCLink.HOME
{
    partial class H_Modified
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pb_Exit = new System.Windows.Forms.PictureBox();
            this.pb_Read = new System.Windows.Forms.PictureBox();
            this.pb_delete = new System.Windows.Forms.PictureBox();
            this.pb_Manage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Exit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Read)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_delete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Manage)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_Exit
            // 
            this.pb_Exit.BackColor = System.Drawing.Color.White;
            this.pb_Exit.Location = new System.Drawing.Point(30, 249);
            this.pb_Exit.Name = "pb_Exit";
            this.pb_Exit.Size = new System.Drawing.Size(367, 56);
            this.pb_Exit.TabIndex = 4;
            this.pb_Exit.TabStop = false;
            this.pb_Exit.Click += new System.EventHandler(this.pb_Click);
            this.pb_Exit.MouseEnter += new System.EventHandler(this.pb_MouseEnter);
            this.pb_Exit.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            // 
            // pb_Read
            // 
            this.pb_Read.BackColor = System.Drawing.Color.White;
            this.pb_Read.Location = new System.Drawing.Point(30, 24);
            this.pb_Read.Name = "pb_Read";
            this.pb_Read.Size = new System.Drawing.Size(367, 56);
            this.pb_Read.TabIndex = 3;
            this.pb_Read.TabStop = false;
            this.pb_Read.Click += new System.EventHandler(this.pb_Click);
            this.pb_Read.MouseEnter += new System.EventHandler(this.pb_MouseEnter);
            this.pb_Read.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            // 
            // pb_delete
            // 
            this.pb_delete.BackColor = System.Drawing.Color.White;
            this.pb_delete.Location = new System.Drawing.Point(30, 99);
            this.pb_delete.Name = "pb_delete";
            this.pb_delete.Size = new System.Drawing.Size(367, 56);
            this.pb_delete.TabIndex = 2;
            this.pb_delete.TabStop = false;
            this.pb_delete.Click += new System.EventHandler(this.pb_Click);
            this.pb_delete.MouseEnter += new System.EventHandler(this.pb_MouseEnter);
            this.pb_delete.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            // 
            // pb_Manage
            // 
            this.pb_Manage.BackColor = System.Drawing.Color.White;
            this.pb_Manage.Location = new System.Drawing.Point(30, 174);
            this.pb_Manage.Name = "pb_Manage";
            this.pb_Manage.Size = new System.Drawing.Size(367, 56);
            this.pb_Manage.TabIndex = 1;
            this.pb_Manage.TabStop = false;
            this.pb_Manage.Click += new System.EventHandler(this.pb_Click);
            this.pb_Manage.MouseEnter += new System.EventHandler(this.pb_MouseEnter);
            this.pb_Manage.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            // 
            // H_Modified
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(253)))));
            this.ClientSize = new System.Drawing.Size(427, 332);
            this.Controls.Add(this.pb_Exit);
            this.Controls.Add(this.pb_Read);
            this.Controls.Add(this.pb_delete);
            this.Controls.Add(this.pb_Manage);
            this.Name = "H_Modified";
            this.Text = "H_Modified";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(253)))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.H_Modified_FormClosing);
            this.Load += new System.EventHandler(this.H_Modified_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Exit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Read)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Manage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pb_Manage;
        private System.Windows.Forms.PictureBox pb_delete;
        private System.Windows.Forms.PictureBox pb_Read;
        private System.Windows.Forms.PictureBox pb_Exit;
    }
}
