/*
 * Tests run in process against the shared site database, so every test first claims its years
 * through Year, which wipes those years' evaluation, month-state and zero-hour-defect rows and
 * records them for Dispose to wipe again. Suppliers made by Supplier get random numbers and are
 * deleted in Dispose after their years' rows are cleared. Evaluate splits a wanted total over five
 * item scores and checks that one row was stored, so asserts can target totals just below, at or
 * above the alert score. Only the month-state test touches a real year, and it restores that
 * year's flags itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLogic.EmailContent;
using BusinessLogic.EmailTo;
using BusinessLogic.EvaluationConfig;
using BusinessLogic.ParaSetting;
using BusinessLogic.QualityEvaluation;
using BusinessLogic.SupplierManager;
using DataAccess;
using Xunit;

namespace SE.Tests
{
    /// <summary>
    /// The rules of the BusinessLogic classes, called in process against the site's database: the
    /// alert months behind the alert tiers, the forced send, the alert candidates, the month
    /// states, the score table and the empty paths. Each test has its own years (2091-2099) and
    /// suppliers; the alert score is read from the parameter setting.
    /// </summary>
    [Collection("site")]
    public class BusinessRulesTests : IDisposable
    {
        private readonly List<Guid> suppliers = new List<Guid>();
        private readonly List<int> years = new List<int>();
        private readonly EvaluationBLL evaluation = new EvaluationBLL();
        private readonly NoticeEmailBLL notice = new NoticeEmailBLL();
        /// <summary>
        /// Read again on every access from the first parameter row, so the tests follow whatever
        /// alert score the site holds by comparing against a - 1 and a instead of fixed numbers.
        /// </summary>
        private static int AlertScore { get { return Convert.ToInt32(new ParameterSettingBLL().getall().Rows[0]["alertscore"]); } }

        [Fact]
        public void AlertMonthsAreThoseBelowTheAlertScoreOrMailedAndCountOnlyTheirYear()
        {
            int y = Year(2095), a = AlertScore;
            // Claimed only so the December evaluation below is cleared before and after the test.
            Year(2094);
            Guid s = Supplier();
            Evaluate(2094, 12, s, 0);           // an alert month of the year before
            Evaluate(y, 1, s, a - 1);           // below the alert score
            Evaluate(y, 2, s, a);               // at the alert score: not alerted
            Evaluate(y, 3, s, 95);              // alert mail sent by hand (forced send)
            evaluation.AlertEmailSended(s, y, 3);
            Evaluate(y, 4, s, 100, flaw: true); // a flawed evaluation scores 0 everywhere

            // Counted months are 1 (below the score), 3 (mail recorded despite 95) and 4 (flawed,
            // so 0); month 2 at the score and the 2094 month are not counted, giving 3.
            Assert.Equal(3, notice.CountAlert(s, y));
            // Months 0 to 5: month 0 does not exist and month 5 has no evaluation, so only 1, 3
            // and 4 are true.
            Assert.Equal(new[] { false, true, false, true, true, false },
                Enumerable.Range(0, 6).Select(m => notice.CheckAlert(s, y, m)).ToArray());
            Assert.True(evaluation.GetFlaw(s, y, 4));
            Assert.False(evaluation.GetFlaw(s, y, 1));
            Assert.True(evaluation.CheckYearAlert(y));
            Assert.True(evaluation.CheckMonthAlert(y, 3));
            Assert.False(evaluation.CheckMonthAlert(y, 2));
        }

        [Fact]
        public void ForcedSendIsAnEvaluationAtOrAboveTheAlertScore()
        {
            int y = Year(2091), a = AlertScore;
            Guid at = Supplier(), below = Supplier();
            Evaluate(y, 7, at, a);
            Evaluate(y, 7, below, a - 1);

            // IsForceSend takes the supplier number, not the ID; month 8 has no evaluation, so it
            // is false even for the same supplier.
            Assert.True(notice.IsForceSend(y, 7, No(at)));
            Assert.False(notice.IsForceSend(y, 7, No(below)));
            Assert.False(notice.IsForceSend(y, 8, No(at)));
        }

        [Fact]
        public void AlertInfoListsSuppliersBelowTheAlertScoreUntilTheirMailIsRecorded()
        {
            int y = Year(2096), a = AlertScore;
            Guid first = Supplier(), second = Supplier(), atScore = Supplier();
            Evaluate(y, 3, first, a - 1);
            Evaluate(y, 3, second, 10);
            Evaluate(y, 3, atScore, a);
            // The expected order is by supplier number, and the supplier scoring exactly the alert
            // score is left out.
            Assert.Equal(new[] { first, second }.OrderBy(No), notice.GetAlertInfo(y, 3).Select(q => q.SnID));

            // Recording the mail drops the supplier from the candidate list, yet CheckAlert still
            // reports the month as alerted.
            evaluation.AlertEmailSended(first, y, 3);
            Assert.Equal(new[] { second }, notice.GetAlertInfo(y, 3).Select(q => q.SnID));
            Assert.True(evaluation.GetHadAlert(first, y, 3));
            Assert.False(evaluation.GetHadAlert(second, y, 3));
            Assert.True(notice.CheckAlert(first, y, 3));
        }

        [Fact]
        public void MissingMonthStatesOfLastAndThisYearAreCreatedOnceAndUnset()
        {
            DateTime now = DateTime.Now;
            int y = now.Year - 1;
            // Run once first so every month exists, then January of last year is read (to restore
            // its flags later) and deleted, leaving exactly one missing month.
            evaluation.InsertMonthState();
            var before = evaluation.GetStateInfoByYM(y, 1).Single();
            SqlHelper.ExecuteNonQuery("DELETE FROM S_MonthState WHERE EYear = @Y AND EMonth = 1", SqlHelper.P("@Y", y));
            try
            {
                // The return value is the number of months created: 1 for the deleted month, then
                // 0 because a second call finds nothing missing.
                Assert.Equal(1, evaluation.InsertMonthState());
                Assert.Equal(0, evaluation.InsertMonthState());
                var state = evaluation.GetStateInfoByYM(y, 1).Single();
                Assert.False(state.notice || state.report || state.alert || state.finished);
                // Every month from January of last year up to the current month must have exactly
                // one state row, with none before that span and none for next month.
                for (DateTime m = new DateTime(y, 1, 1); m <= now; m = m.AddMonths(1))
                {
                    Assert.Single(evaluation.GetStateInfoByYM(m.Year, m.Month));
                }
                Assert.Empty(evaluation.GetStateInfoByYM(y - 1, 12));
                Assert.Empty(evaluation.GetStateInfoByYM(now.AddMonths(1).Year, now.AddMonths(1).Month));
            }
            finally
            {
                if (before.notice) evaluation.EditOneStates(y, 1, MonthStates.Notice);
                if (before.report) evaluation.EditOneStates(y, 1, MonthStates.Report);
                if (before.alert) evaluation.EditOneStates(y, 1, MonthStates.Alert);
                if (before.finished) evaluation.EditOneStates(y, 1, MonthStates.Finished);
            }
        }

        [Fact]
        public void EachStateSetsItsOwnFlagAndTheEnumAliasesReachTheSameFlag()
        {
            int y = Year(2097);
            evaluation.EditOneStates(y, 5, MonthStates.Notice);
            var s = evaluation.GetStateInfoByYM(y, 5).Single();
            Assert.Equal(new[] { true, false, false, false }, new[] { s.notice, s.report, s.alert, s.finished });

            // The asserts below show MonthStates.绩效评估预警发送完毕 setting the Alert flag and 绩效评估完毕
            // setting the Finished flag.
            evaluation.EditOneStates(y, 5, MonthStates.绩效评估预警发送完毕);
            evaluation.EditOneStates(y, 6, MonthStates.Alert);
            evaluation.EditOneStates(y, 6, MonthStates.绩效评估完毕);
            evaluation.EditOneStates(y, 6, MonthStates.Report);
            s = evaluation.GetStateInfoByYM(y, 5).Single();
            Assert.Equal(new[] { true, false, true, false }, new[] { s.notice, s.report, s.alert, s.finished });
            Assert.True(evaluation.GetStateByYMS(y, 5, MonthStates.Alert));
            Assert.True(evaluation.GetStateByYMS(y, 6, MonthStates.绩效评估预警发送完毕));
            Assert.True(evaluation.GetStateByYMS(y, 6, MonthStates.Finished));
            Assert.False(evaluation.GetStateByYMS(y, 6, MonthStates.Notice));
            // Three edits on month 6 of a cleared year still leave one row: the first edit creates
            // it and later ones update it.
            Assert.Single(evaluation.GetStateInfoByYM(y, 6));
        }

        [Fact]
        public void MonthIsEvaluatedWhenEverySupplierIsAndMayCloseOnceItsAlertsAreMailed()
        {
            int y = Year(2098);
            Guid s = Supplier();
            // Gives every other supplier in the table a full-score evaluation for month 2, so s is
            // the only one missing and evaluated depends on s alone.
            SqlHelper.ExecuteNonQuery("INSERT INTO S_QualityEvaluate (SnID, SupplierID, EYear, EMonth, TotalScore) SELECT SnID, SupplierID, @Y, 2, 100"
                + " FROM S_SupplierInfo WHERE SnID <> @SnID", SqlHelper.P("@Y", y), SqlHelper.P("@SnID", s));
            evaluation.EditOneStates(y, 2, MonthStates.Notice);
            Assert.False(evaluation.GetStateInfoByYM(y, 2).Single().evaluated);
            Assert.False(notice.IfCanChangeMonthStatus(y, 2));

            Evaluate(y, 2, s, AlertScore - 1);
            Assert.True(evaluation.GetStateInfoByYM(y, 2).Single().evaluated);
            // Evaluated but below the alert score, the month cannot change status until that
            // supplier's alert mail is recorded.
            Assert.False(notice.IfCanChangeMonthStatus(y, 2));

            evaluation.AlertEmailSended(s, y, 2);
            Assert.True(notice.IfCanChangeMonthStatus(y, 2));
        }

        [Fact]
        public void ScoreIsTheRangeHoldingTheValueWithBothEndsIncluded()
        {
            var bll = new EvaluationConfigBll();
            // Both range ends count: 0 and 100 give 20, 101 and 300 give 16, 301 gives 12, and
            // int.MaxValue falls in no scored range and gives 0.
            Assert.Equal(new[] { 20, 20, 16, 16, 12, 0 },
                new[] { 0, 100, 101, 300, 301, int.MaxValue }.Select(v => bll.GetScore("0-Hour Defect", v)).ToArray());
            Assert.Equal(4, bll.GetScore("Lot Qualified Rate (QZ1)", 80));
            Assert.Equal(0, bll.GetScore("Lot Qualified Rate (QZ1)", 79));
            // A value outside every configured range throws rather than scoring 0.
            Assert.ThrowsAny<Exception>(() => bll.GetScore("Lot Qualified Rate (QZ1)", 101));
            Assert.ThrowsAny<Exception>(() => bll.GetScore("0-Hour Defect", -1));
        }

        [Fact]
        public void ZeroDefectValueIsScoreNullWithoutInputAndOtherwiseThePpmOfTheSums()
        {
            int y = Year(2092);
            Guid s = Supplier();
            Assert.Equal("ScoreNull", evaluation.GetZeroDefectValue(s, y.ToString(), "1"));
            evaluation.InsertZeroHourDefect(s.ToString(), y, 1, "P-0", "part", "none", 0, 0, null);
            // A record with a summed quantity of 0 still yields ScoreNull.
            Assert.Equal("ScoreNull", evaluation.GetZeroDefectValue(s, y.ToString(), "1"));

            evaluation.InsertZeroHourDefect(s.ToString(), y, 1, "P-1", "part", "scratch", 1, 1000, null);
            evaluation.InsertZeroHourDefect(s.ToString(), y, 1, "P-2", "part", "none", 0, 2000, null);
            // Sums over the three records are 1 defect in 0 + 1000 + 2000 = 3000 parts, so 1 /
            // 3000 × 1,000,000 = 333.33 ppm.
            Assert.Equal(333.33m, decimal.Parse(evaluation.GetZeroDefectValue(s, y.ToString(), "1")));
        }

        [Fact]
        public void MonthWithoutEvaluationsHasNoStateAlertsOrReportRows()
        {
            int y = Year(2099);
            Assert.Empty(notice.GetQualityEvaluationInfo(y, 4));
            Assert.Empty(notice.GetAlertInfo(y, 4));
            Assert.False(evaluation.CheckMonthAlert(y, 4));
            Assert.False(evaluation.CheckYearAlert(y));
            Assert.False(notice.IfCanChangeMonthStatus(y, 4));
            // The report table comes back empty, not null.
            Assert.Equal(0, new EmailContentBLL().ReportEmailShowDataTable(y, 4).Rows.Count);
            Assert.Empty(evaluation.GetStateInfoByYM(y, 4));
            Assert.False(evaluation.GetStateByYMS(y, 4, MonthStates.Finished));
        }

        /// <summary>
        /// Years are cleared before suppliers are deleted, so no evaluation rows still point at a
        /// deleted supplier.
        /// </summary>
        public void Dispose()
        {
            foreach (int y in years)
            {
                Clear(y);
            }
            suppliers.ForEach(s => new SupplierManagerBLL().DeleteSupplierInfo(s));
        }

        /// <summary>Takes the year for this test, clearing what an earlier run may have left in it.</summary>
        private int Year(int y)
        {
            // Added before clearing so Dispose also clears the year, and cleared now to drop rows
            // left by an interrupted earlier run.
            years.Add(y);
            Clear(y);
            return y;
        }

        private static void Clear(int y)
        {
            foreach (string table in new[] { "S_QualityEvaluate", "S_MonthState", "S_ZeroHourDefect" })
            {
                // The table name comes only from the fixed list above; the year goes in as a
                // parameter.
                SqlHelper.ExecuteNonQuery("DELETE FROM " + table + " WHERE EYear = @Y", SqlHelper.P("@Y", y));
            }
        }

        private Guid Supplier()
        {
            // "BR" plus 10 random hex digits gives a 12-character number that will not clash with
            // leftover or real suppliers.
            string no = "BR" + Guid.NewGuid().ToString("N").Substring(0, 10);
            new SupplierManagerBLL().InsertSupplierInfo(no, "Rules supplier " + no, no + "@se.local", "admin", "");
            // The insert gives no ID back, so the new supplier is looked up by its number.
            Guid s = new SupplierManagerBLL().GetSupplierByNo(no).SupplierID;
            suppliers.Add(s);
            return s;
        }

        private static string No(Guid s)
        {
            return new SupplierManagerBLL().GetSupplierByID(s).SupplierNO;
        }

        /// <summary>Stores an evaluation whose five scores add up to total (each item's score is total / 5).</summary>
        private void Evaluate(int y, int m, Guid s, int total, bool flaw = false)
        {
            // The remainder goes one point at a time to the first items, e.g. total 99 gives 20,
            // 20, 20, 20, 19, and total 0 gives five zeros.
            string[] sc = Enumerable.Range(0, 5).Select(i => (total / 5 + (i < total % 5 ? 1 : 0)).ToString()).ToArray();
            // The five scores sit at fixed positions among the null arguments; a return other than
            // 1 means the row was not stored.
            Assert.Equal(1, evaluation.InsertQualityEvaluate(s.ToString(), y, m, null, null, null, sc[0], null, sc[1], null, null, null, sc[2],
                null, null, null, sc[3], null, sc[4], flaw, "admin"));
        }
    }
}
