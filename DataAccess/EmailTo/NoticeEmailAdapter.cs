using System;
using static DataAccess.SqlHelper;

namespace DataAccess.EmailTo
{
    /// <summary>
    /// Queries of the automatic mails: parameters, mailing lists, recipients, the sent-mail log
    /// (S_EmailMessage) and the named send states (S_NoticeState).
    /// </summary>
    public class NoticeEmailAdapter
    {
        /// <summary>
        /// The parameter rows, first row first.
        /// </summary>
        public NoticeEmailDAL.S_ParaSettingDataTable GetSetting()
        {
            return Fill(new NoticeEmailDAL.S_ParaSettingDataTable(),
                "SELECT ID, TargetPPM, EBeginDate, AlertDate, alertscore FROM S_ParaSetting ORDER BY ID");
        }

        /// <summary>
        /// The mailing list of a report type.
        /// </summary>
        public NoticeEmailDAL.S_EmailListDataTable GetEmailList(string reportType)
        {
            return Fill(new NoticeEmailDAL.S_EmailListDataTable(),
                "SELECT ID, ReportType, EmailList FROM S_EmailList WHERE ReportType = @ReportType ORDER BY ID",
                P("@ReportType", reportType));
        }

        /// <summary>
        /// The user with the given ID (no row when there is none).
        /// </summary>
        public NoticeEmailDAL.UserInfoDataTable GetUserByID(string userID)
        {
            return Fill(new NoticeEmailDAL.UserInfoDataTable(),
                "SELECT UserID, UserName, Email FROM UserInfo WHERE UserID = @UserID",
                P("@UserID", userID));
        }

        /// <summary>
        /// Writes one entry of the sent-mail log.
        /// </summary>
        public int AddEmailMessage(int year, int month, int emailType, string message)
        {
            return ExecuteNonQuery(
                "INSERT INTO S_EmailMessage (EYear, EMonth, EmailType, Message, SendTime) VALUES (@EYear, @EMonth, @EmailType, @Message, @SendTime)",
                P("@EYear", year), P("@EMonth", month), P("@EmailType", emailType), P("@Message", message), P("@SendTime", DateTime.Now));
        }

        /// <summary>
        /// Sets the named send state to value (inserting it the first time).
        /// </summary>
        public int UpdateNoticeState(string stateName, string value)
        {
            int rows = ExecuteNonQuery(
                "UPDATE S_NoticeState SET StateValue = @StateValue, UpdateTime = @UpdateTime WHERE StateName = @StateName",
                P("@StateValue", value), P("@UpdateTime", DateTime.Now), P("@StateName", stateName));
            if (rows == 0)
            {
                rows = ExecuteNonQuery(
                    "INSERT INTO S_NoticeState (StateName, StateValue, UpdateTime) VALUES (@StateName, @StateValue, @UpdateTime)",
                    P("@StateName", stateName), P("@StateValue", value), P("@UpdateTime", DateTime.Now));
            }
            return rows;
        }

        #region 发送记录页面 Sent-mail pages
        private const string EmailMessageSelect =
            "SELECT ID, EYear, EMonth, EmailType, CASE EmailType WHEN 1 THEN 'Notice' WHEN 2 THEN 'Report' ELSE 'Alert' END AS TypeName, Message, SendTime FROM S_EmailMessage";

        /// <summary>
        /// The sent-mail log of a month, newest first.
        /// </summary>
        public System.Data.DataTable GetEmailMessages(int year, int month)
        {
            return FillTable(EmailMessageSelect + " WHERE EYear = @EYear AND EMonth = @EMonth ORDER BY ID DESC",
                P("@EYear", year), P("@EMonth", month));
        }

        /// <summary>
        /// One entry of the sent-mail log (no row when there is none).
        /// </summary>
        public System.Data.DataTable GetEmailMessageByID(int id)
        {
            return FillTable(EmailMessageSelect + " WHERE ID = @ID", P("@ID", id));
        }
        #endregion
    }
}
