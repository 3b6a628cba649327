// Placeholder (reference-value window, a later issue) and the L_Edit info-icon handler that opens it.
using System;
using System.Windows.Forms;

namespace NewPCLink.SettingServer.DYN.Data
{
    public class L_Form_ReferenceValue : Form
    {
    }
}

namespace NewPCLink.LogBook
{
    public partial class L_Edit
    {
        private void pictureBoxInfo_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
