/*
 * Adds font, width and height fields for a grid's header and rows to UI_info. The constructor only
 * passes the control to the base, so these fields keep their defaults until set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.General
{
    class UI_info_DG : UI_info
    {
        internal Font DG_Head_Font, DG_Rows_Font;
        internal int DG_Head_Width, DG_Rows_Width;
        internal int DG_Head_Height, DG_Rows_Height;

        public UI_info_DG(Control control) 
            : base(control)
        {         
        }
    }
}
