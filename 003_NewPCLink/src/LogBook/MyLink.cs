// The PDF report of the export page (PDFsharp): user profile, logbook of the date range, statistics and the trend and
// standard-day charts from L_DataSet, written to <temp>/<fileName>.pdf; shown (silent = false) as a window naming it.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;

namespace NewPCLink.LogBook
{
    /// <summary>
    /// Builds the whole PDF in its constructor. Sections are drawn top to bottom on A4 pages, with
    /// _y as the running vertical position, and newPage starts another page whenever _y passes 800
    /// points.
    /// </summary>
    public class MyLink : Form
    {
        internal string fileName;

        private PdfDocument _doc = new PdfDocument();
        private XGraphics _gfx;
        private double _y;
        private XFont _font = new XFont("Arial", 8), _bold = new XFont("Arial", 10, XFontStyleEx.Bold), _title = new XFont("Arial", 16, XFontStyleEx.Bold);

        /// <summary>
        /// Runs once per type and keeps a resolver that is already set.
        /// </summary>
        static MyLink()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FailsafeFontResolver();
        }

        internal MyLink(L_DataSet ds, bool silent)
        {
            fileName = MainForm.rm.GetString("F_LogBook") + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            // newPage must come first, because every drawing call needs _gfx.
            newPage();
            _gfx.DrawString(MainForm.rm.GetString("F_LogBook"), _title, XBrushes.Black, 40, _y);
            _y += 24;
            foreach (DataRow row in ds.ds_CustomRange.Rows)
                line(_bold, 40, row[0].ToString());
            // These headers are already text, so keys stays false; the later tables pass resource
            // keys.
            if (ds.ds_UserProfile.Rows.Count > 0)
                table(MainForm.rm.GetString("U_UserProfile"), ds.ds_UserProfile, new[] { ds.ds_UserProfile.NameColumn.Caption, MainForm.rm.GetString("U_basic_Birthday"), MainForm.rm.GetString("U_basic_Height"), MainForm.rm.GetString("U_basic_Weight"), MainForm.rm.GetString("U_basic_Gender"), MainForm.rm.GetString("L_Comments") });
            if (ds.ds_LogBook.Rows.Count > 0)
                table(MainForm.rm.GetString("F_LogBook"), ds.ds_LogBook, new[] { "H_Date", "H_Time", "H_Category", "H_Value", "ST_Unit", "L_Marker", "L_Medicine", "L_Comments" }, true);
            if (ds.ds_Statistics_BP.Rows.Count > 0)
                table(MainForm.rm.GetString("L_Export_Statistics"), ds.ds_Statistics_BP, new[] { "S_BG", "S_All", "S_Gen", "L_AC", "L_PC", "L_Fasting", "S_Exercise", "L_BedTime" }, true);
            images(MainForm.rm.GetString("L_Export_Trend"), ds.ds_Trend);
            images(MainForm.rm.GetString("L_Export_Standard"), ds.ds_StandardDay);
            // The last page's graphics are released before the document is saved.
            _gfx.Dispose();
            // GetTempPath ends with a directory separator, so plain concatenation gives a valid
            // path.
            string path = Path.GetTempPath() + fileName + ".pdf";
            _doc.Save(path);
            if (!silent)
            {
                Text = fileName;
                Controls.Add(new Label { Text = path, AutoSize = true, Location = new Point(20, 20) });
                ClientSize = new Size(600, 60);
            }
        }

        private void newPage()
        {
            // Releases the previous page's graphics before drawing moves to the new page.
            if (_gfx != null)
                _gfx.Dispose();
            // PDFsharp reads the current region for a new page, which a neutral culture (MainForm.APPLang "en") has not.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture is swapped only around AddPage and restored at once, so
            // formatting elsewhere is unchanged.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(culture.Name);
            PdfPage page = _doc.AddPage();
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            // A4 is 595 x 842 points. Content runs from x 40 over 515 points and breaks near 800.
            page.Size = PdfSharp.PageSize.A4;
            _gfx = XGraphics.FromPdfPage(page);
            _y = 50;
        }

        private void line(XFont font, double x, string text)
        {
            if (_y > 800)
                newPage();
            _gfx.DrawString(text, font, XBrushes.Black, x, _y);
            // Advances by the font's line height plus 4 points, after a page break if the cursor
            // is past 800.
            _y += font.Height + 4;
        }

        // A table of the non-empty columns, its headers (resource keys when keys is set) over its rows, lines of a cell one under another.
        private void table(string title, DataTable dt, string[] headers, bool keys = false)
        {
            _y += 10;
            line(_bold, 40, title);
            // Counts columns up to the last one holding non-blank text in any row. Text at 0 and 2
            // in one row and at 4 in another gives 5. Each row scans only beyond the count found
            // so far.
            int columns = 0;
            foreach (DataRow row in dt.Rows)
                for (int i = columns; i < dt.Columns.Count; i++)
                    if (row[i].ToString().Trim() != "")
                        columns = i + 1;
            // When headers are given, they fix the column count instead.
            if (headers != null)
                columns = headers.Length;
            // Columns get equal widths over 515 points: eight columns get 64.375 each, with 4
            // points left between cells.
            double width = 515.0 / Math.Max(1, columns);
            if (headers != null)
            {
                for (int i = 0; i < columns; i++)
                    _gfx.DrawString(keys ? MainForm.rm.GetString(headers[i]) : headers[i], _bold, XBrushes.Black, new XRect(40 + i * width, _y - 10, width - 4, 14), XStringFormats.TopLeft);
                _y += 16;
            }
            foreach (DataRow row in dt.Rows)
            {
                // Pages break only between rows, and the headers are not repeated on the new page.
                if (_y > 800)
                    newPage();
                int lines = 1;
                for (int i = 0; i < columns; i++)
                {
                    // Cell text splits on newlines into 11-point lines, and the row advances by
                    // its tallest cell. Three lines give 11 * 3 + 3 = 36.
                    string[] cell = row[i].ToString().Split('\n');
                    lines = Math.Max(lines, cell.Length);
                    for (int l = 0; l < cell.Length; l++)
                        _gfx.DrawString(cell[l], _font, XBrushes.Black, new XRect(40 + i * width, _y - 8 + l * 11, width - 4, 11), XStringFormats.TopLeft);
                }
                _y += 11 * lines + 3;
            }
        }

        private void images(string title, DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                // Column 0 holds encoded image bytes. Each image is scaled to 515 points wide, so
                // 1000 x 500 pixels become 257.5 high. It moves to a new page when the image plus
                // 20 points would pass 800.
                using (XImage img = XImage.FromStream(new MemoryStream((byte[])row[0])))
                {
                    double h = 515.0 * img.PixelHeight / Math.Max(1, img.PixelWidth);
                    if (_y + h + 20 > 800)
                        newPage();
                    // The title is repeated above every image of the table.
                    line(_bold, 40, title);
                    _gfx.DrawImage(img, 40, _y, 515, h);
                    _y += h + 10;
                }
            }
        }
    }
}
