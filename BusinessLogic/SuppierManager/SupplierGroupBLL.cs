using System;
using System.Data;
using DataAccess.SupplierManager;

namespace BusinessLogic.SuppierManager
{
    /// <summary>
    /// 供应商分组 Supplier groups (GroupID, GroupName, Remark).
    /// </summary>
    public class SupplierGroupBLL
    {
        private readonly SupplierGroupDAL dal = new SupplierGroupDAL();

        /// <summary>
        /// All groups, ordered by name.
        /// </summary>
        public DataTable GetAllGroup()
        {
            return dal.GetAllGroup();
        }

        /// <summary>
        /// The group with the key; no row when GroupID is null (nothing selected).
        /// </summary>
        public DataTable GetGroupByID(Guid? GroupID)
        {
            return GroupID.HasValue ? dal.GetGroupByID(GroupID.Value) : dal.GetGroupByID(Guid.Empty);
        }

        /// <summary>
        /// Adds a group with a new key.
        /// </summary>
        public int InsertGroup(string GroupName, string Remark)
        {
            return dal.Insert(Guid.NewGuid(), GroupName, Remark);
        }

        public int UpdateGroup(Guid GroupID, string GroupName, string Remark)
        {
            return dal.Update(GroupID, GroupName, Remark);
        }

        /// <summary>
        /// Deletes a group; throws while suppliers still belong to it.
        /// </summary>
        public int DeleteGroup(Guid GroupID)
        {
            if (dal.CountSuppliers(GroupID) > 0)
            {
                throw new Exception("The supplier group still has suppliers; move them to another group first.");
            }
            return dal.Delete(GroupID);
        }
    }
}
