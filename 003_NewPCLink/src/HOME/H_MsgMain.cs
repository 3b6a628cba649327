// The message area of the main window: one page at a time out of the message list, a message's detail and the
// manage list, with every event of the three pages joined here.
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.HOME
{
    public class H_MsgMain : UserControl
    {
        public delegate void LoadUnRead_Event();
        public event LoadUnRead_Event LoadUnRead;

        private H_MsgList _MsgList = new H_MsgList();
        private H_MsgDetail _MsgDetail = new H_MsgDetail();
        private H_MsgModified _MsgModified = new H_MsgModified();

        public H_MsgMain()
        {
            BackColor = Color.Transparent;
            Size = new Size(1890, 729);
            Tag = new UI_info(this);
            _MsgList.ToModified += showModified;
            _MsgList.ToMsgDetail += showDetail;
            _MsgList.loadUnRead += loadUnRead;
            _MsgDetail.goMsgList += loadControls;
            _MsgDetail.loadUnRead += loadUnRead;
            _MsgModified.ToMsgList += loadControls;
            _MsgModified.loadUnRead += loadUnRead;
        }

        private void loadUnRead()
        {
            LoadUnRead?.Invoke();
        }

        private void show(Control page)
        {
            if (Controls.Contains(page))
                return;
            Controls.Clear();
            Controls.Add(page);
        }

        /// <summary>
        /// Shows the message list of the current user.
        /// </summary>
        public void loadControls()
        {
            show(_MsgList);
            _MsgList.loadControl();
            _MsgList.reloadSize();
        }

        private void showDetail()
        {
            show(_MsgDetail);
            _MsgDetail.reloadSize();
        }

        private void showModified()
        {
            // The manage list makes its grid's columns when that grid is first shown, so it is shown before load().
            show(_MsgModified);
            _MsgModified.load();
            if (Controls.Contains(_MsgModified))
                _MsgModified.reloadSize();
        }

        /// <summary>
        /// Rescales this area and the page it shows.
        /// </summary>
        public void reloadSize()
        {
            Size = Public_Function.getReSize(((UI_info)Tag).getSize());
            if (Controls.Contains(_MsgList))
                _MsgList.reloadSize();
            else if (Controls.Contains(_MsgDetail))
                _MsgDetail.reloadSize();
            else if (Controls.Contains(_MsgModified))
                _MsgModified.reloadSize();
        }
    }
}
