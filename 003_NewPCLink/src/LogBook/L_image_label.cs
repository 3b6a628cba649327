// Placeholder (edit-page icon and text tile, a later issue): only what L_Edit_Group1 calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_image_label : UserControl
    {
        internal void setUI(Bitmap bg, Bitmap icon, string text, Bitmap bg2, Bitmap icon2) { throw new NotImplementedException(); }

        internal void setTextAlign(ContentAlignment align) { throw new NotImplementedException(); }

        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
