// Placeholder of the list of the user's meters; its body belongs to a later issue.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NewPCLink.USER
{
    public class U_deviceList : UserControl
    {
        public void setDeviceList(List<string[]> list) { throw new NotImplementedException(); }
        public void reloadSize() { throw new NotImplementedException(); }
    }
}
