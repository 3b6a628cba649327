/*
 * Hosts the add-user screen and picks which variant to show. On init it counts the stored profiles
 * and shows the first-time variant when there are none, otherwise the normal one. Each page switch
 * hides the control, clears its children, builds a fresh U_AddNewUser wired to this control's
 * handlers, and shows it again. When the add screen reports a new user ID, the number looked up
 * for it is passed on through Add_User_Success, together with whether this was the first-time
 * page. Closing the add screen raises Close_UserMain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NewPCLink.USER
{
    public partial class U_User_Main : UserControl
    {
        U_AddNewUser _UC_AddNewUser = null;

        internal delegate void Add_User_SuccessEvent(int iNo , Boolean isFastTimeAdd);
        internal event Add_User_SuccessEvent Add_User_Success;
        internal delegate void Close_UserMain_Event();
        internal event Close_UserMain_Event Close_UserMain;
        enum page : int
        {
            getUser_count,
            Fasttime_AddNewUser,
            AddNewUser
        }
        /// <summary>
        /// page_ ends as the resolved page. The getUser_count case recurses, and the inner call
        /// overwrites page_ after the outer call set it, so reloadSize rebuilds the same variant
        /// without querying the database again.
        /// </summary>
        page page_;
        public U_User_Main()
        {
            InitializeComponent();
        }
        public void init()
        {
            ShowUI(page.getUser_count);
        }
        private void ShowUI(page _page)
        {
            this.Hide();
            page_ = _page;
            Controls.Clear();
            switch (_page)
            {
                case page.getUser_count:
                    List<stUserProfile> list = MainForm._DBObj.getAllUserProfile();
                    if (list.Count > 0)
                        ShowUI(page.AddNewUser);
                    else
                        ShowUI(page.Fasttime_AddNewUser);
                    break;
                case page.Fasttime_AddNewUser:
                    Controls.Remove(_UC_AddNewUser);
                    // Handlers are detached from the previous add screen before a new one replaces
                    // it, so the old instance no longer calls back into this control.
                    if (_UC_AddNewUser != null)
                    {
                        _UC_AddNewUser.ClosePage -= Close_AddNewUser;
                        _UC_AddNewUser.AddNewUser_Success -= AddNewUser_Success;
                    }
                    _UC_AddNewUser = new U_AddNewUser();
                    _UC_AddNewUser.ClosePage += Close_AddNewUser;
                    _UC_AddNewUser.AddNewUser_Success += AddNewUser_Success;
                    _UC_AddNewUser.InitUI(true);
                    Controls.Add(_UC_AddNewUser);
                    break;
                case page.AddNewUser:
                    Controls.Remove(_UC_AddNewUser);
                    if (_UC_AddNewUser != null)
                    {
                        _UC_AddNewUser.ClosePage -= Close_AddNewUser;
                        _UC_AddNewUser.AddNewUser_Success -= AddNewUser_Success;
                    }
                    _UC_AddNewUser = new U_AddNewUser();
                    _UC_AddNewUser.ClosePage += Close_AddNewUser;
                    _UC_AddNewUser.AddNewUser_Success+= AddNewUser_Success;
                    _UC_AddNewUser.InitUI(false);
                    Controls.Add(_UC_AddNewUser);
                    break;
                default:
                    break;
            }
            this.Show();
        }

        private void Close_AddNewUser()
        {
            Close_UserMain();
        }

        private void AddNewUser_Success(string sUserID)
        {
            // A result of -1 means the ID was not found; the first-time page is then shown again
            // instead of raising Add_User_Success.
            int iNo = MainForm._DBObj.FindUserNo(sUserID);
            if (iNo != -1)
            {
                if (page_ == page.Fasttime_AddNewUser)
                    Add_User_Success(iNo, true);
                else
                    Add_User_Success(iNo, false);
            }
            else
            {
                this.ShowUI(page.Fasttime_AddNewUser);
            }
        }
        /// <summary>
        /// 更新ui大小
        /// </summary>
        internal void reloadSize()
        {
            this.Hide();
            ShowUI(page_);
            this.Show();
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
    }
}
