/*
 * Lays out a three-step instruction panel and imports meter records from a CSV file the user
 * picks. The constructor positions and styles the labels, then records each control's layout in
 * its Tag so reloadSize can rescale from those saved values. Clicking the step-three icon reads
 * the file into a DataTable with OpenCSV, checks the headers, the app version and the required
 * fields, and converts each row into an stMRecords. If the whole file passes, the records are
 * inserted through MainForm._DBObj and GoHome is raised; any failure shows a format-error dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using NewPCLink.General;
using NewPCLink.Properties;
namespace NewPCLink.Setting
{
    public partial class ST_Manual : UserControl
    {
        public ST_Manual()
        {
            InitializeComponent();
            // setTotal must run before saveUISize, because saveUISize snapshots the positions
            // setTotal computes and reloadSize later rescales from that snapshot.
            setTotal();
            saveUISize();
        }

        private void setTotal()
        {

            // Rows sit 100 pixels apart from a top of 30, so the three rows land at y = 30, 130
            // and 230. Step titles go at x = 16 and their text at x = 148.
            int height = 30;
            int gap = 100;


            labeltype(l_StepOne, MainForm.rm.GetString("ST_Step1"), SoftwareDefined.font_L_24, SoftwareDefined.color_black, 16, height);

            labeltype(l_StepTwo, MainForm.rm.GetString("ST_Step2"), SoftwareDefined.font_L_24, SoftwareDefined.color_black, 16, height + gap);

            labeltype(l_StepThree, MainForm.rm.GetString("ST_Step3"), SoftwareDefined.font_L_24, SoftwareDefined.color_black, 16, height + 2 * gap);

            labeltype(l_Download, MainForm.rm.GetString("ST_Step1Text"), SoftwareDefined.font_L_24, SoftwareDefined.color_black, 148, height);

            labeltype(l_Select, MainForm.rm.GetString("ST_Step2Text"), SoftwareDefined.font_L_24, SoftwareDefined.color_black, 148, height + gap);

            labeltype(l_Step3Content, MainForm.rm.GetString("ST_Step3Text"), SoftwareDefined.font_L_24, SoftwareDefined.color_black, 148, height + 2 * gap);

            pb_StepThree.Image = Resources.ST_import_icon;
            pb_StepThree.Size = new Size(pb_StepThree.Image.Size.Width, pb_StepThree.Image.Size.Height);
            // The icon sits 30 pixels right of the step-three text and is raised by a third of its
            // own image height, so its middle lines up roughly with the text line.
            pb_StepThree.Location = new Point(l_Step3Content.Location.X + l_Step3Content.Width + 30, l_Step3Content.Location.Y - pb_StepThree.Image.Height / 3);

            // Centers the panel in the width left after a 212-pixel strip. With the designer's
            // width of 1890, a panel width of 1044 and Location.X at 0: 212 + (1890 - 1044 - 212)
            // / 2 = 212 + 317 = 529.
            p_Manual.Location = new Point(this.Location.X + 212 + (this.Size.Width - p_Manual.Size.Width - 212) / 2, 82);
        }


        /// <summary>
        /// Reloads only the texts from the resource manager, so they follow the current language.
        /// Fonts, colors and positions come from reloadSize.
        /// </summary>
        private void setLabel() {
            l_StepOne.Text = MainForm.rm.GetString("ST_Step1");
            l_StepTwo.Text = MainForm.rm.GetString("ST_Step2");
            l_StepThree.Text = MainForm.rm.GetString("ST_Step3");

            l_Download.Text = MainForm.rm.GetString("ST_Step1Text");
            l_Select.Text = MainForm.rm.GetString("ST_Step2Text");
            l_Step3Content.Text = MainForm.rm.GetString("ST_Step3Text");
        }


        private void labeltype(Label l,string s,Font f,Color c,int _x,int _y) {
            l.Text = s;
            l.Font = f;
            l.ForeColor = c;
            l.Location = new Point(_x, _y);
        }

        /// <summary>
        /// Builds one string column per comma-separated header field, with quotes stripped, then
        /// fills one row per later line. Fields are split on plain commas, so a quoted field that
        /// contains a comma is split into two fields.
        /// </summary>
        private DataTable OpenCSV(string filePath)
        {
            DataTable dt = new DataTable();
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8);
            string strLine = "";
            string[] aryLine = null;
            string[] columnName = null;
            int columnCount = 0;
            bool IsFirst = true;
            #region 读取数据
            while ((strLine = sr.ReadLine()) != null)
            {
                if (IsFirst == true)
                {
                    columnName = strLine.Split(',');
                    IsFirst = false;
                    columnCount = columnName.Length;
                    for (int i = 0; i < columnCount; i++) 
                    {
                        columnName[i] = columnName[i].Replace("\"", "");
                        DataColumn dc = new DataColumn(columnName[i]);
                        dt.Columns.Add(dc);
                    }
                }
                else
                {
                    aryLine = strLine.Split(',');
                    DataRow dr = dt.NewRow();
                    for (int j = 0; j < columnCount; j++)
                    {
                        try
                        {
                            // When a line has fewer fields than headers, aryLine[j] throws
                            // IndexOutOfRangeException, and the catch treats the row as continuing
                            // onto the following lines.
                            dr[j] = aryLine[j].Replace("\"", "");
                        }
                        catch
                        {
                            string _b = string.Empty;
                            // Keeps reading lines until the gathered text contains "I_" or "A_".
                            // The first comma piece is added to the previous column after a line
                            // break, and the second piece becomes column j. If the file ends
                            // first, ReadLine returns null, the Replace call throws, and the
                            // exception leaves OpenCSV.
                            while (!_b.Contains("I_") && !_b.Contains("A_"))
                            {
                                _b = _b + sr.ReadLine().Replace("\"", "") + "\r\n";
                            }
                            string[] _c = _b.Split(',');
                            dr[j - 1] += "\r\n" + _c[0];
                            dr[j] = _c[1];

                        }
                    }
                    dt.Rows.Add(dr);
                }
            }
            if (aryLine != null && aryLine.Length > 0)
            {
                // Sets the default view to sort on the third header descending. This runs only if
                // at least one data line was read.
                dt.DefaultView.Sort = columnName[2] + " DESC";
            }
            #endregion
            sr.Close();
            fs.Close();
            return dt;
        }

        /// <summary>
        /// Snapshots the panel and each child into a UI_info kept in Tag. reloadSize casts those
        /// Tags back, so any control added to p_Manual later must also get a Tag here.
        /// </summary>
        private void saveUISize()
        {
            p_Manual.Tag = new UI_info(p_Manual);
            foreach (Control _c in p_Manual.Controls)
            {
                if (_c is PictureBox)
                {
                    ((PictureBox)_c).SizeMode = PictureBoxSizeMode.StretchImage;
                    ((PictureBox)_c).BackgroundImageLayout = ImageLayout.Stretch;
                }
                UI_info _ui_Info = new UI_info(_c);
                _c.Tag = _ui_Info;
            }
        }


        /// <summary>
        /// Rescales every control from the snapshot saved by saveUISize, not from its current
        /// values, so repeated calls do not compound the scaling.
        /// </summary>
        internal void reloadSize()
        {
            p_Manual.Size = Public_Function.getReSize(((UI_info)p_Manual.Tag).getSize());
            foreach (Control _C in p_Manual.Controls)
            {
                UI_info _Tag = (UI_info)_C.Tag;
                _C.Location = Public_Function.getReLocation(_Tag.getLocalPoint());
                _C.Size = Public_Function.getReSize(_Tag.getSize());
                _C.Font = Public_Function.getReFont(_Tag.getFont());
            }
            p_Manual.Location = Public_Function.getReLocation(((UI_info)p_Manual.Tag).getLocalPoint());
            setLabel();

            // Recomputes the icon position after the labels get new text and scaled fonts, with
            // the 30-pixel gap scaled to match. The vertical offset still uses the unscaled image
            // height.
            pb_StepThree.Location = new Point(l_Step3Content.Location.X + l_Step3Content.Width + Public_Function.getReSizeLength(30), l_Step3Content.Location.Y - pb_StepThree.Image.Height / 3);
        }

        /// <summary>
        /// Carries the imported records and the user number to the subscriber once the database
        /// insert succeeds.
        /// </summary>
        internal delegate void GoHome_Event(List<stMRecords> ManualRecord, int UserNo);
        internal event GoHome_Event GoHome;

        /// <summary>
        /// Gives the expected header order: the header at position m must contain the name of value
        /// m. Only Note may differ.
        /// </summary>
        public enum ManualColumns
        {
            No,
            Date,
            Time,
            Type,
            Value,
            Unit,
            Period,
            RawValue,
            MeterSN,
            Note,
            AppVersion,
        }

        private void pb_StepThree_Click(object sender, EventArgs e)
        {
            List<stMRecords> _List_MRecords = new List<stMRecords>();

            List<stMRecords> _List_MRecords_gen = new List<stMRecords>();

             
            DataTable _dt = new DataTable();

            OpenFileDialog _OpenFileDialog = new OpenFileDialog();
            _OpenFileDialog.Filter = "CSV Files (.csv)|*.csv";
            _OpenFileDialog.FilterIndex = 1;

            string AppVer = string.Empty;
            bool checkData = false;

            if (_OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                try 
	            {	        
                     _dt = OpenCSV(_OpenFileDialog.FileName);

                     for (int m = 0; m < _dt.Columns.Count; m++)
                     {
                         // A mismatch at any position other than Note aborts the import through
                         // the throw below. Past the eleven named values, the cast yields the
                         // number as text, so the header would have to contain that number.
                         if (_dt.Columns[m].ToString().Contains(((ManualColumns)m).ToString()))
                             continue;
                         else
                         {
                             if (((ManualColumns)m).ToString() != "Note")
                             {
                                 checkData = false;
                                 throw new Exception();
                             }
                         }
                     }

                     // Row 0 must exist, or this line throws and the outer catch shows the failure
                     // dialog. The first letter of the version picks the platform, and everything
                     // after the first two characters, with dots removed, is read as a number.
                     AppVer = _dt.Rows[0]["AppVersion"].ToString();
                     switch (AppVer.Substring(0, 1).ToUpper())
	                   {
		                   case "I":
		                        // For example, "I_1.5.0" gives "150", and 150 >= 149 passes.
		                        // "A_1.2.8" gives 128, which is below 129 and fails. A version
		                        // part that is not numeric throws and ends in ImportFail.
		                        if (Convert.ToInt32(AppVer.Substring(2, AppVer.Length - 2).Replace(".", "")) >= 149)
		                        {
                                    checkData = true;
                                    break;
		                        }
                                else
                                {
                                    checkData = false;
                                    break;
                                }
		                   case "A":
		                        if (Convert.ToInt32(AppVer.Substring(2, AppVer.Length - 2).Replace(".", "")) >= 129)
		                        {
                                    checkData = true;
                                    break;
		                        }
                                else
                                {
                                    checkData = false;
                                    break;
                                }
                    		default:
                    		    checkData = false;
                    		    break;
	                    }

                     foreach (DataRow r in _dt.Rows)
                     {
                         // With all 11 columns, the first 8 (No through RawValue) must be
                         // non-blank, while MeterSN, Note and AppVersion may be empty. With any
                         // other column count, every column except the last two is checked. One
                         // blank required field rejects the whole file.
                         if (_dt.Columns.Count == 11)
                         {
                             for (int i = 0; i < _dt.Columns.Count - 3; i++)
                             {
                                 if (r[i].ToString().Trim() == string.Empty)
                                 {
                                     checkData = false;
                                     throw new Exception();
                                 }
                             }  
                         }
                         else
                         {
                             for (int i = 0; i < _dt.Columns.Count - 2; i++)
                             {
                                 if (r[i].ToString().Trim() == string.Empty)
                                 {
                                     checkData = false;
                                     throw new Exception();
                                 }
                             }
                         }


                         stMRecords stOneInsulin = new stMRecords();
                         stOneInsulin.UserNo = Settings.Default.UserNo;
                         // Convert.ToDateTime parses using the current culture. In custom formats
                         // "/" is replaced by the culture's date separator and ":" by its time
                         // separator, so the Replace calls force the stored form to "2024.01.31"
                         // and "13:05:00" style text.
                         stOneInsulin.mDate = Convert.ToDateTime(r["Date"]).ToString("yyyy.MM.dd").Replace("/", ".");
                         stOneInsulin.mTime = Convert.ToDateTime(r["Time"]).ToString("HH:mm:ss").Replace(".", ":").Replace(",", ":");
                         
                         int _a = 0;
                         // Unknown type strings keep _a at 0, the same code as BG.
                         switch (r["Type"].ToString().ToUpper())
	                     {

                             case "BG":
                    	          _a = 0;/*血糖*/
                    	             break; 			
                             case "HCT":
                    	          _a = 6;
                    	             break; 				
                             case "KET":
                    	          _a = 7;
                    	             break; 
                             case "UA":
                    	          _a = 8;
                    	             break; 
                             case "CHOL":
                    	          _a = 9;
                    	             break; 
                             case "LAC":
                                  _a = 12;
                    	             break;                             
                             case "TG":
                                  _a = 13;
                    	             break; 
                    		    default:
                    			    break;
	                     }

                         stOneInsulin.iPara1Type = _a;
                         // Strips ".00", so "120.00" is stored as "120".
                         stOneInsulin.Para1Value = r["RawValue"].ToString().Replace(".00", "");


                         stOneInsulin.iPara2Type = -1;
                         stOneInsulin.Para2Value = "";

                         int _MeterTag = 0;

                         // A period not listed here leaves _MeterTag at 0, the same as GEN.
                         switch (r["Period"].ToString().ToUpper())
	                     {
                    	         case "GEN":
                                     _MeterTag = 0;
                    		         break;
                    	         case "AC":
                                     _MeterTag = 1;
                    		         break;
                    	         case "PC":
                                     _MeterTag = 2;
                    		         break;
                    	         case "QC":
                                     _MeterTag = 3;
                    		         break;
                    	         case "EXERCISE":
                                     _MeterTag = 4;
                    		         break;
                    	         case "BEDTIME":
                                     _MeterTag = 5;
                    		         break;
                    	         case "FASTING":
                                     _MeterTag = 6;
                    		         break;
	                     }

                         string s_ValueRange = string.Empty;
                         // LO and HI readings are marked 1 and 2. Every other value, including
                         // numeric ones, is 0.
                         switch (r["Value"].ToString().ToUpper())
                         {
                             case "LO":
                                 s_ValueRange = "1";
                                 break;
                             case "HI":
                                 s_ValueRange = "2";
                                 break;
                             default:
                                 s_ValueRange = "0";
                                 break;
                         }

                         stOneInsulin.ValueRange = s_ValueRange;
                         stOneInsulin.MeterTag = _MeterTag.ToString();
                         stOneInsulin.OmitTag = "0";
                         stOneInsulin.InsulinAmount = "0";



                         stOneInsulin.DataFrom = "1";
                         stOneInsulin.LastImport = eLastImport.Last_Import;

                         string _e = string.Empty;
                         try
                         {
                             // A file without a Note column makes r["Note"] throw
                             // ArgumentException. The catch then stores an empty note instead of
                             // failing the row. Notes longer than 50 characters are cut to 50.
                             if (r["Note"].ToString().Length > 50)
                                 _e = r["Note"].ToString().Substring(0, 50);
                             else
                                 _e = r["Note"].ToString();
                         }
                         catch
                         {
                             _e = string.Empty;
                         }
                         stOneInsulin.Notes = _e;

                         stOneInsulin.SN = r["MeterSN"].ToString();

                         _List_MRecords.Add(stOneInsulin);
                     }

                     // checkData comes only from the version check, since every other rejection
                     // throws. A too-old or unknown version therefore still parses all rows and
                     // then shows the failure dialog without inserting anything.
                     if (checkData)
                     {
                         // GoHome is raised only after the insert reports success and the success
                         // dialog has been closed.
                         if (MainForm._DBObj.MRecords_Insert(_List_MRecords, true))
                         {
                             ImportSuccess();
                             GoHome(_List_MRecords, Settings.Default.UserNo);
                         }
                     }
                     else
                     {
                         ImportFail();
                     }
	            }
	            catch(System.Exception)
	            {
                    ImportFail();
	            }

            }

        }

        /// <summary>
        /// The two result dialogs differ only in the resource message shown and the second
        /// constructor argument.
        /// </summary>
        private void ImportSuccess()
        {
            G_Tick_MessageBox _msg = new G_Tick_MessageBox(MainForm.rm.GetString("H_ImportSuccess"), true, 1, false);
            _msg.ShowDialog();
        }

        private void ImportFail()
        {
            G_Tick_MessageBox _msg = new G_Tick_MessageBox(MainForm.rm.GetString("ST_FormatError"), false, 1, false);
            _msg.ShowDialog();
        }

    }
}
