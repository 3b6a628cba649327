// Placeholder of the avatar picker (choose an image file or delete the avatar); its body belongs to a later issue.
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.USER
{
    public class U_Icon : Form
    {
        public enum U_Icon_status { No_change, Change, Del }
        public delegate void Reply_Event(U_Icon_status status, Image img, string sFormat);
        public delegate void isShow_Event(bool bShow);
        public event Reply_Event Reply;
        public event isShow_Event IsShow;

        public U_Icon(string iconFilePath, bool bOpen, Image img)
        {
        }
    }
}
