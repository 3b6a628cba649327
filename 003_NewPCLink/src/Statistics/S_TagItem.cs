/*
 * Shows one tag kind as an image that switches between an active and an inactive picture. The
 * constructor stores the kind and state before building the picture box. A click flips the state,
 * swaps the image and raises TagChange, while setting Active from code only swaps the image.
 */
using System;
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.Properties;

namespace NewPCLink.Statistics
{
    public class S_TagItem : UserControl
    {
        /// <summary>
        /// Tag kind fixed at construction; setImg picks its image pair from it.
        /// </summary>
        SoftwareDefined.TagItemEnum _Tag;
        public delegate void DelegateTagChange(SoftwareDefined.TagItemEnum TagType, bool isActive);

        private System.Windows.Forms.PictureBox pb_Img;
        private bool _Active;
        public event DelegateTagChange TagChange;
        public bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                // The image is reloaded only when the value changes, and TagChange is not raised.
                if (_Active != value)
                {
                    _Active = value;
                    setImg();
                }
            }
        }

        public S_TagItem(SoftwareDefined.TagItemEnum mTag, bool mActive)
        {
            _Tag = mTag;
            // Stored before InitializeComponent and initUI, so the first setImg shows the right
            // state.
            _Active = mActive;
            InitializeComponent();
            initUI();
        }

        private void initUI()
        {
            this.Size = new System.Drawing.Size(105, 57);
            pb_Img.Location = new System.Drawing.Point(0, 0);
            pb_Img.Size = this.Size;
            pb_Img.SizeMode = PictureBoxSizeMode.Normal;
            pb_Img.BackgroundImageLayout = ImageLayout.Stretch;
            // This UI_info tag is what reloadSize reads for this child.
            pb_Img.Tag = new UI_info(pb_Img);
            setImg();
        }

        private void setImg()
        {
            // Kinds outside the six cases leave the current image unchanged.
            switch (_Tag)
            {
                case SoftwareDefined.TagItemEnum.Gen:
                    if (_Active)
                        pb_Img.BackgroundImage = Resources.S_Gen_Active;
                    else
                        pb_Img.BackgroundImage = Resources.S_Gen;
                    break;
                case SoftwareDefined.TagItemEnum.AC:
                    if (_Active)
                        pb_Img.BackgroundImage = Resources.S_AC_Active;
                    else
                        pb_Img.BackgroundImage = Resources.S_AC;
                    break;
                case SoftwareDefined.TagItemEnum.PC:
                    if (_Active)
                        pb_Img.BackgroundImage = Resources.S_PC_Active;
                    else
                        pb_Img.BackgroundImage = Resources.S_PC;
                    break;
                case SoftwareDefined.TagItemEnum.Exercise:
                    if (_Active)
                        pb_Img.BackgroundImage = Resources.S_Exercise_Active;
                    else
                        pb_Img.BackgroundImage = Resources.S_Exercise;
                    break;
                case SoftwareDefined.TagItemEnum.BedTime:
                    if (_Active)
                        pb_Img.BackgroundImage = Resources.S_BedTime_Active;
                    else
                        pb_Img.BackgroundImage = Resources.S_BedTime;
                    break;
                case SoftwareDefined.TagItemEnum.Fasting:
                    if (_Active)
                        pb_Img.BackgroundImage = Resources.S_Fasting_Active;
                    else
                        pb_Img.BackgroundImage = Resources.S_Fasting;
                    break;
                default:
                    break;
            }
        }

        private void pb_Img_Click(object sender, EventArgs e)
        {
            _Active = !_Active;
            setImg();
            // The event is invoked without a null check, so a handler must be attached before the
            // first click.
            TagChange(_Tag, _Active);
        }

        private void InitializeComponent()
        {
            this.pb_Img = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Img)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_Img
            // 
            this.pb_Img.Location = new System.Drawing.Point(15, 17);
            this.pb_Img.Margin = new System.Windows.Forms.Padding(0);
            this.pb_Img.Name = "pb_Img";
            this.pb_Img.Size = new System.Drawing.Size(86, 50);
            this.pb_Img.TabIndex = 1;
            this.pb_Img.TabStop = false;
            this.pb_Img.Click += new System.EventHandler(this.pb_Img_Click);
            // 
            // S_TagItem
            // 
            this.Controls.Add(this.pb_Img);
            this.Name = "S_TagItem";
            ((System.ComponentModel.ISupportInitialize)(this.pb_Img)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reapplies scaled location, size and font from each child's UI_info tag; every child
        /// needs that tag, as pb_Img gets in initUI.
        /// </summary>
        internal void reloadSize()
        {
            foreach (Control c in this.Controls)
            {

                UI_info ui = (UI_info)c.Tag;
                c.Location = Public_Function.getReLocation(ui.getLocalPoint());
                c.Size = Public_Function.getReSize(ui.getSize());
                c.Font = Public_Function.getReFont(ui.getFont());
            }
        }
    }
}
