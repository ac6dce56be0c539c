namespace BusinessLogic.ReportCenter
{
    /// <summary>
    /// One supplier's quality over a year/month range (a summation row of the report center):
    /// the averages of its monthly scores in the range, rounded to two places.
    /// </summary>
    public class QualityEvaluateData
    {
        #region 属性
        /// <summary>The supplier number.</summary>
        public string SupplierID { get; set; }
        public string CompanyName { get; set; }
        /// <summary>Months of the range in which the supplier was evaluated.</summary>
        public int Months { get; set; }
        /// <summary>Alert months of the range: TotalScore below the alert score, or alert mail sent.</summary>
        public int Alerts { get; set; }
        public decimal BatchScore { get; set; }
        public decimal PPMScore { get; set; }
        public decimal SampleScore { get; set; }
        public decimal FreezeScore { get; set; }
        public decimal StoppedScore { get; set; }
        public decimal TotalScore { get; set; }
        #endregion
    }
}
