// One choice tile of the export page (format, item or period), drawn selected or not; the format tiles also write
// the .xlsx workbook, one sheet a table: into the Downloads folder to save it, into the temp folder to mail or print.
// Format and period tiles act as a radio choice (a click on the chosen one keeps it), item tiles toggle.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NewPCLink.General;
using OfficeOpenXml;

namespace NewPCLink.LogBook
{
    public class L_ExportTab : UserControl
    {
        /// <summary>
        /// OnClick treats every value from OneWeek on as a period, so the period entries must stay
        /// last.
        /// </summary>
        internal enum TabEnum { CSV, PDF, Logbook, Trend, Standard, Statistics, User, OneWeek, TwoWeek, OneMonth, ThreeMonth, All, Custom }
        internal enum ExportType { SaveFile, SendMail, Print }
        internal enum ExportStatus { Success, Fail, Cancel, FileIsOpen }

        internal delegate void DelegateClick(bool isActive);
        /// <summary>
        /// Raised after each click with the tile's new selected state.
        /// </summary>
        internal event DelegateClick TabChange;

        /// <summary>
        /// Set by setCSV: the bare base name for mail or print, and the full Downloads path when
        /// saving.
        /// </summary>
        internal string fileName;

        private TabEnum _tab;
        private bool _active;
        private Label lb_Text = new Label { AutoSize = false, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        internal L_ExportTab(TabEnum tab, bool isActive)
        {
            _tab = tab;
            Size = new Size(200, 50);
            Font = SoftwareDefined.font_L_18;
            Cursor = Cursors.Hand;
            Controls.Add(lb_Text);
            // The label covers the whole tile, so its clicks are forwarded to the tile's own
            // OnClick.
            lb_Text.Click += (s, e) => OnClick(e);
            Tag = new UI_info(this);
            setText();
            if (isActive) SetActivate(); else SetUnActivate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // CSV, PDF and every period tile stay selected when clicked again; item tiles flip. A
            // click on a selected Logbook tile clears it, while a click on a selected OneMonth
            // tile keeps it. TabChange is raised either way.
            bool radio = _tab == TabEnum.CSV || _tab == TabEnum.PDF || _tab >= TabEnum.OneWeek;
            if (radio || !_active) SetActivate(); else SetUnActivate();
            if (TabChange != null) TabChange(_active);
        }

        internal void SetActivate()
        {
            _active = true;
            BackColor = SoftwareDefined.color_SysBlack;
            lb_Text.ForeColor = SoftwareDefined.color_white;
        }

        internal void SetUnActivate()
        {
            _active = false;
            BackColor = SoftwareDefined.color_SFGray;
            lb_Text.ForeColor = SoftwareDefined.color_black;
        }

        internal void SetVisable() { Visible = true; }

        internal void SetnVisable() { Visible = false; }

        /// <summary>
        /// Returns the same selected state as checkItem.
        /// </summary>
        internal bool Typecheck() { return _active; }

        internal bool checkItem() { return _active; }

        internal ExportStatus setCSV(DataTable[] tables, string[] sheetNames, ExportType type, DateTime from, DateTime end)
        {
            // The name is the localised logbook word followed by the two dates in
            // yyyyMMdd-yyyyMMdd form.
            fileName = MainForm.rm.GetString("F_LogBook") + "_" + from.ToString("yyyyMMdd") + "-" + end.ToString("yyyyMMdd");
            // Mail and print write into the temp folder. SaveFile writes to Downloads and also
            // keeps the full path in fileName.
            string path = Path.GetTempPath() + fileName + ".xlsx";
            if (type == ExportType.SaveFile)
                path = fileName = Path.Combine(Public_Function.GetDownloadsPath(), fileName + ".xlsx");
            try
            {
                using (ExcelPackage package = new ExcelPackage())
                {
                    // sheetNames needs at least as many entries as tables, and sheet i gets table
                    // i.
                    for (int i = 0; i < tables.Length; i++)
                    {
                        ExcelWorksheet sheet = package.Workbook.Worksheets.Add(sheetNames[i]);
                        // Row 1 gets the column names and the data starts at A2.
                        sheet.Cells["A1"].LoadFromDataTable(tables[i], true);
                        sheet.Row(1).Style.Font.Bold = true;
                        // Autofit covers the header plus every row; for example, 3 rows and 8
                        // columns give A1:H4. A table with no columns is skipped because its range
                        // would be empty.
                        if (tables[i].Columns.Count > 0)
                            sheet.Cells[1, 1, tables[i].Rows.Count + 1, tables[i].Columns.Count].AutoFitColumns();
                    }
                    // The workbook is built in memory before the file is touched. An IOException
                    // while writing maps to FileIsOpen, and any other error during building or
                    // writing maps to Fail.
                    byte[] data = package.GetAsByteArray();
                    try
                    {
                        File.WriteAllBytes(path, data);
                    }
                    catch (IOException)
                    {
                        return ExportStatus.FileIsOpen;
                    }
                }
                return ExportStatus.Success;
            }
            catch (Exception)
            {
                return ExportStatus.Fail;
            }
        }

        internal void reloadSize()
        {
            setText();
            // Text is read again so a language change shows, and the font is rescaled from the one
            // stored in Tag.
            lb_Text.Font = Public_Function.getReFont(((UI_info)Tag).getFont());
        }

        private void setText()
        {
            switch (_tab)
            {
                case TabEnum.Logbook: lb_Text.Text = MainForm.rm.GetString("F_LogBook"); break;
                case TabEnum.User: lb_Text.Text = MainForm.rm.GetString("U_UserProfile"); break;
                case TabEnum.OneWeek: lb_Text.Text = MainForm.rm.GetString("S_DatePeriod_0"); break;
                case TabEnum.TwoWeek: lb_Text.Text = MainForm.rm.GetString("S_DatePeriod_1"); break;
                case TabEnum.OneMonth: lb_Text.Text = MainForm.rm.GetString("S_DatePeriod_2"); break;
                case TabEnum.ThreeMonth: lb_Text.Text = MainForm.rm.GetString("S_DatePeriod_3"); break;
                case TabEnum.Custom: lb_Text.Text = MainForm.rm.GetString("S_DatePeriod_4"); break;
                case TabEnum.All: lb_Text.Text = MainForm.rm.GetString("S_DatePeriod_5"); break;
                // CSV, PDF, Trend, Standard and Statistics use the key "L_Export_" plus the enum
                // name, for example "L_Export_Trend".
                default: lb_Text.Text = MainForm.rm.GetString("L_Export_" + _tab.ToString()); break;
            }
        }
    }
}
