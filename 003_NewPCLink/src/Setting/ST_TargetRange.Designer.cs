namespace NewPCLink.Setting
{
    partial class ST_TargetRange
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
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
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            p_TatgetRange = new System.Windows.Forms.Panel();
            uC_TG = new General.UC_Combobox2();
            uC_UA = new General.UC_Combobox2();
            uC_Chole = new General.UC_Combobox2();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            uC_BG = new General.UC_Combobox2();
            l_Bed = new System.Windows.Forms.Label();
            l_dash_Bed = new System.Windows.Forms.Label();
            utb_Bed_R = new General.UC_MultipleTexbox();
            utb_Bed_L = new General.UC_MultipleTexbox();
            utb_TG_R = new General.UC_MultipleTexbox();
            utb_TG_L = new General.UC_MultipleTexbox();
            utb_Lactate_R = new General.UC_MultipleTexbox();
            utb_Lactate_L = new General.UC_MultipleTexbox();
            utb_UA_R = new General.UC_MultipleTexbox();
            utb_UA_L = new General.UC_MultipleTexbox();
            utb_Chole_R = new General.UC_MultipleTexbox();
            utb_Chole_L = new General.UC_MultipleTexbox();
            utb_Ketone_R = new General.UC_MultipleTexbox();
            utb_Ketone_L = new General.UC_MultipleTexbox();
            utb_Fast_R = new General.UC_MultipleTexbox();
            utb_Fast_L = new General.UC_MultipleTexbox();
            utb_Ex_R = new General.UC_MultipleTexbox();
            utb_Ex_L = new General.UC_MultipleTexbox();
            utb_PC_R = new General.UC_MultipleTexbox();
            utb_PC_L = new General.UC_MultipleTexbox();
            utb_AC_R = new General.UC_MultipleTexbox();
            utb_AC_L = new General.UC_MultipleTexbox();
            utb_BG_R = new General.UC_MultipleTexbox();
            utb_BG_L = new General.UC_MultipleTexbox();
            l_dash_TG = new System.Windows.Forms.Label();
            l_TG = new System.Windows.Forms.Label();
            l_dash_Lactate = new System.Windows.Forms.Label();
            l_dash_UA = new System.Windows.Forms.Label();
            l_dash_Chole = new System.Windows.Forms.Label();
            l_dash_Ketone = new System.Windows.Forms.Label();
            l_dash_Fast = new System.Windows.Forms.Label();
            l_dash_Ex = new System.Windows.Forms.Label();
            l_dash_PC = new System.Windows.Forms.Label();
            l_dash_AC = new System.Windows.Forms.Label();
            l_dash_BG = new System.Windows.Forms.Label();
            l_Lactate = new System.Windows.Forms.Label();
            l_UA = new System.Windows.Forms.Label();
            l_Chole = new System.Windows.Forms.Label();
            l_Ketone = new System.Windows.Forms.Label();
            l_Fast = new System.Windows.Forms.Label();
            l_Ex = new System.Windows.Forms.Label();
            l_PC = new System.Windows.Forms.Label();
            l_AC = new System.Windows.Forms.Label();
            l_BG = new System.Windows.Forms.Label();
            pb_inter = new System.Windows.Forms.PictureBox();
            pb_out = new System.Windows.Forms.PictureBox();
            eP_ErrorValue = new System.Windows.Forms.ErrorProvider(components);
            pb_Ok = new System.Windows.Forms.PictureBox();
            p_TatgetRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pb_inter).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pb_out).BeginInit();
            ((System.ComponentModel.ISupportInitialize)eP_ErrorValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pb_Ok).BeginInit();
            SuspendLayout();
            // 
            // p_TatgetRange
            // 
            p_TatgetRange.BackColor = System.Drawing.Color.White;
            p_TatgetRange.BackgroundImage = Properties.Resources.ST_TargetPanel;
            p_TatgetRange.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            p_TatgetRange.Controls.Add(uC_TG);
            p_TatgetRange.Controls.Add(uC_UA);
            p_TatgetRange.Controls.Add(uC_Chole);
            p_TatgetRange.Controls.Add(label2);
            p_TatgetRange.Controls.Add(label1);
            p_TatgetRange.Controls.Add(uC_BG);
            p_TatgetRange.Controls.Add(l_Bed);
            p_TatgetRange.Controls.Add(l_dash_Bed);
            p_TatgetRange.Controls.Add(utb_Bed_R);
            p_TatgetRange.Controls.Add(utb_Bed_L);
            p_TatgetRange.Controls.Add(utb_TG_R);
            p_TatgetRange.Controls.Add(utb_TG_L);
            p_TatgetRange.Controls.Add(utb_Lactate_R);
            p_TatgetRange.Controls.Add(utb_Lactate_L);
            p_TatgetRange.Controls.Add(utb_UA_R);
            p_TatgetRange.Controls.Add(utb_UA_L);
            p_TatgetRange.Controls.Add(utb_Chole_R);
            p_TatgetRange.Controls.Add(utb_Chole_L);
            p_TatgetRange.Controls.Add(utb_Ketone_R);
            p_TatgetRange.Controls.Add(utb_Ketone_L);
            p_TatgetRange.Controls.Add(utb_Fast_R);
            p_TatgetRange.Controls.Add(utb_Fast_L);
            p_TatgetRange.Controls.Add(utb_Ex_R);
            p_TatgetRange.Controls.Add(utb_Ex_L);
            p_TatgetRange.Controls.Add(utb_PC_R);
            p_TatgetRange.Controls.Add(utb_PC_L);
            p_TatgetRange.Controls.Add(utb_AC_R);
            p_TatgetRange.Controls.Add(utb_AC_L);
            p_TatgetRange.Controls.Add(utb_BG_R);
            p_TatgetRange.Controls.Add(utb_BG_L);
            p_TatgetRange.Controls.Add(l_dash_TG);
            p_TatgetRange.Controls.Add(l_TG);
            p_TatgetRange.Controls.Add(l_dash_Lactate);
            p_TatgetRange.Controls.Add(l_dash_UA);
            p_TatgetRange.Controls.Add(l_dash_Chole);
            p_TatgetRange.Controls.Add(l_dash_Ketone);
            p_TatgetRange.Controls.Add(l_dash_Fast);
            p_TatgetRange.Controls.Add(l_dash_Ex);
            p_TatgetRange.Controls.Add(l_dash_PC);
            p_TatgetRange.Controls.Add(l_dash_AC);
            p_TatgetRange.Controls.Add(l_dash_BG);
            p_TatgetRange.Controls.Add(l_Lactate);
            p_TatgetRange.Controls.Add(l_UA);
            p_TatgetRange.Controls.Add(l_Chole);
            p_TatgetRange.Controls.Add(l_Ketone);
            p_TatgetRange.Controls.Add(l_Fast);
            p_TatgetRange.Controls.Add(l_Ex);
            p_TatgetRange.Controls.Add(l_PC);
            p_TatgetRange.Controls.Add(l_AC);
            p_TatgetRange.Controls.Add(l_BG);
            p_TatgetRange.Controls.Add(pb_inter);
            p_TatgetRange.Controls.Add(pb_out);
            p_TatgetRange.Location = new System.Drawing.Point(184, 69);
            p_TatgetRange.Margin = new System.Windows.Forms.Padding(2);
            p_TatgetRange.Name = "p_TatgetRange";
            p_TatgetRange.Size = new System.Drawing.Size(1599, 472);
            p_TatgetRange.TabIndex = 0;
            // 
            // uC_TG
            // 
            uC_TG.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            uC_TG.Location = new System.Drawing.Point(884, 218);
            uC_TG.Name = "uC_TG";
            uC_TG.Size = new System.Drawing.Size(200, 48);
            uC_TG.TabIndex = 130;
            // 
            // uC_UA
            // 
            uC_UA.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            uC_UA.Location = new System.Drawing.Point(894, 154);
            uC_UA.Name = "uC_UA";
            uC_UA.Size = new System.Drawing.Size(200, 48);
            uC_UA.TabIndex = 129;
            // 
            // uC_Chole
            // 
            uC_Chole.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            uC_Chole.Location = new System.Drawing.Point(874, 70);
            uC_Chole.Name = "uC_Chole";
            uC_Chole.Size = new System.Drawing.Size(200, 48);
            uC_Chole.TabIndex = 128;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(971, 343);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(33, 12);
            label2.TabIndex = 127;
            label2.Text = "label2";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(971, 321);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(33, 12);
            label1.TabIndex = 126;
            label1.Text = "label1";
            // 
            // uC_BG
            // 
            uC_BG.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            uC_BG.Location = new System.Drawing.Point(625, 274);
            uC_BG.Name = "uC_BG";
            uC_BG.Size = new System.Drawing.Size(200, 48);
            uC_BG.TabIndex = 125;
            // 
            // l_Bed
            // 
            l_Bed.AutoSize = true;
            l_Bed.Location = new System.Drawing.Point(139, 513);
            l_Bed.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_Bed.MinimumSize = new System.Drawing.Size(170, 0);
            l_Bed.Name = "l_Bed";
            l_Bed.Size = new System.Drawing.Size(170, 12);
            l_Bed.TabIndex = 124;
            l_Bed.Text = "label9";
            l_Bed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_dash_Bed
            // 
            l_dash_Bed.AutoSize = true;
            l_dash_Bed.BackColor = System.Drawing.Color.White;
            l_dash_Bed.Location = new System.Drawing.Point(260, 462);
            l_dash_Bed.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_Bed.Name = "l_dash_Bed";
            l_dash_Bed.Size = new System.Drawing.Size(33, 12);
            l_dash_Bed.TabIndex = 123;
            l_dash_Bed.Text = "label9";
            // 
            // utb_Bed_R
            // 
            utb_Bed_R.Location = new System.Drawing.Point(357, 205);
            utb_Bed_R.Margin = new System.Windows.Forms.Padding(0);
            utb_Bed_R.Name = "utb_Bed_R";
            utb_Bed_R.Size = new System.Drawing.Size(91, 31);
            utb_Bed_R.TabIndex = 122;
            // 
            // utb_Bed_L
            // 
            utb_Bed_L.Location = new System.Drawing.Point(245, 205);
            utb_Bed_L.Margin = new System.Windows.Forms.Padding(0);
            utb_Bed_L.Name = "utb_Bed_L";
            utb_Bed_L.Size = new System.Drawing.Size(91, 31);
            utb_Bed_L.TabIndex = 121;
            // 
            // utb_TG_R
            // 
            utb_TG_R.Location = new System.Drawing.Point(114, 406);
            utb_TG_R.Margin = new System.Windows.Forms.Padding(0);
            utb_TG_R.Name = "utb_TG_R";
            utb_TG_R.Size = new System.Drawing.Size(91, 31);
            utb_TG_R.TabIndex = 118;
            // 
            // utb_TG_L
            // 
            utb_TG_L.Location = new System.Drawing.Point(17, 406);
            utb_TG_L.Margin = new System.Windows.Forms.Padding(0);
            utb_TG_L.Name = "utb_TG_L";
            utb_TG_L.Size = new System.Drawing.Size(91, 31);
            utb_TG_L.TabIndex = 117;
            // 
            // utb_Lactate_R
            // 
            utb_Lactate_R.Location = new System.Drawing.Point(114, 366);
            utb_Lactate_R.Margin = new System.Windows.Forms.Padding(0);
            utb_Lactate_R.Name = "utb_Lactate_R";
            utb_Lactate_R.Size = new System.Drawing.Size(91, 31);
            utb_Lactate_R.TabIndex = 116;
            // 
            // utb_Lactate_L
            // 
            utb_Lactate_L.Location = new System.Drawing.Point(17, 366);
            utb_Lactate_L.Margin = new System.Windows.Forms.Padding(0);
            utb_Lactate_L.Name = "utb_Lactate_L";
            utb_Lactate_L.Size = new System.Drawing.Size(91, 31);
            utb_Lactate_L.TabIndex = 115;
            // 
            // utb_UA_R
            // 
            utb_UA_R.Location = new System.Drawing.Point(114, 324);
            utb_UA_R.Margin = new System.Windows.Forms.Padding(0);
            utb_UA_R.Name = "utb_UA_R";
            utb_UA_R.Size = new System.Drawing.Size(91, 31);
            utb_UA_R.TabIndex = 114;
            // 
            // utb_UA_L
            // 
            utb_UA_L.Location = new System.Drawing.Point(17, 324);
            utb_UA_L.Margin = new System.Windows.Forms.Padding(0);
            utb_UA_L.Name = "utb_UA_L";
            utb_UA_L.Size = new System.Drawing.Size(91, 31);
            utb_UA_L.TabIndex = 113;
            // 
            // utb_Chole_R
            // 
            utb_Chole_R.Location = new System.Drawing.Point(114, 280);
            utb_Chole_R.Margin = new System.Windows.Forms.Padding(0);
            utb_Chole_R.Name = "utb_Chole_R";
            utb_Chole_R.Size = new System.Drawing.Size(91, 31);
            utb_Chole_R.TabIndex = 112;
            // 
            // utb_Chole_L
            // 
            utb_Chole_L.Location = new System.Drawing.Point(17, 280);
            utb_Chole_L.Margin = new System.Windows.Forms.Padding(0);
            utb_Chole_L.Name = "utb_Chole_L";
            utb_Chole_L.Size = new System.Drawing.Size(91, 31);
            utb_Chole_L.TabIndex = 111;
            // 
            // utb_Ketone_R
            // 
            utb_Ketone_R.Location = new System.Drawing.Point(114, 235);
            utb_Ketone_R.Margin = new System.Windows.Forms.Padding(0);
            utb_Ketone_R.Name = "utb_Ketone_R";
            utb_Ketone_R.Size = new System.Drawing.Size(91, 31);
            utb_Ketone_R.TabIndex = 110;
            // 
            // utb_Ketone_L
            // 
            utb_Ketone_L.Location = new System.Drawing.Point(17, 235);
            utb_Ketone_L.Margin = new System.Windows.Forms.Padding(0);
            utb_Ketone_L.Name = "utb_Ketone_L";
            utb_Ketone_L.Size = new System.Drawing.Size(91, 31);
            utb_Ketone_L.TabIndex = 109;
            // 
            // utb_Fast_R
            // 
            utb_Fast_R.Location = new System.Drawing.Point(114, 171);
            utb_Fast_R.Margin = new System.Windows.Forms.Padding(0);
            utb_Fast_R.Name = "utb_Fast_R";
            utb_Fast_R.Size = new System.Drawing.Size(91, 31);
            utb_Fast_R.TabIndex = 108;
            // 
            // utb_Fast_L
            // 
            utb_Fast_L.Location = new System.Drawing.Point(17, 171);
            utb_Fast_L.Margin = new System.Windows.Forms.Padding(0);
            utb_Fast_L.Name = "utb_Fast_L";
            utb_Fast_L.Size = new System.Drawing.Size(91, 31);
            utb_Fast_L.TabIndex = 107;
            // 
            // utb_Ex_R
            // 
            utb_Ex_R.Location = new System.Drawing.Point(114, 130);
            utb_Ex_R.Margin = new System.Windows.Forms.Padding(0);
            utb_Ex_R.Name = "utb_Ex_R";
            utb_Ex_R.Size = new System.Drawing.Size(91, 31);
            utb_Ex_R.TabIndex = 106;
            // 
            // utb_Ex_L
            // 
            utb_Ex_L.Location = new System.Drawing.Point(17, 130);
            utb_Ex_L.Margin = new System.Windows.Forms.Padding(0);
            utb_Ex_L.Name = "utb_Ex_L";
            utb_Ex_L.Size = new System.Drawing.Size(91, 31);
            utb_Ex_L.TabIndex = 105;
            // 
            // utb_PC_R
            // 
            utb_PC_R.Location = new System.Drawing.Point(114, 93);
            utb_PC_R.Margin = new System.Windows.Forms.Padding(0);
            utb_PC_R.Name = "utb_PC_R";
            utb_PC_R.Size = new System.Drawing.Size(91, 31);
            utb_PC_R.TabIndex = 104;
            // 
            // utb_PC_L
            // 
            utb_PC_L.Location = new System.Drawing.Point(17, 93);
            utb_PC_L.Margin = new System.Windows.Forms.Padding(0);
            utb_PC_L.Name = "utb_PC_L";
            utb_PC_L.Size = new System.Drawing.Size(91, 31);
            utb_PC_L.TabIndex = 103;
            // 
            // utb_AC_R
            // 
            utb_AC_R.Location = new System.Drawing.Point(114, 52);
            utb_AC_R.Margin = new System.Windows.Forms.Padding(0);
            utb_AC_R.Name = "utb_AC_R";
            utb_AC_R.Size = new System.Drawing.Size(91, 31);
            utb_AC_R.TabIndex = 102;
            // 
            // utb_AC_L
            // 
            utb_AC_L.Location = new System.Drawing.Point(17, 52);
            utb_AC_L.Margin = new System.Windows.Forms.Padding(0);
            utb_AC_L.Name = "utb_AC_L";
            utb_AC_L.Size = new System.Drawing.Size(91, 31);
            utb_AC_L.TabIndex = 101;
            // 
            // utb_BG_R
            // 
            utb_BG_R.Location = new System.Drawing.Point(114, 14);
            utb_BG_R.Margin = new System.Windows.Forms.Padding(0);
            utb_BG_R.Name = "utb_BG_R";
            utb_BG_R.Size = new System.Drawing.Size(91, 31);
            utb_BG_R.TabIndex = 100;
            // 
            // utb_BG_L
            // 
            utb_BG_L.Location = new System.Drawing.Point(17, 15);
            utb_BG_L.Margin = new System.Windows.Forms.Padding(0);
            utb_BG_L.Name = "utb_BG_L";
            utb_BG_L.Size = new System.Drawing.Size(91, 31);
            utb_BG_L.TabIndex = 99;
            // 
            // l_dash_TG
            // 
            l_dash_TG.AutoSize = true;
            l_dash_TG.BackColor = System.Drawing.Color.White;
            l_dash_TG.Location = new System.Drawing.Point(75, 461);
            l_dash_TG.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_TG.Name = "l_dash_TG";
            l_dash_TG.Size = new System.Drawing.Size(33, 12);
            l_dash_TG.TabIndex = 97;
            l_dash_TG.Text = "label9";
            // 
            // l_TG
            // 
            l_TG.AutoSize = true;
            l_TG.Location = new System.Drawing.Point(-62, 481);
            l_TG.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_TG.MinimumSize = new System.Drawing.Size(170, 0);
            l_TG.Name = "l_TG";
            l_TG.Size = new System.Drawing.Size(170, 12);
            l_TG.TabIndex = 96;
            l_TG.Text = "label9";
            l_TG.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_dash_Lactate
            // 
            l_dash_Lactate.AutoSize = true;
            l_dash_Lactate.BackColor = System.Drawing.Color.White;
            l_dash_Lactate.Location = new System.Drawing.Point(139, 462);
            l_dash_Lactate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_Lactate.Name = "l_dash_Lactate";
            l_dash_Lactate.Size = new System.Drawing.Size(33, 12);
            l_dash_Lactate.TabIndex = 85;
            l_dash_Lactate.Text = "label9";
            // 
            // l_dash_UA
            // 
            l_dash_UA.AutoSize = true;
            l_dash_UA.BackColor = System.Drawing.Color.White;
            l_dash_UA.Location = new System.Drawing.Point(139, 406);
            l_dash_UA.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_UA.Name = "l_dash_UA";
            l_dash_UA.Size = new System.Drawing.Size(33, 12);
            l_dash_UA.TabIndex = 84;
            l_dash_UA.Text = "label8";
            // 
            // l_dash_Chole
            // 
            l_dash_Chole.AutoSize = true;
            l_dash_Chole.BackColor = System.Drawing.Color.White;
            l_dash_Chole.Location = new System.Drawing.Point(139, 366);
            l_dash_Chole.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_Chole.Name = "l_dash_Chole";
            l_dash_Chole.Size = new System.Drawing.Size(33, 12);
            l_dash_Chole.TabIndex = 83;
            l_dash_Chole.Text = "label7";
            // 
            // l_dash_Ketone
            // 
            l_dash_Ketone.AutoSize = true;
            l_dash_Ketone.BackColor = System.Drawing.Color.White;
            l_dash_Ketone.Location = new System.Drawing.Point(139, 332);
            l_dash_Ketone.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_Ketone.Name = "l_dash_Ketone";
            l_dash_Ketone.Size = new System.Drawing.Size(33, 12);
            l_dash_Ketone.TabIndex = 82;
            l_dash_Ketone.Text = "label6";
            // 
            // l_dash_Fast
            // 
            l_dash_Fast.AutoSize = true;
            l_dash_Fast.BackColor = System.Drawing.Color.White;
            l_dash_Fast.Location = new System.Drawing.Point(139, 280);
            l_dash_Fast.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_Fast.Name = "l_dash_Fast";
            l_dash_Fast.Size = new System.Drawing.Size(33, 12);
            l_dash_Fast.TabIndex = 81;
            l_dash_Fast.Text = "label5";
            // 
            // l_dash_Ex
            // 
            l_dash_Ex.AutoSize = true;
            l_dash_Ex.BackColor = System.Drawing.Color.White;
            l_dash_Ex.Location = new System.Drawing.Point(139, 254);
            l_dash_Ex.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_Ex.Name = "l_dash_Ex";
            l_dash_Ex.Size = new System.Drawing.Size(33, 12);
            l_dash_Ex.TabIndex = 80;
            l_dash_Ex.Text = "label4";
            // 
            // l_dash_PC
            // 
            l_dash_PC.AutoSize = true;
            l_dash_PC.BackColor = System.Drawing.Color.White;
            l_dash_PC.Location = new System.Drawing.Point(139, 224);
            l_dash_PC.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_PC.Name = "l_dash_PC";
            l_dash_PC.Size = new System.Drawing.Size(33, 12);
            l_dash_PC.TabIndex = 79;
            l_dash_PC.Text = "label3";
            // 
            // l_dash_AC
            // 
            l_dash_AC.AutoSize = true;
            l_dash_AC.BackColor = System.Drawing.Color.White;
            l_dash_AC.Location = new System.Drawing.Point(139, 185);
            l_dash_AC.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_AC.Name = "l_dash_AC";
            l_dash_AC.RightToLeft = System.Windows.Forms.RightToLeft.No;
            l_dash_AC.Size = new System.Drawing.Size(33, 12);
            l_dash_AC.TabIndex = 78;
            l_dash_AC.Text = "label2";
            // 
            // l_dash_BG
            // 
            l_dash_BG.AutoSize = true;
            l_dash_BG.BackColor = System.Drawing.Color.White;
            l_dash_BG.Location = new System.Drawing.Point(139, 144);
            l_dash_BG.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_dash_BG.MaximumSize = new System.Drawing.Size(100, 0);
            l_dash_BG.Name = "l_dash_BG";
            l_dash_BG.Size = new System.Drawing.Size(33, 12);
            l_dash_BG.TabIndex = 77;
            l_dash_BG.Text = "label1";
            // 
            // l_Lactate
            // 
            l_Lactate.AutoSize = true;
            l_Lactate.Location = new System.Drawing.Point(2, 482);
            l_Lactate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_Lactate.MinimumSize = new System.Drawing.Size(170, 0);
            l_Lactate.Name = "l_Lactate";
            l_Lactate.Size = new System.Drawing.Size(170, 12);
            l_Lactate.TabIndex = 8;
            l_Lactate.Text = "label9";
            l_Lactate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_UA
            // 
            l_UA.AutoSize = true;
            l_UA.Location = new System.Drawing.Point(2, 430);
            l_UA.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_UA.MinimumSize = new System.Drawing.Size(170, 0);
            l_UA.Name = "l_UA";
            l_UA.Size = new System.Drawing.Size(170, 12);
            l_UA.TabIndex = 7;
            l_UA.Text = "label8";
            l_UA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_Chole
            // 
            l_Chole.AutoSize = true;
            l_Chole.Location = new System.Drawing.Point(2, 370);
            l_Chole.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_Chole.MinimumSize = new System.Drawing.Size(170, 0);
            l_Chole.Name = "l_Chole";
            l_Chole.Size = new System.Drawing.Size(170, 12);
            l_Chole.TabIndex = 6;
            l_Chole.Text = "label7";
            l_Chole.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_Ketone
            // 
            l_Ketone.AutoSize = true;
            l_Ketone.Location = new System.Drawing.Point(2, 314);
            l_Ketone.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_Ketone.MinimumSize = new System.Drawing.Size(170, 0);
            l_Ketone.Name = "l_Ketone";
            l_Ketone.Size = new System.Drawing.Size(170, 12);
            l_Ketone.TabIndex = 5;
            l_Ketone.Text = "label6";
            l_Ketone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_Fast
            // 
            l_Fast.AutoSize = true;
            l_Fast.Location = new System.Drawing.Point(2, 241);
            l_Fast.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_Fast.MinimumSize = new System.Drawing.Size(170, 0);
            l_Fast.Name = "l_Fast";
            l_Fast.Size = new System.Drawing.Size(170, 12);
            l_Fast.TabIndex = 4;
            l_Fast.Text = "label5";
            l_Fast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_Ex
            // 
            l_Ex.AutoSize = true;
            l_Ex.Location = new System.Drawing.Point(2, 185);
            l_Ex.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_Ex.MinimumSize = new System.Drawing.Size(170, 0);
            l_Ex.Name = "l_Ex";
            l_Ex.Size = new System.Drawing.Size(170, 12);
            l_Ex.TabIndex = 3;
            l_Ex.Text = "label4";
            l_Ex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_PC
            // 
            l_PC.AutoSize = true;
            l_PC.Location = new System.Drawing.Point(2, 129);
            l_PC.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_PC.MinimumSize = new System.Drawing.Size(170, 0);
            l_PC.Name = "l_PC";
            l_PC.Size = new System.Drawing.Size(170, 12);
            l_PC.TabIndex = 2;
            l_PC.Text = "label3";
            l_PC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_AC
            // 
            l_AC.AutoSize = true;
            l_AC.Location = new System.Drawing.Point(2, 70);
            l_AC.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_AC.MinimumSize = new System.Drawing.Size(200, 0);
            l_AC.Name = "l_AC";
            l_AC.Size = new System.Drawing.Size(200, 12);
            l_AC.TabIndex = 1;
            l_AC.Text = "label2";
            l_AC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // l_BG
            // 
            l_BG.AutoSize = true;
            l_BG.Location = new System.Drawing.Point(2, 14);
            l_BG.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            l_BG.MinimumSize = new System.Drawing.Size(200, 0);
            l_BG.Name = "l_BG";
            l_BG.Size = new System.Drawing.Size(200, 12);
            l_BG.TabIndex = 77;
            l_BG.Text = "label1";
            l_BG.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pb_inter
            // 
            pb_inter.BackColor = System.Drawing.Color.Transparent;
            pb_inter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            pb_inter.Location = new System.Drawing.Point(222, 24);
            pb_inter.Name = "pb_inter";
            pb_inter.Size = new System.Drawing.Size(707, 381);
            pb_inter.TabIndex = 86;
            pb_inter.TabStop = false;
            // 
            // pb_out
            // 
            pb_out.Location = new System.Drawing.Point(935, 387);
            pb_out.Name = "pb_out";
            pb_out.Size = new System.Drawing.Size(100, 50);
            pb_out.TabIndex = 131;
            pb_out.TabStop = false;
            // 
            // eP_ErrorValue
            // 
            eP_ErrorValue.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            eP_ErrorValue.ContainerControl = this;
            // 
            // pb_Ok
            // 
            pb_Ok.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            pb_Ok.Location = new System.Drawing.Point(551, 668);
            pb_Ok.Margin = new System.Windows.Forms.Padding(2);
            pb_Ok.Name = "pb_Ok";
            pb_Ok.Size = new System.Drawing.Size(142, 49);
            pb_Ok.TabIndex = 1;
            pb_Ok.TabStop = false;
            pb_Ok.Click += pb_Ok_Click;
            // 
            // ST_TargetRange
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(pb_Ok);
            Controls.Add(p_TatgetRange);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "ST_TargetRange";
            Size = new System.Drawing.Size(1890, 729);
            Load += ST_TargetRange_Load;
            p_TatgetRange.ResumeLayout(false);
            p_TatgetRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pb_inter).EndInit();
            ((System.ComponentModel.ISupportInitialize)pb_out).EndInit();
            ((System.ComponentModel.ISupportInitialize)eP_ErrorValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)pb_Ok).EndInit();
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Panel p_TatgetRange;
        private System.Windows.Forms.Label l_Lactate;
        private System.Windows.Forms.Label l_UA;
        private System.Windows.Forms.Label l_Chole;
        private System.Windows.Forms.Label l_Ketone;
        private System.Windows.Forms.Label l_Fast;
        private System.Windows.Forms.Label l_Ex;
        private System.Windows.Forms.Label l_PC;
        private System.Windows.Forms.Label l_AC;
        private System.Windows.Forms.Label l_BG;
        private System.Windows.Forms.PictureBox pb_Ok;
        private System.Windows.Forms.Label l_dash_Lactate;
        private System.Windows.Forms.Label l_dash_UA;
        private System.Windows.Forms.Label l_dash_Chole;
        private System.Windows.Forms.Label l_dash_Ketone;
        private System.Windows.Forms.Label l_dash_Fast;
        private System.Windows.Forms.Label l_dash_Ex;
        private System.Windows.Forms.Label l_dash_PC;
        private System.Windows.Forms.Label l_dash_AC;
        private System.Windows.Forms.Label l_dash_BG;
        private System.Windows.Forms.PictureBox pb_inter;
        private System.Windows.Forms.ErrorProvider eP_ErrorValue;
        private System.Windows.Forms.Label l_dash_TG;
        private System.Windows.Forms.Label l_TG;
        private General.UC_MultipleTexbox utb_TG_R;
        private General.UC_MultipleTexbox utb_TG_L;
        private General.UC_MultipleTexbox utb_Lactate_R;
        private General.UC_MultipleTexbox utb_Lactate_L;
        private General.UC_MultipleTexbox utb_UA_R;
        private General.UC_MultipleTexbox utb_UA_L;
        private General.UC_MultipleTexbox utb_Chole_R;
        private General.UC_MultipleTexbox utb_Chole_L;
        private General.UC_MultipleTexbox utb_Ketone_R;
        private General.UC_MultipleTexbox utb_Ketone_L;
        private General.UC_MultipleTexbox utb_Fast_R;
        private General.UC_MultipleTexbox utb_Fast_L;
        private General.UC_MultipleTexbox utb_Ex_R;
        private General.UC_MultipleTexbox utb_Ex_L;
        private General.UC_MultipleTexbox utb_PC_R;
        private General.UC_MultipleTexbox utb_PC_L;
        private General.UC_MultipleTexbox utb_AC_R;
        private General.UC_MultipleTexbox utb_AC_L;
        private General.UC_MultipleTexbox utb_BG_R;
        private General.UC_MultipleTexbox utb_BG_L;
        private General.UC_MultipleTexbox utb_Bed_R;
        private General.UC_MultipleTexbox utb_Bed_L;
        private System.Windows.Forms.Label l_Bed;
        private System.Windows.Forms.Label l_dash_Bed;
        private General.UC_Combobox2 uC_BG;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private General.UC_Combobox2 uC_TG;
        private General.UC_Combobox2 uC_UA;
        private General.UC_Combobox2 uC_Chole;
        private System.Windows.Forms.PictureBox pb_out;
    }
}
