using System.Data;

namespace DataAccess.EmailTo
{
    /// <summary>
    /// Typed data set of the automatic mails (notice, report, alert): the tables AutoSendEmail and
    /// the report page read. Filled by NoticeEmailAdapter.
    /// </summary>
    public class NoticeEmailDAL : DataSet
    {
        #region S_SupplierInfo
        /// <summary>
        /// Suppliers (S_SupplierInfo): AutoSendEmail makes one and reads nothing from it.
        /// </summary>
        public class S_SupplierInfoDataTable : DataTable
        {
        }
        #endregion

        #region UserInfo
        /// <summary>
        /// Users (UserInfo).
        /// </summary>
        public class UserInfoDataTable : TypedDataTable<UserInfoRow>
        {
            public UserInfoDataTable() : base("UserInfo")
            {
                AddColumn("UserID", typeof(string));
                AddColumn("UserName", typeof(string));
                AddColumn("Email", typeof(string));
            }

            protected override UserInfoRow CreateRow(DataRowBuilder builder)
            {
                return new UserInfoRow(builder);
            }
        }

        public class UserInfoRow : TypedDataRow
        {
            internal UserInfoRow(DataRowBuilder builder) : base(builder) { }
            public string Email { get { return GetString("Email"); } }
        }
        #endregion

        #region S_EmailList
        /// <summary>
        /// Mailing lists (S_EmailList): report type and ';'-separated user IDs.
        /// </summary>
        public class S_EmailListDataTable : TypedDataTable<S_EmailListRow>
        {
            public S_EmailListDataTable() : base("S_EmailList")
            {
                AddColumn("ID", typeof(int));
                AddColumn("ReportType", typeof(string));
                AddColumn("EmailList", typeof(string));
            }

            protected override S_EmailListRow CreateRow(DataRowBuilder builder)
            {
                return new S_EmailListRow(builder);
            }
        }

        public class S_EmailListRow : TypedDataRow
        {
            internal S_EmailListRow(DataRowBuilder builder) : base(builder) { }
            public string EmailList { get { return GetString("EmailList"); } }
        }
        #endregion

        #region S_ParaSetting
        /// <summary>
        /// Parameters (S_ParaSetting).
        /// </summary>
        public class S_ParaSettingDataTable : TypedDataTable<S_ParaSettingRow>
        {
            public S_ParaSettingDataTable() : base("S_ParaSetting")
            {
                AddColumn("ID", typeof(int));
                AddColumn("TargetPPM", typeof(double));
                AddColumn("EBeginDate", typeof(int));
                AddColumn("AlertDate", typeof(int));
                AddColumn("alertscore", typeof(int));
            }

            protected override S_ParaSettingRow CreateRow(DataRowBuilder builder)
            {
                return new S_ParaSettingRow(builder);
            }
        }

        public class S_ParaSettingRow : TypedDataRow
        {
            internal S_ParaSettingRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>First day of the notice window.</summary>
            public int EBeginDate { get { return GetInt("EBeginDate"); } }
            /// <summary>Day of the report mail; the notice window ends the day before.</summary>
            public int AlertDate { get { return GetInt("AlertDate"); } }
        }
        #endregion

        #region S_QualityEvaluate
        /// <summary>
        /// Monthly evaluations (S_QualityEvaluate): AutoSendEmail makes one and reads nothing from it.
        /// </summary>
        public class S_QualityEvaluateDataTable : DataTable
        {
        }
        #endregion

        #region S_QuarterlyEvaluate
        /// <summary>
        /// Quarterly evaluations (S_QuarterlyEvaluate): AutoSendEmail makes one and reads nothing from it.
        /// </summary>
        public class S_QuarterlyEvaluateDataTable : DataTable
        {
        }
        #endregion
    }
}
