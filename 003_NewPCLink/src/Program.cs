using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            MainForm._FontLight = new FontFamily("Arial");  // SoftwareDefined's fonts are built from it on first use
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(MainForm.Default);
        }
    }
}
