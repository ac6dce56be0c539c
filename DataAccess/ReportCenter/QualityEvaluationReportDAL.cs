using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DataAccess.ReportCenter
{
    /// <summary>
    /// Queries of the report center over S_QualityEvaluate (monthly scores), S_SupplierInfo and
    /// S_SupplierGroup. Months are compared as EYear * 100 + EMonth (e.g. 202403), so a range can
    /// cross a year end. "Fail" means a TotalScore below the alert score handed in; an alert
    /// month is a failed month or one whose alert mail went out (IsAlerted, e.g. a forced send),
    /// as EvaluationDAL counts them.
    /// </summary>
    public class QualityEvaluationReportDAL
    {
        #region SQL
        private const string From = " FROM S_QualityEvaluate q LEFT JOIN S_SupplierInfo s ON s.SnID = q.SnID ";
        private const string MonthColumns = "SELECT q.SupplierID, ISNULL(s.CompanyName, '') AS CompanyName, q.EYear, q.EMonth,"
            + " q.BatchScore, q.PPMScore, q.SampleScore, q.FreezeScore, q.StoppedScore, q.TotalScore";
        private const string AlertMonth = "CASE WHEN q.TotalScore < @AlertScore OR q.IsAlerted = 1 THEN 1 ELSE 0 END";
        private const string InRange = " WHERE q.EYear * 100 + q.EMonth BETWEEN @FromYM AND @ToYM";

        /// <summary>
        /// Adds the optional supplier (SupplierID, the supplier number) and group filters; null,
        /// "" and Guid.Empty mean no filter.
        /// </summary>
        private static string Filter(List<SqlParameter> ps, string supplierID, Guid groupID)
        {
            string sql = "";
            if (!string.IsNullOrEmpty(supplierID))
            {
                sql += " AND q.SupplierID = @SupplierID";
                ps.Add(SqlHelper.P("@SupplierID", supplierID));
            }
            if (groupID != Guid.Empty)
            {
                sql += " AND s.GroupID = @GroupID";
                ps.Add(SqlHelper.P("@GroupID", groupID));
            }
            return sql;
        }

        private static List<SqlParameter> Range(int fromYM, int toYM)
        {
            return new List<SqlParameter> { SqlHelper.P("@FromYM", fromYM), SqlHelper.P("@ToYM", toYM) };
        }
        #endregion

        #region 参数与标志
        /// <summary>
        /// alertscore of the parameter row (the first one), or null when there is none.
        /// </summary>
        public object GetAlertScore()
        {
            return SqlHelper.ExecuteScalar("SELECT TOP 1 alertscore FROM S_ParaSetting ORDER BY ID");
        }

        /// <summary>
        /// IsAlerted of a supplier's evaluation of one month, or null when it was not evaluated.
        /// </summary>
        public object GetIsAlerted(string supplierID, int year, int month)
        {
            return SqlHelper.ExecuteScalar("SELECT TOP 1 IsAlerted FROM S_QualityEvaluate"
                + " WHERE SupplierID = @SupplierID AND EYear = @EYear AND EMonth = @EMonth",
                SqlHelper.P("@SupplierID", supplierID ?? ""), SqlHelper.P("@EYear", year), SqlHelper.P("@EMonth", month));
        }
        #endregion

        #region 月度数据
        /// <summary>
        /// Monthly evaluations in [fromYM, toYM] with TotalScore in [minScore, maxScore]:
        /// SupplierID, CompanyName, EYear, EMonth, BatchScore, PPMScore, SampleScore, FreezeScore,
        /// StoppedScore, TotalScore, ordered by month and supplier. With alertScore set, only
        /// suppliers with an alert month in the range are returned.
        /// </summary>
        public DataTable GetMonthScores(string supplierID, Guid groupID, int fromYM, int toYM,
            int minScore, int maxScore, int? alertScore)
        {
            List<SqlParameter> ps = Range(fromYM, toYM);
            ps.Add(SqlHelper.P("@MinScore", minScore));
            ps.Add(SqlHelper.P("@MaxScore", maxScore));
            string sql = MonthColumns + From + InRange + " AND q.TotalScore BETWEEN @MinScore AND @MaxScore"
                + Filter(ps, supplierID, groupID);
            if (alertScore.HasValue)
            {
                sql += " AND q.SnID IN (SELECT f.SnID FROM S_QualityEvaluate f WHERE f.EYear * 100 + f.EMonth"
                    + " BETWEEN @FromYM AND @ToYM AND (f.TotalScore < @AlertScore OR f.IsAlerted = 1))";
                ps.Add(SqlHelper.P("@AlertScore", alertScore.Value));
            }
            return SqlHelper.FillTable(sql + " ORDER BY q.EYear, q.EMonth, q.SupplierID", ps.ToArray());
        }

        /// <summary>
        /// Per month of a year: EYear, EMonth, SupplierCount (suppliers evaluated) and
        /// FailSupplierCount (of them below alertScore); months without evaluations are absent.
        /// </summary>
        public DataTable GetMonthCounts(int year, int alertScore)
        {
            return SqlHelper.FillTable("SELECT EYear, EMonth, COUNT(*) AS SupplierCount,"
                + " SUM(CASE WHEN TotalScore < @AlertScore THEN 1 ELSE 0 END) AS FailSupplierCount"
                + " FROM S_QualityEvaluate WHERE EYear = @EYear GROUP BY EYear, EMonth ORDER BY EMonth",
                SqlHelper.P("@AlertScore", alertScore), SqlHelper.P("@EYear", year));
        }

        /// <summary>
        /// The distinct years that have evaluations (column EYear), ascending.
        /// </summary>
        public DataTable GetEvaluateYears()
        {
            return SqlHelper.FillTable("SELECT DISTINCT EYear FROM S_QualityEvaluate ORDER BY EYear");
        }
        #endregion

        #region 汇总
        /// <summary>
        /// One row per supplier evaluated in [fromYM, toYM]: SnID, SupplierID, CompanyName,
        /// Months (months evaluated), Alerts (alert months) and the sums (float) of
        /// BatchScore, PPMScore, SampleScore, FreezeScore, StoppedScore, TotalScore.
        /// </summary>
        public DataTable GetSummation(string supplierID, Guid groupID, int fromYM, int toYM, int alertScore)
        {
            List<SqlParameter> ps = Range(fromYM, toYM);
            ps.Add(SqlHelper.P("@AlertScore", alertScore));
            string sql = "SELECT q.SnID, q.SupplierID, MAX(ISNULL(s.CompanyName, '')) AS CompanyName, COUNT(*) AS Months,"
                + " SUM(" + AlertMonth + ") AS Alerts,"
                + " SUM(CAST(q.BatchScore AS FLOAT)) AS BatchScore, SUM(CAST(q.PPMScore AS FLOAT)) AS PPMScore,"
                + " SUM(CAST(q.SampleScore AS FLOAT)) AS SampleScore, SUM(CAST(q.FreezeScore AS FLOAT)) AS FreezeScore,"
                + " SUM(CAST(q.StoppedScore AS FLOAT)) AS StoppedScore, SUM(CAST(q.TotalScore AS FLOAT)) AS TotalScore"
                + From + InRange + Filter(ps, supplierID, groupID)
                + " GROUP BY q.SnID, q.SupplierID ORDER BY q.SupplierID";
            return SqlHelper.FillTable(sql, ps.ToArray());
        }

        /// <summary>
        /// Suppliers evaluated in a year with at least minTimes alert months:
        /// SupplierID, CompanyName, EYear, Times, ordered by Times (most first) and supplier.
        /// </summary>
        public DataTable GetAlertFrequency(int year, int alertScore, int minTimes)
        {
            return SqlHelper.FillTable("SELECT q.SupplierID, MAX(ISNULL(s.CompanyName, '')) AS CompanyName, q.EYear,"
                + " SUM(" + AlertMonth + ") AS Times" + From
                + " WHERE q.EYear = @EYear GROUP BY q.SnID, q.SupplierID, q.EYear"
                + " HAVING SUM(" + AlertMonth + ") >= @MinTimes"
                + " ORDER BY Times DESC, q.SupplierID",
                SqlHelper.P("@AlertScore", alertScore), SqlHelper.P("@EYear", year), SqlHelper.P("@MinTimes", minTimes));
        }
        #endregion

        #region 供应商与分组
        /// <summary>
        /// Supplier groups: GroupID, GroupName, by name.
        /// </summary>
        public DataTable GetSupplierGroups()
        {
            return SqlHelper.FillTable("SELECT GroupID, GroupName FROM S_SupplierGroup ORDER BY GroupName");
        }

        /// <summary>
        /// Suppliers (SnID, SupplierID, CompanyName) of a group, or all for Guid.Empty, by name.
        /// </summary>
        public DataTable GetSuppliersByGroup(Guid groupID)
        {
            if (groupID == Guid.Empty)
            {
                return SqlHelper.FillTable("SELECT SnID, SupplierID, CompanyName FROM S_SupplierInfo ORDER BY CompanyName");
            }
            return SqlHelper.FillTable("SELECT SnID, SupplierID, CompanyName FROM S_SupplierInfo WHERE GroupID = @GroupID"
                + " ORDER BY CompanyName", SqlHelper.P("@GroupID", groupID));
        }
        #endregion
    }
}
