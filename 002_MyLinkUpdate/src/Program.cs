/*
 * Starts the updater's Windows Forms message loop with the shared Form_MyLinkUpdate.Default
 * instance as the main window.
 */
using System;
using System.Windows.Forms;

namespace MyLink_Update
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(Form_MyLinkUpdate.Default);
        }
    }
}
