using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.CSharp;
using MyLink_Update;
using Xunit;

namespace Tests
{
    // The update server stand-in (stubs/UpdateServer/pack.py) serving a package that replaces data.txt.
    public class UpdateServer : IDisposable
    {
        public readonly string Site = Temp.Folder();
        public readonly int Port = Temp.FreePort();
        private readonly Process server;

        public UpdateServer()
        {
            string source = Temp.Folder();
            File.WriteAllText(Path.Combine(source, "data.txt"), "new");
            server = Process.Start(new ProcessStartInfo("python3", $"{Temp.Repo}/stubs/UpdateServer/pack.py {Site} --main {source}/data.txt --serve {Port}") { UseShellExecute = false });
            for (int i = 0; i < 100 && !Temp.Listening(Port); i++)
                Thread.Sleep(100);
            File.WriteAllText(Path.Combine(Site, "TeldaLor", "notzip.bin"), "not a zip");
        }

        public string Url => $"http://127.0.0.1:{Port}/";

        public void Dispose() => server.Kill();
    }

    static class Temp
    {
        public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        public static string Folder()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static bool Listening(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }
    }

    public class UpdateTests : IClassFixture<UpdateServer>
    {
        private readonly UpdateServer server;
        private readonly string folder = Temp.Folder();

        public UpdateTests(UpdateServer server)
        {
            this.server = server;
            File.WriteAllText(Path.Combine(folder, "data.txt"), "old");
        }

        [Fact]
        public void UpdaterReplacesFilesKeepsBackupAndRestartsMainProgram()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(bin, "*.dll").Concat(Directory.GetFiles(bin, "*.so")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            File.Copy(Path.Combine(bin, "SolleNor_Update.exe"), Path.Combine(folder, "SolleNor_Update.exe"));
            File.WriteAllText(Path.Combine(folder, "SolleNor_Update.exe.config"), File.ReadAllText(Path.Combine(Temp.Repo, "002_MyLinkUpdate/App.config"))
                .Replace("http://www.updates.example/download/pclink/MyLink/", server.Url));
            File.Copy(Path.Combine(server.Site, "TeldaLor", "update.xml"), Path.Combine(folder, "update.xml"));
            string marker = Path.Combine(folder, "started.txt");
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(folder, "GlucoCheck.exe") },
                "class P { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"\"); } }");
            Assert.Empty(compiled.Errors);

            var updater = Process.Start(new ProcessStartInfo("mono", "SolleNor_Update.exe") { WorkingDirectory = folder, UseShellExecute = false });
            Assert.True(updater.WaitForExit(60000));
            for (int i = 0; i < 100 && !File.Exists(marker); i++)
                Thread.Sleep(100);

            Assert.True(File.Exists(marker));
            Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "data.txt")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, Internet.BackupFolder, "data.txt")));
        }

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
            Assert.Equal(Internet.Status.Download_Failure, Download(url, "missing.zip", "00000000"));
            Assert.Equal(Internet.Status.Disconnection, Download($"http://127.0.0.1:{Temp.FreePort()}/", "SolleNor.zip", "00000000"));
            Assert.Equal(Internet.Status.ZipCRC32_failed, Download(url, "SolleNor.zip", "DEADBEEF"));
            string crc = Crc32.HashToUInt32(File.ReadAllBytes(Path.Combine(server.Site, "TeldaLor", "notzip.bin"))).ToString("X8");
            Assert.Equal(Internet.Status.Unzipfailed, Download(url, "notzip.bin", crc));
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "data.txt")));
            Assert.False(Directory.Exists(Path.Combine(folder, Internet.BackupFolder)));
        }

        [Fact]
        public void FileWithoutCrcIsAPlainDownload()
        {
            Assert.Equal(Internet.Status.Success, Download(server.Url + "TeldaLor/", "update.xml", ""));
            Assert.Contains("<Files>SolleNor.zip</Files>", File.ReadAllText(Path.Combine(folder, "update.xml")));
        }
    }
}
