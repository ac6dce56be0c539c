/*
 * Reads and writes suppliers (S_SupplierInfo) and supplier groups (S_SupplierGroup) through the
 * SqlHelper members imported by the static using: FillTable, ExecuteNonQuery, ExecuteCount and P.
 * Each method builds one parameterised statement from the constant column lists, runs it on its
 * own connection and returns a new DataTable or the number of rows affected, so calls share no
 * state and need no order. Guid keys go through P, which sends them as text, and a null Guid? is
 * stored as NULL.
 */
using System;
using System.Data;
using static DataAccess.SqlHelper;

namespace DataAccess.SupplierManager
{
    /// <summary>
    /// Reads suppliers (S_SupplierInfo).
    /// </summary>
    public class SupplierManagerDAL
    {
        /// <summary>
        /// The column list of the lookups by key, number, name and of GetAllSupplier, so all four
        /// return the same columns.
        /// </summary>
        private const string Select = "SELECT SnID, SupplierID, CompanyName, GroupID, Contact, Tel, Fax, Email, Address, InnerContact, Remark, CreateTime FROM S_SupplierInfo";

        public DataTable GetSupplierBySnID(Guid snID)
        {
            // An unknown SnID returns an empty table, not null.
            return FillTable(Select + " WHERE SnID = @SnID", P("@SnID", snID));
        }

        /// <summary>
        /// The supplier with the given supplier number.
        /// </summary>
        public DataTable GetSupplierByNo(string supplierNO)
        {
            return FillTable(Select + " WHERE SupplierID = @SupplierID", P("@SupplierID", supplierNO));
        }

        /// <summary>
        /// Suppliers whose company name starts with name (case-insensitive), ordered by name.
        /// </summary>
        public DataTable GetSupplierByName(string name)
        {
            // The backslash is escaped first so the escapes added for % and _ are not doubled;
            // e.g. "A_1" becomes "A\_1%", which matches names starting with the literal "A_1". A
            // null or empty name gives "%", so all suppliers match.
            string pattern = (name ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
            return FillTable(Select + " WHERE CompanyName LIKE @Name ESCAPE '\\' ORDER BY CompanyName", P("@Name", pattern));
        }

        /// <summary>
        /// All suppliers, ordered by company name.
        /// </summary>
        public DataTable GetAllSupplier()
        {
            return FillTable(Select + " ORDER BY CompanyName");
        }

        #region Supplier pages (SupplierInfoManager, SupplierView)
        /// <summary>
        /// The LEFT JOIN keeps suppliers without a group or with an unknown GroupID; their
        /// GroupName is DBNull.
        /// </summary>
        private const string SelectInfo = "SELECT s.SnID, s.SupplierID, s.CompanyName, s.GroupID, s.Email, s.InnerContact, g.GroupName"
            + " FROM S_SupplierInfo s LEFT JOIN S_SupplierGroup g ON g.GroupID = s.GroupID";

        /// <summary>
        /// All suppliers with their group name (GroupName), ordered by company name.
        /// </summary>
        public DataTable GetSupplierInfo()
        {
            return FillTable(SelectInfo + " ORDER BY s.CompanyName");
        }

        public DataTable GetSupplierInfoByGroup(Guid groupID)
        {
            // Guid.Empty is not read as "all groups" here; it is sent as its text like any other
            // ID.
            return FillTable(SelectInfo + " WHERE s.GroupID = @GroupID ORDER BY s.CompanyName", P("@GroupID", groupID));
        }

        /// <summary>
        /// Suppliers whose company name contains name.
        /// </summary>
        public DataTable GetSupplierInfoByName(string name)
        {
            // The same escaping as GetSupplierByName with a leading % as well; e.g. "50%" becomes
            // "%50\%%".
            string pattern = "%" + (name ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
            return FillTable(SelectInfo + " WHERE s.CompanyName LIKE @Name ESCAPE '\\' ORDER BY s.CompanyName", P("@Name", pattern));
        }

        public DataTable GetSupplierInfoBySnID(Guid snID)
        {
            return FillTable(SelectInfo + " WHERE s.SnID = @SnID", P("@SnID", snID));
        }

        /// <summary>
        /// CreateTime is taken from the local clock of this process; Contact, Tel, Fax, Address and
        /// Remark are left unset.
        /// </summary>
        public int InsertSupplierInfo(Guid snID, string supplierID, string companyName, string email, string innerContact, Guid? groupID)
        {
            return ExecuteNonQuery("INSERT INTO S_SupplierInfo (SnID, SupplierID, CompanyName, GroupID, Email, InnerContact, CreateTime)"
                + " VALUES (@SnID, @SupplierID, @CompanyName, @GroupID, @Email, @InnerContact, @CreateTime)",
                P("@SnID", snID), P("@SupplierID", supplierID), P("@CompanyName", companyName), P("@GroupID", groupID),
                P("@Email", email), P("@InnerContact", innerContact), P("@CreateTime", DateTime.Now));
        }

        /// <summary>
        /// SnID and CreateTime are not changed; the result is 0 when no supplier has snID.
        /// </summary>
        public int UpdateSupplierInfo(Guid snID, string supplierID, string companyName, string email, string innerContact, Guid? groupID)
        {
            return ExecuteNonQuery("UPDATE S_SupplierInfo SET SupplierID = @SupplierID, CompanyName = @CompanyName, GroupID = @GroupID,"
                + " Email = @Email, InnerContact = @InnerContact WHERE SnID = @SnID",
                P("@SupplierID", supplierID), P("@CompanyName", companyName), P("@GroupID", groupID),
                P("@Email", email), P("@InnerContact", innerContact), P("@SnID", snID));
        }

        /// <summary>
        /// Returns 0 when no supplier has snID.
        /// </summary>
        public int DeleteSupplierInfo(Guid snID)
        {
            return ExecuteNonQuery("DELETE FROM S_SupplierInfo WHERE SnID = @SnID", P("@SnID", snID));
        }
        #endregion
    }

    /// <summary>
    /// Supplier groups (S_SupplierGroup).
    /// </summary>
    public class SupplierGroupDAL
    {
        public DataTable GetAllGroup()
        {
            return FillTable("SELECT GroupID, GroupName, Remark FROM S_SupplierGroup ORDER BY GroupName");
        }

        public DataTable GetGroupByID(Guid groupID)
        {
            return FillTable("SELECT GroupID, GroupName, Remark FROM S_SupplierGroup WHERE GroupID = @GroupID", P("@GroupID", groupID));
        }

        /// <summary>
        /// The caller supplies the new GroupID.
        /// </summary>
        public int Insert(Guid groupID, string groupName, string remark)
        {
            return ExecuteNonQuery("INSERT INTO S_SupplierGroup (GroupID, GroupName, Remark) VALUES (@GroupID, @GroupName, @Remark)",
                P("@GroupID", groupID), P("@GroupName", groupName), P("@Remark", remark));
        }

        public int Update(Guid groupID, string groupName, string remark)
        {
            return ExecuteNonQuery("UPDATE S_SupplierGroup SET GroupName = @GroupName, Remark = @Remark WHERE GroupID = @GroupID",
                P("@GroupName", groupName), P("@Remark", remark), P("@GroupID", groupID));
        }

        /// <summary>
        /// Only the group row is deleted; suppliers with this GroupID are not changed here.
        /// </summary>
        public int Delete(Guid groupID)
        {
            return ExecuteNonQuery("DELETE FROM S_SupplierGroup WHERE GroupID = @GroupID", P("@GroupID", groupID));
        }

        /// <summary>
        /// Number of suppliers in the group.
        /// </summary>
        public int CountSuppliers(Guid groupID)
        {
            // ExecuteCount turns a null scalar into 0.
            return ExecuteCount("SELECT COUNT(*) FROM S_SupplierInfo WHERE GroupID = @GroupID", P("@GroupID", groupID));
        }
    }
}
