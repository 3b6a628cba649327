/*
 * Tests for the update flow that run the real programs end to end. A class fixture builds a
 * package in a temp folder, packs it into sites with pack.py and serves them over HTTP on a
 * loopback port. Each test copies built executables into its own temp folder, runs them under mono
 * and then polls the files they write (started.txt, forms.txt) to see what happened. All tests in
 * the class share the one server, and each test starts from a folder holding only a data.txt of
 * "old".
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Threading;
using Microsoft.CSharp;
using MyLink_Update;
using NewPCLink;
using Xunit;

namespace Tests
{
    // The update server stand-in (stubs/UpdateServer/pack.py) serving a main package with data.txt, a stand-in GlucoCheck.exe
    // (it appends data.txt of its folder to started.txt, after sleeping the milliseconds given) and a SolleNor_Update.exe.
    public class UpdateServer : IDisposable
    {
        /// <summary>
        /// Site is the root the server serves; Pack puts each extra site in a subfolder of it. Port
        /// is free only at the moment FreePort asks.
        /// </summary>
        public readonly string Site = Temp.Folder();
        public readonly int Port = Temp.FreePort();
        /// <summary>
        /// Holds the files that go into the main package and also Host.exe, which StartProgram
        /// copies from here.
        /// </summary>
        public readonly string Package = Temp.Folder();
        private readonly Process server;

        public UpdateServer()
        {
            // "new" lets the tests tell installed files apart from the "old" data.txt that each
            // test folder starts with.
            File.WriteAllText(Path.Combine(Package, "data.txt"), "new");
            // Its text differs from the built updater, so a byte comparison shows whether the
            // running updater replaced its own exe.
            File.WriteAllText(Path.Combine(Package, "SolleNor_Update.exe"), "not the running updater");
            // The compiled program sleeps for the milliseconds in its first argument, if one is
            // given, then appends its folder's data.txt and a newline to started.txt. Each run
            // therefore adds one line naming the data.txt it saw.
            Temp.Compile(Path.Combine(Package, "GlucoCheck.exe"), "class P { static void Main(string[] a) { string dir = System.AppDomain.CurrentDomain.BaseDirectory; " +
                "if (a.Length > 0) System.Threading.Thread.Sleep(int.Parse(a[0])); System.IO.File.AppendAllText(dir + \"started.txt\", System.IO.File.ReadAllText(dir + \"data.txt\") + \"\\n\"); } }");
            // Host.exe runs the program in a second application domain configured by a[0] +
            // ".config". Its watcher thread checks every 200 ms, logs each new form's type name
            // and control texts to forms.txt, and sets the update form's DialogResult to a[1]
            // parsed as DialogResult.
            Temp.Compile(Path.Combine(Package, "Host.exe"), Host, "System.dll", "System.Windows.Forms.dll");
            File.WriteAllText(Path.Combine(Package, "updater.txt"), "new updater");
            Pack("newer", $"--main-version 9.0.0.0 --main {Main} --updater-version 9.0.0.0 --updater {Package}/updater.txt");
            Pack("older", $"--main-version 0.9.0.0 --main {Main}");
            // The server packs Site with the main files and serves it on Port.
            server = Process.Start(new ProcessStartInfo("python3", $"{Temp.Repo}/stubs/UpdateServer/pack.py {Site} --main {Main} --serve {Port}") { UseShellExecute = false });
            // Polls up to 100 times at 100 ms, about 10 seconds. It does not fail if the port
            // never opens; the tests fail later instead.
            for (int i = 0; i < 100 && !Temp.Listening(Port); i++)
                Thread.Sleep(100);
            // Not a zip, so a download that passes its CRC check can only fail when it is
            // unzipped.
            File.WriteAllText(Path.Combine(Site, "TeldaLor", "notzip.bin"), "not a zip");
        }

        // Runs GlucoCheck.exe (args[0]) in an application domain of its own as `mono GlucoCheck.exe` runs it (its command line
        // names GlucoCheck.exe), writes each form it opens with the texts on it to forms.txt and answers the update offer with args[1].
        const string Host = @"using System; using System.IO; using System.Threading; using System.Windows.Forms;
            public static class Host {
                [STAThread] static void Main(string[] a) {
                    AppDomain d = AppDomain.CreateDomain(""GlucoCheck"", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = a[0] + "".config"" });
                    d.SetData(""answer"", a[1]);
                    d.DoCallBack(Watch);
                    d.ExecuteAssembly(a[0]);
                }
                static void Watch() {
                    DialogResult answer = (DialogResult)Enum.Parse(typeof(DialogResult), (string)AppDomain.CurrentDomain.GetData(""answer""));
                    var seen = new System.Collections.Generic.List<Form>();
                    new Thread(() => { for (;;) { Thread.Sleep(200); try {
                        Form[] forms = new Form[Application.OpenForms.Count];
                        ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
                        foreach (Form f in forms) if (!seen.Contains(f)) { seen.Add(f); f.BeginInvoke((MethodInvoker)(() => {
                            string text = f.GetType().Name;
                            foreach (Control c in f.Controls) text += "" "" + c.Text;
                            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ""forms.txt""), text + ""\n"");
                            if (f.GetType().Name == ""UP_Form_checkVer"") f.DialogResult = answer; })); }
                    } catch { } } }) { IsBackground = true }.Start();
                }
            }";

        /// <summary>
        /// Space-separated full paths passed to pack.py --main; Host.exe and updater.txt are left
        /// out of the package.
        /// </summary>
        public string Main => string.Join(" ", new[] { "data.txt", "SolleNor_Update.exe", "GlucoCheck.exe" }.Select(f => Path.Combine(Package, f)));

        /// <summary>
        /// Ends with a slash so that Pack and the tests can append a subfolder name directly.
        /// </summary>
        public string Url => $"http://127.0.0.1:{Port}/";

        // Another site under Url + name + "/", packed with the given pack.py arguments.
        public string Pack(string name, string args)
        {
            // Waits for pack.py to exit, so the site exists before its URL is returned.
            Process.Start(new ProcessStartInfo("python3", $"{Temp.Repo}/stubs/UpdateServer/pack.py {Site}/{name} {args}") { UseShellExecute = false }).WaitForExit();
            return Url + name + "/";
        }

        /// <summary>
        /// Only stops the server; the temp folders stay on disk.
        /// </summary>
        public void Dispose() => server.Kill();
    }

    static class Temp
    {
        /// <summary>
        /// Four levels up from the test output folder, e.g. tests/bin/Debug/net48/ → Debug → bin →
        /// tests → repository root.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        public static string Folder()
        {
            // The "N" format gives 32 hex digits without hyphens, so each call makes a new, empty
            // folder.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static void Compile(string exe, string source, params string[] references)
        {
            var parameters = new CompilerParameters(references) { GenerateExecutable = true, OutputAssembly = exe };
            // The Errors collection holds warnings as well as errors, so either one fails the
            // fixture.
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source).Errors);
        }

        public static void CopyDirectory(string from, string to)
        {
            // Directories are created first so that every File.Copy has a target folder; paths are
            // mapped by replacing the from prefix with to.
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to), true);
        }

        // Waits until file holds text; returns what it holds.
        public static string WaitFor(string file, string text, int seconds)
        {
            // Checks every 100 ms, up to seconds × 10 times. It returns whether or not the text
            // appeared, and returns "" if the file never exists, so callers assert on the result.
            for (int i = 0; i < seconds * 10 && !(File.Exists(file) && File.ReadAllText(file).Contains(text)); i++)
                Thread.Sleep(100);
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped before returning,
            // so nothing listens there unless someone binds it later.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static bool Listening(int port)
        {
            // The connect succeeds only when something accepts on the port; a refused connection
            // throws SocketException.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }
    }

    /// <summary>
    /// xUnit shares one UpdateServer across the class but builds a new instance for each test, so
    /// each test gets a fresh folder.
    /// </summary>
    public class UpdateTests : IClassFixture<UpdateServer>
    {
        private readonly UpdateServer server;
        private readonly string folder = Temp.Folder();

        public UpdateTests(UpdateServer server)
        {
            this.server = server;
            File.WriteAllText(Path.Combine(folder, "data.txt"), "old");
        }

        // The updater as 003 starts it, while the main program still runs (`mono GlucoCheck.exe`): it waits for it to end,
        // installs the package except its own exe, keeps a backup and starts the new GlucoCheck.exe in its folder.
        [Fact]
        public void UpdaterWaitsForMainProgramThenInstallsAndRestartsIt()
        {
            // The updater needs the assemblies and native libraries from the test output folder
            // beside it in order to run from folder.
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(bin, "*.dll").Concat(Directory.GetFiles(bin, "*.so")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            File.Copy(Path.Combine(bin, "SolleNor_Update.exe"), Path.Combine(folder, "SolleNor_Update.exe"));
            // The repository's App.config with its download address swapped for the local
            // server's.
            File.WriteAllText(Path.Combine(folder, "SolleNor_Update.exe.config"), File.ReadAllText(Path.Combine(Temp.Repo, "002_MyLinkUpdate/App.config"))
                .Replace("https://www.updates.example/download/pclink/MyLink/", server.Url));
            File.Copy(Path.Combine(server.Site, "TeldaLor", "update.xml"), Path.Combine(folder, "update.xml"));
            File.Copy(Path.Combine(server.Package, "GlucoCheck.exe"), Path.Combine(folder, "GlucoCheck.exe"));

            // The stub sleeps 3000 ms, so it is still running when the updater starts. It then
            // writes "old", because the updater has to wait for it before installing. The
            // GlucoCheck.exe the updater starts afterwards writes "new", giving "old\nnew\n".
            var running = Process.Start(new ProcessStartInfo("mono", "GlucoCheck.exe 3000") { WorkingDirectory = folder, UseShellExecute = false });
            var updater = Process.Start(new ProcessStartInfo("mono", "SolleNor_Update.exe") { WorkingDirectory = folder, UseShellExecute = false });
            Assert.True(updater.WaitForExit(60000));
            string started = Path.Combine(folder, "started.txt");
            // Up to about 10 seconds for the second line, written by the restarted program.
            for (int i = 0; i < 100 && (!File.Exists(started) || File.ReadLines(started).Count() < 2); i++)
                Thread.Sleep(100);

            Assert.Equal("old\nnew\n", File.ReadAllText(started));
            // The updater's own exe must still be the built one, not the package's text file.
            Assert.Equal(File.ReadAllBytes(Path.Combine(bin, "SolleNor_Update.exe")), File.ReadAllBytes(Path.Combine(folder, "SolleNor_Update.exe")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, Internet.BackupFolder, "data.txt")));
        }

        /// <summary>
        /// Runs one download of a single [file, crc] pair into folder and returns the status passed
        /// to DownloadCompleted. The initial Success is only a default, and waiting more than 30 s
        /// fails the test.
        /// </summary>
        private Internet.Status Download(string url, string file, string crc)
        {
            var done = new ManualResetEventSlim();
            Internet.Status status = Internet.Status.Success;
            var internet = new Internet("SolleNor_Update.exe");
            internet.DownloadCompleted += s => { status = s; done.Set(); };
            internet.downloadFile(url, new List<string[]> { new[] { file, crc } }, folder);
            Assert.True(done.Wait(30000));
            return status;
        }

        [Fact]
        public void FailuresEndInTheirStatusAndChangeNothing()
        {
            string url = server.Url + "TeldaLor/";
            // Four failures in turn: a file missing on the server, a port with nothing listening,
            // a wrong CRC, and a correct CRC on a file that is not a zip.
            Assert.Equal(Internet.Status.Download_Failure, Download(url, "missing.zip", "00000000"));
            Assert.Equal(Internet.Status.Disconnection, Download($"http://127.0.0.1:{Temp.FreePort()}/", "SolleNor.zip", "00000000"));
            Assert.Equal(Internet.Status.ZipCRC32_failed, Download(url, "SolleNor.zip", "DEADBEEF"));
            // CRC-32 of the served bytes as 8 uppercase hex digits, so only the unzip step can
            // fail.
            string crc = Crc32.HashToUInt32(File.ReadAllBytes(Path.Combine(server.Site, "TeldaLor", "notzip.bin"))).ToString("X8");
            Assert.Equal(Internet.Status.Unzipfailed, Download(url, "notzip.bin", crc));
            // No failure may touch the installed files or create a backup.
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "data.txt")));
            Assert.False(Directory.Exists(Path.Combine(folder, Internet.BackupFolder)));
        }

        // A copy of the built main program in dir whose update settings point at url, started by Host.exe answering the offer.
        private Process StartProgram(string dir, string url, string answer)
        {
            // Trimming the slash makes GetDirectoryName return the configuration folder. For
            // example, …/bin/Debug/net48/ gives "Debug", so the main program comes from the same
            // configuration as the tests.
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            Temp.CopyDirectory(Path.Combine(Temp.Repo, "003_NewPCLink", "bin", Path.GetFileName(Path.GetDirectoryName(bin)), "net48"), dir);
            // Both config files carry production addresses; each is replaced by url.
            foreach (string config in new[] { "GlucoCheck.exe.config", "SolleNor_Update.exe.config" })
                File.WriteAllText(Path.Combine(dir, config), File.ReadAllText(Path.Combine(dir, config))
                    .Replace("https://www.vendor-downloads.example/download/pclink/MyLink/", url).Replace("https://www.updates.example/download/pclink/MyLink/", url));
            File.Copy(Path.Combine(server.Package, "Host.exe"), Path.Combine(dir, "Host.exe"));
            var start = new ProcessStartInfo("mono", "Host.exe GlucoCheck.exe " + answer) { WorkingDirectory = dir, UseShellExecute = false };
            // A new HOME for each run, so settings a program saves under the user's home cannot
            // carry over between runs.
            start.EnvironmentVariables["HOME"] = Temp.Folder();
            return Process.Start(start);
        }

        // The server has a newer updater and a newer program: the main program updates the updater, offers the new version
        // (current and new), and Yes closes it and hands over to the updater, which installs the package and starts GlucoCheck.exe.
        [Fact]
        public void NewerVersion_YesHandsOverToTheUpdater()
        {
            var program = StartProgram(folder, server.Url + "newer/", "Yes");
            // Waits up to 120 s for the restarted GlucoCheck.exe to write "new".
            string started = Temp.WaitFor(Path.Combine(folder, "started.txt"), "new", 120);

            Assert.True(program.WaitForExit(10000));
            Assert.Contains("UP_Form_checkVer Version 9.0.0.0 is available (installed: 1.0.0.0).", File.ReadAllText(Path.Combine(folder, "forms.txt")));
            // The main program must have replaced updater.txt before handing over.
            Assert.Equal("new updater", File.ReadAllText(Path.Combine(folder, "updater.txt")));
            // The second line of the file the main program leaves for the updater must be the
            // localized AU_Download_progress string.
            Assert.Equal(new ResourceManager("NewPCLink.LocalResource.Teldalor", typeof(MainForm).Assembly).GetString("AU_Download_progress"),
                File.ReadAllLines(Path.Combine(folder, "MyUpdate_Language.txt"))[1]);
            // A single line, because only the installed GlucoCheck.exe writes started.txt; the
            // built program run by Host.exe does not.
            Assert.Equal("new\n", started);
            Assert.True(File.Exists(Path.Combine(folder, Internet.BackupFolder, "GlucoCheck.exe")));
        }

        // "Later" leaves the main program running and its files as they were.
        [Fact]
        public void NewerVersion_NoLeavesEverythingAsItWas()
        {
            var program = StartProgram(folder, server.Url + "newer/", "No");
            // Wait for the offer, then allow 2 s in which "No" would have closed the program. Kill
            // comes before the asserts, so a failed assert does not leave the process running.
            Assert.Contains("UP_Form_checkVer", Temp.WaitFor(Path.Combine(folder, "forms.txt"), "UP_Form_checkVer", 60));
            Thread.Sleep(2000);
            bool running = !program.HasExited;
            program.Kill();

            Assert.True(running);
            // Neither the language file nor the package zip may appear after "No".
            Assert.False(File.Exists(Path.Combine(folder, "MyUpdate_Language.txt")) || File.Exists(Path.Combine(folder, "SolleNor.zip")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "data.txt")));
        }

        // An older version on the server, or no server: the program starts and says nothing.
        [Fact]
        public void OlderVersionOrNoServer_NothingOffered()
        {
            // An older version on the server, then a port with no server at all.
            foreach (string url in new[] { server.Url + "older/", $"http://127.0.0.1:{Temp.FreePort()}/" })
            {
                string dir = Temp.Folder();
                var program = StartProgram(dir, url, "Yes");
                // Waits for MainForm, then 3 s more so that any update form has time to appear.
                Temp.WaitFor(Path.Combine(dir, "forms.txt"), "MainForm", 60);
                Thread.Sleep(3000);
                bool running = !program.HasExited;
                program.Kill();

                Assert.True(running);
                // The first word of each forms.txt line is the form's type name, so MainForm must
                // be the only form opened.
                Assert.Equal(new[] { "MainForm" }, File.ReadAllLines(Path.Combine(dir, "forms.txt")).Select(line => line.Split(' ')[0]));
            }
        }

        // Compare_Ver(server, local): true when the server's version is newer, compared part by part as numbers over the
        // server's parts; missing parts count as 0.
        [Theory]
        [InlineData("10.0", "9.9", true)]
        [InlineData("0.9.9.9", "1.0.0.0", false)]
        [InlineData("1.0", "1.0.5.0", false)]
        public void CompareVer_ServerNewer(string serverVersion, string localVersion, bool newer)
        {
            // A private instance method, reached through reflection.
            var compare = typeof(MainForm).GetMethod("Compare_Ver", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(newer, compare.Invoke(System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MainForm)), new object[] { serverVersion.Split('.'), localVersion.Split('.') }));
        }
    }
}
