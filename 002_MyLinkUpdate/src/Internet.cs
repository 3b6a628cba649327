/*
 * Runs a sequential download queue. downloadFile stores the base URL and folder and queues the
 * entries; Next starts one WebClient download at a time; the completion handler then installs the
 * file and chains to Next, or ends the run through Finish. Entry [0] is the relative name, used
 * both after the base URL and under the folder, and entry [1] is the expected CRC32 or empty. The
 * queue, the current entry and the client are shared fields, so a second downloadFile call during
 * a run replaces them. Each run ends with one DownloadCompleted, carrying Success or the first
 * failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Net;

namespace MyLink_Update
{
    // Downloads files from the update server. A file given with a CRC32 is an update package: its CRC32 is checked,
    // the files it replaces are backed up into SolleNorUpdate_backup, and it is unzipped over the folder.
    // The events are raised on the thread that called downloadFile (the UI thread of the caller's form).
    public class Internet
    {
        public enum Status { Success, Download_Failure, Disconnection, Unzipfailed, Backup_failed, ZipCRC32_failed }

        public delegate void DownloadProgressEventHandler(int _Progress);
        public delegate void DownloadCompletedEventHandler(Status _Status);

        public event DownloadProgressEventHandler DownloadProgress;
        public event DownloadCompletedEventHandler DownloadCompleted;

        public const string BackupFolder = "SolleNorUpdate_backup";

        private readonly string sSkipFile;
        private WebClient client;
        private Queue<string[]> pending;
        private string[] current;
        private string sBaseUrl;
        private string sFolder;

        // sSkipFile: a file of the package that is not written (the running program itself).
        public Internet(string sSkipFile)
        {
            this.sSkipFile = sSkipFile;
        }

        public void downloadFile(string baseUrl, List<string[]> files, string folder)
        {
            sBaseUrl = baseUrl;
            sFolder = folder;
            pending = new Queue<string[]>(files);
            Next();
        }

        public void Cancel()
        {
            // This only has an effect while a download is running; the completion handler then
            // reports Download_Failure.
            if (client != null)
                client.CancelAsync();
        }

        private void Next()
        {
            // An empty file list reports Success at once, still inside downloadFile.
            if (pending.Count == 0)
            {
                Finish(Status.Success);
                return;
            }
            current = pending.Dequeue();
            // A fresh client is made for each file and disposed in the completion handler.
            client = new WebClient();
            client.DownloadProgressChanged += (s, e) => DownloadProgress?.Invoke(e.ProgressPercentage);
            client.DownloadFileCompleted += Client_DownloadFileCompleted;
            client.DownloadFileAsync(new Uri(sBaseUrl + current[0]), Path.Combine(sFolder, current[0]));
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The client is cleared first, so a Cancel after this point does nothing.
            client.Dispose();
            client = null;
            if (e.Cancelled)
                Finish(Status.Download_Failure);
            else if (e.Error != null)
                Finish(e.Error is WebException we && we.Status != WebExceptionStatus.ProtocolError ? Status.Disconnection : Status.Download_Failure);
            else
            {
                Status status = string.IsNullOrEmpty(current[1]) ? Status.Success : Install(Path.Combine(sFolder, current[0]), current[1]);
                if (status == Status.Success)
                    Next();
                else
                    Finish(status);
            }
        }

        private void Finish(Status status)
        {
            // Clearing the queue stops any further files; files already installed stay in place.
            pending.Clear();
            DownloadCompleted?.Invoke(status);
        }

        private Status Install(string zipPath, string crc32)
        {
            // The CRC32 of the whole zip is formatted as 8 hex digits and compared, ignoring case,
            // with the trimmed expected value, so " 1a2b3c4d" matches 1A2B3C4D.
            if (!string.Equals(Crc32.HashToUInt32(File.ReadAllBytes(zipPath)).ToString("X8"), crc32.Trim(), StringComparison.OrdinalIgnoreCase))
                return Status.ZipCRC32_failed;

            ZipArchive zip;
            try
            {
                zip = ZipFile.OpenRead(zipPath);
            }
            catch
            {
                return Status.Unzipfailed;
            }
            using (zip)
            {
                // Directory entries have an empty Name and are skipped. The skip file is matched
                // by file name alone, in any folder of the zip.
                List<ZipArchiveEntry> entries = zip.Entries.Where(en => en.Name != "" && !string.Equals(en.Name, sSkipFile, StringComparison.OrdinalIgnoreCase)).ToList();
                try
                {
                    // Every backup is taken before any extraction, so a failed backup leaves the
                    // folder unchanged. An existing backup copy is overwritten.
                    foreach (ZipArchiveEntry entry in entries)
                    {
                        string target = Path.Combine(sFolder, entry.FullName);
                        if (File.Exists(target))
                        {
                            string backup = Path.Combine(sFolder, BackupFolder, entry.FullName);
                            Directory.CreateDirectory(Path.GetDirectoryName(backup));
                            File.Copy(target, backup, true);
                        }
                    }
                }
                catch
                {
                    return Status.Backup_failed;
                }
                try
                {
                    // Extraction overwrites the targets. A failure partway leaves the earlier
                    // entries replaced, and their old copies stay in the backup folder.
                    foreach (ZipArchiveEntry entry in entries)
                    {
                        string target = Path.Combine(sFolder, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
                catch
                {
                    return Status.Unzipfailed;
                }
            }
            return Status.Success;
        }
    }
}
