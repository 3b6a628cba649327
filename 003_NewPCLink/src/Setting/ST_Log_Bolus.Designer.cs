namespace NewPCLink.Setting
{
    partial class ST_Log_Bolus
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
            this.l_Title = new System.Windows.Forms.Label();
            this.p_Up = new System.Windows.Forms.Panel();
            this.picker_Time = new System.Windows.Forms.DateTimePicker();
            this.l_Gram = new System.Windows.Forms.Label();
            this.l_Units1 = new System.Windows.Forms.Label();
            this.l_Dose = new System.Windows.Forms.Label();
            this.l_Time = new System.Windows.Forms.Label();
            this.l_Pre = new System.Windows.Forms.Label();
            this.l_Intake = new System.Windows.Forms.Label();
            this.l_mgdl2 = new System.Windows.Forms.Label();
            this.l_mgdl1 = new System.Windows.Forms.Label();
            this.l_Target = new System.Windows.Forms.Label();
            this.l_Current = new System.Windows.Forms.Label();
            this.pb_Dose = new System.Windows.Forms.PictureBox();
            this.pb_Food = new System.Windows.Forms.PictureBox();
            this.pb_Target = new System.Windows.Forms.PictureBox();
            this.pb_BG = new System.Windows.Forms.PictureBox();
            this.p_Down = new System.Windows.Forms.Panel();
            this.l_Units2 = new System.Windows.Forms.Label();
            this.l_NeedDose = new System.Windows.Forms.Label();
            this.l_Recommend = new System.Windows.Forms.Label();
            this.pb_Calculate = new System.Windows.Forms.PictureBox();
            this.pb_Back = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.utb_Dose = new NewPCLink.General.UC_MultipleTexbox();
            this.utb_Intake = new NewPCLink.General.UC_MultipleTexbox();
            this.utb_Target = new NewPCLink.General.UC_MultipleTexbox();
            this.utb_Current = new NewPCLink.General.UC_MultipleTexbox();
            this.p_Up.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Dose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Food)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Target)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_BG)).BeginInit();
            this.p_Down.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Calculate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Back)).BeginInit();
            this.SuspendLayout();
            // 
            // l_Title
            // 
            this.l_Title.AutoSize = true;
            this.l_Title.Location = new System.Drawing.Point(622, 25);
            this.l_Title.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Title.Name = "l_Title";
            this.l_Title.Size = new System.Drawing.Size(33, 12);
            this.l_Title.TabIndex = 0;
            this.l_Title.Text = "label1";
            // 
            // p_Up
            // 
            this.p_Up.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.p_Up.Controls.Add(this.utb_Dose);
            this.p_Up.Controls.Add(this.utb_Intake);
            this.p_Up.Controls.Add(this.utb_Target);
            this.p_Up.Controls.Add(this.utb_Current);
            this.p_Up.Controls.Add(this.picker_Time);
            this.p_Up.Controls.Add(this.l_Gram);
            this.p_Up.Controls.Add(this.l_Units1);
            this.p_Up.Controls.Add(this.l_Dose);
            this.p_Up.Controls.Add(this.l_Time);
            this.p_Up.Controls.Add(this.l_Pre);
            this.p_Up.Controls.Add(this.l_Intake);
            this.p_Up.Controls.Add(this.l_mgdl2);
            this.p_Up.Controls.Add(this.l_mgdl1);
            this.p_Up.Controls.Add(this.l_Target);
            this.p_Up.Controls.Add(this.l_Current);
            this.p_Up.Controls.Add(this.pb_Dose);
            this.p_Up.Controls.Add(this.pb_Food);
            this.p_Up.Controls.Add(this.pb_Target);
            this.p_Up.Controls.Add(this.pb_BG);
            this.p_Up.Location = new System.Drawing.Point(224, 116);
            this.p_Up.Margin = new System.Windows.Forms.Padding(2);
            this.p_Up.Name = "p_Up";
            this.p_Up.Size = new System.Drawing.Size(1401, 169);
            this.p_Up.TabIndex = 1;
            // 
            // picker_Time
            // 
            this.picker_Time.CustomFormat = "HH:mm";
            this.picker_Time.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.picker_Time.Location = new System.Drawing.Point(1017, 104);
            this.picker_Time.Name = "picker_Time";
            this.picker_Time.RightToLeftLayout = true;
            this.picker_Time.ShowUpDown = true;
            this.picker_Time.Size = new System.Drawing.Size(105, 22);
            this.picker_Time.TabIndex = 23;
            // 
            // l_Gram
            // 
            this.l_Gram.AutoSize = true;
            this.l_Gram.Location = new System.Drawing.Point(1280, 24);
            this.l_Gram.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Gram.Name = "l_Gram";
            this.l_Gram.Size = new System.Drawing.Size(39, 12);
            this.l_Gram.TabIndex = 14;
            this.l_Gram.Text = "label15";
            // 
            // l_Units1
            // 
            this.l_Units1.AutoSize = true;
            this.l_Units1.Location = new System.Drawing.Point(1298, 109);
            this.l_Units1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Units1.Name = "l_Units1";
            this.l_Units1.Size = new System.Drawing.Size(39, 12);
            this.l_Units1.TabIndex = 13;
            this.l_Units1.Text = "label14";
            // 
            // l_Dose
            // 
            this.l_Dose.AutoSize = true;
            this.l_Dose.Location = new System.Drawing.Point(1131, 109);
            this.l_Dose.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Dose.Name = "l_Dose";
            this.l_Dose.Size = new System.Drawing.Size(39, 12);
            this.l_Dose.TabIndex = 12;
            this.l_Dose.Text = "label13";
            // 
            // l_Time
            // 
            this.l_Time.AutoSize = true;
            this.l_Time.Location = new System.Drawing.Point(955, 109);
            this.l_Time.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Time.Name = "l_Time";
            this.l_Time.Size = new System.Drawing.Size(39, 12);
            this.l_Time.TabIndex = 11;
            this.l_Time.Text = "label12";
            // 
            // l_Pre
            // 
            this.l_Pre.AutoSize = true;
            this.l_Pre.Location = new System.Drawing.Point(782, 109);
            this.l_Pre.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Pre.Name = "l_Pre";
            this.l_Pre.Size = new System.Drawing.Size(39, 12);
            this.l_Pre.TabIndex = 10;
            this.l_Pre.Text = "label11";
            // 
            // l_Intake
            // 
            this.l_Intake.AutoSize = true;
            this.l_Intake.Location = new System.Drawing.Point(782, 24);
            this.l_Intake.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Intake.Name = "l_Intake";
            this.l_Intake.Size = new System.Drawing.Size(39, 12);
            this.l_Intake.TabIndex = 9;
            this.l_Intake.Text = "label10";
            // 
            // l_mgdl2
            // 
            this.l_mgdl2.AutoSize = true;
            this.l_mgdl2.Location = new System.Drawing.Point(612, 110);
            this.l_mgdl2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_mgdl2.Name = "l_mgdl2";
            this.l_mgdl2.Size = new System.Drawing.Size(33, 12);
            this.l_mgdl2.TabIndex = 7;
            this.l_mgdl2.Text = "label8";
            // 
            // l_mgdl1
            // 
            this.l_mgdl1.AutoSize = true;
            this.l_mgdl1.Location = new System.Drawing.Point(612, 27);
            this.l_mgdl1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_mgdl1.Name = "l_mgdl1";
            this.l_mgdl1.Size = new System.Drawing.Size(33, 12);
            this.l_mgdl1.TabIndex = 6;
            this.l_mgdl1.Text = "label7";
            // 
            // l_Target
            // 
            this.l_Target.AutoSize = true;
            this.l_Target.Location = new System.Drawing.Point(97, 110);
            this.l_Target.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Target.Name = "l_Target";
            this.l_Target.Size = new System.Drawing.Size(33, 12);
            this.l_Target.TabIndex = 5;
            this.l_Target.Text = "label6";
            // 
            // l_Current
            // 
            this.l_Current.AutoSize = true;
            this.l_Current.Location = new System.Drawing.Point(97, 27);
            this.l_Current.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Current.Name = "l_Current";
            this.l_Current.Size = new System.Drawing.Size(33, 12);
            this.l_Current.TabIndex = 4;
            this.l_Current.Text = "label5";
            // 
            // pb_Dose
            // 
            this.pb_Dose.BackgroundImage = global::NewPCLink.Properties.Resources.ST_Dose;
            this.pb_Dose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_Dose.Location = new System.Drawing.Point(733, 109);
            this.pb_Dose.Margin = new System.Windows.Forms.Padding(2);
            this.pb_Dose.Name = "pb_Dose";
            this.pb_Dose.Size = new System.Drawing.Size(38, 38);
            this.pb_Dose.TabIndex = 3;
            this.pb_Dose.TabStop = false;
            // 
            // pb_Food
            // 
            this.pb_Food.BackgroundImage = global::NewPCLink.Properties.Resources.ST_Food;
            this.pb_Food.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_Food.Location = new System.Drawing.Point(733, 24);
            this.pb_Food.Margin = new System.Windows.Forms.Padding(2);
            this.pb_Food.Name = "pb_Food";
            this.pb_Food.Size = new System.Drawing.Size(28, 35);
            this.pb_Food.TabIndex = 2;
            this.pb_Food.TabStop = false;
            // 
            // pb_Target
            // 
            this.pb_Target.BackgroundImage = global::NewPCLink.Properties.Resources.ST_Target;
            this.pb_Target.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_Target.Location = new System.Drawing.Point(27, 100);
            this.pb_Target.Margin = new System.Windows.Forms.Padding(2);
            this.pb_Target.Name = "pb_Target";
            this.pb_Target.Size = new System.Drawing.Size(50, 50);
            this.pb_Target.TabIndex = 1;
            this.pb_Target.TabStop = false;
            // 
            // pb_BG
            // 
            this.pb_BG.BackgroundImage = global::NewPCLink.Properties.Resources.ST_BG;
            this.pb_BG.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_BG.Location = new System.Drawing.Point(38, 19);
            this.pb_BG.Margin = new System.Windows.Forms.Padding(2);
            this.pb_BG.Name = "pb_BG";
            this.pb_BG.Size = new System.Drawing.Size(34, 58);
            this.pb_BG.TabIndex = 0;
            this.pb_BG.TabStop = false;
            // 
            // p_Down
            // 
            this.p_Down.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.p_Down.Controls.Add(this.l_Units2);
            this.p_Down.Controls.Add(this.l_NeedDose);
            this.p_Down.Controls.Add(this.l_Recommend);
            this.p_Down.Controls.Add(this.pb_Calculate);
            this.p_Down.Location = new System.Drawing.Point(224, 348);
            this.p_Down.Margin = new System.Windows.Forms.Padding(2);
            this.p_Down.Name = "p_Down";
            this.p_Down.Size = new System.Drawing.Size(1401, 169);
            this.p_Down.TabIndex = 2;
            // 
            // l_Units2
            // 
            this.l_Units2.AutoSize = true;
            this.l_Units2.Location = new System.Drawing.Point(1065, 63);
            this.l_Units2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Units2.Name = "l_Units2";
            this.l_Units2.Size = new System.Drawing.Size(33, 12);
            this.l_Units2.TabIndex = 3;
            this.l_Units2.Text = "label4";
            // 
            // l_NeedDose
            // 
            this.l_NeedDose.AutoSize = true;
            this.l_NeedDose.Location = new System.Drawing.Point(963, 46);
            this.l_NeedDose.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_NeedDose.Name = "l_NeedDose";
            this.l_NeedDose.Size = new System.Drawing.Size(33, 12);
            this.l_NeedDose.TabIndex = 2;
            this.l_NeedDose.Text = "label3";
            // 
            // l_Recommend
            // 
            this.l_Recommend.AutoSize = true;
            this.l_Recommend.Location = new System.Drawing.Point(739, 63);
            this.l_Recommend.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.l_Recommend.Name = "l_Recommend";
            this.l_Recommend.Size = new System.Drawing.Size(33, 12);
            this.l_Recommend.TabIndex = 1;
            this.l_Recommend.Text = "label1";
            // 
            // pb_Calculate
            // 
            this.pb_Calculate.BackgroundImage = global::NewPCLink.Properties.Resources.l_Select;
            this.pb_Calculate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_Calculate.Location = new System.Drawing.Point(414, 42);
            this.pb_Calculate.Margin = new System.Windows.Forms.Padding(2);
            this.pb_Calculate.Name = "pb_Calculate";
            this.pb_Calculate.Size = new System.Drawing.Size(214, 84);
            this.pb_Calculate.TabIndex = 0;
            this.pb_Calculate.TabStop = false;
            this.pb_Calculate.Click += new System.EventHandler(this.pb_Calculate_Click);
            this.pb_Calculate.Paint += new System.Windows.Forms.PaintEventHandler(this.pb_Calculate_Paint);
            // 
            // pb_Back
            // 
            this.pb_Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_Back.Location = new System.Drawing.Point(10, 15);
            this.pb_Back.Margin = new System.Windows.Forms.Padding(2);
            this.pb_Back.Name = "pb_Back";
            this.pb_Back.Size = new System.Drawing.Size(80, 66);
            this.pb_Back.TabIndex = 5;
            this.pb_Back.TabStop = false;
            this.pb_Back.Click += new System.EventHandler(this.pb_Back_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(86, 366);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 6;
            // 
            // utb_Dose
            // 
            this.utb_Dose.Location = new System.Drawing.Point(1199, 101);
            this.utb_Dose.Margin = new System.Windows.Forms.Padding(0);
            this.utb_Dose.Name = "utb_Dose";
            this.utb_Dose.Size = new System.Drawing.Size(92, 52);
            this.utb_Dose.TabIndex = 29;
            // 
            // utb_Intake
            // 
            this.utb_Intake.Location = new System.Drawing.Point(1111, 20);
            this.utb_Intake.Margin = new System.Windows.Forms.Padding(0);
            this.utb_Intake.Name = "utb_Intake";
            this.utb_Intake.Size = new System.Drawing.Size(151, 52);
            this.utb_Intake.TabIndex = 28;
            // 
            // utb_Target
            // 
            this.utb_Target.Location = new System.Drawing.Point(444, 101);
            this.utb_Target.Margin = new System.Windows.Forms.Padding(0);
            this.utb_Target.Name = "utb_Target";
            this.utb_Target.Size = new System.Drawing.Size(155, 52);
            this.utb_Target.TabIndex = 27;
            // 
            // utb_Current
            // 
            this.utb_Current.Location = new System.Drawing.Point(444, 20);
            this.utb_Current.Margin = new System.Windows.Forms.Padding(0);
            this.utb_Current.Name = "utb_Current";
            this.utb_Current.Size = new System.Drawing.Size(155, 52);
            this.utb_Current.TabIndex = 26;
            // 
            // ST_Log_Bolus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pb_Back);
            this.Controls.Add(this.p_Down);
            this.Controls.Add(this.p_Up);
            this.Controls.Add(this.l_Title);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ST_Log_Bolus";
            this.Size = new System.Drawing.Size(1741, 649);
            this.p_Up.ResumeLayout(false);
            this.p_Up.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Dose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Food)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Target)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_BG)).EndInit();
            this.p_Down.ResumeLayout(false);
            this.p_Down.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Calculate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Back)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label l_Title;
        private System.Windows.Forms.Panel p_Up;
        private System.Windows.Forms.Panel p_Down;
        private System.Windows.Forms.PictureBox pb_Dose;
        private System.Windows.Forms.PictureBox pb_Food;
        private System.Windows.Forms.PictureBox pb_Target;
        private System.Windows.Forms.PictureBox pb_BG;
        private System.Windows.Forms.Label l_Gram;
        private System.Windows.Forms.Label l_Units1;
        private System.Windows.Forms.Label l_Dose;
        private System.Windows.Forms.Label l_Time;
        private System.Windows.Forms.Label l_Pre;
        private System.Windows.Forms.Label l_Intake;
        private System.Windows.Forms.Label l_mgdl2;
        private System.Windows.Forms.Label l_mgdl1;
        private System.Windows.Forms.Label l_Target;
        private System.Windows.Forms.Label l_Current;
        private System.Windows.Forms.Label l_Units2;
        private System.Windows.Forms.Label l_NeedDose;
        private System.Windows.Forms.Label l_Recommend;
        private System.Windows.Forms.PictureBox pb_Calculate;
        private System.Windows.Forms.PictureBox pb_Back;
        private System.Windows.Forms.DateTimePicker picker_Time;
        private System.Windows.Forms.Label label1;
        private NewPCLink.General.UC_MultipleTexbox utb_Dose;
        private NewPCLink.General.UC_MultipleTexbox utb_Intake;
        private NewPCLink.General.UC_MultipleTexbox utb_Target;
        private NewPCLink.General.UC_MultipleTexbox utb_Current;
    }
}
