/*
 * Answers script and SOAP calls for supplier look-ups through one SupplierManagerBLL held per
 * service instance. It returns name suggestions capped at a requested count, the number of the
 * first supplier matching a name, and a supplier's name or record by number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using BusinessLogic.SupplierManager;
using CleverSoft.SOA.Infrastructure.Supplier;

namespace SE.SupplierManager
{
    /// <summary>
    /// Summary description for AutoComplete
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    [System.ComponentModel.ToolboxItem(false)]
    public class AutoComplete : System.Web.Services.WebService
    {
        SupplierManagerBLL supplierBll = new SupplierManagerBLL();
        List<Supplier> supplierTable = new List<Supplier>();
        Supplier supplierInfo = new Supplier();

        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        [WebMethod]
        public string[] GetCompleteList(string prefixText, int count)
        {
            // The list is pre-sized to count, so a negative count makes the List constructor throw
            // ArgumentOutOfRangeException. Count is then lowered to the number of matches: 3
            // matches with count 10 return 3 names, and 15 matches return the first 10.
            List<string> items = new List<string>(count);
            supplierTable = GetSupplierName(prefixText.Trim());
            if (supplierTable.Count < count)
                count = supplierTable.Count;
            for (int i = 0; i < count; i++)
            {
                items.Add(supplierTable[i].SupplierName);
            }
            return items.ToArray();
        }
        [WebMethod]
        public string[] getSupplierNameList(string prefixText, int count)
        {
            List<string> items = new List<string>(count);
            supplierTable = supplierBll.GetSupplierByName(prefixText.Trim());
            if (supplierTable.Count < count)
                count = supplierTable.Count;
            for (int i = 0; i < count; i++)
            {
                items.Add(supplierTable[i].SupplierName);
            }
            return items.ToArray();
        }
        [WebMethod]
        public string getSupplierIDByName(string SupplierName)
        {
            supplierTable = supplierBll.GetSupplierByName(SupplierName.Trim());
            // Only the first of several matches is used; when nothing matches, the result is an
            // empty string rather than null.
            return supplierTable.Count == 0 ? "" : supplierTable[0].SupplierNO;
        }
        [WebMethod]
        public string getSupplierNameByID(string SupplierNo)
        {
            supplierInfo = supplierBll.GetSupplierByNo(SupplierNo.Trim());
            // A number with no supplier gives an empty string here, while getSupplierInfoById
            // passes null straight back.
            return supplierInfo == null ? "" : supplierInfo.SupplierName;
        }
        [WebMethod]
        public Supplier getSupplierInfoById(string SupplierNo)
        {
            supplierInfo = supplierBll.GetSupplierByNo(SupplierNo.Trim());
            return supplierInfo;

        }
        [WebMethod]
        public List<Supplier> getSupplierInfoByName(string SupplierName)
        {
            supplierTable = supplierBll.GetSupplierByName(SupplierName.Trim());
            return supplierTable;

        }

        public List<Supplier> GetSupplierName(string name)
        {
            List<Supplier> allSuppliers = supplierBll.GetAllSupplier();
            // Loads every supplier and filters in memory with StartsWith, which is case-sensitive
            // and culture-aware; an empty prefix matches all suppliers.
            List<Supplier> matches = allSuppliers.Where(si => si.SupplierName.StartsWith(name.Trim())).ToList<Supplier>();
            return matches;
        }
    }
}
