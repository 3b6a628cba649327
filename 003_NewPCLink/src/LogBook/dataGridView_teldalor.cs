// Logbook grid column whose cells show a Bitmap value as an image and anything else as text.
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.Parameter
{
    /// <summary>
    /// Every cell of this column is an ImageCell, through the template.
    /// </summary>
    public class dataGridView_teldalor : DataGridViewTextBoxColumn
    {
        public dataGridView_teldalor()
        {
            this.CellTemplate = new ImageCell();
        }

        private class ImageCell : DataGridViewTextBoxCell
        {
            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                Image img = value as Image;
                // The base still paints the background, borders and selection. An image gets an
                // empty text, so nothing is written under it.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, img == null ? formattedValue : "", errorText, cellStyle, advancedBorderStyle, paintParts);
                if (img == null)
                    return;
                // The image keeps its own size and is vertically centred. It is horizontally
                // centred unless the style says MiddleRight or MiddleLeft, which inset it 2 px.
                // With a cell 100 wide and an image 16 wide, x = X + 42.
                int x = cellBounds.X + (cellBounds.Width - img.Width) / 2;
                if (cellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                    x = cellBounds.Right - img.Width - 2;
                else if (cellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft)
                    x = cellBounds.X + 2;
                graphics.DrawImage(img, x, cellBounds.Y + (cellBounds.Height - img.Height) / 2, img.Width, img.Height);
            }
        }
    }
}
