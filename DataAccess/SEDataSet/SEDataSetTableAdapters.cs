using static DataAccess.SqlHelper;

namespace DataAccess.SEDataSetTableAdapters
{
    /// <summary>
    /// Line stop (production stop) minutes recorded in the monthly evaluations.
    /// </summary>
    public class LineStopTableAdapter
    {
        /// <summary>
        /// Production stop minutes of the supplier (supplier number) in the month; 0 when none are
        /// recorded.
        /// </summary>
        public int GetStoppedMinutes(string supplierID, int year, int month)
        {
            return ExecuteCount(
                "SELECT SUM(q.StoppedMinutes) FROM S_QualityEvaluate q INNER JOIN S_SupplierInfo s ON s.SnID = q.SnID WHERE s.SupplierID = @SupplierID AND q.EYear = @EYear AND q.EMonth = @EMonth",
                P("@SupplierID", supplierID), P("@EYear", year), P("@EMonth", month));
        }
    }
}
