// Placeholder of the hand-drawn vertical scroll bar (Value 0..100); drawing and wheel belong to a later issue.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.HOME
{
    public class H_ScrollBar : UserControl
    {
        public event EventHandler ValueChanged;

        public int Value { get; set; }
        public int SmallChange { get; set; }
        public int SliderHeight { get; set; }
        public double SliderWidthPercent { get; set; }
        public Color SliderColor { get; set; }
        public Color BottomColor { get; set; }
        public Color MouseDownSliderColor { get; set; }
        public Color MouseOverSliderColor { get; set; }

        public void setMouseWheel(MouseEventArgs e) { throw new NotImplementedException(); }
    }
}
