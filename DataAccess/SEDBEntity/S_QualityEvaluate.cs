using System;

namespace DataAccess.SEDBEntity
{
    /// <summary>
    /// A monthly quality evaluation of one supplier (S_QualityEvaluate): the mail code reads its
    /// supplier only.
    /// </summary>
    public class S_QualityEvaluate
    {
        /// <summary>Key of the supplier (S_SupplierInfo.SnID).</summary>
        public Guid SnID { get; set; }
    }
}
