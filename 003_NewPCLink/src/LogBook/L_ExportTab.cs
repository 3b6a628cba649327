// Placeholder (export choice tile and workbook writer, a later issue): only what L_Export calls.
using System;
using System.Data;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_ExportTab : UserControl
    {
        internal enum TabEnum { CSV, PDF, Logbook, Trend, Standard, Statistics, User, OneWeek, TwoWeek, OneMonth, ThreeMonth, All, Custom }
        internal enum ExportType { SaveFile, SendMail, Print }
        internal enum ExportStatus { Success, Fail, Cancel, FileIsOpen }

        internal delegate void DelegateClick(bool isActive);
        internal event DelegateClick TabChange;

        internal string fileName;

        internal L_ExportTab(TabEnum tab, bool isActive)
        {
        }

        internal void SetActivate() { throw new NotImplementedException(); }

        internal void SetUnActivate() { throw new NotImplementedException(); }

        internal void SetVisable() { throw new NotImplementedException(); }

        internal void SetnVisable() { throw new NotImplementedException(); }

        internal bool Typecheck() { throw new NotImplementedException(); }

        internal bool checkItem() { throw new NotImplementedException(); }

        internal ExportStatus setCSV(DataTable[] tables, string[] sheetNames, ExportType type, DateTime from, DateTime end) { throw new NotImplementedException(); }

        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
