// Placeholder (PDF report of L_DataSet, a later issue): only what L_Export calls.
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class MyLink : Form
    {
        internal string fileName;

        internal MyLink(L_DataSet ds, bool silent)
        {
        }
    }
}
