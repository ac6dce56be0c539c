using System;
using System.Collections.Generic;
using System.Data;
using DataAccess.ReportCenter;

namespace BusinessLogic.ReportCenter
{
    /// <summary>
    /// Data of the report center: the month's results, the alert frequency, the summations
    /// (ranged averages per supplier), the report charts and the report e-mail attachments.
    /// A supplier "fails" a month, or a range on average, when its TotalScore is below the
    /// alert score of S_ParaSetting; an alert month is a failed month or one whose alert mail
    /// went out (IsAlerted). SupplierID is the supplier number; null or "" and Guid.Empty
    /// (group) mean no filter.
    /// </summary>
    public class QualityEvaluationReportBLL
    {
        private QualityEvaluationReportDAL dal = new QualityEvaluationReportDAL();

        #region 预警分数与预警标志
        /// <summary>
        /// The alert score (alertscore of the parameter row); 0 when no parameters are set, so
        /// nothing counts as failed.
        /// </summary>
        public int AlertScore()
        {
            object value = dal.GetAlertScore();
            return value == null ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// "True" when the alert mail of that month went out to the supplier, else "False" (also
        /// when the month was not evaluated).
        /// </summary>
        public string getIsAlerted(string supplierID, Int16 year, Int16 month)
        {
            object value = dal.GetIsAlerted(supplierID, year, month);
            bool alerted = value is string ? ((string)value == "1" || ((string)value).Equals("true", StringComparison.OrdinalIgnoreCase))
                : value != null && Convert.ToBoolean(value);
            return alerted.ToString();
        }
        #endregion

        #region 月度结果
        /// <summary>
        /// The month's results (EMonth 0: every month of the year) with TotalScore in
        /// [MinScore, MaxScore]: SupplierID, CompanyName, EYear, EMonth, BatchScore, PPMScore,
        /// SampleScore, FreezeScore, StoppedScore, TotalScore.
        /// </summary>
        public DataTable Tgetdata(string SupplierID, int EYear, int EMonth, int MinScore, int MaxScore, Guid SGroupID)
        {
            return dal.GetMonthScores(SupplierID, SGroupID, EYear * 100 + (EMonth == 0 ? 1 : EMonth),
                EYear * 100 + (EMonth == 0 ? 12 : EMonth), MinScore, MaxScore, null);
        }

        /// <summary>
        /// Select method of the report page's month grid (ObjTest): Tgetdata.
        /// </summary>
        public DataTable GetQualityResult(string SupplierID, int EYear, int EMonth, Guid SGroupID, int MinScore, int MaxScore)
        {
            return Tgetdata(SupplierID, EYear, EMonth, MinScore, MaxScore, SGroupID);
        }

        /// <summary>
        /// One supplier's evaluation of one month (the columns of Tgetdata), for the history
        /// detail chart.
        /// </summary>
        public DataTable TGetCakeData(string supplierID, int year, int month)
        {
            return dal.GetMonthScores(supplierID, Guid.Empty, year * 100 + month, year * 100 + month, int.MinValue, int.MaxValue, null);
        }

        /// <summary>
        /// Select method of the history detail form: TGetCakeData.
        /// </summary>
        public DataTable GetHistoryDetail(string SupplierID, int EYear, int EMonth)
        {
            return TGetCakeData(SupplierID, EYear, EMonth);
        }
        #endregion

        #region 多月走势
        /// <summary>
        /// The monthly scores from year1/month1 to year2/month2 (both included) for the
        /// multi-supplier summation report: the columns of Tgetdata plus YearMonth ("yyyy-MM").
        /// </summary>
        public DataTable TGet(Guid groupID, string supplierID, int year1, int year2, int month1, int month2)
        {
            return AddYearMonth(dal.GetMonthScores(supplierID, groupID, year1 * 100 + month1, year2 * 100 + month2,
                int.MinValue, int.MaxValue, null));
        }

        /// <summary>
        /// The year's alert curve (report mail): the monthly scores from January to month of the
        /// suppliers with an alert month among them; columns as TGet.
        /// </summary>
        public DataTable TGetDirectionDataByYear(int year, int month)
        {
            return AddYearMonth(dal.GetMonthScores(null, Guid.Empty, year * 100 + 1, year * 100 + month,
                int.MinValue, int.MaxValue, AlertScore()));
        }

        private static DataTable AddYearMonth(DataTable dt)
        {
            dt.Columns.Add("YearMonth", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                row["YearMonth"] = Convert.ToInt32(row["EYear"]).ToString("0000") + "-" + Convert.ToInt32(row["EMonth"]).ToString("00");
            }
            return dt;
        }
        #endregion

        #region 月度统计
        /// <summary>
        /// Supplier counts per evaluated month of a year (report mail histogram): see MonthStatistics.
        /// </summary>
        public DataTable GetMonthHistogramDataByYear(int year)
        {
            return MonthStatistics(year);
        }

        /// <summary>
        /// The failing share per evaluated month of a year (report mail percent chart): see
        /// MonthStatistics.
        /// </summary>
        public DataTable GetMonthDirectionDataByYear(int year)
        {
            return MonthStatistics(year);
        }

        /// <summary>
        /// One row per evaluated month of the year: EYear, EMonth, SupplierCount,
        /// PassSupplierCount, FailSupplierCount (below the alert score) and FailSupplierPercent
        /// (FailSupplierCount / SupplierCount, rounded to two places, e.g. 0.25).
        /// </summary>
        private DataTable MonthStatistics(int year)
        {
            DataTable result = new DataTable("MonthStatistics");
            result.Columns.Add("EYear", typeof(int));
            result.Columns.Add("EMonth", typeof(int));
            result.Columns.Add("SupplierCount", typeof(int));
            result.Columns.Add("PassSupplierCount", typeof(int));
            result.Columns.Add("FailSupplierCount", typeof(int));
            result.Columns.Add("FailSupplierPercent", typeof(decimal));
            foreach (DataRow row in dal.GetMonthCounts(year, AlertScore()).Rows)
            {
                int count = Convert.ToInt32(row["SupplierCount"]);
                int fail = Convert.ToInt32(row["FailSupplierCount"]);
                result.Rows.Add(Convert.ToInt32(row["EYear"]), Convert.ToInt32(row["EMonth"]), count, count - fail, fail,
                    Math.Round((decimal)fail / count, 2));
            }
            return result;
        }

        /// <summary>
        /// The years that have evaluations, ascending (column EYear).
        /// </summary>
        public DataTable GetEvaluateYears()
        {
            return dal.GetEvaluateYears();
        }

        /// <summary>
        /// The years the report page offers, newest first: from the first evaluated year (at the
        /// latest last year) to this year, so last month's year is always in the list.
        /// </summary>
        public List<int> GetYearList()
        {
            int first = DateTime.Now.Year - 1, last = DateTime.Now.Year;
            foreach (DataRow row in dal.GetEvaluateYears().Rows)
            {
                int year = Convert.ToInt32(row["EYear"]);
                first = Math.Min(first, year);
                last = Math.Max(last, year);
            }
            List<int> years = new List<int>();
            for (int year = last; year >= first; year--)
            {
                years.Add(year);
            }
            return years;
        }
        #endregion

        #region 汇总
        /// <summary>
        /// Per supplier evaluated from YearF/MonthF to YearT/MonthT (both included): the averages
        /// of its monthly scores over the Count months of the range as the caller counts them, a
        /// month without an evaluation adding nothing to the sum (evaluated once at 28 in six
        /// months gives 4.67); a range with Count below 1 (to before from) gives an empty list.
        /// </summary>
        public List<QualityEvaluateData> TGetSummationData(string SupplierID, int YearF, int MonthF, int YearT, int MonthT, int Count, Guid SGroupID)
        {
            return Summation(SupplierID, YearF, MonthF, YearT, MonthT, Count, SGroupID, false);
        }

        /// <summary>
        /// The suppliers of TGetSummationData whose average TotalScore is below the alert score
        /// (e.g. a year's failing suppliers).
        /// </summary>
        public List<QualityEvaluateData> TGetFailSummationDate(string SupplierID, int YearF, int MonthF, int YearT, int MonthT, int Count, Guid SGroupID)
        {
            return Summation(SupplierID, YearF, MonthF, YearT, MonthT, Count, SGroupID, true);
        }

        /// <summary>
        /// Select method of the report page's summation grid (ObjSummation): TGetSummationData.
        /// </summary>
        public List<QualityEvaluateData> GetSummation(int YearF, int MonthF, int YearT, int MonthT, int Count, Guid SGroupID, string SupplierID)
        {
            return TGetSummationData(SupplierID, YearF, MonthF, YearT, MonthT, Count, SGroupID);
        }

        private List<QualityEvaluateData> Summation(string supplierID, int yearF, int monthF, int yearT, int monthT, int count, Guid groupID, bool failOnly)
        {
            List<QualityEvaluateData> list = new List<QualityEvaluateData>();
            if (count < 1)
            {
                return list;
            }
            int alertScore = AlertScore();
            foreach (DataRow row in dal.GetSummation(supplierID, groupID, yearF * 100 + monthF, yearT * 100 + monthT, alertScore).Rows)
            {
                if (failOnly && !(Convert.ToDouble(row["TotalScore"]) / count < alertScore))
                {
                    continue;
                }
                list.Add(new QualityEvaluateData
                {
                    SupplierID = row["SupplierID"].ToString(),
                    CompanyName = row["CompanyName"].ToString(),
                    Months = Convert.ToInt32(row["Months"]),
                    Alerts = Convert.ToInt32(row["Alerts"]),
                    BatchScore = Average(row["BatchScore"], count),
                    PPMScore = Average(row["PPMScore"], count),
                    SampleScore = Average(row["SampleScore"], count),
                    FreezeScore = Average(row["FreezeScore"], count),
                    StoppedScore = Average(row["StoppedScore"], count),
                    TotalScore = Average(row["TotalScore"], count)
                });
            }
            return list;
        }

        private static decimal Average(object sum, int count)
        {
            return Math.Round(Convert.ToDecimal(sum) / count, 2);
        }
        #endregion

        #region 预警频率、分组与供应商
        /// <summary>
        /// Select method of the yearly frequency view (Objtimes): the suppliers evaluated in EYear
        /// with at least Type alert months (Type 0: all of them):
        /// SupplierID, CompanyName, EYear, Times.
        /// </summary>
        public DataTable GetAlertFrequency(int Type, int EYear)
        {
            return dal.GetAlertFrequency(EYear, AlertScore(), Type);
        }

        /// <summary>
        /// The supplier groups (GroupID, GroupName) for the group filter.
        /// </summary>
        public DataTable GetSupplierGroups()
        {
            return dal.GetSupplierGroups();
        }

        /// <summary>
        /// The suppliers (SnID, SupplierID, CompanyName) of a group given as Guid text; every
        /// supplier for Guid.Empty, "" or text that is no Guid.
        /// </summary>
        public DataTable GetSuppliersByGroup(string GroupID)
        {
            Guid groupID;
            return dal.GetSuppliersByGroup(Guid.TryParse(GroupID, out groupID) ? groupID : Guid.Empty);
        }
        #endregion
    }
}
