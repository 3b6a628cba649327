/*
 * A WinForms page for editing one logbook record. setValue stores the record, fills in
 * reference-value text and calls reloadSize, which pushes the record into the two edit groups and
 * rescales every child from its saved design-time geometry. The OK image writes the note, plus the
 * omit and PC tags for M records, back through the database and then returns to the data display.
 * Back navigation and the bolus request are passed to the host through events.
 */
using System;
using System.Windows.Forms;
using L_Logbook;
using NewPCLink.General;
using System.Drawing;
using static NewPCLink.General.DataBase;
using NewPCLink.SettingServer.DYN.Data;

namespace NewPCLink.LogBook
{
    public partial class L_Edit : UserControl
    {
        internal delegate void changePage_Event();
        internal delegate void changeBolus_Event();
        internal delegate void go2BolusSetup_Event();

        /// <summary>
        /// The record being edited. setValue sets it, reloadSize reads it, and the save handler
        /// writes edits into it.
        /// </summary>
        Log_Records edit_data;

        L_Form_ReferenceValue form_ReferenceValue;
        Label _label;

        private Label label1;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private L_Edit_Group1 uC_Edit_Group11;
        private L_Edit_Group2 uC_Edit_Group21;
        private PictureBox pictureBoxInfo;
        private Label lab_Reference;
        private System.ComponentModel.IContainer components = null;

        public L_Edit()
        {
            // InitializeComponent must run first because Init uses its controls. saveUISize must
            // run last so the _label added in Init also gets a UI_info tag.
            InitializeComponent();
            Init();
            saveUISize();
        }

        private void Init()
        {

            this.BackColor = Color.Transparent;
            label1.Text = MainForm.rm.GetString("L_EditLog");

            uC_Edit_Group21.MaxLength(150);

            uC_Edit_Group11.change2Bolus += new L_Edit_Group1.changeBolus_Event(change2Bolus);

            // A chained assignment shows or hides both the info icon and the reference label by
            // the same flag.
            pictureBoxInfo.Visible = lab_Reference.Visible = MainForm._sysDefine.IsShowRefValue;
            _label = new Label();
            // With the designer values this puts _label at (980, 562), inside lab_Reference's
            // bounds of 272–1072 by 537–622, so the two overlap.
            _label.Location = new Point(uC_Edit_Group21.Location.X + 20, lab_Reference.Location.Y + 25);
            _label.Font = SoftwareDefined.font_L_12;
            _label.ForeColor = Color.FromArgb(176, 176, 176);
            _label.Size = new Size(630, 50);
            this.Controls.Add(_label);
        }

        private void change2Bolus()
        {
            // Invoke is called without a null check, so the host must subscribe to go2Bolus, and
            // to change2DataDisplay, before these paths run.
            go2Bolus.Invoke();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            change2DataDisplay.Invoke();
        }

        internal event changePage_Event change2DataDisplay;
        internal event changeBolus_Event go2Bolus;
        internal event go2BolusSetup_Event go2BolusSet;

        internal void setValue(Log_Records _edit_data)
        {
            edit_data = _edit_data;

            if (MainForm._sysDefine.IsShowRefValue)
            {
                lab_Reference.Text = MainForm.rm.GetString("L_Reference_value");

                foreach (stReferenceValue item in MainForm._stReferenceValue)
                {
                    // The parameter type is matched as uppercase hex, so 26 is compared as "1A".
                    // Only lite text entries (data type "0") are appended, one per line.
                    if (item.sMeterType == "0" && item.sPara1Type == _edit_data.iParameterType.ToString("X").ToUpper()
                       && item.sIsLite == "1" && item.sDataType == "0")
                    {
                        lab_Reference.Text = lab_Reference.Text + Environment.NewLine + item.sTitle + " " + item.sContent;
                    }
                }
            }

            string strReference = "";
            foreach (NewPCLink.General.DataBase.stReferenceValue item in MainForm._stReferenceValue)
            {
                if (item.sMeterType == "0" && item.sPara1Type == edit_data.iParameterType.ToString("X").ToUpper())
                {

                    if (item.sDataType == "0")   //文字欄
                    {
                        continue;
                    }
                    else
                    {
                        // Each matching non-text entry overwrites the previous one, so only the
                        // last one is shown, with title and content joined without a space.
                        strReference = item.sTitle + item.sContent;
                    }
                }
            }
            _label.Text = strReference;
            // Keeps _label drawn above the overlapping lab_Reference.
            _label.BringToFront();


            reloadSize();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            // The note is copied into edit_data before the save is attempted, so it stays changed
            // even when the save fails.
            edit_data.sNote = uC_Edit_Group21.getValue();
            bool ic = false;
            // Only M records are saved. For any other record ic stays false, the failure message
            // is shown and the page stays open.
            if (edit_data.bIs_MRecord)
            {
                // The record's own fields are passed by ref, so group 1 writes the tag choices
                // straight into edit_data.
                uC_Edit_Group11.getValue(ref edit_data.OmitTag, ref edit_data.PCTag);
                ic = MainForm._DBObj.Modify_MRecord(Properties.Settings.Default.UserNo, edit_data.RecNo, edit_data.OmitTag, edit_data.PCTag, edit_data.sNote);
            }
            if (ic)
            {
                G_Tick_MessageBox sw = new G_Tick_MessageBox(MainForm.rm.GetString("ST_Success"), true, 1, false);
                sw.ShowDialog();
                change2DataDisplay.Invoke();
            }
            else
            {
                G_Tick_MessageBox sw = new G_Tick_MessageBox(MainForm.rm.GetString("H_setup_Fail"), false, 1, false);
                sw.ShowDialog();
            }
        }

        private void saveUISize()
        {
            // Each Tag holds design-time geometry, so reloadSize always scales from these
            // originals and repeated calls do not compound.
            this.Tag = new UI_info(this);
            foreach (Control tmp_control in this.Controls)
            {
                UI_info tmp = new UI_info(tmp_control);
                tmp_control.Tag = tmp;
            }
        }

        internal void reloadSize()
        {
            label1.Text = MainForm.rm.GetString("L_EditLog");
            this.Size = Public_Function.getReSize(((UI_info)this.Tag).getSize());
            this.BackgroundImageLayout = ImageLayout.Stretch;
            uC_Edit_Group11.setValue(edit_data);
            uC_Edit_Group21.setValue(edit_data.sNote);

            foreach (Control tmp_cntl in this.Controls)
            {
                if (tmp_cntl is PictureBox)
                {
                    ((PictureBox)tmp_cntl).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)tmp_cntl).BackgroundImageLayout = ImageLayout.Stretch;
                }
                // Every child must carry the UI_info set in saveUISize. A control added later
                // would have no tag and fail here.
                UI_info tmp = (UI_info)tmp_cntl.Tag;
                tmp_cntl.Location = Public_Function.getReLocation(tmp.getLocalPoint());
                tmp_cntl.Size = Public_Function.getReSize(tmp.getSize());
                tmp_cntl.Font = Public_Function.getReFont(tmp.getFont());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. These locations, sizes and fonts are the baseline that saveUISize
        /// records and reloadSize scales.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.uC_Edit_Group11 = new L_Edit_Group1();
            this.uC_Edit_Group21 = new L_Edit_Group2(L_Edit_Group2.whoUse.Record);
            this.pictureBoxInfo = new PictureBox();
            this.lab_Reference = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Helvetica LT Std", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.AutoSize = false;
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(1887, 77);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.BottomCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = Properties.Resources.L_Previous;
            this.pictureBox1.Location = new Point(33, 33);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(34, 54);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = Properties.Resources.H_ok_click;
            this.pictureBox2.Location = new Point(833, 615);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(221, 91);
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new EventHandler(this.pictureBox2_Click);
            // 
            // pictureBoxInfo
            // 
            this.pictureBoxInfo.BackgroundImage = Properties.Resources.L_Info;
            this.pictureBoxInfo.Location = new Point(212, 540);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new Size(42, 42);
            this.pictureBoxInfo.TabIndex = 3;
            this.pictureBoxInfo.TabStop = false;
            this.pictureBoxInfo.Click += new EventHandler(this.pictureBoxInfo_Click);
            // 
            // lab_Reference
            // 
            this.lab_Reference.Font = new Font("Helvetica LT Std", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lab_Reference.AutoSize = false;
            this.lab_Reference.Location = new Point(272, 537);
            this.lab_Reference.Name = "label1";
            this.lab_Reference.Size = new Size(800, 85);
            this.lab_Reference.TabIndex = 0;
            this.lab_Reference.Text = "label1";
            this.lab_Reference.TextAlign = ContentAlignment.TopLeft;
            // 
            // uC_Edit_Group11
            // 
            this.uC_Edit_Group11.BackColor = Color.Transparent;
            this.uC_Edit_Group11.BackgroundImage = Properties.Resources.L_Edit_Group1;
            this.uC_Edit_Group11.Font = new Font("Helvetica LT Std", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.uC_Edit_Group11.Location = new Point(173, 169);
            this.uC_Edit_Group11.Margin = new Padding(6);
            this.uC_Edit_Group11.Name = "uC_Edit_Group11";
            this.uC_Edit_Group11.Size = new Size(757, 360);
            this.uC_Edit_Group11.TabIndex = 3;
            // 
            // uC_Edit_Group21
            // 
            this.uC_Edit_Group21.Font = new Font("Helvetica LT Std", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.uC_Edit_Group21.Location = new Point(960, 169);
            this.uC_Edit_Group21.Name = "uC_Edit_Group21";
            this.uC_Edit_Group21.Size = new Size(757, 360);
            this.uC_Edit_Group21.TabIndex = 4;
            // 
            // UC_Edit
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.Controls.Add(this.uC_Edit_Group21);
            this.Controls.Add(this.uC_Edit_Group11);
            this.Controls.Add(this.pictureBoxInfo);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lab_Reference);
            this.Font = new Font("Helvetica LT Std", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UC_Edit";
            this.Size = new Size(1890, 729);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
