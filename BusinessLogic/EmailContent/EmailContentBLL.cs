using System.Data;
using BusinessLogic.CommonClass;
using DataAccess.EmailContent;
using DataAccess.QualityEvaluation;
using DataAccess.SEDBEntity;

namespace BusinessLogic.EmailContent
{
    /// <summary>
    /// Kinds of e-mail template. Members with two names are the same kind.
    /// </summary>
    public enum EmailType
    {
        /// <summary>Quality evaluation notice to the evaluators.</summary>
        质量评审通知 = 1,
        /// <summary>Quality evaluation report to the buyers.</summary>
        质量评审报告 = 2,
        /// <summary>Alert to a supplier.</summary>
        供应商预警 = 3,
        AlertEmail = 3
    }

    /// <summary>
    /// Alert tiers (which alert template a supplier gets). The two name sets are used by the
    /// automatic mail (第…次警告) and by the report page (连续…/大于等于…); a tier's names share
    /// its value.
    /// </summary>
    public enum Frequency
    {
        /// <summary>Mail chosen by hand for a supplier not below the alert score.</summary>
        强制发送 = 1,
        /// <summary>Alerted last month too (two months in a row).</summary>
        第一次警告 = 2,
        连续两次 = 2,
        /// <summary>Alerted in the two months before too (three months in a row).</summary>
        第二次警告 = 3,
        连续三次 = 3,
        /// <summary>Three or four alert months this year.</summary>
        第三次警告 = 4,
        大于等于3小于5 = 4,
        /// <summary>Below the alert score, no other tier.</summary>
        第四次警告 = 5,
        低于警告分数 = 5,
        /// <summary>Five or more alert months this year.</summary>
        第五次警告 = 6,
        大于等于5 = 6
    }

    /// <summary>
    /// 邮件内容 E-mail templates and the score table of the report mail.
    /// </summary>
    public class EmailContentBLL
    {
        private readonly EmailContentDAL dal = new EmailContentDAL();

        /// <summary>
        /// The template of a mail type (notice or report).
        /// </summary>
        public S_EmailContent GetContent(EmailType type)
        {
            return Check(dal.GetContent((int)type, null), type.ToString());
        }

        /// <summary>
        /// The alert template of a tier.
        /// </summary>
        public S_EmailContent GetContent(EmailType type, Frequency frequency)
        {
            return Check(dal.GetContent((int)type, (int)frequency), type + "/" + frequency);
        }

        /// <summary>
        /// The alerted suppliers of the month (below the alert score or mailed) with their scores:
        /// SupplierID, CompanyName, BatchScore, PPMScore, SampleScore, FreezeScore, StoppedScore,
        /// TotalScore; lowest total first.
        /// </summary>
        public DataTable ReportEmailShowDataTable(int year, int month)
        {
            return new EvaluationDAL().GetAlertedScores(year, month, AlertSetting.GetAlertScore());
        }

        private static S_EmailContent Check(S_EmailContent content, string name)
        {
            if (content == null)
            {
                throw new System.InvalidOperationException("No e-mail template (S_EmailContent) for " + name + ".");
            }
            return content;
        }
    }
}
