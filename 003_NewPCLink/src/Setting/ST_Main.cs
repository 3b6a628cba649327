using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
namespace NewPCLink.Setting {
    public class ST_Main : UserControl {

        #region Local value

        private ST_TabItems _TabTarget;
        private ST_TabItems _TabDisplay;
        private ST_TabItems _TabBolus;
        private ST_TabItems _TabManual;
        private ST_TabItems _TabAbout;
        private ST_TabItems _TabTeleHealth;
        private Panel p_Result;
        private General.G_Capture g_Capture1;

        /// <summary>Raised when the user leaves the settings with manually entered records.</summary>
        internal event Go2Home_Event Go2HomePage;
        internal delegate void Go2Home_Event(List<stMRecords> ManualData, int UserNo);

        OptionsTypeEnum _OptionsType = OptionsTypeEnum.TargetRange;
        ST_TargetRange _TargetRange = new ST_TargetRange();
        ST_Display _Display = new ST_Display();
        ST_Bolus _Bolus = new ST_Bolus();
        ST_Manual _Manual = new ST_Manual();
        ST_About _About = new ST_About();
        ST_TeleHealth _TeleHealth = new ST_TeleHealth();
        ST_Log_Bolus _Log_Bolus = new ST_Log_Bolus();
        ST_Bar _Left_Bar = new ST_Bar();
        string ST_Success = string.Empty;
        private IContainer components = null;
        /// <summary>Enum of pages that can be opened.</summary>
        enum Page { MainBolus, LogBolus, ToTargetRange, ToBolus, ToDisplay, ToTeleHealth }
        #endregion

        /// <summary>Initialize components.</summary>
        public ST_Main() {
            // Order matters here. InitializeComponent creates p_Result and g_Capture1, which the
            // later steps use. saveUISize runs last so it records the positions that initControls
            // has just set.
            InitializeComponent();
            init();
            initControls();
            saveUISize();
        }

        /// <summary>Store ideal UI dimensions in Tag properties for future scaling.</summary>
        private void saveUISize() {
            this.Tag = new General.UI_info(this);
            _TabTarget.Tag = new General.UI_info(_TabTarget);
            _TabDisplay.Tag = new General.UI_info(_TabDisplay);
            _TabBolus.Tag = new General.UI_info(_TabBolus);
            _TabManual.Tag = new General.UI_info(_TabManual);
            _TabAbout.Tag = new General.UI_info(_TabAbout);
            _TabTeleHealth.Tag = new General.UI_info(_TabTeleHealth);
            _Left_Bar.Tag = new General.UI_info(_Left_Bar);
            g_Capture1.Tag = new General.UI_info(g_Capture1);
            // Tags are recorded for every direct child present at construction, including
            // p_Result. PictureBoxes are set to stretch so their images follow the rescaled size.
            foreach (Control c in Controls) {
                if (c is PictureBox) {
                    ((PictureBox)c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                General.UI_info _info = new General.UI_info(c);
                c.Tag = _info;
            }
        }

        /// <summary>Resize UI elements based on current size of background</summary>
        internal void reloadSize() {
            // The result panel stays hidden while its pages and the sidebar are resized. Without
            // this it would repaint at in-between sizes. It is shown again at the end.
            p_Result.Hide();
            //rescale main control and ideal size
            this.Size = General.Public_Function.getReSize(((General.UI_info)this.Tag).getSize());
            foreach (Control c in Controls) {
                General.UI_info _info = (General.UI_info)c.Tag;
                //reload sub controls
                if (c is Panel) {
                    // Only pages currently inside p_Result are rescaled. A page added later is
                    // sized only when reloadSize runs again, which is why every tab handler calls
                    // it after adding its page.
                    foreach (var _tmp in ((Panel)c).Controls) {
                        if (_tmp is ST_TargetRange) ((ST_TargetRange)_tmp).reloadSize();
                        else if (_tmp is ST_About) ((ST_About)_tmp).reloadSize();
                        else if (_tmp is ST_Display) ((ST_Display)_tmp).reloadSize();
                        else if (_tmp is ST_Bolus) ((ST_Bolus)_tmp).reloadSize();
                        else if (_tmp is ST_Manual) ((ST_Manual)_tmp).reloadSize();
                        else if (_tmp is ST_TeleHealth) ((ST_TeleHealth)_tmp).reloadSize();
                    }
                } else if (c is ST_Log_Bolus) {
                    ((ST_Log_Bolus)c).reloadSize();
                } else if (c is ST_TabItems) {
                    ((ST_TabItems)c).reloadSize();
                } else if (c is General.G_Capture) {
                    ((General.G_Capture)c).reloadSize();
                } else if (c is ST_Bar) {
                    ((ST_Bar)c).reloadSize();
                }
                // Scaling always starts from the UI_info stored in Tag, never from the current
                // bounds. Repeated calls therefore do not compound. Every direct child must
                // already carry a UI_info Tag, or _info is null here.
                c.Location = General.Public_Function.getReLocation(_info.getLocalPoint());
                c.Size = General.Public_Function.getReSize(_info.getSize());
                c.Font = General.Public_Function.getReFont(_info.getFont());
            }
            p_Result.Show();
        }

#region Event
        /// <summary>Attach event actions.</summary>
        void init() {
            // Wired once here. Page instances live as long as this control, so these handlers
            // persist across page switches.
            _Log_Bolus.ToBolus += new ST_Log_Bolus.changePage_Event(_Log_Bolus_ToBolus);
            _Bolus.ToLogBolus += new ST_Bolus.changePage_Event(_Bolus_ToLogBolus);
            _Manual.GoHome += new ST_Manual.GoHome_Event(goHome);
        }

        /// <summary>Create new ST_Tabitems and assign them to panels. assign events to control changing active panel.</summary>
        private void initControls() {
            //load left buttons by application settings 
            loadLeft();
            // Only the tab matching _OptionsType starts active. That is TargetRange, the field's
            // initial value.
            _TabTarget = new ST_TabItems(ST_TabItems.Tabtarget.Target, _OptionsType == OptionsTypeEnum.TargetRange ? true : false);
            _TabDisplay = new ST_TabItems(ST_TabItems.Tabtarget.Display, _OptionsType == OptionsTypeEnum.Display ? true : false);
            _TabBolus = new ST_TabItems(ST_TabItems.Tabtarget.Bolus, _OptionsType == OptionsTypeEnum.Bolus ? true : false);
            _TabManual = new ST_TabItems(ST_TabItems.Tabtarget.Manual, _OptionsType == OptionsTypeEnum.Manual ? true : false);
            _TabAbout = new ST_TabItems(ST_TabItems.Tabtarget.About, _OptionsType == OptionsTypeEnum.About ? true : false);
            _TabTeleHealth = new ST_TabItems(ST_TabItems.Tabtarget.TeleHealth, _OptionsType == OptionsTypeEnum.TeleHealth ? true : false);
            _TabTarget.TabChange += new ST_TabItems.DelegateClick(_TabTarget_TabChange);
            _TabDisplay.TabChange += new ST_TabItems.DelegateClick(_TabDisplay_TabChange);
            _TabBolus.TabChange += new ST_TabItems.DelegateClick(_TabBolus_TabChange);
            _TabManual.TabChange += new ST_TabItems.DelegateClick(_TabManual_TabChange);
            _TabAbout.TabChange += new ST_TabItems.DelegateClick(_TabAbout_TabChange);
            _TabTeleHealth.TabChange += new ST_TabItems.DelegateClick(_TabTeleHealth_TabChange);
            //left bar controls
            int x = 0, y = 91, counter = 0, height = _TabTarget.Size.Height + 6;
            //create list to hold in order, which tabs should be visible
            List<Control> _visible = new List<Control>();
            //add the first 2 permanent ones
            _visible.Add(_TabTarget);
            _visible.Add(_TabDisplay);
            //if bolus feature is active, add it
            if (Properties.Settings.Default.ActiveBolus)
                _visible.Add(_TabBolus);
            //if import feature is active, add it
            if (Properties.Settings.Default.ActiveImport)
                _visible.Add(_TabManual);
            //if cloud feature is active, add it
            if (Properties.Settings.Default.ActiveCloud)
                _visible.Add(_TabTeleHealth);
            //add the last permanent one
            _visible.Add(_TabAbout);
            //reformat Controls array as ordered by list
            Control[] con = _visible.ToArray();
            //reposition active controls to account for which are inactive
            for (int i = 0; i < con.Length; i++) {
                // Only tabs in _visible are repositioned, so disabled features leave no gap in the
                // column.
                con[i].Location = new System.Drawing.Point(x, y + counter);
                counter += height;
            }
            // The left bar starts 9 px above the first tab so it frames the whole column.
            _Left_Bar.Location = new System.Drawing.Point(0, _TabTarget.Location.Y - 9);
            // The tabs were added before the left bar, so they are brought forward to draw over
            // it.
            _TabTarget.BringToFront();
            _TabDisplay.BringToFront();
            _TabBolus.BringToFront();
            _TabManual.BringToFront();
            _TabAbout.BringToFront();
            _TabTeleHealth.BringToFront();
        }

        /// <summary>When user clicks on Target Range button, replace result panel with target range page and reload UI sizes.</summary>
        private void _TabTarget_TabChange(bool isActive) {
            // The panel holds one page at a time. Page objects are reused, not recreated, so their
            // state survives switching tabs.
            p_Result.Controls.Clear();
            // _OptionsType changes only when the tab reports itself active. The other tabs are
            // deactivated in either case.
            if (isActive)
                _OptionsType = OptionsTypeEnum.TargetRange;
            _TabDisplay.SetUnActivate();
            _TabBolus.SetUnActivate();
            _TabManual.SetUnActivate();
            _TabAbout.SetUnActivate();
            _TabTeleHealth.SetUnActivate();
            _TargetRange.load();
            p_Result.Controls.Add(_TargetRange);
            this.reloadSize();
        }

        /// <summary>When user clicks on Display button, replace result panel with display page and reload UI sizes.</summary>
        private void _TabDisplay_TabChange(bool isActive) {
            p_Result.Controls.Clear();
            if (isActive)
                _OptionsType = OptionsTypeEnum.Display;
            _TabTarget.SetUnActivate();
            _TabBolus.SetUnActivate();
            _TabManual.SetUnActivate();
            _TabAbout.SetUnActivate();
            _TabTeleHealth.SetUnActivate();
            _Display.load();
            p_Result.Controls.Add(_Display);
            this.reloadSize();
        }

        /// <summary>When user clicks on Bolus button, replace result panel with bolus page and reload UI sizes.</summary>
        private void _TabBolus_TabChange(bool isActive) {
            p_Result.Controls.Clear();
            if (isActive)
                _OptionsType = OptionsTypeEnum.Bolus;
            _TabTarget.SetUnActivate();
            _TabDisplay.SetUnActivate();
            _TabManual.SetUnActivate();
            _TabAbout.SetUnActivate();
            _TabTeleHealth.SetUnActivate();
            // The bolus page is refreshed through unit_change rather than load.
            _Bolus.unit_change();
            p_Result.Controls.Add(_Bolus);
            this.reloadSize();
        }

        /// <summary>When user clicks on Manual button, replace result panel with manual page and reload UI sizes.</summary>
        private void _TabManual_TabChange(bool isActive) {
            p_Result.Controls.Clear();
            if (isActive)
                _OptionsType = OptionsTypeEnum.Manual;
            _TabTarget.SetUnActivate();
            _TabDisplay.SetUnActivate();
            _TabBolus.SetUnActivate();
            _TabAbout.SetUnActivate();
            _TabTeleHealth.SetUnActivate();
            p_Result.Controls.Add(_Manual);
            this.reloadSize();
        }

        /// <summary>When user clicks on About button, replace result panel with about page and reload UI sizes.</summary>
        private void _TabAbout_TabChange(bool isActive) {
            p_Result.Controls.Clear();
            if (isActive)
                _OptionsType = OptionsTypeEnum.About;
            _TabTarget.SetUnActivate();
            _TabDisplay.SetUnActivate();
            _TabBolus.SetUnActivate();
            _TabManual.SetUnActivate();
            _TabTeleHealth.SetUnActivate();
            p_Result.Controls.Add(_About);
            this.reloadSize();
        }

        /// <summary>When user clicks on TeleHealth button, replace result panel with TeleHealth page and reload UI sizes.</summary>
        private void _TabTeleHealth_TabChange(bool isActive) {
            p_Result.Controls.Clear();
            if (isActive)
                _OptionsType = OptionsTypeEnum.TeleHealth;
            _TabTarget.SetUnActivate();
            _TabDisplay.SetUnActivate();
            _TabBolus.SetUnActivate();
            _TabManual.SetUnActivate();
            _TabAbout.SetUnActivate();
            p_Result.Controls.Add(_TeleHealth);
            // Unlike the other pages, TeleHealth is loaded after it has been added to the panel.
            _TeleHealth.load();
            reloadSize();
        }

        /// <summary>Set the Target Range button as activated.</summary>
        internal void loadControls() {
            // changePage builds the page but leaves the tab highlight alone, so the highlight is
            // set explicitly after it.
            changePage(Page.ToTargetRange);
            _TabTarget.SetActivate();
            _TabDisplay.SetUnActivate();
            _TabBolus.SetUnActivate();
            _TabManual.SetUnActivate();
            _TabAbout.SetUnActivate();
            _TabTeleHealth.SetUnActivate();
            reloadSize();
        }

        
#endregion        
        ///<summary>Change page to the bolus page.</summary>
        private void _Log_Bolus_ToBolus() {
            changePage(Page.MainBolus);
        }

        ///<summary>Change page to the log bolus page.</summary>
        private void _Bolus_ToLogBolus() {
            changePage(Page.LogBolus);
        }

        /// <summary>Go back to home/download page.</summary>
        private void goHome(List<stMRecords> ManualRecord, int iUserNo) {
            // Passes the manually imported records and the user number from the manual page on to
            // the home screen.
            Go2HomePage.Invoke(ManualRecord, iUserNo);
        }

        ///<summary>Change page to target range page.</summary>
        private void ToTargetRange()
        {
            changePage(Page.ToTargetRange);
        }

        ///<summary>Change page to display page.</summary>
        private void ToDisplay()
        {
            changePage(Page.ToDisplay);
        }

        ///<summary>Change page to TeleHealth page.</summary>
        private void ToTeleHealth()
        {
            changePage(Page.ToTeleHealth);
        }


        /// <summary>Loads left column with buttons conditional on Application settings.</summary>
        internal void loadLeft()
        {
            // initially visible to all tabs
            Controls.Add(_TabTarget);
            // Target Range and Display always show. The optional tabs follow in a fixed order, and
            // About always comes last.
            Controls.Add(_TabDisplay);
            // conditionally display these tabs
            if (Properties.Settings.Default.ActiveBolus)
                Controls.Add(_TabBolus);
            if (Properties.Settings.Default.ActiveImport)
                Controls.Add(_TabManual);
            if (Properties.Settings.Default.ActiveCloud)
                Controls.Add(_TabTeleHealth);
            //always allow user to access About page
            Controls.Add(_TabAbout);
            // The left bar is added after the tabs, so initControls must bring the tabs to the
            // front.
            Controls.Add(_Left_Bar);
            // The capture control is re-added each time because changePage clears every child.
            Controls.Add(g_Capture1);
        }

        /// <summary>Reform the sidebar dependent upon selected feature modes.</summary>
        private void changelocation(){
            // active Import and unactive Bolus
            if (Properties.Settings.Default.ActiveImport && !Properties.Settings.Default.ActiveBolus) {
                _TabBolus.Visible = false;
                _TabManual.Location = new System.Drawing.Point(_TabDisplay.Location.X, _TabDisplay.Location.Y + _TabDisplay.Size.Height + 6);
                _TabAbout.Location = new System.Drawing.Point(_TabBolus.Location.X, _TabBolus.Location.Y + _TabBolus.Size.Height + 6);
            }
            //active Bolus and unactive Import
            else if (Properties.Settings.Default.ActiveBolus && !Properties.Settings.Default.ActiveImport) {
                _TabManual.Visible = false;
                _TabAbout.Location = new System.Drawing.Point(_TabBolus.Location.X, _TabBolus.Location.Y + _TabBolus.Size.Height + 6);
            }
            //unactive both
            else if (!Properties.Settings.Default.ActiveBolus && !Properties.Settings.Default.ActiveImport) {
                _TabBolus.Visible = false;
                _TabManual.Visible = false;
                _TabAbout.Location = new System.Drawing.Point(_TabDisplay.Location.X, _TabDisplay.Location.Y + _TabDisplay.Size.Height + 6);
            }
            else {
                _TabBolus.Visible = true;
                _TabManual.Visible = true;
                _TabAbout.Location = new System.Drawing.Point(_TabManual.Location.X, _TabManual.Location.Y + _TabManual.Size.Height + 6);
            }
        }
        
        /// <summary>Takes in an option of a page to display and displays it on the main settings page.</summary>
        /// <param name="_Page">Page of the Settings to open.</param>
        private void changePage(Page _Page) {
            //reset panels
            Controls.Clear();
            p_Result.Controls.Clear();
            //reset bolus tab
            _Bolus.unit_change();
            //for each case of _Page, initialize the proper page to open by reloading the sidebar and clearing contents of the main part of the settings menu until that case is open
            switch (_Page) {
                case Page.MainBolus:
                    // As in the other cases p_Result is added after the sidebar: child order sets
                    // z-order in Windows Forms, so the tabs draw over the full-size panel.
                    loadLeft();
                    Controls.Add(p_Result);
                    p_Result.Controls.Add(_Bolus);
                    reloadSize();
                    break;
                case Page.LogBolus:
                    // The log page replaces the whole screen. It gets no sidebar and no result
                    // panel until changePage runs again.
                    _Log_Bolus.loadcheck();
                    Controls.Add(_Log_Bolus);
                    reloadSize();
                    break;
                // These cases do not rescale. Callers such as loadControls call reloadSize
                // themselves.
                case Page.ToTargetRange:
                    loadLeft();
                    Controls.Add(p_Result);
                    _TargetRange.load();
                    p_Result.Controls.Add(_TargetRange);
                    break;
                case Page.ToDisplay:
                    loadLeft();
                    Controls.Add(p_Result);
                    _Display.load();
                    p_Result.Controls.Add(_Display);
                    break;
                case Page.ToTeleHealth:
                    loadLeft();
                    Controls.Add(p_Result);
                    p_Result.Controls.Add(_TeleHealth);
                    break;
                default:
                    break;
            }
        }

        /// <summary>Enable composited painting to reduce flicker.</summary>
        protected override CreateParams CreateParams{
            get {
                CreateParams createParams = base.CreateParams;
                // Sets WS_EX_COMPOSITED, so Windows paints this control and all its children
                // off-screen in one pass. Switching pages swaps whole child controls, and this
                // keeps that from flickering.
                createParams.ExStyle |= 0x02000000;
                return createParams;
            }
        }

        /// <summary>Open Bolus tab.</summary>
        internal void go2SetBolus() {
            // Rebuilds the sidebar and result panel first: the calculator may still fill the page.
            changePage(Page.MainBolus);
            // The handler is called directly with true so _OptionsType becomes Bolus. The tab
            // itself is then marked active to match.
            _TabBolus_TabChange(true);
            _TabBolus.SetActivate();
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Create the result panel and capture control.</summary>
        private void InitializeComponent() {
            this.p_Result = new Panel();
            this.g_Capture1 = new General.G_Capture();
            this.SuspendLayout();
            // p_Result
            this.p_Result.Location = new System.Drawing.Point(0, 0);
            this.p_Result.Margin = new Padding(0);
            this.p_Result.Name = "p_Result";
            this.p_Result.Size = new System.Drawing.Size(1890, 729);
            this.p_Result.TabIndex = 0;
            // g_Capture1
            this.g_Capture1.Location = new System.Drawing.Point(1776, 626);
            this.g_Capture1.Name = "g_Capture1";
            this.g_Capture1.Size = new System.Drawing.Size(81, 81);
            this.g_Capture1.TabIndex = 1;
            // ST_Main
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.g_Capture1);
            this.Controls.Add(this.p_Result);
            this.Margin = new Padding(2);
            this.Name = "ST_Main";
            this.Size = new System.Drawing.Size(1890, 729);
            this.ResumeLayout(false);
        }
    }
}
