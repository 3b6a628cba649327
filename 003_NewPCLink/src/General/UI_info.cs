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
    }
}
