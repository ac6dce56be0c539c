using System.Data;
using DataAccess;
using DataAccess.UserManager;
using static DataAccess.SqlHelper;

namespace UserManagerDALTableAdapters
{
    /// <summary>
    /// Reads and updates users (UserInfo). Passwords are passed in already encrypted.
    /// </summary>
    public class UserInfoTableAdapter
    {
        private const string Columns = "UserID, UserName, Email, Tel, DeptID, JobTitleID, GroupID, UserType, Remark";

        /// <summary>
        /// The user with the given ID (no row when there is none).
        /// </summary>
        public UserManagerDAL.UserInfoDataTable GetUserByID(string userID)
        {
            return Fill(new UserManagerDAL.UserInfoDataTable(),
                "SELECT " + Columns + " FROM UserInfo WHERE UserID = @UserID", P("@UserID", userID));
        }

        /// <summary>
        /// 1 when the user exists with this (encrypted) password, else 0.
        /// </summary>
        public int CountByPassword(string userID, string password)
        {
            return ExecuteCount("SELECT COUNT(*) FROM UserInfo WHERE UserID = @UserID AND Password = @Password",
                P("@UserID", userID), P("@Password", password));
        }

        /// <summary>
        /// Sets a new password where the old one matches; returns the rows changed.
        /// </summary>
        public int UpdatePassword(string userID, string newPassword, string oldPassword)
        {
            return ExecuteNonQuery("UPDATE UserInfo SET Password = @NewPassword WHERE UserID = @UserID AND Password = @OldPassword",
                P("@NewPassword", newPassword), P("@UserID", userID), P("@OldPassword", oldPassword));
        }

        /// <summary>
        /// Sets the user's e-mail address; returns the rows changed.
        /// </summary>
        public int UpdateEmail(string userID, string email)
        {
            return ExecuteNonQuery("UPDATE UserInfo SET Email = @Email WHERE UserID = @UserID",
                P("@Email", email), P("@UserID", userID));
        }

        #region Account manager (users with their department, job title and group names)
        private const string ListColumns = "SELECT u.UserID, u.UserName, u.Email, u.Tel, u.DeptID, d.DeptName, u.JobTitleID, j.JobTitleName, "
            + "u.GroupID, g.GroupName, u.UserType, u.Remark";
        private const string ListFrom = " FROM UserInfo u LEFT JOIN Department d ON d.DeptID = u.DeptID "
            + "LEFT JOIN JobTitle j ON j.JobTitleID = u.JobTitleID LEFT JOIN UserGroup g ON g.GroupID = u.GroupID";

        /// <summary>
        /// Users with their names of department, job title and group; deptID and userType filter when given.
        /// </summary>
        public DataTable GetUserList(int? deptID, int? userType)
        {
            string where = (deptID.HasValue ? " AND u.DeptID = @DeptID" : "") + (userType.HasValue ? " AND u.UserType = @UserType" : "");
            return FillTable(ListColumns + ListFrom + " WHERE 1 = 1" + where + " ORDER BY u.UserID", P("@DeptID", deptID), P("@UserType", userType));
        }

        /// <summary>
        /// Users without a department, with their names of job title and group.
        /// </summary>
        public DataTable GetUsersWithoutDept()
        {
            return FillTable(ListColumns + ListFrom + " WHERE u.DeptID IS NULL ORDER BY u.UserID");
        }

        /// <summary>
        /// One user with the names of department, job title and group (no row when there is none), and an empty
        /// Password column for the edit form's password box (the stored password is not read).
        /// </summary>
        public DataTable GetUserDetail(string userID)
        {
            return FillTable(ListColumns + ", '' AS Password" + ListFrom + " WHERE u.UserID = @UserID", P("@UserID", userID));
        }

        /// <summary>
        /// Adds a user; the password is passed in already encrypted.
        /// </summary>
        public int Insert(string userID, string userName, string password, string email, int? deptID, int? jobTitleID, int? groupID, int userType)
        {
            return ExecuteNonQuery("INSERT INTO UserInfo (UserID, UserName, Password, Email, DeptID, JobTitleID, GroupID, UserType) "
                + "VALUES (@UserID, @UserName, @Password, @Email, @DeptID, @JobTitleID, @GroupID, @UserType)",
                P("@UserID", userID), P("@UserName", userName), P("@Password", password), P("@Email", email),
                P("@DeptID", deptID), P("@JobTitleID", jobTitleID), P("@GroupID", groupID), P("@UserType", userType));
        }

        /// <summary>
        /// Updates a user; a null (encrypted) password keeps the stored one.
        /// </summary>
        public int Update(string userID, string userName, string password, string email, int? deptID, int? jobTitleID, int? groupID, int userType)
        {
            return ExecuteNonQuery("UPDATE UserInfo SET UserName = @UserName, Email = @Email, DeptID = @DeptID, JobTitleID = @JobTitleID, "
                + "GroupID = @GroupID, UserType = @UserType" + (password == null ? "" : ", Password = @Password") + " WHERE UserID = @UserID",
                P("@UserName", userName), P("@Email", email), P("@DeptID", deptID), P("@JobTitleID", jobTitleID),
                P("@GroupID", groupID), P("@UserType", userType), P("@Password", password), P("@UserID", userID));
        }

        public int Delete(string userID)
        {
            return ExecuteNonQuery("DELETE FROM UserInfo WHERE UserID = @UserID", P("@UserID", userID));
        }

        /// <summary>
        /// Number of users with the job title.
        /// </summary>
        public int CountByJobTitle(int jobTitleID)
        {
            return ExecuteCount("SELECT COUNT(*) FROM UserInfo WHERE JobTitleID = @JobTitleID", P("@JobTitleID", jobTitleID));
        }

        /// <summary>
        /// Takes the users of a group out of it (before the group is deleted).
        /// </summary>
        public int ClearGroup(int groupID)
        {
            return ExecuteNonQuery("UPDATE UserInfo SET GroupID = NULL WHERE GroupID = @GroupID", P("@GroupID", groupID));
        }
        #endregion
    }

    /// <summary>
    /// Reads user groups (UserGroup).
    /// </summary>
    public class GroupTableAdapter
    {
        /// <summary>
        /// All user groups, ordered by name.
        /// </summary>
        public UserManagerDAL.GroupDataTable GetData()
        {
            return Fill(new UserManagerDAL.GroupDataTable(), "SELECT GroupID, GroupName, Remark FROM UserGroup ORDER BY GroupName");
        }

        /// <summary>
        /// The user group with the given ID.
        /// </summary>
        public UserManagerDAL.GroupDataTable GetGroupByID(int groupID)
        {
            return Fill(new UserManagerDAL.GroupDataTable(), "SELECT GroupID, GroupName, Remark FROM UserGroup WHERE GroupID = @GroupID",
                P("@GroupID", groupID));
        }

        #region Group manager
        public int Insert(string groupName, string remark)
        {
            return ExecuteNonQuery("INSERT INTO UserGroup (GroupName, Remark) VALUES (@GroupName, @Remark)",
                P("@GroupName", groupName), P("@Remark", remark));
        }

        public int Update(int groupID, string groupName, string remark)
        {
            return ExecuteNonQuery("UPDATE UserGroup SET GroupName = @GroupName, Remark = @Remark WHERE GroupID = @GroupID",
                P("@GroupName", groupName), P("@Remark", remark), P("@GroupID", groupID));
        }

        public int Delete(int groupID)
        {
            return ExecuteNonQuery("DELETE FROM UserGroup WHERE GroupID = @GroupID", P("@GroupID", groupID));
        }
        #endregion
    }

    /// <summary>
    /// Reads departments (Department).
    /// </summary>
    public class DeptTableAdapter
    {
        /// <summary>
        /// All departments, ordered by name.
        /// </summary>
        public DataTable GetData()
        {
            return FillTable("SELECT DeptID, DeptName, Remark FROM Department ORDER BY DeptName");
        }
    }
}
