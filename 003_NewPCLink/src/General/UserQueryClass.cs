/*
 * Holds one user's query settings: a user number, flags for which measurement kinds and tags to
 * show, a period code and a date range. Each property reads and writes only its own backing field,
 * with no checks or side effects, so callers may set them in any order.
 */
using System;

namespace NewPCLink.General
{   
    public class UserQueryClass
    {
        /// <summary>
        /// Stays 0 until UserNo is set, and no value is rejected.
        /// </summary>
        private int _userNo;

        public int UserNo
        {
            get { return _userNo; }
            set { _userNo = value; }
        }

        /// <summary>
        /// Each measurement flag from here through ShowInjection starts false, so a new instance
        /// shows nothing until a caller turns one on.
        /// </summary>
        private bool _ShowBG = false;
        public bool ShowBG
        {
            get { return _ShowBG; }
            set { _ShowBG = value; }
        }

        private bool _ShowKET = false;
        public bool ShowKET
        {
            get { return _ShowKET; }
            set { _ShowKET = value; }
        }
        
        private bool _ShowCHOL = false;
        public bool ShowCHOL
        {
            get { return _ShowCHOL; }
            set { _ShowCHOL = value; }
        }

        private bool _ShowTG = false;
        public bool ShowTG
        {
            get { return _ShowTG; }
            set { _ShowTG = value; }
        }

        private bool _ShowUA = false;
        public bool ShowUA
        {
            get { return _ShowUA; }
            set { _ShowUA = value; }
        }

        private bool _ShowLAC = false;
        public bool ShowLAC
        {
            get { return _ShowLAC; }
            set { _ShowLAC = value; }
        }

        private bool _ShowA1C = false;
        public bool ShowA1C
        {
            get { return _ShowA1C; }
            set { _ShowA1C = value; }
        }

        private bool _ShowCarbs = false;
        public bool ShowCarbs
        {
            get { return _ShowCarbs; }
            set { _ShowCarbs = value; }
        }

        private bool _ShowExercise = false;
        public bool ShowExercise
        {
            get { return _ShowExercise; }
            set { _ShowExercise = value; }
        }

        

        private bool _ShowMedication = false;
        public bool ShowMedication
        {
            get { return _ShowMedication; }
            set { _ShowMedication = value; }
        }

        private bool _ShowInjection = false;
        public bool ShowInjection
        {
            get { return _ShowInjection; }
            set { _ShowInjection = value; }
        }

        /// <summary>
        /// The tag flags also start false, and setting one never changes another flag.
        /// </summary>
        private bool _ShowTagGen = false;
        public bool ShowTagGen
        {
            get { return _ShowTagGen; }
            set { _ShowTagGen = value; }
        }

        private bool _ShowTagAC = false;
        public bool ShowTagAC
        {
            get { return _ShowTagAC; }
            set { _ShowTagAC = value; }
        }

        private bool _ShowTagPC = false;
        public bool ShowTagPC
        {
            get { return _ShowTagPC; }
            set { _ShowTagPC = value; }
        }

        private bool _ShowTagFasting = false;
        public bool ShowTagFasting
        {
            get { return _ShowTagFasting; }
            set { _ShowTagFasting = value; }
        }

        private bool _ShowTagExercise = false;
        public bool ShowTagExercise
        {
            get { return _ShowTagExercise; }
            set { _ShowTagExercise = value; }
        }

        private bool _ShowTagBedTime = false;
        public bool ShowTagBedTime
        {
            get { return _ShowTagBedTime; }
            set { _ShowTagBedTime = value; }
        }

        /// <summary>
        /// Starts at 0, and this class does not link the code to FromDate or EndDate.
        /// </summary>
        private byte _DatePeriod = 0;
        public byte DatePeriod
        {
            get { return _DatePeriod; }
            set { _DatePeriod = value; }
        }

        /// <summary>
        /// Evaluated per instance at construction. For example, an object built at noon on the 10th
        /// starts its range at noon on the 3rd, keeping the time of day.
        /// </summary>
        private DateTime _FromDate =  DateTime.Now.AddDays(-7);
        public DateTime FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }

        /// <summary>
        /// Read from the clock right after _FromDate, so the defaults are about seven days apart.
        /// The setters accept any pair of dates.
        /// </summary>
        private DateTime _EndDate = DateTime.Now;
        public DateTime EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }
    }
}
