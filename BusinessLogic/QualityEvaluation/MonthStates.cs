namespace BusinessLogic.QualityEvaluation
{
    /// <summary>
    /// The flags of a month's state row. Members with two names are the same state.
    /// </summary>
    public enum MonthStates
    {
        /// <summary>通知邮件已发送 Notice mail sent.</summary>
        Notice = 1,
        /// <summary>报告邮件已发送 Report mail sent.</summary>
        Report = 2,
        /// <summary>预警邮件发送完毕 Alert mails sent.</summary>
        Alert = 3,
        绩效评估预警发送完毕 = 3,
        /// <summary>绩效评估完毕 Evaluation of the month finished (closed for import).</summary>
        Finished = 4,
        绩效评估完毕 = 4
    }

    /// <summary>
    /// The state of one month (每月状态).
    /// </summary>
    public class EveryMonthStute
    {
        public int EYear { get; set; }
        public int EMonth { get; set; }
        /// <summary>Notice mail sent.</summary>
        public bool notice { get; set; }
        /// <summary>Report mail sent.</summary>
        public bool report { get; set; }
        /// <summary>Every supplier has an evaluation for the month (and there is at least one).</summary>
        public bool evaluated { get; set; }
        /// <summary>Alert mails sent.</summary>
        public bool alert { get; set; }
        /// <summary>Evaluation of the month finished.</summary>
        public bool finished { get; set; }
    }
}
