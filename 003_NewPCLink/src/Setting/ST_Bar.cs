/*
 * Draws the left bar of the settings screen. It picks a background image by how many of three
 * feature settings are on and sizes both the bar and its picture to that image. Each size is
 * stored as a UI_info in a Tag so reloadSize can scale it.
 */
using System.Windows.Forms;
using NewPCLink.General;
using NewPCLink.Properties;

namespace NewPCLink.Setting
{
    /// <summary>
    /// 設定功能切換介面的Bar
    /// </summary>
    public partial class ST_Bar : UserControl
    {
        /// <summary>
        /// 設定功能切換的 Component
        /// </summary>
        public ST_Bar()
        {
            InitializeComponent();
            load();
        }

        /// <summary>
        /// 轉換背景圖片
        /// </summary>
        internal void load()
        {
            changeImage();
            // The bar takes the size of the chosen image, so changeImage must run first.
            Size = new System.Drawing.Size(pb_filter.Size.Width,pb_filter.Size.Height);

            // Stored after resizing so reloadSize scales from the image-based size.
            Tag = new UI_info(this);
           
        }

        /// <summary>
        /// 轉換背景圖片
        /// </summary>
        internal void changeImage()
        {
            // The count of enabled flags picks the image: 3, 2, 1, or 0 enabled each map to their
            // own picture.
            bool[] vs = new bool[] { Settings.Default.ActiveBolus, Settings.Default.ActiveImport, Settings.Default.ActiveCloud };
            int iVerify = 0;

            for (int i = 0; i < vs.Length; i++)
                if (vs[i]) iVerify++;

            if (iVerify == 3)
            {
                pb_filter.BackgroundImage = Resources.ST_Left_Six;
            }
            else if (iVerify == 2)
            {
                pb_filter.BackgroundImage = Resources.ST_Left_bar;
            }
            else if (iVerify == 1)
            {
                pb_filter.BackgroundImage = Resources.ST_Left_4;

            }
            else
            {
                pb_filter.BackgroundImage = Resources.ST_Left_3;

            }

            // The picture box is set to the image's natural size, which is then stored as the base
            // size for rescaling.
            pb_filter.Size = new System.Drawing.Size(pb_filter.BackgroundImage.Size.Width, pb_filter.BackgroundImage.Size.Height);
            pb_filter.SizeMode = PictureBoxSizeMode.StretchImage;
            pb_filter.BackgroundImageLayout = ImageLayout.Stretch;
            pb_filter.Tag = new UI_info(pb_filter);
        }

        /// <summary>
        /// 根據頁面大小縮小切換的大小
        /// </summary>
        internal void reloadSize()
        {
            // Both sizes come from the stored base values, so repeated calls do not shrink the bar
            // cumulatively.
            Size = Public_Function.getReSize(((UI_info)Tag).getSize());
            pb_filter.Size = Public_Function.getReSize(((UI_info)pb_filter.Tag).getSize());
        }

    }
}
