using NewPCLink.General;
using NewPCLink.Properties;
namespace NewPCLink.Setting
{
    partial class ST_Manual
    {
        private System.Windows.Forms.PictureBox pb_StepThree;
        private System.Windows.Forms.Label l_StepThree;
        private System.Windows.Forms.Label l_StepTwo;
        private System.Windows.Forms.Label l_StepOne;
        private System.Windows.Forms.Panel p_Manual;
        private System.Windows.Forms.Label l_Select;
        private System.Windows.Forms.Label l_Download;
        private System.Windows.Forms.Label l_Step3Content;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pb_StepThree = new System.Windows.Forms.PictureBox();
            this.l_StepThree = new System.Windows.Forms.Label();
            this.l_StepTwo = new System.Windows.Forms.Label();
            this.l_StepOne = new System.Windows.Forms.Label();
            this.p_Manual = new System.Windows.Forms.Panel();
            this.l_Step3Content = new System.Windows.Forms.Label();
            this.l_Select = new System.Windows.Forms.Label();
            this.l_Download = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pb_StepThree)).BeginInit();
            this.p_Manual.SuspendLayout();
            this.SuspendLayout();
            // 
            // pb_StepThree
            // 
            this.pb_StepThree.BackColor = System.Drawing.Color.White;
            this.pb_StepThree.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_StepThree.Location = new System.Drawing.Point(440, 143);
            this.pb_StepThree.Margin = new System.Windows.Forms.Padding(2);
            this.pb_StepThree.Name = "pb_StepThree";
            this.pb_StepThree.Size = new System.Drawing.Size(70, 70);
            this.pb_StepThree.TabIndex = 6;
            this.pb_StepThree.TabStop = false;
            this.pb_StepThree.Click += new System.EventHandler(this.pb_StepThree_Click);
            // 
            // l_StepThree
            // 
            this.l_StepThree.AutoSize = true;
            this.l_StepThree.BackColor = System.Drawing.Color.White;
            this.l_StepThree.Location = new System.Drawing.Point(112, 166);
            this.l_StepThree.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_StepThree.Name = "l_StepThree";
            this.l_StepThree.Size = new System.Drawing.Size(33, 12);
            this.l_StepThree.TabIndex = 2;
            this.l_StepThree.Text = "label3";
            // 
            // l_StepTwo
            // 
            this.l_StepTwo.AutoSize = true;
            this.l_StepTwo.BackColor = System.Drawing.Color.White;
            this.l_StepTwo.Location = new System.Drawing.Point(112, 105);
            this.l_StepTwo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_StepTwo.Name = "l_StepTwo";
            this.l_StepTwo.Size = new System.Drawing.Size(33, 12);
            this.l_StepTwo.TabIndex = 1;
            this.l_StepTwo.Text = "label2";
            // 
            // l_StepOne
            // 
            this.l_StepOne.AutoSize = true;
            this.l_StepOne.BackColor = System.Drawing.Color.White;
            this.l_StepOne.Location = new System.Drawing.Point(112, 51);
            this.l_StepOne.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_StepOne.Name = "l_StepOne";
            this.l_StepOne.Size = new System.Drawing.Size(33, 12);
            this.l_StepOne.TabIndex = 0;
            this.l_StepOne.Text = "label1";
            // 
            // p_Manual
            // 
            this.p_Manual.BackgroundImage = global::NewPCLink.Properties.Resources.ST_ManualPanel;
            this.p_Manual.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.p_Manual.Controls.Add(this.l_Step3Content);
            this.p_Manual.Controls.Add(this.l_Select);
            this.p_Manual.Controls.Add(this.l_Download);
            this.p_Manual.Controls.Add(this.pb_StepThree);
            this.p_Manual.Controls.Add(this.l_StepThree);
            this.p_Manual.Controls.Add(this.l_StepTwo);
            this.p_Manual.Controls.Add(this.l_StepOne);
            this.p_Manual.Location = new System.Drawing.Point(20, 60);
            this.p_Manual.Margin = new System.Windows.Forms.Padding(2);
            this.p_Manual.Name = "p_Manual";
            this.p_Manual.Size = new System.Drawing.Size(1044, 338);
            this.p_Manual.TabIndex = 1;
            // 
            // l_Step3Content
            // 
            this.l_Step3Content.AutoSize = true;
            this.l_Step3Content.BackColor = System.Drawing.Color.White;
            this.l_Step3Content.Location = new System.Drawing.Point(269, 197);
            this.l_Step3Content.Name = "l_Step3Content";
            this.l_Step3Content.Size = new System.Drawing.Size(33, 12);
            this.l_Step3Content.TabIndex = 10;
            this.l_Step3Content.Text = "label2";
            // 
            // l_Select
            // 
            this.l_Select.AutoSize = true;
            this.l_Select.BackColor = System.Drawing.Color.White;
            this.l_Select.Location = new System.Drawing.Point(269, 166);
            this.l_Select.Name = "l_Select";
            this.l_Select.Size = new System.Drawing.Size(33, 12);
            this.l_Select.TabIndex = 9;
            this.l_Select.Text = "label2";
            // 
            // l_Download
            // 
            this.l_Download.AutoSize = true;
            this.l_Download.BackColor = System.Drawing.Color.White;
            this.l_Download.Location = new System.Drawing.Point(269, 68);
            this.l_Download.Name = "l_Download";
            this.l_Download.Size = new System.Drawing.Size(33, 12);
            this.l_Download.TabIndex = 8;
            this.l_Download.Text = "label1";
            // 
            // ST_Manual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.p_Manual);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ST_Manual";
            this.Size = new System.Drawing.Size(1890, 729);
            ((System.ComponentModel.ISupportInitialize)(this.pb_StepThree)).EndInit();
            this.p_Manual.ResumeLayout(false);
            this.p_Manual.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
