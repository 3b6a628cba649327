/*
 * Uploads the current user's pending readings to a gateway address taken from the CloudURL table.
 * load fills the site list from that table and keeps the previously chosen row when it still
 * exists. Picking a site calls showURL, which updates _Order and the address box. Upload first
 * stores the edited address for the chosen row, then posts each pending reading and counts
 * acceptances and refusals. It then reloads the list and shows the result both in the status label
 * and in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using NewPCLink.General;
using NewPCLink.Properties;

namespace NewPCLink.Setting
{
    /// <summary>
    /// TeleHealth: the current user's readings not yet uploaded (getListNeedUpload) are posted one by one as XML to the
    /// gateway address chosen from the CloudURL rows. The gateway answers each with a CreateAccResult code; a reading
    /// it accepted (Success, or Duplicate when it has it already) is marked with ModifRecordisUpload and not sent again.
    /// </summary>
    public class ST_TeleHealth : UserControl
    {
        private Panel p_Cloud = new Panel();
        private Label l_Site = new Label(), l_URL = new Label(), l_Status = new Label();
        private UC_Combobox2 uC_Site = new UC_Combobox2();
        private TextBox tb_URL = new TextBox();
        private PictureBox pb_Upload = new PictureBox();
        /// <summary>
        /// The CloudURL table from the last load; showURL looks rows up in it.
        /// </summary>
        private DataTable _URLs;
        /// <summary>
        /// Key (URLOrder) of the chosen row; empty until the first load, and kept across later
        /// loads.
        /// </summary>
        private string _Order = string.Empty;

        public ST_TeleHealth()
        {
            Name = "ST_TeleHealth";
            Size = new Size(1890, 729);
            p_Cloud.BackColor = SoftwareDefined.color_white;
            p_Cloud.Size = new Size(1044, 350);
            p_Cloud.Location = new Point(212 + (Size.Width - p_Cloud.Size.Width - 212) / 2, 82);
            Label[] labels = { l_Site, l_URL, l_Status };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = false;
                labels[i].Font = SoftwareDefined.font_L_24;
                labels[i].ForeColor = SoftwareDefined.color_black;
                labels[i].TextAlign = ContentAlignment.MiddleLeft;
                labels[i].Location = new Point(40, 30 + i * 80);
                labels[i].Size = new Size(220, 48);
                p_Cloud.Controls.Add(labels[i]);
            }
            // The status row (y = 190) is widened after the loop, to 964 x 120, so longer result
            // messages fit.
            l_Status.Size = new Size(964, 120);
            uC_Site.Location = new Point(280, 30);
            uC_Site.Size = new Size(360, 48);
            uC_Site.BackColor = SoftwareDefined.color_white;
            uC_Site.setBackgroundImage(Resources.U_HeightWeight);
            uC_Site.setText_Color(SoftwareDefined.color_white);
            uC_Site.setFont(SoftwareDefined.font_L_18);
            uC_Site.select += showURL;
            tb_URL.Location = new Point(280, 110);
            tb_URL.Size = new Size(724, 48);
            tb_URL.Font = SoftwareDefined.font_L_18;
            tb_URL.BackColor = SoftwareDefined.color_SFGray;
            p_Cloud.Controls.Add(uC_Site);
            p_Cloud.Controls.Add(tb_URL);

            pb_Upload.Image = Resources.ST_ok_click;
            // The button has a fixed 240 px width with the image stretched to fit, unlike the
            // display page's natural-size OK.
            pb_Upload.Size = new Size(240, pb_Upload.Image.Height);
            pb_Upload.SizeMode = PictureBoxSizeMode.StretchImage;
            pb_Upload.Location = new Point(p_Cloud.Location.X + (p_Cloud.Size.Width - pb_Upload.Size.Width) / 2, p_Cloud.Bottom + 40);
            pb_Upload.Cursor = Cursors.Hand;
            pb_Upload.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, MainForm.rm.GetString("ST_Upload"), SoftwareDefined.font_B_18, pb_Upload.ClientRectangle,
                SoftwareDefined.color_black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            pb_Upload.Click += pb_Upload_Click;
            Controls.Add(p_Cloud);
            Controls.Add(pb_Upload);
            setLabel();
            // Design-size bounds of both levels of controls go into Tag for UI_info.reloadPage.
            foreach (Control c in Controls)
                c.Tag = new UI_info(c);
            foreach (Control c in p_Cloud.Controls)
                c.Tag = new UI_info(c);
        }

        private void setLabel()
        {
            l_Site.Text = MainForm.rm.GetString("ST_CloudSite");
            l_URL.Text = MainForm.rm.GetString("ST_CloudURL");
        }

        /// <summary>Lists the CloudURL rows; the chosen one stays chosen (at first the last row).</summary>
        internal void load()
        {
            setLabel();
            _URLs = MainForm._DBObj.QueryCloudURL();
            uC_Site.Clear_All_Item();
            // With no rows the list stays empty and _Order and the address box keep their previous
            // values.
            if (_URLs == null || _URLs.Rows.Count == 0)
                return;
            foreach (DataRow r in _URLs.Rows)
                uC_Site.addItem(r["URLName"].ToString(), r["URLOrder"].ToString());
            // An empty key is replaced by -1 so the filter expression stays well formed; if no row
            // matches, the last row is chosen. For example, with rows 1, 2 and 3 and _Order "", it
            // becomes "3".
            if (_URLs.Select("URLOrder = " + (_Order == string.Empty ? "-1" : _Order)).Length == 0)
                _Order = _URLs.Rows[_URLs.Rows.Count - 1]["URLOrder"].ToString();
            uC_Site.setSelect(_Order);
            showURL(_Order);
        }

        private void showURL(string key)
        {
            _Order = key;
            DataRow[] r = _URLs.Select("URLOrder = " + key);
            // An unmatched key clears the address box rather than leaving the old address in it.
            tb_URL.Text = r.Length > 0 ? r[0]["URL"].ToString() : string.Empty;
        }

        /// <summary>Stores the address shown for the chosen row, then uploads to it.</summary>
        private void pb_Upload_Click(object sender, EventArgs e)
        {
            string sURL = tb_URL.Text.Trim();
            // The trimmed address is stored before uploading, so it is kept even when the upload
            // fails.
            MainForm._DBObj.setCloudURL(_Order, sURL);
            List<stMRecords> list = MainForm._DBObj.getListNeedUpload(Settings.Default.UserNo);
            int sent = 0, refused = 0;
            // With nothing pending no request is made, and the result counts as Success.
            UploadStatus status = list.Count == 0 ? UploadStatus.Success : Upload(sURL, list, ref sent, ref refused);
            load();
            string msg;
            // An empty list is checked before the status, so it always produces the "nothing to
            // upload" message.
            if (list.Count == 0)
                msg = MainForm.rm.GetString("ST_NothingToUpload");
            else if (status == UploadStatus.NetworkError)
                msg = MainForm.rm.GetString("ST_NetworkError");
            else if (status == UploadStatus.Fail)
                msg = string.Format(MainForm.rm.GetString("ST_UploadFail"), refused, sent);
            else
                msg = string.Format(MainForm.rm.GetString("ST_UploadSuccess"), sent);
            l_Status.Text = msg;
            new G_Tick_MessageBox(msg, status == UploadStatus.Success, 1, false).ShowDialog();
        }

        /// <summary>Posts each reading; stops at the first network failure.</summary>
        private UploadStatus Upload(string sURL, List<stMRecords> list, ref int sent, ref int refused)
        {
            // A missing profile sends an empty UserID instead of stopping the upload.
            stUserProfile user = MainForm._DBObj.getUserProfile(Settings.Default.UserNo.ToString());
            using (WebClient web = new WebClient())
            {
                foreach (stMRecords r in list)
                {
                    XElement xml = new XElement("GatewayData",
                        new XElement("UserID", user == null ? "" : user.UserID),
                        new XElement("MeterSN", r.SN.Trim()),
                        new XElement("Date", r.mDate),
                        new XElement("Time", r.mTime),
                        new XElement("Type", r.iPara1Type),
                        new XElement("Value", r.Para1Value),
                        new XElement("ValueRange", r.ValueRange),
                        new XElement("Tag", r.MeterTag),
                        new XElement("Note", r.Notes));
                    CreateAccResult result;
                    try
                    {
                        // The content type and encoding are set before every post, so each request
                        // goes out as UTF-8 XML.
                        web.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                        web.Encoding = System.Text.Encoding.UTF8;
                        string reply = web.UploadString(sURL, xml.ToString());
                        byte code;
                        // The reply must be a number from 0 to 255 once trimmed; anything else
                        // becomes NoResult and is counted as refused.
                        result = byte.TryParse(reply.Trim(), out code) ? (CreateAccResult)code : CreateAccResult.NoResult;
                    }
                    catch (Exception)
                    {
                        // Any exception ends the whole upload; readings already marked stay
                        // marked, and the counts so far are kept but not shown.
                        return UploadStatus.NetworkError;
                    }
                    // A reading counts as sent only if the gateway accepted it and the local mark
                    // was also stored; otherwise it is counted as refused and stays pending.
                    if ((result == CreateAccResult.Success || result == CreateAccResult.Duplicate) && MainForm._DBObj.ModifRecordisUpload(r.RecNo))
                        sent++;
                    else
                        refused++;
                }
            }
            // A single refusal makes the whole run Fail, even when other readings went through.
            return refused == 0 ? UploadStatus.Success : UploadStatus.Fail;
        }

        internal void reloadSize()
        {
            // setLabel runs first, so the labels carry the current language's text when they are
            // rescaled.
            setLabel();
            UI_info.reloadPage(this, p_Cloud);
        }
    }
}
