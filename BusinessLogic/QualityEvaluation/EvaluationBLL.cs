using System;
using System.Collections.Generic;
using System.Data;
using BusinessLogic.CommonClass;
using DataAccess.QualityEvaluation;

namespace BusinessLogic.QualityEvaluation
{
    /// <summary>
    /// 质量评估 Monthly evaluation rules: the month state flags, the alert marks of the suppliers'
    /// evaluations and the zero-hour defect value.
    /// </summary>
    public class EvaluationBLL
    {
        private readonly EvaluationDAL dal = new EvaluationDAL();

        #region 月状态 Month states
        /// <summary>
        /// Creates the missing state rows of every month of last year and of this year up to the
        /// current month; returns the number created.
        /// </summary>
        public int InsertMonthState()
        {
            HashSet<int> existing = dal.GetMonthStateKeys();
            DateTime now = DateTime.Now;
            int created = 0;
            for (DateTime m = new DateTime(now.Year - 1, 1, 1); m <= now; m = m.AddMonths(1))
            {
                if (!existing.Contains(m.Year * 100 + m.Month))
                {
                    created += dal.InsertMonthState(m.Year, m.Month);
                }
            }
            return created;
        }

        /// <summary>
        /// The state of the month (an empty list when the month has no state row).
        /// </summary>
        public List<EveryMonthStute> GetStateInfoByYM(int year, int month)
        {
            List<EveryMonthStute> states = new List<EveryMonthStute>();
            DataTable table = dal.GetMonthState(year, month);
            if (table.Rows.Count == 0)
            {
                return states;
            }
            bool evaluated = IsMonthEvaluated(year, month);
            foreach (DataRow row in table.Rows)
            {
                states.Add(new EveryMonthStute
                {
                    EYear = year,
                    EMonth = month,
                    notice = Convert.ToBoolean(row["Notice"]),
                    report = Convert.ToBoolean(row["Report"]),
                    alert = Convert.ToBoolean(row["Alert"]),
                    finished = Convert.ToBoolean(row["Finished"]),
                    evaluated = evaluated
                });
            }
            return states;
        }

        /// <summary>
        /// Sets one state of the month (creating its state row if needed).
        /// </summary>
        public void EditOneStates(int year, int month, MonthStates state)
        {
            if (dal.SetMonthState(year, month, StateColumn(state)) == 0)
            {
                dal.InsertMonthState(year, month);
                dal.SetMonthState(year, month, StateColumn(state));
            }
        }

        /// <summary>
        /// Whether the state is set for the month (false when the month has no state row).
        /// </summary>
        public bool GetStateByYMS(int year, int month, MonthStates state)
        {
            DataTable table = dal.GetMonthState(year, month);
            return table.Rows.Count > 0 && Convert.ToBoolean(table.Rows[0][StateColumn(state)]);
        }

        /// <summary>
        /// Every supplier has an evaluation for the month, and there is at least one supplier.
        /// </summary>
        public bool IsMonthEvaluated(int year, int month)
        {
            return dal.CountSuppliers() > 0 && dal.CountUnevaluatedSuppliers(year, month) == 0;
        }

        private static string StateColumn(MonthStates state)
        {
            switch (state)
            {
                case MonthStates.Notice: return "Notice";
                case MonthStates.Report: return "Report";
                case MonthStates.Alert: return "Alert";
                case MonthStates.Finished: return "Finished";
                default: throw new ArgumentOutOfRangeException("state");
            }
        }
        #endregion

        #region 预警 Alerts
        /// <summary>
        /// Whether any supplier is alerted in the month (below the alert score or mailed).
        /// </summary>
        public bool CheckMonthAlert(int year, int month)
        {
            return dal.CountAlerts(year, month, AlertSetting.GetAlertScore()) > 0;
        }

        /// <summary>
        /// Whether any supplier is alerted in any month of the year.
        /// </summary>
        public bool CheckYearAlert(int year)
        {
            return dal.CountAlerts(year, null, AlertSetting.GetAlertScore()) > 0;
        }

        /// <summary>
        /// Records that the supplier's alert mail of the month was sent.
        /// </summary>
        public void AlertEmailSended(Guid snID, int year, int month)
        {
            dal.SetAlerted(snID, year, month);
        }

        /// <summary>
        /// Whether the supplier's alert mail of the month was sent (its evaluation is then locked
        /// for everyone but admin).
        /// </summary>
        public bool GetHadAlert(Guid snID, int year, int month)
        {
            DataTable flags = dal.GetEvaluationFlags(snID, year, month);
            return flags.Rows.Count > 0 && Convert.ToBoolean(flags.Rows[0]["IsAlerted"]);
        }
        #endregion

        #region 评估 Evaluation values
        /// <summary>
        /// Whether the supplier's evaluation of the month is marked as flawed (every score 0);
        /// false when there is no evaluation.
        /// </summary>
        public bool GetFlaw(Guid snID, int year, int month)
        {
            DataTable flags = dal.GetEvaluationFlags(snID, year, month);
            return flags.Rows.Count > 0 && Convert.ToBoolean(flags.Rows[0]["Flaw"]);
        }

        /// <summary>
        /// The 0-Hour Defect value of the supplier's month: zero-hour defects in PPM,
        /// SUM(DefectQty) * 1000000 / SUM(InputQty), rounded to two places. "ScoreNull" when no
        /// zero-hour defect is recorded or the input quantity is 0.
        /// </summary>
        public string GetZeroDefectValue(Guid snID, string year, string month)
        {
            DataRow sums = dal.GetZeroDefectSums(snID, Convert.ToInt32(year), Convert.ToInt32(month));
            if (Convert.ToInt32(sums["Cnt"]) == 0 || sums["InputQty"] == DBNull.Value || Convert.ToDecimal(sums["InputQty"]) == 0)
            {
                return "ScoreNull";
            }
            decimal ppm = Convert.ToDecimal(sums["DefectQty"]) * 1000000m / Convert.ToDecimal(sums["InputQty"]);
            return decimal.Round(ppm, 2, MidpointRounding.AwayFromZero).ToString();
        }
        #endregion

        #region 评估页 Data sources of the evaluation pages
        /// <summary>
        /// The states of the year's months, latest first; month "All" gives every month with a
        /// state row, otherwise only that month.
        /// </summary>
        public List<EveryMonthStute> GetMonthStates(int year, string month)
        {
            List<EveryMonthStute> states = new List<EveryMonthStute>();
            for (int m = 12; m >= 1; m--)
            {
                if (month == "All" || month == m.ToString())
                {
                    states.AddRange(GetStateInfoByYM(year, m));
                }
            }
            return states;
        }

        /// <summary>
        /// The suppliers evaluated for the month (state "Finished", with TotalScore) or not yet
        /// evaluated (any other state): SnID, SupplierID, CompanyName, TotalScore.
        /// </summary>
        public List<SupplierOfMonth> GetSuppliersByState(int year, int month, string state)
        {
            List<SupplierOfMonth> suppliers = new List<SupplierOfMonth>();
            foreach (DataRow row in dal.GetSuppliersByEvaluated(year, month, state == "Finished").Rows)
            {
                suppliers.Add(new SupplierOfMonth
                {
                    SnID = DataAccess.SqlHelper.ToGuid(row["SnID"]).ToString(),
                    SupplierID = row["SupplierID"].ToString(),
                    CompanyName = row["CompanyName"].ToString(),
                    TotalScore = row["TotalScore"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["TotalScore"])
                });
            }
            return suppliers;
        }

        /// <summary>
        /// The supplier's evaluation of the month (no row when there is none or no supplier is
        /// chosen).
        /// </summary>
        public DataTable GetQualityEvaluate(string snID, int year, int month)
        {
            return string.IsNullOrEmpty(snID) ? new DataTable() : dal.GetEvaluation(new Guid(snID), year, month);
        }

        /// <summary>
        /// Stores the supplier's evaluation of the month (once: a month already evaluated is kept).
        /// The measured values and scores come as the page's text; an empty one is stored as null
        /// (a score as 0).
        /// </summary>
        public int InsertQualityEvaluate(string snID, int year, int month, string QualifiedBatch, string TotalBatch, string QualifiedRate, string BatchScore,
            string ZeroHourDefect, string PPMScore, string SampleCount, string SampleDefect, string SampleRate, string SampleScore,
            string FreezeQty, string OutputQty, string FreezeRate, string FreezeScore, string StoppedMinutes, string StoppedScore, bool Flaw, string evaluator)
        {
            return dal.InsertEvaluation(new Guid(snID), year, month, EvaluationValues(QualifiedBatch, TotalBatch, QualifiedRate, BatchScore,
                ZeroHourDefect, PPMScore, SampleCount, SampleDefect, SampleRate, SampleScore, FreezeQty, OutputQty, FreezeRate, FreezeScore,
                StoppedMinutes, StoppedScore, Flaw), evaluator, DateTime.Now);
        }

        /// <summary>
        /// Changes the evaluation with the ID (values as in InsertQualityEvaluate).
        /// </summary>
        public int UpdateQualityEvaluate(int ID, string QualifiedBatch, string TotalBatch, string QualifiedRate, string BatchScore,
            string ZeroHourDefect, string PPMScore, string SampleCount, string SampleDefect, string SampleRate, string SampleScore,
            string FreezeQty, string OutputQty, string FreezeRate, string FreezeScore, string StoppedMinutes, string StoppedScore, bool Flaw, string evaluator)
        {
            return dal.UpdateEvaluation(ID, EvaluationValues(QualifiedBatch, TotalBatch, QualifiedRate, BatchScore,
                ZeroHourDefect, PPMScore, SampleCount, SampleDefect, SampleRate, SampleScore, FreezeQty, OutputQty, FreezeRate, FreezeScore,
                StoppedMinutes, StoppedScore, Flaw), evaluator, DateTime.Now);
        }

        /// <summary>
        /// The values in the order of EvaluationDAL.EvaluationColumns. A flawed evaluation scores 0
        /// everywhere, and TotalScore is the sum of the five scores.
        /// </summary>
        private static object[] EvaluationValues(string qualifiedBatch, string totalBatch, string qualifiedRate, string batchScore,
            string zeroHourDefect, string ppmScore, string sampleCount, string sampleDefect, string sampleRate, string sampleScore,
            string freezeQty, string outputQty, string freezeRate, string freezeScore, string stoppedMinutes, string stoppedScore, bool flaw)
        {
            int[] scores = new int[5];
            if (!flaw)
            {
                scores = new[] { ToInt(batchScore) ?? 0, ToInt(ppmScore) ?? 0, ToInt(sampleScore) ?? 0, ToInt(freezeScore) ?? 0, ToInt(stoppedScore) ?? 0 };
            }
            return new object[] { ToInt(qualifiedBatch), ToInt(totalBatch), ToDecimal(qualifiedRate), scores[0], ToDecimal(zeroHourDefect), scores[1],
                ToInt(sampleCount), ToInt(sampleDefect), ToDecimal(sampleRate), scores[2], ToInt(freezeQty), ToInt(outputQty), ToDecimal(freezeRate), scores[3],
                ToInt(stoppedMinutes), scores[4], scores[0] + scores[1] + scores[2] + scores[3] + scores[4], flaw };
        }

        private static int? ToInt(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? (int?)null : Convert.ToInt32(text.Trim());
        }

        private static decimal? ToDecimal(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? (decimal?)null : Convert.ToDecimal(text.Trim());
        }

        /// <summary>
        /// The supplier's zero-hour defects of the month.
        /// </summary>
        public List<ZeroHourDefect> GetZeroHourDefects(string snID, int year, int month)
        {
            return ToZeroHourDefects(dal.GetZeroHourDefects(new Guid(snID), year, month));
        }

        /// <summary>
        /// One zero-hour defect (an empty list when the ID is unknown).
        /// </summary>
        public List<ZeroHourDefect> GetZeroHourDefect(int ID)
        {
            return ToZeroHourDefects(dal.GetZeroHourDefect(ID));
        }

        private static List<ZeroHourDefect> ToZeroHourDefects(DataTable table)
        {
            List<ZeroHourDefect> defects = new List<ZeroHourDefect>();
            foreach (DataRow row in table.Rows)
            {
                defects.Add(new ZeroHourDefect
                {
                    ID = Convert.ToInt32(row["ID"]),
                    PartNo = row["PartNo"] as string,
                    PartName = row["PartName"] as string,
                    DefectDescription = row["DefectDescription"] as string,
                    DefectQty = Convert.ToInt32(row["DefectQty"]),
                    InputQty = Convert.ToInt32(row["InputQty"]),
                    Remark = row["Remark"] as string
                });
            }
            return defects;
        }

        public int InsertZeroHourDefect(string snID, int year, int month, string PartNo, string PartName, string DefectDescription, int DefectQty, int InputQty, string Remark)
        {
            return dal.InsertZeroHourDefect(new Guid(snID), year, month, PartNo, PartName, DefectDescription, DefectQty, InputQty, Remark);
        }

        public int UpdateZeroHourDefect(int ID, string PartNo, string PartName, string DefectDescription, int DefectQty, int InputQty, string Remark)
        {
            return dal.UpdateZeroHourDefect(ID, PartNo, PartName, DefectDescription, DefectQty, InputQty, Remark);
        }

        public int DeleteZeroHourDefect(int ID)
        {
            return dal.DeleteZeroHourDefect(ID);
        }
        #endregion
    }
}
