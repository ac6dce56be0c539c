/*
 * Declares the typed tables UserInfo and Group that the table adapters fill through
 * SqlHelper.Fill. Each table names its columns in the constructor, and DataAdapter.Fill matches
 * query columns to them by name. Rows are created through CreateRow, so the cast in the typed
 * indexer and enumerator holds. Row properties read strings as null when DBNull, while GetInt
 * throws StrongTypingException on DBNull.
 */
using System.Data;

namespace DataAccess.UserManager
{
    /// <summary>
    /// Typed data set of user management: users (UserInfo) and user groups (UserGroup).
    /// Filled by the adapters in UserManagerDALTableAdapters.
    /// </summary>
    public class UserManagerDAL : DataSet
    {
        #region UserInfo
        /// <summary>
        /// Users (UserInfo, without the password).
        /// </summary>
        public class UserInfoDataTable : TypedDataTable<UserInfoRow>
        {
            /// <summary>
            /// GetUserByID in UserInfoTableAdapter selects these same nine names; a renamed column
            /// here or there breaks the match.
            /// </summary>
            public UserInfoDataTable() : base("UserInfo")
            {
                AddColumn("UserID", typeof(string));
                AddColumn("UserName", typeof(string));
                AddColumn("Email", typeof(string));
                AddColumn("Tel", typeof(string));
                AddColumn("DeptID", typeof(int));
                AddColumn("JobTitleID", typeof(int));
                AddColumn("GroupID", typeof(int));
                AddColumn("UserType", typeof(int));
                AddColumn("Remark", typeof(string));
            }

            /// <summary>
            /// Called through NewRowFromBuilder for every new row, including those added by Fill.
            /// </summary>
            protected override UserInfoRow CreateRow(DataRowBuilder builder)
            {
                return new UserInfoRow(builder);
            }
        }

        /// <summary>
        /// Only UserName and Email are typed; other columns are read through the DataRow indexer.
        /// </summary>
        public class UserInfoRow : TypedDataRow
        {
            internal UserInfoRow(DataRowBuilder builder) : base(builder) { }
            public string UserName { get { return GetString("UserName"); } }
            public string Email { get { return GetString("Email"); } }
        }
        #endregion

        #region Group
        /// <summary>
        /// User groups (UserGroup).
        /// </summary>
        public class GroupDataTable : TypedDataTable<GroupRow>
        {
            public GroupDataTable() : base("Group")
            {
                AddColumn("GroupID", typeof(int));
                AddColumn("GroupName", typeof(string));
                AddColumn("Remark", typeof(string));
            }

            protected override GroupRow CreateRow(DataRowBuilder builder)
            {
                return new GroupRow(builder);
            }
        }

        public class GroupRow : TypedDataRow
        {
            internal GroupRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Throws StrongTypingException when GroupID is DBNull.
            /// </summary>
            public int GroupID { get { return GetInt("GroupID"); } }
            public string GroupName { get { return GetString("GroupName"); } }
            public string Remark { get { return GetString("Remark"); } }
        }
        #endregion
    }
}
