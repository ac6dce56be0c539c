using System.Data;
using DataAccess.ParaSetting;
using UserManagerDALTableAdapters;

namespace BusinessLogic.ParaSetting
{
    /// <summary>
    /// 邮件列表设置 Mailing lists: for each report type the ';'-separated IDs of the users who get it.
    /// </summary>
    public class EmailListSettingBLL
    {
        private readonly EmailListDAL dal = new EmailListDAL();

        /// <summary>
        /// Number of lists of the report type (0 or 1).
        /// </summary>
        public int Listcount(string reportType)
        {
            return dal.Count(reportType);
        }

        public int Insertlist(string reportType, string emailList)
        {
            return dal.Insert(reportType, emailList);
        }

        public int Updatelist(string reportType, string emailList)
        {
            return dal.Update(reportType, emailList);
        }

        /// <summary>
        /// The list rows of the report type (ID, ReportType, EmailList).
        /// </summary>
        public DataTable getlistbyreporttype(string reportType)
        {
            return dal.GetByReportType(reportType);
        }

        /// <summary>
        /// The user name of a user ID; "" when the user does not exist.
        /// </summary>
        public string getusername(string userID)
        {
            DataAccess.UserManager.UserManagerDAL.UserInfoDataTable users = new UserInfoTableAdapter().GetUserByID(userID);
            return users.Count == 0 ? "" : users[0].UserName;
        }

        #region Users of the setting page's lists (ListBox2)
        public DataTable GetAllUser()
        {
            return new UserInfoTableAdapter().GetUserList(null, null);
        }

        public DataTable GetUserWithoutDept()
        {
            return new UserInfoTableAdapter().GetUsersWithoutDept();
        }

        /// <summary>
        /// Users of a department. The page's department list adds the item "0" (all users) and the item ""
        /// (users without a department), so those two values give those users.
        /// </summary>
        public DataTable GetUserByDept(string DeptID)
        {
            if (string.IsNullOrEmpty(DeptID))
            {
                return GetUserWithoutDept();
            }
            return DeptID == "0" ? GetAllUser() : new UserInfoTableAdapter().GetUserList(System.Convert.ToInt32(DeptID), null);
        }
        #endregion
    }
}
