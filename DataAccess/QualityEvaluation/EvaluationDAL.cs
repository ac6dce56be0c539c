using System;
using System.Collections.Generic;
using System.Data;
using DataAccess.SEDBEntity;
using static DataAccess.SqlHelper;

namespace DataAccess.QualityEvaluation
{
    /// <summary>
    /// Monthly state flags (S_MonthState) and the queries over the monthly evaluations
    /// (S_QualityEvaluate, S_ZeroHourDefect). A supplier's month counts as an alert month when its
    /// TotalScore is below the alert score or its alert mail was sent (IsAlerted).
    /// </summary>
    public class EvaluationDAL
    {
        private const string AlertMonth = "(q.TotalScore < @AlertScore OR q.IsAlerted = 1)";

        #region 月状态 Month states
        /// <summary>
        /// The (year, month) pairs that have a state row, as year * 100 + month.
        /// </summary>
        public HashSet<int> GetMonthStateKeys()
        {
            HashSet<int> keys = new HashSet<int>();
            foreach (DataRow row in FillTable("SELECT EYear, EMonth FROM S_MonthState").Rows)
            {
                keys.Add(Convert.ToInt32(row["EYear"]) * 100 + Convert.ToInt32(row["EMonth"]));
            }
            return keys;
        }

        /// <summary>
        /// Adds an all-false state row for the month.
        /// </summary>
        public int InsertMonthState(int year, int month)
        {
            return ExecuteNonQuery(
                "INSERT INTO S_MonthState (EYear, EMonth, Notice, Report, Alert, Finished) VALUES (@EYear, @EMonth, 0, 0, 0, 0)",
                P("@EYear", year), P("@EMonth", month));
        }

        /// <summary>
        /// The state rows of a month (EYear, EMonth, Notice, Report, Alert, Finished).
        /// </summary>
        public DataTable GetMonthState(int year, int month)
        {
            return FillTable(
                "SELECT ID, EYear, EMonth, Notice, Report, Alert, Finished FROM S_MonthState WHERE EYear = @EYear AND EMonth = @EMonth ORDER BY ID",
                P("@EYear", year), P("@EMonth", month));
        }

        /// <summary>
        /// Sets one flag column (Notice, Report, Alert or Finished) of the month to true;
        /// returns the rows changed (0 when the month has no state row).
        /// </summary>
        public int SetMonthState(int year, int month, string stateColumn)
        {
            return ExecuteNonQuery(
                "UPDATE S_MonthState SET " + CheckStateColumn(stateColumn) + " = 1 WHERE EYear = @EYear AND EMonth = @EMonth",
                P("@EYear", year), P("@EMonth", month));
        }

        private static string CheckStateColumn(string column)
        {
            if (column != "Notice" && column != "Report" && column != "Alert" && column != "Finished")
            {
                throw new ArgumentException("Unknown month state column: " + column);
            }
            return column;
        }

        /// <summary>
        /// Number of suppliers.
        /// </summary>
        public int CountSuppliers()
        {
            return ExecuteCount("SELECT COUNT(*) FROM S_SupplierInfo");
        }

        /// <summary>
        /// Number of suppliers without an evaluation for the month.
        /// </summary>
        public int CountUnevaluatedSuppliers(int year, int month)
        {
            return ExecuteCount(
                "SELECT COUNT(*) FROM S_SupplierInfo i WHERE NOT EXISTS (SELECT 1 FROM S_QualityEvaluate q WHERE q.SnID = i.SnID AND q.EYear = @EYear AND q.EMonth = @EMonth)",
                P("@EYear", year), P("@EMonth", month));
        }
        #endregion

        #region 评估 Evaluations
        /// <summary>
        /// The Flaw and IsAlerted flags of a supplier's evaluation of the month (no row when it is
        /// not evaluated).
        /// </summary>
        public DataTable GetEvaluationFlags(Guid snID, int year, int month)
        {
            return FillTable(
                "SELECT Flaw, IsAlerted FROM S_QualityEvaluate WHERE SnID = @SnID AND EYear = @EYear AND EMonth = @EMonth",
                P("@SnID", snID), P("@EYear", year), P("@EMonth", month));
        }

        /// <summary>
        /// Marks the supplier's evaluation of the month as alerted (alert mail sent).
        /// </summary>
        public int SetAlerted(Guid snID, int year, int month)
        {
            return ExecuteNonQuery(
                "UPDATE S_QualityEvaluate SET IsAlerted = 1 WHERE SnID = @SnID AND EYear = @EYear AND EMonth = @EMonth",
                P("@SnID", snID), P("@EYear", year), P("@EMonth", month));
        }

        /// <summary>
        /// All evaluations of the month.
        /// </summary>
        public List<S_QualityEvaluate> GetEvaluations(int year, int month)
        {
            return ToList(FillTable(
                "SELECT q.* FROM S_QualityEvaluate q WHERE q.EYear = @EYear AND q.EMonth = @EMonth ORDER BY q.SupplierID",
                P("@EYear", year), P("@EMonth", month)));
        }

        /// <summary>
        /// Evaluations of the month below the alert score whose alert mail has not been sent.
        /// </summary>
        public List<S_QualityEvaluate> GetAlertCandidates(int year, int month, int alertScore)
        {
            return ToList(FillTable(
                "SELECT q.* FROM S_QualityEvaluate q WHERE q.EYear = @EYear AND q.EMonth = @EMonth AND q.TotalScore < @AlertScore AND q.IsAlerted = 0 ORDER BY q.SupplierID",
                P("@EYear", year), P("@EMonth", month), P("@AlertScore", alertScore)));
        }

        /// <summary>
        /// Number of alert months of the supplier in the year.
        /// </summary>
        public int CountAlertMonths(Guid snID, int year, int alertScore)
        {
            return ExecuteCount(
                "SELECT COUNT(*) FROM S_QualityEvaluate q WHERE q.SnID = @SnID AND q.EYear = @EYear AND " + AlertMonth,
                P("@SnID", snID), P("@EYear", year), P("@AlertScore", alertScore));
        }

        /// <summary>
        /// Number of alert months of the supplier in one month (0 or 1).
        /// </summary>
        public int CountAlertMonths(Guid snID, int year, int month, int alertScore)
        {
            return ExecuteCount(
                "SELECT COUNT(*) FROM S_QualityEvaluate q WHERE q.SnID = @SnID AND q.EYear = @EYear AND q.EMonth = @EMonth AND " + AlertMonth,
                P("@SnID", snID), P("@EYear", year), P("@EMonth", month), P("@AlertScore", alertScore));
        }

        /// <summary>
        /// Number of alerted suppliers in a month, or in the whole year when month is null.
        /// </summary>
        public int CountAlerts(int year, int? month, int alertScore)
        {
            string sql = "SELECT COUNT(*) FROM S_QualityEvaluate q WHERE q.EYear = @EYear AND " + AlertMonth;
            if (month.HasValue)
            {
                sql += " AND q.EMonth = @EMonth";
                return ExecuteCount(sql, P("@EYear", year), P("@AlertScore", alertScore), P("@EMonth", month.Value));
            }
            return ExecuteCount(sql, P("@EYear", year), P("@AlertScore", alertScore));
        }

        /// <summary>
        /// Number of evaluations of the supplier (by supplier number) in the month that are not
        /// below the alert score.
        /// </summary>
        public int CountAtOrAboveAlertScore(int year, int month, string supplierNO, int alertScore)
        {
            return ExecuteCount(
                "SELECT COUNT(*) FROM S_QualityEvaluate q INNER JOIN S_SupplierInfo s ON s.SnID = q.SnID WHERE s.SupplierID = @SupplierID AND q.EYear = @EYear AND q.EMonth = @EMonth AND q.TotalScore >= @AlertScore",
                P("@SupplierID", supplierNO), P("@EYear", year), P("@EMonth", month), P("@AlertScore", alertScore));
        }

        /// <summary>
        /// The alerted suppliers of the month with their scores, lowest total first.
        /// </summary>
        public DataTable GetAlertedScores(int year, int month, int alertScore)
        {
            return FillTable(
                "SELECT s.SupplierID, s.CompanyName, q.BatchScore, q.PPMScore, q.SampleScore, q.FreezeScore, q.StoppedScore, q.TotalScore"
                + " FROM S_QualityEvaluate q INNER JOIN S_SupplierInfo s ON s.SnID = q.SnID"
                + " WHERE q.EYear = @EYear AND q.EMonth = @EMonth AND " + AlertMonth
                + " ORDER BY q.TotalScore, s.SupplierID",
                P("@EYear", year), P("@EMonth", month), P("@AlertScore", alertScore));
        }

        /// <summary>
        /// Sums of the supplier's zero-hour defects of the month: DefectQty, InputQty and the row
        /// count (columns DefectQty, InputQty, Cnt).
        /// </summary>
        public DataRow GetZeroDefectSums(Guid snID, int year, int month)
        {
            return FillTable(
                "SELECT SUM(DefectQty) AS DefectQty, SUM(InputQty) AS InputQty, COUNT(*) AS Cnt FROM S_ZeroHourDefect WHERE SnID = @SnID AND EYear = @EYear AND EMonth = @EMonth",
                P("@SnID", snID), P("@EYear", year), P("@EMonth", month)).Rows[0];
        }
        #endregion

        private static List<S_QualityEvaluate> ToList(DataTable table)
        {
            List<S_QualityEvaluate> list = new List<S_QualityEvaluate>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(new S_QualityEvaluate { SnID = ToGuid(row["SnID"]) });
            }
            return list;
        }

        #region 评估页 Evaluation pages (QuaEvaluation, ZreoHourDefect)
        /// <summary>
        /// The measured values and scores of S_QualityEvaluate, in the order the values arrays of
        /// InsertEvaluation and UpdateEvaluation hold them.
        /// </summary>
        public static readonly string[] EvaluationColumns = { "QualifiedBatch", "TotalBatch", "QualifiedRate", "BatchScore", "ZeroHourDefect", "PPMScore",
            "SampleCount", "SampleDefect", "SampleRate", "SampleScore", "FreezeQty", "OutputQty", "FreezeRate", "FreezeScore",
            "StoppedMinutes", "StoppedScore", "TotalScore", "Flaw" };

        /// <summary>
        /// Suppliers with an evaluation of the month (evaluated true, with its TotalScore) or
        /// without one (TotalScore null): SnID, SupplierID, CompanyName, TotalScore.
        /// </summary>
        public DataTable GetSuppliersByEvaluated(int year, int month, bool evaluated)
        {
            return FillTable(
                "SELECT s.SnID, s.SupplierID, s.CompanyName, q.TotalScore FROM S_SupplierInfo s LEFT JOIN S_QualityEvaluate q"
                + " ON q.SnID = s.SnID AND q.EYear = @EYear AND q.EMonth = @EMonth WHERE q.ID IS " + (evaluated ? "NOT NULL" : "NULL")
                + " ORDER BY s.CompanyName",
                P("@EYear", year), P("@EMonth", month));
        }

        /// <summary>
        /// The supplier's evaluation of the month (no row when there is none).
        /// </summary>
        public DataTable GetEvaluation(Guid snID, int year, int month)
        {
            return FillTable(
                "SELECT * FROM S_QualityEvaluate WHERE SnID = @SnID AND EYear = @EYear AND EMonth = @EMonth",
                P("@SnID", snID), P("@EYear", year), P("@EMonth", month));
        }

        /// <summary>
        /// Adds the supplier's evaluation of the month unless it has one; values follow
        /// EvaluationColumns. Returns the rows added.
        /// </summary>
        public int InsertEvaluation(Guid snID, int year, int month, object[] values, string evaluator, DateTime evaluateTime)
        {
            List<System.Data.SqlClient.SqlParameter> parameters = EvaluationParameters(values);
            parameters.AddRange(new[] { P("@SnID", snID), P("@EYear", year), P("@EMonth", month), P("@Evaluator", evaluator), P("@EvaluateTime", evaluateTime) });
            return ExecuteNonQuery(
                "INSERT INTO S_QualityEvaluate (SnID, SupplierID, EYear, EMonth, " + string.Join(", ", EvaluationColumns) + ", IsAlerted, Evaluator, EvaluateTime)"
                + " SELECT @SnID, SupplierID, @EYear, @EMonth, @" + string.Join(", @", EvaluationColumns) + ", 0, @Evaluator, @EvaluateTime"
                + " FROM S_SupplierInfo WHERE SnID = @SnID AND NOT EXISTS (SELECT 1 FROM S_QualityEvaluate WHERE SnID = @SnID AND EYear = @EYear AND EMonth = @EMonth)",
                parameters.ToArray());
        }

        /// <summary>
        /// Changes the values (following EvaluationColumns) of the evaluation with the ID.
        /// </summary>
        public int UpdateEvaluation(int id, object[] values, string evaluator, DateTime evaluateTime)
        {
            List<System.Data.SqlClient.SqlParameter> parameters = EvaluationParameters(values);
            parameters.AddRange(new[] { P("@ID", id), P("@Evaluator", evaluator), P("@EvaluateTime", evaluateTime) });
            List<string> sets = new List<string>();
            foreach (string column in EvaluationColumns)
            {
                sets.Add(column + " = @" + column);
            }
            return ExecuteNonQuery(
                "UPDATE S_QualityEvaluate SET " + string.Join(", ", sets.ToArray()) + ", Evaluator = @Evaluator, EvaluateTime = @EvaluateTime WHERE ID = @ID",
                parameters.ToArray());
        }

        private static List<System.Data.SqlClient.SqlParameter> EvaluationParameters(object[] values)
        {
            List<System.Data.SqlClient.SqlParameter> parameters = new List<System.Data.SqlClient.SqlParameter>();
            for (int i = 0; i < EvaluationColumns.Length; i++)
            {
                parameters.Add(P("@" + EvaluationColumns[i], values[i]));
            }
            return parameters;
        }

        /// <summary>
        /// The supplier's zero-hour defects of the month.
        /// </summary>
        public DataTable GetZeroHourDefects(Guid snID, int year, int month)
        {
            return FillTable(
                "SELECT ID, PartNo, PartName, DefectDescription, DefectQty, InputQty, Remark FROM S_ZeroHourDefect WHERE SnID = @SnID AND EYear = @EYear AND EMonth = @EMonth ORDER BY ID",
                P("@SnID", snID), P("@EYear", year), P("@EMonth", month));
        }

        /// <summary>
        /// One zero-hour defect (no row when the ID is unknown).
        /// </summary>
        public DataTable GetZeroHourDefect(int id)
        {
            return FillTable(
                "SELECT ID, PartNo, PartName, DefectDescription, DefectQty, InputQty, Remark FROM S_ZeroHourDefect WHERE ID = @ID",
                P("@ID", id));
        }

        public int InsertZeroHourDefect(Guid snID, int year, int month, string partNo, string partName, string defectDescription, int defectQty, int inputQty, string remark)
        {
            return ExecuteNonQuery(
                "INSERT INTO S_ZeroHourDefect (SnID, EYear, EMonth, PartNo, PartName, DefectDescription, DefectQty, InputQty, Remark, CreateTime)"
                + " VALUES (@SnID, @EYear, @EMonth, @PartNo, @PartName, @DefectDescription, @DefectQty, @InputQty, @Remark, @CreateTime)",
                P("@SnID", snID), P("@EYear", year), P("@EMonth", month), P("@PartNo", partNo), P("@PartName", partName),
                P("@DefectDescription", defectDescription), P("@DefectQty", defectQty), P("@InputQty", inputQty), P("@Remark", remark),
                P("@CreateTime", DateTime.Now));
        }

        public int UpdateZeroHourDefect(int id, string partNo, string partName, string defectDescription, int defectQty, int inputQty, string remark)
        {
            return ExecuteNonQuery(
                "UPDATE S_ZeroHourDefect SET PartNo = @PartNo, PartName = @PartName, DefectDescription = @DefectDescription, DefectQty = @DefectQty,"
                + " InputQty = @InputQty, Remark = @Remark WHERE ID = @ID",
                P("@PartNo", partNo), P("@PartName", partName), P("@DefectDescription", defectDescription), P("@DefectQty", defectQty),
                P("@InputQty", inputQty), P("@Remark", remark), P("@ID", id));
        }

        public int DeleteZeroHourDefect(int id)
        {
            return ExecuteNonQuery("DELETE FROM S_ZeroHourDefect WHERE ID = @ID", P("@ID", id));
        }
        #endregion
    }
}
