// Stands in for the Outlook host (Microsoft.Office.Interop.Outlook): Display() writes the mail as an .eml file
// into the outbox folder named by OUTLOOK_OUTBOX (default: <temp>/outbox).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public interface Application
    {
        object CreateItem(OlItemType ItemType);
    }

    public class ApplicationClass : Application
    {
        public object CreateItem(OlItemType ItemType) { return new MailItemClass(); }
    }

    public class Attachment
    {
        public string FileName;
        public byte[] Data;
    }

    public class Attachments
    {
        internal List<Attachment> Items = new List<Attachment>();

        public Attachment Add(object Source)
        {
            // Source must be a file path here, because any other object fails the cast, and the
            // file is read whole at once; Outlook's Attachments.Add also accepts an Outlook item
            // as Source.
            string path = (string)Source;
            Attachment a = new Attachment { FileName = Path.GetFileName(path), Data = File.ReadAllBytes(path) };
            Items.Add(a);
            return a;
        }
    }

    public interface _MailItem
    {
        string To { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        Attachments Attachments { get; }
        void Display(object Modal);
    }

    public class MailItemClass : _MailItem
    {
        public string To { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public Attachments Attachments { get; } = new Attachments();

        /// <summary>
        /// Modal is ignored and no window appears; in Outlook, Display opens the item in an
        /// inspector window, which is modal when Modal is true.
        /// </summary>
        public void Display(object Modal)
        {
            string dir = Environment.GetEnvironmentVariable("OUTLOOK_OUTBOX");
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "outbox");
            Directory.CreateDirectory(dir);
            const string b = "----=_outbox";
            StringBuilder sb = new StringBuilder();
            sb.Append("To: " + To + "\r\nSubject: " + Subject + "\r\nMIME-Version: 1.0\r\n");
            sb.Append("Content-Type: multipart/mixed; boundary=\"" + b + "\"\r\n\r\n");
            sb.Append("--" + b + "\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" + Body + "\r\n");
            foreach (Attachment a in Attachments.Items)
                sb.Append("--" + b + "\r\nContent-Type: application/octet-stream; name=\"" + a.FileName + "\"\r\nContent-Transfer-Encoding: base64\r\n"
                    + "Content-Disposition: attachment; filename=\"" + a.FileName + "\"\r\n\r\n"
                    + Convert.ToBase64String(a.Data, Base64FormattingOptions.InsertLineBreaks) + "\r\n");
            sb.Append("--" + b + "--\r\n");
            File.WriteAllText(Path.Combine(dir, "mail_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".eml"), sb.ToString());
        }
    }
}
