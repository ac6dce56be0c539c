using System;
using System.Collections.Generic;
using BusinessLogic.CommonClass;
using BusinessLogic.QualityEvaluation;
using DataAccess.EmailTo;
using DataAccess.QualityEvaluation;
using DataAccess.SEDBEntity;

namespace BusinessLogic.EmailTo
{
    /// <summary>
    /// Kinds of entries in the sent-mail log. Members with two names are the same kind.
    /// </summary>
    public enum SendEmailType
    {
        /// <summary>Notice mail (质量评审通知).</summary>
        通知邮件 = 1,
        /// <summary>Report mail to the buyers (质量评审报告).</summary>
        发邮件给采购员 = 2,
        /// <summary>Alert mail to a supplier.</summary>
        供应商预警 = 3,
        AlertNotice = 3
    }

    /// <summary>
    /// 通知邮件 The data of the automatic notice, report and alert mails and the alert tier rules.
    /// A supplier's month is an alert month when its TotalScore is below the alert score or its
    /// alert mail was sent.
    /// </summary>
    public class NoticeEmailBLL
    {
        private readonly NoticeEmailAdapter adapter = new NoticeEmailAdapter();
        private readonly EvaluationDAL evaluationDal = new EvaluationDAL();

        #region 设置与收件人 Settings and recipients
        /// <summary>
        /// The parameter rows (EBeginDate, AlertDate, ...), first row first.
        /// </summary>
        public NoticeEmailDAL.S_ParaSettingDataTable GetSetting()
        {
            return adapter.GetSetting();
        }

        /// <summary>
        /// The mailing list of a report type ("Quality Evaluation Notice", "Quality Evaluation Report").
        /// </summary>
        public NoticeEmailDAL.S_EmailListDataTable GetEmailListInfo(string reportType)
        {
            return adapter.GetEmailList(reportType);
        }

        /// <summary>
        /// The user with the given ID (empty table when there is none).
        /// </summary>
        public NoticeEmailDAL.UserInfoDataTable GerUserByID(string userID)
        {
            return adapter.GetUserByID(userID);
        }
        #endregion

        #region 发送记录 Send log
        /// <summary>
        /// Writes an entry of the sent-mail log for the evaluated month.
        /// </summary>
        public void AddEmailMessage(int year, int month, SendEmailType type, string message)
        {
            adapter.AddEmailMessage(year, month, (int)type, message);
        }

        /// <summary>
        /// Records a named send state, e.g. UpdateNoticeState("faile", "Report state").
        /// </summary>
        public void UpdateNoticeState(string state, string stateName)
        {
            adapter.UpdateNoticeState(stateName, state);
        }
        #endregion

        #region 评估与预警 Evaluations and alerts
        /// <summary>
        /// All evaluations of the month.
        /// </summary>
        public List<S_QualityEvaluate> GetQualityEvaluationInfo(int year, int month)
        {
            return evaluationDal.GetEvaluations(year, month);
        }

        /// <summary>
        /// The evaluations of the month below the alert score whose supplier has not been alerted
        /// for that month yet.
        /// </summary>
        public List<S_QualityEvaluate> GetAlertInfo(int year, int month)
        {
            return evaluationDal.GetAlertCandidates(year, month, AlertSetting.GetAlertScore());
        }

        /// <summary>
        /// A forced send: the supplier (by number) is evaluated for the month but not below the
        /// alert score, so an alert mail to it was chosen by hand.
        /// </summary>
        public bool IsForceSend(int year, int month, string supplierNO)
        {
            return evaluationDal.CountAtOrAboveAlertScore(year, month, supplierNO, AlertSetting.GetAlertScore()) > 0;
        }

        /// <summary>
        /// Number of the supplier's alert months in the year (the month being alerted included).
        /// </summary>
        public int CountAlert(Guid snID, int year)
        {
            return evaluationDal.CountAlertMonths(snID, year, AlertSetting.GetAlertScore());
        }

        /// <summary>
        /// Whether the supplier's month is an alert month (false when it has no evaluation,
        /// e.g. month 0 or below).
        /// </summary>
        public bool CheckAlert(Guid snID, int year, int month)
        {
            return evaluationDal.CountAlertMonths(snID, year, month, AlertSetting.GetAlertScore()) > 0;
        }

        /// <summary>
        /// Whether the month may move on to alert-sent and finished: every supplier is evaluated
        /// and no supplier below the alert score is left without its alert mail.
        /// </summary>
        public bool IfCanChangeMonthStatus(int year, int month)
        {
            return new EvaluationBLL().IsMonthEvaluated(year, month) && GetAlertInfo(year, month).Count == 0;
        }
        #endregion

        #region 发送记录页面 Sent-mail pages
        /// <summary>
        /// The sent-mail log of a month, newest first: ID, EYear, EMonth, EmailType, TypeName
        /// (Notice, Report, Alert), Message, SendTime.
        /// </summary>
        public System.Data.DataTable GetEmailMessages(int year, int month)
        {
            return adapter.GetEmailMessages(year, month);
        }

        /// <summary>
        /// One entry of the sent-mail log, with the same columns (no row when there is none).
        /// </summary>
        public System.Data.DataTable GetEmailMessageByID(int id)
        {
            return adapter.GetEmailMessageByID(id);
        }
        #endregion
    }
}
