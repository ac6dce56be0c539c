using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using DataAccess.JobTitle;
using DataAccess.UserManager;
using UserManagerDALTableAdapters;

namespace BusinessLogic.UserManager
{
    /// <summary>
    /// 用户管理 Users: look-up, password check and change, e-mail change. Passwords are stored
    /// encrypted (EncryptPassword).
    /// </summary>
    public class UserInfoManagerBLL
    {
        private readonly UserInfoTableAdapter adapter = new UserInfoTableAdapter();

        /// <summary>
        /// The stored form of a password: lower-case hex SHA-256 of its UTF-8 bytes.
        /// </summary>
        public static string EncryptPassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""));
                StringBuilder text = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    text.Append(b.ToString("x2"));
                }
                return text.ToString();
            }
        }

        /// <summary>
        /// The user with the given ID (empty table when there is none).
        /// </summary>
        public UserManagerDAL.UserInfoDataTable GetUserByID(string userID)
        {
            return adapter.GetUserByID(userID);
        }

        /// <summary>
        /// Whether the user exists with this password.
        /// </summary>
        public bool ValidateUser(string userID, string password)
        {
            return adapter.CountByPassword(userID, EncryptPassword(password)) > 0;
        }

        /// <summary>
        /// Sets a new password when the old one is right; returns whether it was changed.
        /// </summary>
        public bool ChangePwd(string userID, string newPassword, string oldPassword)
        {
            return adapter.UpdatePassword(userID, EncryptPassword(newPassword), EncryptPassword(oldPassword)) > 0;
        }

        /// <summary>
        /// Sets the user's e-mail address; returns whether the user exists.
        /// </summary>
        public bool ChangeEmail(string email, string userID)
        {
            return adapter.UpdateEmail(userID, email) > 0;
        }

        #region Data sources of the user management pages
        /// <summary>
        /// Users of a user type (1 administrator, 2 user) with their department, job title and group names.
        /// </summary>
        public DataTable GetUsersByType(int UserType)
        {
            return adapter.GetUserList(null, UserType);
        }

        /// <summary>
        /// Users of a department and user type, with their department, job title and group names.
        /// </summary>
        public DataTable GetUsersByDept(int DeptID, int UserType)
        {
            return adapter.GetUserList(DeptID, UserType);
        }

        /// <summary>
        /// One user with the names of department, job title and group (no row for none).
        /// </summary>
        public DataTable GetUserDetail(string UserID)
        {
            return adapter.GetUserDetail(UserID);
        }

        /// <summary>
        /// Adds a user; the list values come from the form as text ("" for none).
        /// </summary>
        public void InsertUser(string UserID, string UserName, string Password, string Email, string DeptID, string JobTitleID, string GroupID, int UserType)
        {
            adapter.Insert(UserID.Trim(), UserName, EncryptPassword(Password), Email, ToID(DeptID), ToID(JobTitleID), ToID(GroupID), UserType);
        }

        /// <summary>
        /// Updates a user; an empty password keeps the stored one.
        /// </summary>
        public void UpdateUser(string UserID, string UserName, string Password, string Email, string DeptID, string JobTitleID, string GroupID, int UserType)
        {
            adapter.Update(UserID, UserName, string.IsNullOrEmpty(Password) ? null : EncryptPassword(Password), Email,
                ToID(DeptID), ToID(JobTitleID), ToID(GroupID), UserType);
        }

        public void DeleteUser(string UserID)
        {
            adapter.Delete(UserID);
        }

        public DataTable GetAllDept()
        {
            return new DeptTableAdapter().GetData();
        }

        public DataTable GetAllJobTitle()
        {
            return new JobTitleDAL().GetAllJobTitle();
        }

        public DataTable GetJobTitleByID(int JobTitleID)
        {
            return new JobTitleDAL().GetJobTitleByID(JobTitleID);
        }

        public void InsertJobTitle(string JobTitleName)
        {
            new JobTitleDAL().InsertJobTitle(JobTitleName);
        }

        public void UpdateJobTitle(int JobTitleID, string JobTitleName)
        {
            new JobTitleDAL().UpdateJobTitle(JobTitleID, JobTitleName);
        }

        /// <summary>
        /// Deletes a job title; throws while users still have it.
        /// </summary>
        public void DeleteJobTitle(int JobTitleID)
        {
            if (adapter.CountByJobTitle(JobTitleID) > 0)
            {
                throw new InvalidOperationException("The job title is in use.");
            }
            new JobTitleDAL().DeleteJobTitle(JobTitleID);
        }

        public DataTable GetAllGroup()
        {
            return new GroupTableAdapter().GetData();
        }

        public DataTable GetGroupByID(int GroupID)
        {
            return new GroupTableAdapter().GetGroupByID(GroupID);
        }

        public void InsertGroup(string GroupName, string Remark)
        {
            new GroupTableAdapter().Insert(GroupName, Remark);
        }

        public void UpdateGroup(int GroupID, string GroupName, string Remark)
        {
            new GroupTableAdapter().Update(GroupID, GroupName, Remark);
        }

        /// <summary>
        /// Deletes a group; its users are left without a group.
        /// </summary>
        public void DeleteGroup(int GroupID)
        {
            adapter.ClearGroup(GroupID);
            new GroupTableAdapter().Delete(GroupID);
        }

        /// <summary>
        /// A list value of the form as an ID: null for "" (none).
        /// </summary>
        private static int? ToID(string value)
        {
            return string.IsNullOrEmpty(value) ? (int?)null : Convert.ToInt32(value);
        }
        #endregion
    }
}
