/*
 * Runs an update for GlucoCheck.exe in the executable's folder. The constructor loads the message
 * strings, then blocks until matching GlucoCheck processes have exited; Form1_Load then reads
 * update.xml and hands its single file/CRC32 pair to the Internet object for download. Progress
 * and completion come back through that object's events, and every status the completion switch
 * handles ends by starting GlucoCheck.exe again and closing this form. Errors go through ShowMsg,
 * which shows at most one warning box per run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
namespace MyLink_Update
{
    public partial class Form_MyLinkUpdate : Form
    {

        /// <summary>
        /// Its DownloadProgress and DownloadCompleted events are wired to this form in the
        /// constructor, before any download is started.
        /// </summary>
        private Internet webclient;
        /// <summary>
        /// Folder of the running updater: update.xml is read from it, downloads are saved to it and
        /// GlucoCheck.exe is started from it.
        /// </summary>
        private string sFilePath = Path.GetDirectoryName(Application.ExecutablePath);

        /// <summary>
        /// Set by the Cancel label so that a Download_Failure reported afterwards is closed quietly
        /// instead of shown as an error.
        /// </summary>
        private bool UserCancel = false;
        private static Form_MyLinkUpdate defaultInstance;
        public static Point iLocation;
        /// <summary>
        /// Seven strings indexed by the code below: 0 backup failure, 1 progress prefix, 2 to 4
        /// download, disconnection and unzip failures, 5 unreadable update.xml, 6 CRC32 failure.
        /// </summary>
        private string[] Language = new string[7];
        /// <summary>
        /// Latches after the first ShowMsg call so later calls show nothing.
        /// </summary>
        private bool bShowError = false;

        /// <summary>
        /// Creates one shared form on first access and returns that same instance on every later
        /// access.
        /// </summary>
        public static Form_MyLinkUpdate Default
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new Form_MyLinkUpdate();
                }
                return defaultInstance;
            }
        }

        public Form_MyLinkUpdate()
        {
            InitializeComponent();
            this.pictureBox3.Image = Properties.Resources.Update_icon;

            webclient = new Internet(Path.GetFileName(Application.ExecutablePath));
            webclient.DownloadProgress += Webclient_DownloadProgress;
            webclient.DownloadCompleted += Webclient_DownloadCompleted;

            string language = "en-US";

            System.Globalization.CultureInfo customCulture = new System.Globalization.CultureInfo(language, true);

            // Fixes both UI and formatting culture to en-US for this thread, whatever the
            // machine's settings are.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);           
            Thread.CurrentThread.CurrentCulture = customCulture;

            label2.Text = "";

            this.StartPosition = FormStartPosition.CenterScreen;

            // Stretches both labels across the full form width so their centred text is centred on
            // the window.
            label1.Location = new Point(0, label1.Location.Y);
            label1.Size = new System.Drawing.Size(this.Size.Width, label1.Size.Height);
            label2.Location = new Point(0, label2.Location.Y);
            label2.Size = new System.Drawing.Size(this.Size.Width, label2.Size.Height);

            iLocation = Location;

            LoadFile2MyLinkUpdate();

            // Blocks the constructor, and so the form's display, until every matching GlucoCheck
            // process has exited.
            checkMyLinkisClose();
        }


        private void checkMyLinkisClose()
        {
            // Each match is polled once a second, so the loop finishes only after all matches in
            // this snapshot have exited.
            foreach (Process pro in Process.GetProcesses())
            {
                try
                {
                    // Under Mono the process is named after the runtime; it has this folder's GlucoCheck.exe mapped.
                    if (pro.ProcessName == "GlucoCheck" || File.Exists("/proc/" + pro.Id + "/maps")
                        && File.ReadAllText("/proc/" + pro.Id + "/maps").Contains(Path.Combine(sFilePath, "GlucoCheck.exe")))
                    {
                        while (!pro.HasExited)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
                catch { }   // the process ended since the list was taken
            }
        }

        private void LoadFile2MyLinkUpdate()
        {
            // Expects one string per line, in the index order of Language.
            string Path_Language = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\MyUpdate_Language.txt";
            bool bLoadLanguage = false;
            int id = 0;
            if (File.Exists(Path_Language))
            {
                try
                {
                    using (StreamReader sr_Language = new StreamReader(Path_Language, Encoding.UTF8))
                    {
                        string sLine = "";
                        while ((sLine = sr_Language.ReadLine()) != null)
                        {
                            Language[id] = sLine;
                            id++;
                        }
                    }
                    // Reached only if every line fit: an eighth line throws on Language[7], the
                    // catch leaves bLoadLanguage false, and the built-in English strings below
                    // overwrite what was read.
                    bLoadLanguage = true;
                }
                catch { }
            }

            if (!bLoadLanguage)
            {
                Language[0] = "Software Update Failed.";
                Language[1] = "Download progress :";
                Language[2] = "Error #1";
                Language[3] = "Error #2";
                Language[4] = "Error #3";
                Language[5] = "Error #4";
                Language[6] = "Error #5";
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            List<string[]> download_list = new List<string[]>();

            if (Load_XML(ref download_list))
            {
                // The request URL is the UpdateBaseUrl setting followed by Application.CompanyName
                // and a slash; files go to sFilePath.
                webclient.downloadFile(Properties.Settings.Default.UpdateBaseUrl + Application.CompanyName + "/", download_list, sFilePath);
            }
            else
            {
                // Without a readable update.xml nothing is downloaded; the warning is shown and
                // GlucoCheck is relaunched.
                ShowMsg(Language[5]);
                openMyLink();
            }
        }

        /// <summary>
        /// Takes the text of the first child of SolleNor/Update/Files and SolleNor/Update/CRC32 as
        /// one {file, crc} pair; a missing file or node throws and becomes false.
        /// </summary>
        private bool Load_XML(ref List<string[]> download_list)
        {
            try
            {
                download_list.Clear();
                XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(sFilePath + @"\update.xml");
                string Files = doc.SelectSingleNode("SolleNor/Update/Files").ChildNodes[0].Value;
                string CRC32 = doc.SelectSingleNode("SolleNor/Update/CRC32").ChildNodes[0].Value;
                download_list.Add(new string[] { Files, CRC32 });
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void openMyLink()
        {
            Process.Start(Path.Combine(sFilePath, "GlucoCheck.exe"));
            this.Close();
        }

        /// <summary>
        /// Each listed status ends in openMyLink, so the updater relaunches GlucoCheck and closes
        /// after success or any listed failure; each failure shows its own Language entry first.
        /// </summary>
        private void Webclient_DownloadCompleted(Internet.Status _Status)
        {
            switch (_Status)
            {
                case Internet.Status.Success:
                    openMyLink();
                    break;
                case Internet.Status.Download_Failure:
                    if (!UserCancel)
                        ShowMsg(Language[2]);
                    openMyLink();
                    break;
                case Internet.Status.Disconnection:
                    ShowMsg(Language[3]);
                    openMyLink();
                    break;
                case Internet.Status.Unzipfailed:
                    ShowMsg(Language[4]);
                    openMyLink();
                    break;
                case Internet.Status.Backup_failed:
                    ShowMsg(Language[0]);
                    openMyLink();
                    break;
                case Internet.Status.ZipCRC32_failed:
                    ShowMsg(Language[6]);
                    openMyLink();
                    break;
            }
        }

        /// <summary>
        /// Hides the updater and blocks on a modal warning-style box (bType false, one line); only
        /// the first call per run shows anything.
        /// </summary>
        private void ShowMsg(string MSG)
        {
            if (bShowError)
                return;
            bShowError = true;
            G_Tick_MessageBox msgBox = new G_Tick_MessageBox(MSG, false, 1);
            msgBox.StartPosition = FormStartPosition.Manual;
            // Centres the box over the form: at the 855×496 design size and the 535×472 box it
            // sits 160 pixels right of and 12 pixels below the form's corner.
            msgBox.Location = new Point(this.Location.X + (this.Size.Width - msgBox.Size.Width) / 2, this.Location.Y + (this.Size.Height - msgBox.Size.Height) / 2);
            this.Hide();
            msgBox.ShowDialog();
        }

        private void Webclient_DownloadProgress(int _Progress)
        {
            // With the default strings, 42 percent reads "Download progress :42/100".
            label2.Text = Language[1] + _Progress + "/100";
        }


        private void Canel_Click(object sender, EventArgs e)
        {
            // Set before Cancel so the flag is already true by the time a failure status arrives.
            UserCancel = true;
            webclient.Cancel();
        }

        private void MSG(string sMsg)
        {
            label1.Text = sMsg;
        }
        
    }
}
