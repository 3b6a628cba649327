// The data behind the PDF report (MyLink): the logbook rows, the date range, the user profile, the statistics rows
// and the trend and standard-day chart images (BMP bytes), one table each.
using System.Data;

namespace NewPCLink.LogBook
{
    public class L_DataSet : DataSet
    {
        /// <summary>
        /// Profile table with named columns, all strings, so values such as Birthday, Height and
        /// Weight are stored as text.
        /// </summary>
        internal class ds_UserProfileDataTable : DataTable
        {
            internal ds_UserProfileDataTable() : base("ds_UserProfile")
            {
                foreach (string c in new[] { "Name", "Birthday", "Height", "Weight", "Gender", "Notes" })
                    Columns.Add(c, typeof(string));
            }

            internal DataColumn NameColumn { get { return Columns["Name"]; } }
        }

        /// <summary>
        /// Most tables use positional string columns C0, C1 and so on: eight for the logbook, one
        /// for the custom range, and twenty for each statistics table.
        /// </summary>
        internal DataTable ds_LogBook { get; } = Strings("ds_LogBook", 8);
        internal DataTable ds_CustomRange { get; } = Strings("ds_CustomRange", 1);
        internal ds_UserProfileDataTable ds_UserProfile { get; } = new ds_UserProfileDataTable();
        internal DataTable ds_Statistics_BP { get; } = Strings("ds_Statistics_BP", 20);
        internal DataTable ds_Statistics_MP { get; } = Strings("ds_Statistics_MP", 20);
        /// <summary>
        /// The trend and standard-day tables each hold one byte[] column named Image for chart
        /// bitmaps.
        /// </summary>
        internal DataTable ds_Trend { get; } = Images("ds_Trend");
        internal DataTable ds_StandardDay { get; } = Images("ds_StandardDay");

        public L_DataSet()
        {
            // The property initialisers have already run, so every table exists here. Adding them
            // to Tables lets the report look each one up by its name.
            Tables.AddRange(new DataTable[] { ds_LogBook, ds_CustomRange, ds_UserProfile, ds_Statistics_BP, ds_Statistics_MP, ds_Trend, ds_StandardDay });
        }

        /// <summary>
        /// For example, ("ds_CustomRange", 1) gives a table with the single column "C0".
        /// </summary>
        private static DataTable Strings(string name, int columns)
        {
            DataTable table = new DataTable(name);
            for (int i = 0; i < columns; i++)
                table.Columns.Add("C" + i, typeof(string));
            return table;
        }

        private static DataTable Images(string name)
        {
            DataTable table = new DataTable(name);
            table.Columns.Add("Image", typeof(byte[]));
            return table;
        }
    }
}
