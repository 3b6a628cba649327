// Placeholder of the user profile form (ID, birthday, gender, height, weight, notes); its body belongs to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.USER
{
    public class U_basic_profile : UserControl
    {
        public void setCombobox() { throw new NotImplementedException(); }
        public void setValue(stUserProfile user) { throw new NotImplementedException(); }
        public stUserProfile getValue() { throw new NotImplementedException(); }
        public void User_repeat() { throw new NotImplementedException(); }
        public void reloadSize() { throw new NotImplementedException(); }
    }
}
