namespace NewPCLink.LogBook
{
    partial class L_NewLog_P
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何used。
        /// </summary>
        /// <param name="disposing">如果應該處置受控與否，則為true。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用
        /// 程式碼編輯器修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pb_Back = new System.Windows.Forms.PictureBox();
            this.l_NewLog = new System.Windows.Forms.Label();
            this.pb_OK = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Back)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_OK)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_Back
            // 
            this.pb_Back.Location = new System.Drawing.Point(48, 24);
            this.pb_Back.Margin = new System.Windows.Forms.Padding(48, 24, 48, 24);
            this.pb_Back.Name = "pb_Back";
            this.pb_Back.Size = new System.Drawing.Size(101, 96);
            this.pb_Back.TabIndex = 0;
            this.pb_Back.TabStop = false;
            this.pb_Back.Click += new System.EventHandler(this.pb_Back_Click);
            // 
            // l_NewLog
            // 
            this.l_NewLog.AutoSize = true;
            this.l_NewLog.Location = new System.Drawing.Point(30, 20);
            this.l_NewLog.Margin = new System.Windows.Forms.Padding(48, 0, 48, 0);
            this.l_NewLog.Name = "l_NewLog";
            this.l_NewLog.Size = new System.Drawing.Size(33, 12);
            this.l_NewLog.TabIndex = 1;
            this.l_NewLog.Text = "label1";
            this.l_NewLog.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pb_OK
            // 
            this.pb_OK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_OK.Location = new System.Drawing.Point(11696, 4344);
            this.pb_OK.Margin = new System.Windows.Forms.Padding(48, 24, 48, 24);
            this.pb_OK.Name = "pb_OK";
            this.pb_OK.Size = new System.Drawing.Size(3168, 696);
            this.pb_OK.TabIndex = 3;
            this.pb_OK.TabStop = false;
            this.pb_OK.Click += new System.EventHandler(this.pb_OK_Click);
            // 
            // L_NewLog_P
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.pb_Back);
            this.Controls.Add(this.pb_OK);
            this.Controls.Add(this.l_NewLog);
            this.Margin = new System.Windows.Forms.Padding(48, 24, 48, 24);
            this.Name = "L_NewLog_P";
            this.Size = new System.Drawing.Size(1890, 729);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Back)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_OK)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pb_Back;
        private System.Windows.Forms.Label l_NewLog;
        private System.Windows.Forms.PictureBox pb_OK;
    }
}
