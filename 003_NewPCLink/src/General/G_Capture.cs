// The round corner mark at the bottom right of the pages; the page places it from its UI_info Tag and it keeps its
// background image stretched to that size.
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class G_Capture : UserControl
    {
        public void reloadSize()
        {
            UI_info ui = Tag as UI_info;
            if (ui != null)
            {
                Location = Public_Function.getReLocation(ui.getLocalPoint());
                Size = Public_Function.getReSize(ui.getSize());
            }
            BackgroundImageLayout = ImageLayout.Stretch;
        }
    }
}
