// The trend / standard-day tab above the chart panel; a click on the inactive tab activates it and reports it.
using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.Statistics
{
    /// <summary>
    /// One tab of the pair; it knows only its own active state.
    /// </summary>
    public class S_TapItem : UserControl
    {
        internal enum TapEnum { TapL, TapR }

        internal delegate void DelegateClick(bool isActive);
        /// <summary>
        /// Raised only from a click, and always with true.
        /// </summary>
        internal event DelegateClick TabChange;

        private TapEnum _Tap;
        private bool _Active;
        private Label l_Text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        internal S_TapItem(TapEnum tap, bool isActive)
        {
            _Tap = tap;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Cursor = Cursors.Hand;
            // The label fills the control, so clicks reach the label and not the UserControl.
            l_Text.Click += l_Text_Click;
            this.Controls.Add(l_Text);
            reloadSize();
            if (isActive) SetActive(); else SetUnActive();
        }

        private void l_Text_Click(object sender, EventArgs e)
        {
            // A click on the tab that is already active does nothing and raises no event.
            if (_Active) return;
            // Only this tab changes here; the other tab turns inactive only when SetUnActive is
            // called on it from outside.
            SetActive();
            if (TabChange != null) TabChange(true);
        }

        internal void SetActive()
        {
            _Active = true;
            l_Text.BackColor = SoftwareDefined.color_white;
            l_Text.ForeColor = SoftwareDefined.color_black;
        }

        internal void SetUnActive()
        {
            _Active = false;
            l_Text.BackColor = SoftwareDefined.color_SFGray;
            l_Text.ForeColor = SoftwareDefined.color_Copyright;
        }

        internal void changeContent()
        {
            // The text is set only here, so the label stays empty until this is called.
            l_Text.Text = MainForm.rm.GetString(_Tap == TapEnum.TapL ? "S_Trend" : "S_StandardDay");
        }

        internal void reloadSize()
        {
            this.Size = Public_Function.getReSize(new Size(220, 50));
            l_Text.Font = Public_Function.getReFont(SoftwareDefined.font_R_16);
        }
    }
}
