// Placeholder (data set behind the PDF report, a later issue): only what L_Export calls.
using System;
using System.Data;

namespace NewPCLink.LogBook
{
    public class L_DataSet : DataSet
    {
        internal class ds_UserProfileDataTable : DataTable
        {
            internal DataColumn NameColumn { get { throw new NotImplementedException(); } }
        }

        internal DataTable ds_LogBook { get { throw new NotImplementedException(); } }
        internal DataTable ds_CustomRange { get { throw new NotImplementedException(); } }
        internal ds_UserProfileDataTable ds_UserProfile { get { throw new NotImplementedException(); } }
        internal DataTable ds_Statistics_BP { get { throw new NotImplementedException(); } }
        internal DataTable ds_Statistics_MP { get { throw new NotImplementedException(); } }
        internal DataTable ds_Trend { get { throw new NotImplementedException(); } }
        internal DataTable ds_StandardDay { get { throw new NotImplementedException(); } }
    }
}
