// Holder of one grid (dataGridView1); Reload fits the grid to the holder's size.
using System.Windows.Forms;

namespace NewPCLink.HOME
{
    public class H_dataGridView : UserControl
    {
        public DataGridView dataGridView1;

        public H_dataGridView()
        {
            dataGridView1 = new DataGridView();
            dataGridView1.Size = Size;
            Controls.Add(dataGridView1);
        }

        public void Reload()
        {
            dataGridView1.Size = Size;
        }
    }
}
