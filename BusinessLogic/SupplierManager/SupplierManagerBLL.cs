using System;
using System.Collections.Generic;
using System.Data;
using CleverSoft.SOA.Infrastructure.Supplier;
using DataAccess;
using DataAccess.SupplierManager;

namespace BusinessLogic.SupplierManager
{
    /// <summary>
    /// A supplier with its mail data: its own address (Email) and the user ID of its inner
    /// contact (InnerContact).
    /// </summary>
    public class ClassSupplier
    {
        public string SupplierNO { get; set; }
        public string SupplierName { get; set; }
        public string Email { get; set; }
        public string InnerContact { get; set; }
    }

    /// <summary>
    /// 供应商管理 Looks suppliers up. Supplier maps SnID to SupplierID, the supplier number to
    /// SupplierNO, CompanyName to SupplierName and the inner contact to SupEx1.
    /// </summary>
    public class SupplierManagerBLL
    {
        private readonly SupplierManagerDAL dal = new SupplierManagerDAL();

        /// <summary>
        /// The supplier with the key; null when there is none.
        /// </summary>
        public ClassSupplier GetSupplierByID(Guid snID)
        {
            DataTable table = dal.GetSupplierBySnID(snID);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new ClassSupplier
            {
                SupplierNO = Text(row["SupplierID"]),
                SupplierName = Text(row["CompanyName"]),
                Email = row["Email"].ToString(),
                InnerContact = Text(row["InnerContact"])
            };
        }

        /// <summary>
        /// The supplier with the supplier number; null when there is none.
        /// </summary>
        public Supplier GetSupplierByNo(string supplierNO)
        {
            List<Supplier> list = ToList(dal.GetSupplierByNo(supplierNO));
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>
        /// Suppliers whose name starts with name (case-insensitive), ordered by name.
        /// </summary>
        public List<Supplier> GetSupplierByName(string name)
        {
            return ToList(dal.GetSupplierByName(name));
        }

        /// <summary>
        /// All suppliers, ordered by name.
        /// </summary>
        public List<Supplier> GetAllSupplier()
        {
            return ToList(dal.GetAllSupplier());
        }

        #region Supplier pages (SupplierInfoManager, SupplierView)
        /// <summary>
        /// All suppliers with their group name (GroupName), ordered by company name.
        /// </summary>
        public DataTable GetSupplierInfo()
        {
            return dal.GetSupplierInfo();
        }

        /// <summary>
        /// Suppliers of one group (GroupID as text).
        /// </summary>
        public DataTable GetSupplierInfoByGroup(string GroupID)
        {
            return dal.GetSupplierInfoByGroup(ToGroupID(GroupID) ?? Guid.Empty);
        }

        /// <summary>
        /// Suppliers whose company name contains CompanyName.
        /// </summary>
        public DataTable GetSupplierInfoByName(string CompanyName)
        {
            return dal.GetSupplierInfoByName((CompanyName ?? "").Trim());
        }

        /// <summary>
        /// The supplier with the key (no row for none).
        /// </summary>
        public DataTable GetSupplierInfoBySnID(Guid SnID)
        {
            return dal.GetSupplierInfoBySnID(SnID);
        }

        /// <summary>
        /// Adds a supplier with a new key; GroupID is the group's key as text ("" for none).
        /// </summary>
        public int InsertSupplierInfo(string SupplierID, string CompanyName, string Email, string InnerContact, string GroupID)
        {
            return dal.InsertSupplierInfo(Guid.NewGuid(), SupplierID, CompanyName, Email, InnerContact, ToGroupID(GroupID));
        }

        public int UpdateSupplierInfo(Guid SnID, string SupplierID, string CompanyName, string Email, string InnerContact, string GroupID)
        {
            return dal.UpdateSupplierInfo(SnID, SupplierID, CompanyName, Email, InnerContact, ToGroupID(GroupID));
        }

        public int DeleteSupplierInfo(Guid SnID)
        {
            return dal.DeleteSupplierInfo(SnID);
        }

        private static Guid? ToGroupID(string groupID)
        {
            return string.IsNullOrEmpty(groupID) ? (Guid?)null : new Guid(groupID);
        }
        #endregion

        private static List<Supplier> ToList(DataTable table)
        {
            List<Supplier> list = new List<Supplier>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(new Supplier
                {
                    SupplierID = SqlHelper.ToGuid(row["SnID"]),
                    SupplierNO = Text(row["SupplierID"]),
                    SupplierName = Text(row["CompanyName"]),
                    SupEx1 = Text(row["InnerContact"])
                });
            }
            return list;
        }

        private static string Text(object value)
        {
            return value == DBNull.Value ? null : value.ToString();
        }
    }
}
