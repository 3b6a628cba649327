// Placeholder (edit-page cell, a later issue): only what L_Edit_Group1 calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_Label_1 : UserControl
    {
        internal enum UI_Arc { Left, Right, no }

        internal void setUI(Color back, Size size, Label lbl, UI_Arc arc) { throw new NotImplementedException(); }

        internal void setUI(Color back, Size size, List<Label> lbls, UI_Arc arc) { throw new NotImplementedException(); }

        internal void setUI(Color back, Size size, Bitmap img, UI_Arc arc) { throw new NotImplementedException(); }
    }
}
