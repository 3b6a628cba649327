using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.General
{
    /// <summary>
    /// Design-time location, size and font of a control, kept in its Tag for rescaling.
    /// </summary>
    class UI_info
    {
        private readonly Point _location;
        private readonly Size _size;
        private readonly Font _font;

        public UI_info(Control control)
        {
            _location = control.Location;
            _size = control.Size;
            _font = control.Font;
        }

        public Point getLocalPoint() { return _location; }
        public Size getSize() { return _size; }
        public Font getFont() { return _font; }

        /// <summary>
        /// Rescales a page from its children's Tags with MainForm.dRatioBase: the page's own children by bounds, its panel's
        /// children by bounds and font, after the drop-downs and text boxes there have laid themselves out.
        /// </summary>
        internal static void reloadPage(Control page, Control panel)
        {
            foreach (Control c in page.Controls)
            {
                UI_info u = (UI_info)c.Tag;
                c.Location = Public_Function.getReLocation(u.getLocalPoint());
                c.Size = Public_Function.getReSize(u.getSize());
            }
            foreach (Control c in panel.Controls)
            {
                if (c is UC_Combobox2)
                    ((UC_Combobox2)c).reloadSize();
                else if (c is UC_MultipleTexbox)
                    ((UC_MultipleTexbox)c).reloadSize();
                UI_info u = (UI_info)c.Tag;
                c.Location = Public_Function.getReLocation(u.getLocalPoint());
                c.Size = Public_Function.getReSize(u.getSize());
                c.Font = Public_Function.getReFont(u.getFont());
            }
        }
    }
}
