// Stand-in for the maker's SOA library (CleverSoft.SOA.Infrastructure.Supplier.Supplier): the
// supplier data class with the members SE uses.
using System;

namespace CleverSoft.SOA.Infrastructure.Supplier
{
    /// <summary>
    /// One supplier.
    /// </summary>
    [Serializable]
    public class Supplier
    {
        /// <summary>
        /// Key of the supplier.
        /// </summary>
        public Guid SupplierID { get; set; }

        /// <summary>
        /// Supplier number.
        /// </summary>
        public string SupplierNO { get; set; }

        /// <summary>
        /// Company name.
        /// </summary>
        public string SupplierName { get; set; }

        /// <summary>
        /// Extra field 1: the user ID of the supplier's contact in UserInfo.
        /// </summary>
        public string SupEx1 { get; set; }
    }
}
