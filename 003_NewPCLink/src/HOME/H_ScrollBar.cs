// The hand-drawn vertical scroll bar of the lists: Value runs from 0 (top) to 100 (bottom); the callers map it onto their rows.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.HOME
{
    public class H_ScrollBar : UserControl
    {
        public event EventHandler ValueChanged;

        /// <summary>
        /// Kept from 0 to 100 by the Value setter.
        /// </summary>
        private int _Value;
        private bool _MouseOver, _MouseDown;

        /// <summary>
        /// Step for one wheel notch; setMouseWheel treats anything below 1 as 1.
        /// </summary>
        public int SmallChange { get; set; } = 1;
        public int SliderHeight { get; set; } = 100;
        public double SliderWidthPercent { get; set; } = 0.5;
        public Color SliderColor { get; set; } = Color.Gray;
        public Color BottomColor { get; set; } = Color.LightGray;
        public Color MouseDownSliderColor { get; set; } = Color.DimGray;
        public Color MouseOverSliderColor { get; set; } = Color.DarkGray;

        public H_ScrollBar()
        {
            DoubleBuffered = true;
        }

        public int Value
        {
            get { return _Value; }
            set
            {
                // Out-of-range input is clamped, for example 130 becomes 100 and -5 becomes 0. An
                // unchanged value returns early, so there is no repaint and ValueChanged fires
                // only on a real change.
                int v = Math.Max(0, Math.Min(100, value));
                if (v == _Value)
                    return;
                _Value = v;
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// One wheel notch moves the bar by SmallChange.
        /// </summary>
        public void setMouseWheel(MouseEventArgs e)
        {
            // Only the sign of Delta counts, so each wheel event moves one step. Turning the wheel
            // up (positive Delta) lowers Value toward the top; with SmallChange 5 the value drops
            // by 5.
            Value -= Math.Sign(e.Delta) * Math.Max(1, SmallChange);
        }

        private int sliderLength()
        {
            // The slider takes the larger of SliderHeight and twice the width, each capped at the
            // bar's height. For example, Height 400, Width 20 and SliderHeight 100 give max(100,
            // 40) = 100.
            return Math.Max(Math.Min(SliderHeight, Height), Math.Min(Height, Width * 2));
        }

        private Rectangle sliderBounds()
        {
            int h = sliderLength();
            int w = Math.Max(1, (int)(Width * SliderWidthPercent));
            // The top edge runs from 0 at Value 0 to Height minus the slider length at Value 100.
            // With Height 400, a slider of 100 and Value 50, the top is at 150.
            return new Rectangle((Width - w) / 2, (Height - h) * _Value / 100, w, h);
        }

        private void moveTo(int y)
        {
            // The pointer is placed at the slider's centre. When the slider fills the bar, free is
            // 0 and nothing moves, which also avoids dividing by zero. For example, Height 400,
            // slider 100 and y 200 give (200-50)*100/300 = 50; results past either end are clamped
            // by the setter.
            int free = Height - sliderLength();
            if (free > 0)
                Value = (y - sliderLength() / 2) * 100 / free;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(BottomColor))
                e.Graphics.FillRectangle(b, new Rectangle((Width - sliderBounds().Width) / 2, 0, sliderBounds().Width, Height));
            Color c = _MouseDown ? MouseDownSliderColor : (_MouseOver ? MouseOverSliderColor : SliderColor);
            using (SolidBrush b = new SolidBrush(c))
                e.Graphics.FillRectangle(b, sliderBounds());
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _MouseDown = true;
            // A press jumps the slider to the pointer, and OnMouseMove keeps dragging it while the
            // button stays down.
            moveTo(e.Y);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_MouseDown)
                moveTo(e.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _MouseDown = false;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _MouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _MouseOver = false;
            Invalidate();
        }
    }
}
