/*
 * Keeps the settings of the automatic mails in S_ParaSetting and the mailing lists in S_EmailList,
 * and each call runs one statement through SqlHelper. ParaSettingDAL has no update, so its
 * parameters are replaced by DeleteAll followed by Insert. GetAll orders by ID, so the row with
 * the lowest ID comes first.
 */
using System.Data;
using static DataAccess.SqlHelper;

namespace DataAccess.ParaSetting
{
    /// <summary>
    /// The parameter row (S_ParaSetting): TargetPPM, EBeginDate, AlertDate, alertscore.
    /// </summary>
    public class ParaSettingDAL
    {
        /// <summary>
        /// All parameter rows, first row first.
        /// </summary>
        public DataTable GetAll()
        {
            return FillTable("SELECT ID, TargetPPM, EBeginDate, AlertDate, alertscore FROM S_ParaSetting ORDER BY ID");
        }

        /// <summary>
        /// Deletes every parameter row.
        /// </summary>
        public int DeleteAll()
        {
            // There is no WHERE clause, so every row is removed and GetAll yields no parameter row
            // until Insert runs.
            return ExecuteNonQuery("DELETE FROM S_ParaSetting");
        }

        public int Insert(double targetPPM, int beginDate, int alertDate, int alertScore)
        {
            return ExecuteNonQuery(
                "INSERT INTO S_ParaSetting (TargetPPM, EBeginDate, AlertDate, alertscore) VALUES (@TargetPPM, @EBeginDate, @AlertDate, @alertscore)",
                P("@TargetPPM", targetPPM), P("@EBeginDate", beginDate), P("@AlertDate", alertDate), P("@alertscore", alertScore));
        }
    }

    /// <summary>
    /// Mailing lists (S_EmailList): report type and ';'-separated user IDs.
    /// </summary>
    public class EmailListDAL
    {
        public int Count(string reportType)
        {
            // Insert adds a row whether or not the type already has one, so a caller can use this
            // count to choose between Insert and Update.
            return ExecuteCount("SELECT COUNT(*) FROM S_EmailList WHERE ReportType = @ReportType", P("@ReportType", reportType));
        }

        public DataTable GetByReportType(string reportType)
        {
            return FillTable("SELECT ID, ReportType, EmailList FROM S_EmailList WHERE ReportType = @ReportType ORDER BY ID",
                P("@ReportType", reportType));
        }

        public int Insert(string reportType, string emailList)
        {
            return ExecuteNonQuery("INSERT INTO S_EmailList (ReportType, EmailList) VALUES (@ReportType, @EmailList)",
                P("@ReportType", reportType), P("@EmailList", emailList));
        }

        public int Update(string reportType, string emailList)
        {
            // The update is keyed by ReportType, not ID, so it rewrites every row of that type and
            // changes none when the type has no row yet.
            return ExecuteNonQuery("UPDATE S_EmailList SET EmailList = @EmailList WHERE ReportType = @ReportType",
                P("@EmailList", emailList), P("@ReportType", reportType));
        }
    }
}
