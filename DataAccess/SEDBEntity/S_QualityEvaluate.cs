using System;

namespace DataAccess.SEDBEntity
{
    /// <summary>
    /// A monthly quality evaluation of one supplier (S_QualityEvaluate): key, period and scores.
    /// </summary>
    public class S_QualityEvaluate
    {
        public int ID { get; set; }
        /// <summary>Key of the supplier (S_SupplierInfo.SnID).</summary>
        public Guid SnID { get; set; }
        /// <summary>Supplier number.</summary>
        public string SupplierID { get; set; }
        public int EYear { get; set; }
        public int EMonth { get; set; }
        public int BatchScore { get; set; }
        public int PPMScore { get; set; }
        public int SampleScore { get; set; }
        public int FreezeScore { get; set; }
        public int StoppedScore { get; set; }
        public int TotalScore { get; set; }
        public bool Flaw { get; set; }
        public bool IsAlerted { get; set; }
    }
}
