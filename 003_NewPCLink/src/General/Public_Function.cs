/*
 * Static helpers for a desktop app that shows meter readings: date and time text, query date
 * windows, statistics, target-range checks, screen scaling, unit conversion and numeric input
 * checks. Most methods read user choices from Properties.Settings.Default and shared state on
 * MainForm: the resource manager rm for localized text, _User_Profile for target limits,
 * _sysDefine for visibility flags and dRatioBase for scaling. getActionFromDate moves the stored
 * query start and then uses getEndDate to store a matching end, so both settings move together.
 * getRatioBase computes a scale ratio from a screen's working area. getReLocation, getReSize,
 * getReSizeLength and getReFont read MainForm.dRatioBase, so it needs a ratio before they are
 * called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using TeldaLor.BLE_PcLink.Meter.Record;

using System.Drawing;
using System.Data;
using System.Text.RegularExpressions;
using System.Globalization;
using NewMSChart.DataDefine;
using System.Linq;

namespace NewPCLink.General
{
    /// <summary>
    /// Holds only static members and no instance state; every result depends on the arguments, the
    /// current settings and the MainForm statics.
    /// </summary>
    class Public_Function
    {
        /// <summary>
        /// P/Invoke into the Windows shell. The out pointer receives a UTF-16 path that the shell
        /// allocates with the COM task allocator, so the caller must free it. The int result is the
        /// HRESULT.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)]Guid id, int flags, IntPtr token, out IntPtr path);

        /// <summary>
        /// Known-folder ID that GetDownloadsPath passes to SHGetKnownFolderPath.
        /// </summary>
        static Guid FolderDownloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");
        internal static string GetDownloadsPath()
        {
            // Known-folder paths need Windows major version 6 or later, so older systems get
            // NotSupportedException instead of a failed native call.
            if (Environment.OSVersion.Version.Major < 6) throw new NotSupportedException();
            // Starts at Zero so that the finally block only ever frees a pointer that the shell
            // set, or a null pointer, which CoTaskMemFree ignores.
            IntPtr pathPtr = IntPtr.Zero;
            try
            {
                SHGetKnownFolderPath(FolderDownloads, 0, IntPtr.Zero, out pathPtr);
                // PtrToStringUni copies the native text into a managed string, so the buffer can
                // be freed before the caller uses the result.
                return Marshal.PtrToStringUni(pathPtr);
            }
            finally
            {
                // Runs after the copy on every path, including when an exception is thrown, so the
                // shell buffer is always released.
                Marshal.FreeCoTaskMem(pathPtr);
            }
        }

        /// <summary>
        /// Returns the date pattern label for display. The setting "0" selects month first, and any
        /// other value selects day first, which matches the order getDateTrans writes.
        /// </summary>
        public static string getDateFormat()
        {
            string sRet = string.Empty;
            if (Properties.Settings.Default.DateFormat == "0")
                sRet = "MM/DD/YYYY";
            else
                sRet = "DD/MM/YYYY";

            return sRet;
        }

        /// <summary>
        /// Builds the date text by hand in the same order as getDateFormat. Day and month are
        /// padded to two digits, but the year is not. For example, day 3 of month 7 gives
        /// "07/03/yyyy" when the setting is "0" and "03/07/yyyy" otherwise.
        /// </summary>
        public static string getDateTrans(DateTime dt)
        {
            string sRet = string.Empty;
            if (Properties.Settings.Default.DateFormat == "0")
                sRet = dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString();
            else
                sRet = dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString();

            return sRet;
        }

        /// <summary>
        /// TimeFormat "0" gives 24-hour "HH:mm". Any other value gives a 12-hour clock with a
        /// localized AM or PM suffix from the resource manager.
        /// </summary>
        public static string getTimeTrans(DateTime t)
        {
            string sRet = string.Empty;

            if (Properties.Settings.Default.TimeFormat == "0")
                sRet = t.Hour.ToString("00") + ":" + t.Minute.ToString("00");
            else
            {
                // The "HH" text parses back to the 0–23 hour. Hours 12 to 23 get PM, and only
                // hours above 12 have 12 subtracted, so hour 12 shows as "12" and hour 15 as "03".
                // In the AM branch, hour 0 becomes "12", so midnight reads "12:mm AM".
                if (Convert.ToInt32(t.ToString("HH")) >= 12)
                    sRet = (t.Hour > 12 ? t.Hour - 12 : t.Hour).ToString("00") + ":" + t.Minute.ToString("00") + " " + MainForm.rm.GetString("H_PM");
                else
                    sRet = (t.Hour == 0 ? 12 : t.Hour).ToString("00") + ":" + t.Minute.ToString("00") + " " + MainForm.rm.GetString("H_AM");
            }
            return sRet;
        }

        /// <summary>
        /// Builds a resource key from "S_Unit_" plus the number of the unit stored for that
        /// parameter, and returns the localized label. HB, HTCT and any type not listed return an
        /// empty string. A key missing from the resources makes ResourceManager.GetString return
        /// null.
        /// </summary>
        public static string getMPUnit(NewMSChart.DataDefine.MPParaTypeEnum mPara)
        {
            string Unit = string.Empty;
            switch (mPara)
            {
                case NewMSChart.DataDefine.MPParaTypeEnum.BG:
                    Unit = MainForm.rm.GetString("S_Unit_" + Properties.Settings.Default.BG_Unit.ToString());
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.CHOL:
                    Unit = MainForm.rm.GetString("S_Unit_" + Properties.Settings.Default.CHOL_Unit.ToString());
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.TG:
                    Unit = MainForm.rm.GetString("S_Unit_" + Properties.Settings.Default.TG_Unit.ToString());
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.KET:
                    Unit = MainForm.rm.GetString("S_Unit_" + Properties.Settings.Default.KET_Unit.ToString());
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.UA:
                    Unit = MainForm.rm.GetString("S_Unit_" + Properties.Settings.Default.UA_Unit.ToString());
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.LAC:
                    Unit = MainForm.rm.GetString("S_Unit_" + Properties.Settings.Default.LAC_Unit.ToString());
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.HB:
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.HTCT:
                    break;
            }
            return Unit;
        }

        /// <summary>
        /// Moves the saved query window by one period length: forward for Next, backward for any
        /// other action. Periods with no case here, such as all or period_of_time, keep the start
        /// unchanged, but the end is still recomputed and the settings are still saved.
        /// </summary>
        public static void getActionFromDate(SoftwareDefined.QueryActionEnum mAction)
        {
            DateTime mFromDay = Properties.Settings.Default.QueryFromDay;

            // The stored period setting is cast to the enum, so its number must match
            // DatePeriedEnum.
            switch ((NewMSChart.Define.DatePeriedEnum)Properties.Settings.Default.DatePeriod)
            {
                case NewMSChart.Define.DatePeriedEnum.seven_day:
                    if (mAction == SoftwareDefined.QueryActionEnum.Next)
                        mFromDay = mFromDay.AddDays(7);
                    else
                        mFromDay = mFromDay.AddDays(-7);
                    break;
                case NewMSChart.Define.DatePeriedEnum.fourteen_day:
                    if (mAction == SoftwareDefined.QueryActionEnum.Next)
                        mFromDay = mFromDay.AddDays(14);
                    else
                        mFromDay = mFromDay.AddDays(-14);
                    break;
                case NewMSChart.Define.DatePeriedEnum.one_month:
                    if (mAction == SoftwareDefined.QueryActionEnum.Next)
                        mFromDay = mFromDay.AddMonths(1);
                    else
                        mFromDay = mFromDay.AddMonths(-1);
                    break;
                case NewMSChart.Define.DatePeriedEnum.three_month:
                    if (mAction == SoftwareDefined.QueryActionEnum.Next)
                        mFromDay = mFromDay.AddMonths(3);
                    else
                        mFromDay = mFromDay.AddMonths(-3);
                    break;
            }

            Properties.Settings.Default.QueryFromDay = mFromDay;
            // The end is derived from the new start, so the two stored days stay one period apart.
            // For example, with seven_day and Next, a start of day D becomes D+7 and the end
            // becomes D+13.
            Properties.Settings.Default.QueryEndDay = getEndDate((NewMSChart.Define.DatePeriedEnum)Properties.Settings.Default.DatePeriod, mFromDay);
            // Writes the changed settings to the user settings store so the window survives a
            // restart.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Returns the last day included in a window that starts on mFromDate, which is the start
        /// plus one period minus one day. AddMonths clamps to the end of a short month. For
        /// example, starting on the 31st of a month followed by a 30-day month, one_month gives the
        /// 30th, and the end becomes the 29th.
        /// </summary>
        public static DateTime getEndDate(NewMSChart.Define.DatePeriedEnum mDatePeriod, DateTime mFromDate)
        {
            DateTime dt;
            switch (mDatePeriod)
            {
                case NewMSChart.Define.DatePeriedEnum.seven_day:
                    dt = mFromDate.AddDays(7);
                    dt = dt.AddDays(-1);
                    break;
                case NewMSChart.Define.DatePeriedEnum.fourteen_day:
                    dt = mFromDate.AddDays(14);
                    dt = dt.AddDays(-1);
                    break;
                case NewMSChart.Define.DatePeriedEnum.one_month:
                    dt = mFromDate.AddMonths(1);
                    dt = dt.AddDays(-1);
                    break;
                case NewMSChart.Define.DatePeriedEnum.three_month:
                    dt = mFromDate.AddMonths(3);
                    dt = dt.AddDays(-1);
                    break;
                // A custom range keeps the stored end day as it is and ignores mFromDate.
                case NewMSChart.Define.DatePeriedEnum.period_of_time:
                    dt = Properties.Settings.Default.QueryEndDay;
                    break;
                // Any other period, including all, ends today.
                default:
                    dt = DateTime.Today;
                    break;
            }
            return dt;
        }

        /// <summary>
        /// Returns the first day of a window that ends today. It subtracts one period from today's
        /// date and then adds one day, so it mirrors getEndDate. For example, seven_day gives today
        /// minus 6, and getEndDate of that day is today again.
        /// </summary>
        public static DateTime getFromDate(NewMSChart.Define.DatePeriedEnum mDatePeriod)
        {
            DateTime dt;
            // Date drops the time of day, so results fall at midnight.
            DateTime tmp = DateTime.Now.Date;
            switch (mDatePeriod)
            {
                case NewMSChart.Define.DatePeriedEnum.seven_day:
                    dt = tmp.AddDays(-7);
                    break;
                case NewMSChart.Define.DatePeriedEnum.fourteen_day:
                    dt = tmp.AddDays(-14);
                    break;
                case NewMSChart.Define.DatePeriedEnum.one_month:
                    dt = tmp.AddMonths(-1);
                    break;
                case NewMSChart.Define.DatePeriedEnum.three_month:
                    dt = tmp.AddMonths(-3);
                    break;
                case NewMSChart.Define.DatePeriedEnum.period_of_time:
                    // A custom range returns the stored start day unchanged.
                    dt = Properties.Settings.Default.QueryFromDay;
                    break;
                default:
                    dt = DateTime.Today;
                    break;
            }
            // The extra day applies to every period except all and period_of_time. Because the
            // default case starts from today, an unlisted period value other than all returns
            // tomorrow.
            if (mDatePeriod != NewMSChart.Define.DatePeriedEnum.all && mDatePeriod != NewMSChart.Define.DatePeriedEnum.period_of_time)
                dt = dt.AddDays(1);
            return dt;
        }

        /// <summary>
        /// Computes the population standard deviation as the square root of the mean of squares
        /// minus the squared mean. For {2, 4}: the mean is 3, the squares sum to 20, 20/2 = 10, 10
        /// − 9 = 1, so sd is 1. An empty or null list makes Average throw, which returns false with
        /// both outputs 0. A single value gives the mean and sd 0.
        /// </summary>
        public static bool getStandardDeviation(List<double> doubleList, out double sd, out double average)
        {
            double ret = 0;
            average = 0;
            sd = 0;
            try
            {
                average = doubleList.Average();
                if (doubleList.Count > 1)
                {
                    foreach (double i in doubleList)
                    {
                        ret += (i) * (i);
                    }
                    double diff2 = ret / doubleList.Count;
                    sd = (double)Math.Sqrt(diff2 - average * average);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Gives the same population standard deviation as getStandardDeviation, but sums squared
        /// distances from the mean and divides by the count. For {2, 4}, (1 + 1)/2 = 1, so sd is 1.
        /// Empty or null input returns false with zeros, and one value leaves sd at 0.
        /// </summary>
        public static bool getStandardDeviation2(List<double> doubleList, out double sd, out double average)
        {
            double ret = 0;
            average = 0;
            sd = 0;
            try
            {
                average = doubleList.Average();
                if (doubleList.Count > 1)
                {
                    foreach (double i in doubleList)
                    {
                        ret += Math.Pow(Convert.ToDouble(i - average), (int)2);
                    }
                    sd = (double)Math.Sqrt(ret / doubleList.Count);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Formats the share of count in total as a whole percentage followed by the raw count.
        /// Decimal division avoids integer truncation, and midpoints round away from zero. For
        /// example, count 3 of 8 is 37.5, which gives "38%(3)". A total of zero or below returns
        /// "0%(0)" whatever the count.
        /// </summary>
        public static string getTargetResult(int total, int count)
        {
            string sRet = string.Empty;
            if (total > 0)
            {
                decimal dRet = Convert.ToDecimal(count) / total * 100;
                sRet = Math.Round(dRet, 0, MidpointRounding.AwayFromZero).ToString() + "%(" + count.ToString() + ")";
            }
            else
                sRet = "0%(0)";

            return sRet;
        }

        /// <summary>
        /// Classifies a reading as Low, High or Default (in range) against the user profile
        /// targets. The parameter and, for BG, the meal tag pick which limit pair to use, and the
        /// unit setting picks which copy of it. In mg/dL the raw reading is compared with the
        /// unsuffixed limits. In other units the reading is converted by MP_MeterValueToOthers and
        /// compared with the "_1" or "_2" limits. Any combination without a case leaves the limits
        /// and the reading at 0, which classifies as Default.
        /// </summary>
        public static NewMSChart.DataDefine.RangeEnum GetTGStatus(NewMSChart.DataDefine.MPParaTypeEnum Paras, float Pvalue, NewMSChart.DataDefine.BGTagEnum mTag)
        {
            NewMSChart.Define.UnitEnum getUnit;
            float fLimit = 0, fHi = 0, fCompare = 0;
            NewMSChart.DataDefine.RangeEnum dataRange = NewMSChart.DataDefine.RangeEnum.Default;

            switch (Paras)
            {
                case NewMSChart.DataDefine.MPParaTypeEnum.BG:
                    // The stored unit number is cast to UnitEnum. A unit with no case below
                    // assigns nothing, so the result falls through as Default.
                    getUnit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.BG_Unit;
                    // The meal tag selects a target pair: general before meals, AC after
                    // breakfast, PC after the last meal, and separate pairs for exercise, fasting
                    // and bedtime. Other tags leave everything at 0.
                    switch (mTag)
                    {
                        case NewMSChart.DataDefine.BGTagEnum.Before_meal:
                            switch (getUnit)
                            {
                                case NewMSChart.Define.UnitEnum.mg_dL:
                                    fLimit = MainForm._User_Profile.TG_BGGen_Lo;
                                    fHi = MainForm._User_Profile.TG_BGGen_Hi;
                                    fCompare = Pvalue;
                                    break;
                                case NewMSChart.Define.UnitEnum.mmol_L:
                                    fLimit = Convert.ToSingle(MainForm._User_Profile.TG_BGGen_Lo_1);
                                    fHi = Convert.ToSingle(MainForm._User_Profile.TG_BGGen_Hi_1);
                                    // The meter value is converted into the display unit first, so
                                    // it is on the same scale as the "_1" limits.
                                    NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                                    break;
                            }
                            break;
                        case NewMSChart.DataDefine.BGTagEnum.After_breakfast:
                            switch (getUnit)
                            {
                                case NewMSChart.Define.UnitEnum.mg_dL:
                                    fLimit = MainForm._User_Profile.TG_BGAC_Lo;
                                    fHi = MainForm._User_Profile.TG_BGAC_Hi;
                                    fCompare = Pvalue;
                                    break;
                                case NewMSChart.Define.UnitEnum.mmol_L:
                                    fLimit = Convert.ToSingle(MainForm._User_Profile.TG_BGAC_Lo_1);
                                    fHi = Convert.ToSingle(MainForm._User_Profile.TG_BGAC_Hi_1);
                                    NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                                    break;
                            }
                            break;
                        case NewMSChart.DataDefine.BGTagEnum.After_last_meal:
                            switch (getUnit)
                            {
                                case NewMSChart.Define.UnitEnum.mg_dL:
                                    fLimit = MainForm._User_Profile.TG_BGPC_Lo;
                                    fHi = MainForm._User_Profile.TG_BGPC_Hi;
                                    fCompare = Pvalue;
                                    break;
                                case NewMSChart.Define.UnitEnum.mmol_L:
                                    fLimit = Convert.ToSingle(MainForm._User_Profile.TG_BGPC_Lo_1);
                                    fHi = Convert.ToSingle(MainForm._User_Profile.TG_BGPC_Hi_1);
                                    NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                                    break;
                            }
                            break;
                        case NewMSChart.DataDefine.BGTagEnum.Exercise:
                            switch (getUnit)
                            {
                                case NewMSChart.Define.UnitEnum.mg_dL:
                                    fLimit = MainForm._User_Profile.TG_BGExercise_Lo;
                                    fHi = MainForm._User_Profile.TG_BGExercise_Hi;
                                    fCompare = Pvalue;
                                    break;
                                case NewMSChart.Define.UnitEnum.mmol_L:
                                    fLimit = Convert.ToSingle(MainForm._User_Profile.TG_BGExercise_Lo_1);
                                    fHi = Convert.ToSingle(MainForm._User_Profile.TG_BGExercise_Hi_1);
                                    NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                                    break;
                            }
                            break;
                        case NewMSChart.DataDefine.BGTagEnum.Fasting:
                            switch (getUnit)
                            {
                                case NewMSChart.Define.UnitEnum.mg_dL:
                                    fLimit = MainForm._User_Profile.TG_BGFast_Lo;
                                    fHi = MainForm._User_Profile.TG_BGFast_Hi;
                                    fCompare = Pvalue;
                                    break;
                                case NewMSChart.Define.UnitEnum.mmol_L:
                                    fLimit = Convert.ToSingle(MainForm._User_Profile.TG_BGFast_Lo_1);
                                    fHi = Convert.ToSingle(MainForm._User_Profile.TG_BGFast_Hi_1);
                                    NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                                    break;
                            }
                            break;
                        case NewMSChart.DataDefine.BGTagEnum.Bedtime:
                            switch (getUnit)
                            {
                                case NewMSChart.Define.UnitEnum.mg_dL:
                                    fLimit = MainForm._User_Profile.TG_BGBedTime_Lo;
                                    fHi = MainForm._User_Profile.TG_BGBedTime_Hi;
                                    fCompare = Pvalue;
                                    break;
                                case NewMSChart.Define.UnitEnum.mmol_L:
                                    fLimit = Convert.ToSingle(MainForm._User_Profile.TG_BGBedTime_Lo_1);
                                    fHi = Convert.ToSingle(MainForm._User_Profile.TG_BGBedTime_Hi_1);
                                    NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.CHOL:
                    getUnit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.CHOL_Unit;
                    switch (getUnit)
                    {
                        case NewMSChart.Define.UnitEnum.mg_dL:
                            fLimit = MainForm._User_Profile.TG_CHOL_Lo;
                            fHi = MainForm._User_Profile.TG_CHOL_Hi;
                            fCompare = Pvalue;
                            break;
                        case NewMSChart.Define.UnitEnum.mmol_L:
                            fLimit = Convert.ToSingle(MainForm._User_Profile.TG_CHOL_Lo_1);
                            fHi = Convert.ToSingle(MainForm._User_Profile.TG_CHOL_Hi_1);
                            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                            break;
                    }
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.TG:
                    getUnit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.TG_Unit;
                    switch (getUnit)
                    {
                        case NewMSChart.Define.UnitEnum.mg_dL:
                            fLimit = Convert.ToSingle(MainForm._User_Profile.TG_TG_Lo);
                            fHi = Convert.ToSingle(MainForm._User_Profile.TG_TG_Hi);
                            fCompare = Pvalue;
                            break;
                        case NewMSChart.Define.UnitEnum.mmol_L:
                            fLimit = Convert.ToSingle(MainForm._User_Profile.TG_TG_Lo_1);
                            fHi = Convert.ToSingle(MainForm._User_Profile.TG_TG_Hi_1);
                            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                            break;
                    }
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.KET:
                    getUnit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.KET_Unit;
                    // Ketone has only a mmol/L case, and the reading is always converted before
                    // comparison.
                    switch (getUnit)
                    {
                        case NewMSChart.Define.UnitEnum.mmol_L:
                            fLimit = Convert.ToSingle(MainForm._User_Profile.TG_KT_Lo);
                            fHi = Convert.ToSingle(MainForm._User_Profile.TG_KT_Hi);
                            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                            break;
                    }
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.UA:
                    getUnit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.UA_Unit;
                    // Both uric-acid units convert the reading. The µmol/L case takes the "_2"
                    // limits through Convert.ToInt32, which rounds them to whole numbers.
                    switch (getUnit)
                    {
                        case NewMSChart.Define.UnitEnum.mg_dL:
                            fLimit = Convert.ToSingle(MainForm._User_Profile.TG_UA_Lo);
                            fHi = Convert.ToSingle(MainForm._User_Profile.TG_UA_Hi);
                            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                            break;
                        case NewMSChart.Define.UnitEnum.uMol_L:
                            fLimit = Convert.ToInt32(MainForm._User_Profile.TG_UA_Lo_2);
                            fHi = Convert.ToInt32(MainForm._User_Profile.TG_UA_Hi_2);
                            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                            break;
                    }
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.LAC:
                    getUnit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.LAC_Unit;
                    switch (getUnit)
                    {
                        case NewMSChart.Define.UnitEnum.mmol_L:
                            fLimit = Convert.ToSingle(MainForm._User_Profile.TG_Lac_Lo);
                            fHi = Convert.ToSingle(MainForm._User_Profile.TG_Lac_Hi);
                            // Lactate targets are only checked in mmol/L, against the converted reading.
                            NewMSChart.General.UnitConversion.MP_MeterValueToOthers(Paras, getUnit, Pvalue, out fCompare);
                            break;
                    }
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.HB:
                    break;
                case NewMSChart.DataDefine.MPParaTypeEnum.HTCT:
                    break;
            }

            // Both bounds are inclusive. With limits 70 and 180, a reading of 70 or 180 is
            // Default, 69.9 is Low and 180.1 is High.
            if (fCompare >= fLimit && fCompare <= fHi)
                dataRange = NewMSChart.DataDefine.RangeEnum.Default;
            else if (fCompare < fLimit)
                dataRange = NewMSChart.DataDefine.RangeEnum.Low;
            else if (fCompare > fHi)
                dataRange = NewMSChart.DataDefine.RangeEnum.High;

            return dataRange;
        }

        /// <summary>
        /// Looks for the Excel.Application ProgID under HKEY_CLASSES_ROOT, then for the ".16"
        /// versioned ProgID. Either key existing counts as Excel being present. Only key presence
        /// is checked; nothing is started.
        /// </summary>
        internal static bool check_Excel_exist()
        {
            RegistryKey oRegKey = Registry.ClassesRoot.OpenSubKey("Excel.Application");
            if (oRegKey != null)       // 如果为null 则表示没有安装Excel
            {
                // Closes the registry handle as soon as the check is done, so no key stays open.
                oRegKey.Close();
                return true;
            }
            else
            {
                oRegKey = Registry.ClassesRoot.OpenSubKey("Excel.Application.16");
                if (oRegKey != null)       // 如果为null 则表示没有安装Excel
                {
                    oRegKey.Close();
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Sets the Active flag in settings for the parameter code a reading came with. HB, URIC,
        /// HCT and unknown codes change nothing. This method does not call Save, so the flag stays
        /// in memory until the settings are saved.
        /// </summary>
        internal static void openActive(int iPara1Type)
        {
            switch ((BloodParameter2)iPara1Type)
            {
                case BloodParameter2.CHOL:
                    Properties.Settings.Default.ActiveCHOL = true;
                    break;
                case BloodParameter2.BG:
                    Properties.Settings.Default.ActiveBG = true;
                    break;
                case BloodParameter2.HB:
                    break;
                case BloodParameter2.URIC:
                    break;
                case BloodParameter2.CETO:
                    Properties.Settings.Default.ActiveKET = true;
                    break;
                case BloodParameter2.LAC:
                    Properties.Settings.Default.ActiveLAC = true;
                    break;
                case BloodParameter2.TG:
                    Properties.Settings.Default.ActiveTG = true;
                    break;
                case BloodParameter2.UA:
                    Properties.Settings.Default.ActiveUA = true;
                    break;
                case BloodParameter2.HCT:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the visibility flag for a parameter from MainForm._sysDefine.ShowParas. HB,
        /// URIC, HCT and unknown codes always return false.
        /// </summary>
        internal static bool isShow(int ParameterType)
        {
            bool bIsShow = false; ;
            switch ((BloodParameter2)ParameterType)
            {
                case BloodParameter2.CHOL:
                    bIsShow = MainForm._sysDefine.ShowParas.IsShowCHOL;
                    break;
                case BloodParameter2.BG:
                    bIsShow = MainForm._sysDefine.ShowParas.IsSHowBG;
                    break;
                case BloodParameter2.HB:
                    break;
                case BloodParameter2.URIC:
                    break;
                case BloodParameter2.CETO:
                    bIsShow = MainForm._sysDefine.ShowParas.IsShowKET;
                    break;
                case BloodParameter2.LAC:
                    bIsShow = MainForm._sysDefine.ShowParas.IsShowLAC;
                    break;
                case BloodParameter2.TG:
                    bIsShow = MainForm._sysDefine.ShowParas.IsShowTG;
                    break;
                case BloodParameter2.UA:
                    bIsShow = MainForm._sysDefine.ShowParas.IsShowUA;
                    break;
                case BloodParameter2.HCT:
                    break;
                default:
                    break;
            }
            return bIsShow;
        }

        /// <summary>
        /// Builds a new list of four entries in a fixed order (Diet, Exercise, Injection,
        /// Medication), each with its localized unit label. Diet uses the "S_CarbsUnit" key, while
        /// Daily_Unit2String uses "L_grams" for the same type.
        /// </summary>
        public static List<DailyUnit> getDailyUnitList()
        {
            List<DailyUnit> dailyUnits = new List<DailyUnit>();
            // A new DailyUnit is created before each entry is filled, so the entries never share
            // one object.
            DailyUnit tmp = new DailyUnit();
            tmp.dailyType = DailyTypeEnum.Diet;
            tmp.sUnit = MainForm.rm.GetString("S_CarbsUnit");
            dailyUnits.Add(tmp);
            tmp = new DailyUnit();
            tmp.dailyType = DailyTypeEnum.Exercise;
            tmp.sUnit = MainForm.rm.GetString("S_ExerciseUnit");
            dailyUnits.Add(tmp);
            tmp = new DailyUnit();
            tmp.dailyType = DailyTypeEnum.Injection;
            tmp.sUnit = MainForm.rm.GetString("L_Insulin_unit");
            dailyUnits.Add(tmp);
            tmp = new DailyUnit();
            tmp.dailyType = DailyTypeEnum.Medication;
            tmp.sUnit = MainForm.rm.GetString("ST_Unit_s");
            dailyUnits.Add(tmp);
            return dailyUnits;
        }

        /// <summary>
        /// Maps a parameter code to a short text code. BG maps to "BZ", not "BG". URIC, HCT and
        /// unknown codes return an empty string.
        /// </summary>
        internal static string ParameterType2String(int ParameterType)
        {
            string type = "";
            switch ((BloodParameter2)ParameterType)
            {
                case BloodParameter2.CHOL:
                    type = "CHOL";
                    break;
                case BloodParameter2.BG:
                    type = "BZ";
                    break;
                case BloodParameter2.HB:
                    type = "HB";
                    break;
                case BloodParameter2.CETO:
                    type = "KET";
                    break;
                case BloodParameter2.LAC:
                    type = "LAC";
                    break;
                case BloodParameter2.TG:
                    type = "TG";
                    break;
                case BloodParameter2.UA:
                    type = "UA";
                    break;
                case BloodParameter2.HCT:
                    break;
                default:
                    break;
            }
            return type;
        }

        /// <summary>
        /// Picks a display color for a reading. Only BG is checked; every other parameter keeps the
        /// in-range color. Tag 1 uses the AC targets, tag 2 the PC targets, and tag 3 skips the
        /// check. Any other tag uses the general targets. The unsuffixed profile fields are
        /// compared directly with the value, with no unit conversion, unlike GetTGStatus.
        /// </summary>
        internal static Color getVlue_Color(stUserProfile _User_Profile, int ParameterType, float value, int iMeterTag)
        {
            Color getColor = SoftwareDefined.color_InRange;
            switch ((BloodParameter2)ParameterType)
            {
                case BloodParameter2.BG:
                    if (iMeterTag == 1)
                    {
                        // High is tested first, and both tests are strict, so a value equal to a
                        // limit keeps the in-range color.
                        if (_User_Profile.TG_BGAC_Hi < value)
                            getColor = SoftwareDefined.color_Hi;
                        else if (_User_Profile.TG_BGAC_Lo > value)
                            getColor = SoftwareDefined.color_Lo;
                    }
                    else if (iMeterTag == 2)
                    {
                        if (_User_Profile.TG_BGPC_Hi < value)
                            getColor = SoftwareDefined.color_Hi;
                        else if (_User_Profile.TG_BGPC_Lo > value)
                            getColor = SoftwareDefined.color_Lo;
                    }
                    else if (iMeterTag != 3)
                    {
                        if (_User_Profile.TG_BGGen_Hi < value)
                            getColor = SoftwareDefined.color_Hi;
                        else if (_User_Profile.TG_BGGen_Lo > value)
                            getColor = SoftwareDefined.color_Lo;
                    }
                    break;
                case BloodParameter2.CHOL:
                    break;
                case BloodParameter2.HB:
                    break;
                case BloodParameter2.CETO:
                    break;
                case BloodParameter2.LAC:
                    break;
                case BloodParameter2.TG:
                    break;
                case BloodParameter2.UA:
                    break;
                case BloodParameter2.HCT:
                    break;
                default:
                    break;
            }
            return getColor;
        }

        /// <summary>
        /// Returns the localized display name of a daily log type. A type with no case returns an
        /// empty string.
        /// </summary>
        internal static string DailyType2String(NewMSChart.DataDefine.DailyTypeEnum dailyType)
        {
            string sType = string.Empty;
            switch (dailyType)
            {
                case NewMSChart.DataDefine.DailyTypeEnum.HbA1c:
                    sType = MainForm.rm.GetString("L_NewLog_HbA1c");
                    break;
                case NewMSChart.DataDefine.DailyTypeEnum.Diet:
                    sType = MainForm.rm.GetString("L_Carb");
                    break;
                case NewMSChart.DataDefine.DailyTypeEnum.Exercise:
                    sType = MainForm.rm.GetString("S_Exercise");
                    break;
                case NewMSChart.DataDefine.DailyTypeEnum.Injection:
                    sType = MainForm.rm.GetString("S_Injection");
                    break;
                case NewMSChart.DataDefine.DailyTypeEnum.Medication:
                    sType = MainForm.rm.GetString("L_NewLog_Medication");
                    break;
            }
            return sType;
        }

        /// <summary>
        /// Returns the localized unit for each daily log type; HbA1c reuses the "S_Unit_4" unit
        /// key. A type with no case returns an empty string.
        /// </summary>
        internal static string Daily_Unit2String(NewMSChart.DataDefine.DailyTypeEnum dailyType)
        {
            string sType = string.Empty;
            switch (dailyType)
            {
                case NewMSChart.DataDefine.DailyTypeEnum.Diet:
                    sType = MainForm.rm.GetString("L_grams");
                    break;
                case NewMSChart.DataDefine.DailyTypeEnum.Injection:
                    sType = MainForm.rm.GetString("L_Insulin_unit");
                    break;
                case NewMSChart.DataDefine.DailyTypeEnum.Exercise:
                    sType = MainForm.rm.GetString("L_mins");
                    break;
                case NewMSChart.DataDefine.DailyTypeEnum.Medication:
                    sType = MainForm.rm.GetString("ST_Unit_s");
                    break;
                case NewMSChart.DataDefine.DailyTypeEnum.HbA1c:
                    sType = MainForm.rm.GetString("S_Unit_4");
                    break;
            }
            return sType;
        }

        /// <summary>
        /// Finds the screen whose working area starts at the same top-left corner as location; the
        /// size of location is ignored. It then scales by width against 1920 or by height against
        /// 1080. If no screen matches, the ratio stays 1.
        /// </summary>
        internal static decimal getRatioBase(Rectangle location)
        {
            Screen[] screens = Screen.AllScreens;
            decimal ratio = 1;
            for (int i = 0; i < screens.Length; i++)
            {
                if ((screens[i].WorkingArea.X == location.X) && (screens[i].WorkingArea.Y == location.Y))
                {
                    decimal rw, rh;
                    // Counts whole 24-wide and 13-high cells to see which side is tighter for a
                    // 24:13 layout. If width is tighter, the ratio comes from width; otherwise it
                    // comes from height. For a 1366×728 area, both counts are 56, so the height
                    // branch gives 728/1080 ≈ 0.674.
                    rw = Math.Floor((decimal)screens[i].WorkingArea.Width / (decimal)24);
                    rh = Math.Floor((decimal)screens[i].WorkingArea.Height / (decimal)13);
                    if (rw < rh)
                        ratio = (decimal)screens[i].WorkingArea.Width / (decimal)1920;
                    else
                        ratio = (decimal)screens[i].WorkingArea.Height / (decimal)1080;
                    break;
                }
            }
            // The cap means the layout can shrink but is never enlarged on screens larger than
            // 1920×1080.
            if (ratio > 1)
                ratio = 1;
            return ratio;
        }

        /// <summary>
        /// Scales both coordinates by MainForm.dRatioBase and rounds down. For example, X = 100 at
        /// a ratio of 0.674 gives 67.
        /// </summary>
        internal static Point getReLocation(Point point)
        {
            return new Point(Convert.ToInt32(Math.Floor(point.X * MainForm.dRatioBase)), Convert.ToInt32(Math.Floor(point.Y * MainForm.dRatioBase)));
        }
        /// <summary>
        /// Scales width and height the same way as getReLocation, rounding down, so a scaled
        /// control never exceeds its scaled share.
        /// </summary>
        internal static Size getReSize(Size size)
        {
            return new Size(Convert.ToInt32(Math.Floor(size.Width * MainForm.dRatioBase)), Convert.ToInt32(Math.Floor(size.Height * MainForm.dRatioBase)));
        }

        /// <summary>
        /// Scales a single length with the same floor rule, for values that are neither points nor
        /// sizes.
        /// </summary>
        internal static int getReSizeLength(int Length)
        {
            return Convert.ToInt32(Math.Floor(Length * MainForm.dRatioBase));
        }

        /// <summary>
        /// Returns a new Font with the same family and style at the scaled size, or null for null
        /// input. The size is truncated, so 9 pt at 0.674 becomes 6 pt. The original font is left
        /// untouched, and the caller owns the returned one.
        /// </summary>
        internal static Font getReFont(Font font)
        {
            if (font == null)
                return null;
            else
            {
                float fSize = Convert.ToSingle(Math.Truncate((decimal)font.Size * MainForm.dRatioBase));
                // Truncation can reach 0 for small fonts or ratios, and a font cannot have size 0,
                // so the size is clamped to 1.
                if (fSize <= 0)
                    fSize = 1;
                Font rFont = new Font(font.FontFamily, fSize, font.Style);
                return rFont;
            }
        }

        /// <summary>
        /// Maps a parameter code to its current display unit. Most parameters read their unit
        /// setting. HB is fixed to g/dL and URIC to unKnow. HCT and unknown codes keep the mg/dL
        /// starting value.
        /// </summary>
        internal static NewMSChart.Define.UnitEnum ParameterUnit2UnitEnum(int ParameterType)
        {
            NewMSChart.Define.UnitEnum unit = NewMSChart.Define.UnitEnum.mg_dL;
            switch ((BloodParameter2)ParameterType)
            {
                case BloodParameter2.CHOL:
                    unit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.CHOL_Unit;
                    break;
                case BloodParameter2.BG:
                    unit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.BG_Unit;
                    break;
                case BloodParameter2.HB:
                    unit = NewMSChart.Define.UnitEnum.g_dL;
                    break;
                case BloodParameter2.URIC:
                    unit = NewMSChart.Define.UnitEnum.unKnow;
                    break;
                case BloodParameter2.CETO:
                    unit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.KET_Unit;
                    break;
                case BloodParameter2.LAC:
                    unit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.LAC_Unit;
                    break;
                case BloodParameter2.TG:
                    unit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.TG_Unit;
                    break;
                case BloodParameter2.UA:
                    unit = (NewMSChart.Define.UnitEnum)Properties.Settings.Default.UA_Unit;
                    break;
                case BloodParameter2.HCT:
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Converts a height string between cm and inches at 2.54 cm per inch; the same unit just
        /// parses the string. Converted results pass through Convert.ToSingle, so they carry only
        /// float precision. For example, "70" inches gives about 177.8 cm. A parse failure or an
        /// unhandled unit pair returns -1.
        /// </summary>
        internal static double chFormValue_Height(string IValue, HeightUnitEnum inport_unit, HeightUnitEnum export_unit)
        {
            try
            {
                if (export_unit == HeightUnitEnum.cm)
                {
                    if (inport_unit == HeightUnitEnum.cm)
                    {
                        return Convert.ToDouble(IValue);
                    }
                    else if (inport_unit == HeightUnitEnum.inch)
                    {
                        return Convert.ToSingle(Convert.ToDouble(IValue) * 2.54);
                    }
                }
                else if (export_unit == HeightUnitEnum.inch)
                {
                    if (inport_unit == HeightUnitEnum.cm)
                    {
                        return Convert.ToSingle(Convert.ToDouble(IValue) / 2.54);
                    }
                    else if (inport_unit == HeightUnitEnum.inch)
                    {
                        return Convert.ToDouble(IValue);
                    }
                }
            }
            catch
            {

            }
            return -1;
        }


        /// <summary>
        /// Converts a weight string between kg and pounds at 0.45359 kg per pound, parsing with the
        /// current culture. Converted results pass through Convert.ToSingle. For example, 100 lb
        /// gives about 45.359 kg. A parse failure or an unhandled unit pair returns -1.
        /// </summary>
        internal static double chFormValue_Weight(string IValue, WeightUnitEnum inport_unit, WeightUnitEnum export_unit)
        {
            try
            {
                if (export_unit == WeightUnitEnum.kg)
                {
                    if (inport_unit == WeightUnitEnum.kg)
                    {
                        return Convert.ToDouble(IValue);
                    }
                    else if (inport_unit == WeightUnitEnum.pound)
                    {
                        return Convert.ToSingle(Convert.ToDouble(IValue) * 0.45359);
                    }
                }
                else if (export_unit == WeightUnitEnum.pound)
                {
                    if (inport_unit == WeightUnitEnum.kg)
                    {
                        return Convert.ToSingle(Convert.ToDouble(IValue) / 0.45359);
                    }
                    else if (inport_unit == WeightUnitEnum.pound)
                    {
                        return Convert.ToDouble(IValue);
                    }
                }
            }
            catch
            {

            }
            return -1;
        }

        /// <summary>
        /// Builds a DateTime from a date split on '.' in year, month, day order and a time split on
        /// ':' in hour, minute, second order. For example, time "8:05:30" gives hour 8, minute 5
        /// and second 30. Too few parts, non-numeric parts or out-of-range values throw, and
        /// nothing here catches them.
        /// </summary>
        internal static DateTime Convert2DT(string sDate, string sTime)
        {
            string[] sDateList = sDate.Split('.');
            string[] sTimeList = sTime.Split(':');
            DateTime ret = new DateTime(Convert.ToInt32(sDateList[0]), Convert.ToInt32(sDateList[1]), Convert.ToInt32(sDateList[2]), Convert.ToInt32(sTimeList[0]), Convert.ToInt32(sTimeList[1]), Convert.ToInt32(sTimeList[2]));
            return ret;
        }

        /// <summary>
        /// Returns true only for a non-empty string made of digits and the decimal separator
        /// allowed for the language, which then parses as a double in the current culture. Signs,
        /// spaces and letters fail the pattern, so negative numbers return false. Null input makes
        /// Regex.IsMatch throw, which the catch turns into false.
        /// </summary>
        public static bool IsNumeric(string InputString)
        {
            bool ret = false;
            double result;
            string sPattern = "";
            try
            {
                // Language numbers 2 through 6 allow a comma as the separator; every other
                // language allows a dot. Under a dot language, "1,5" fails the pattern even before
                // parsing.
                if (Properties.Settings.Default.LangNo == 2
                    || Properties.Settings.Default.LangNo == 4
                    || Properties.Settings.Default.LangNo == 6
                    || Properties.Settings.Default.LangNo == 3
                    || Properties.Settings.Default.LangNo == 5)
                     sPattern = "[^0-9,]";
                else
                     sPattern = "[^0-9.]";
                // The pattern matches any character outside the allowed set, so a match means the
                // input is rejected.
                if (InputString != string.Empty && !Regex.IsMatch(InputString, sPattern))
                {
                    // NumberStyles.Any would also accept signs and group separators, but the
                    // pattern has already excluded them, so the parse mainly checks that the
                    // separator matches the current culture.
                    if (double.TryParse(InputString, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out result))
                        ret = true;
                }
                return ret;
            }
            catch
            {
                return false;
            }
        }

    }
}
