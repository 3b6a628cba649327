using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.Setting
{
    /// <summary>
    /// A tab button of the settings' left column: the name of its page (rm "ST_Tab_" + target), drawn light on
    /// dark, or dark on the marker colour while its page is open. A click makes it active and raises TabChange.
    /// </summary>
    internal class ST_TabItems : UserControl
    {
        internal enum Tabtarget { Target, Display, Bolus, Manual, About, TeleHealth }
        internal delegate void DelegateClick(bool isActive);
        internal event DelegateClick TabChange;

        private readonly Tabtarget _Target;
        private bool _isActive;

        internal ST_TabItems(Tabtarget target, bool isActive)
        {
            _Target = target;
            _isActive = isActive;
            DoubleBuffered = true;
            Margin = new Padding(0);
            Size = new Size(200, 70);
            Font = SoftwareDefined.font_L_18;
            Cursor = Cursors.Hand;
            Name = "_Tab" + target;
        }

        /// <summary>Opens this tab's page: the tab turns active, then its handler in ST_Main swaps the page.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            SetActivate();
            TabChange?.Invoke(_isActive);
        }

        internal void SetActivate()
        {
            _isActive = true;
            Invalidate();
        }

        internal void SetUnActivate()
        {
            _isActive = false;
            Invalidate();
        }

        /// <summary>ST_Main rescales the bounds and font from the Tag; the text is measured again when painted.</summary>
        internal void reloadSize()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The text is read at each paint, so a language change shows at the next repaint.
            e.Graphics.Clear(_isActive ? SoftwareDefined.color_Marker_BackColor_odd : SoftwareDefined.color_SysBlack);
            TextRenderer.DrawText(e.Graphics, MainForm.rm.GetString("ST_Tab_" + _Target), Font, ClientRectangle,
                _isActive ? SoftwareDefined.color_black : SoftwareDefined.color_white,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
