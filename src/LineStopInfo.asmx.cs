/*
 * ASMX service with two line-stop lookups keyed by supplier ID, year and month, all passed as
 * strings. Both methods return 0 for every input.
 */
using System.Web;
using System.Web.Services;
using System.ServiceModel;
using System.Transactions;
using DataAccess.SEDataSetTableAdapters;

using TalviVex.SOA.Infrastructure.Supplier;

namespace SE
{
    /// <summary>
    /// Summary description for LineStop
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class LineStopInfo : System.Web.Services.WebService
    {
        /// <summary>
        /// CacheDuration keeps each response for 60 seconds, separately for each set of parameter
        /// values.
        /// </summary>
        [WebMethod(Description = "根据供应商ID，年份，月份，返回内部问题导致的停线时间", CacheDuration = 60)]
        public int GetInnerLSByIDYearMonth(string supplierID,string eYear,string eMonth)
        {
            return 0;
        }
        [WebMethod(Description = "根据供应商ID，年份，季度，返回外部交货导致的停线时间", CacheDuration = 60)]
        public int GetOuterLSByIDYearMonth(string supplierID, string eYear, string eMonth)
        {
            // Returns 0 whatever the arguments are.
            return 0;
        }
    }
}
