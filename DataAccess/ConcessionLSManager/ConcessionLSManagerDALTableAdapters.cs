using System.Data;
using static DataAccess.SqlHelper;

namespace DataAccess.ConcessionLSManager.ConcessionLSManagerDALTableAdapters
{
    /// <summary>
    /// Open monthly tasks for the home page: months whose evaluation is not finished yet.
    /// </summary>
    public class MonthStateTableAdapter
    {
        /// <summary>
        /// State rows (EYear, EMonth, Notice, Report, Alert, Finished) of the unfinished months,
        /// latest first.
        /// </summary>
        public DataTable GetUnfinished()
        {
            return FillTable("SELECT EYear, EMonth, Notice, Report, Alert, Finished FROM S_MonthState WHERE Finished = 0 ORDER BY EYear DESC, EMonth DESC");
        }
    }
}
