using System;
using System.Data;

namespace DataAccess.EmailTo
{
    /// <summary>
    /// Typed data set of the automatic mails (notice, report, alert): the tables AutoSendEmail and
    /// the report page read. Filled by NoticeEmailAdapter.
    /// </summary>
    public class NoticeEmailDAL : DataSet
    {
        public NoticeEmailDAL()
        {
            DataSetName = "NoticeEmailDAL";
            Tables.Add(new S_SupplierInfoDataTable());
            Tables.Add(new UserInfoDataTable());
            Tables.Add(new S_EmailListDataTable());
            Tables.Add(new S_ParaSettingDataTable());
            Tables.Add(new S_QualityEvaluateDataTable());
            Tables.Add(new S_QuarterlyEvaluateDataTable());
        }

        #region S_SupplierInfo
        /// <summary>
        /// Suppliers (S_SupplierInfo).
        /// </summary>
        public class S_SupplierInfoDataTable : TypedDataTable<S_SupplierInfoRow>
        {
            public S_SupplierInfoDataTable() : base("S_SupplierInfo")
            {
                AddColumn("SnID", typeof(object));
                AddColumn("SupplierID", typeof(string));
                AddColumn("CompanyName", typeof(string));
                AddColumn("Email", typeof(string));
                AddColumn("InnerContact", typeof(string));
            }

            protected override S_SupplierInfoRow CreateRow(DataRowBuilder builder)
            {
                return new S_SupplierInfoRow(builder);
            }
        }

        public class S_SupplierInfoRow : TypedDataRow
        {
            internal S_SupplierInfoRow(DataRowBuilder builder) : base(builder) { }
            public Guid SnID { get { return GetGuid("SnID"); } }
            public string SupplierID { get { return GetString("SupplierID"); } }
            public string CompanyName { get { return GetString("CompanyName"); } }
            public string Email { get { return GetString("Email"); } }
            public string InnerContact { get { return GetString("InnerContact"); } }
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
            public string UserID { get { return GetString("UserID"); } }
            public string UserName { get { return GetString("UserName"); } }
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
            public int ID { get { return GetInt("ID"); } }
            public string ReportType { get { return GetString("ReportType"); } }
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
            public int ID { get { return GetInt("ID"); } }
            public double TargetPPM { get { return GetDouble("TargetPPM"); } }
            /// <summary>First day of the notice window.</summary>
            public int EBeginDate { get { return GetInt("EBeginDate"); } }
            /// <summary>Day of the report mail; the notice window ends the day before.</summary>
            public int AlertDate { get { return GetInt("AlertDate"); } }
            public int alertscore { get { return GetInt("alertscore"); } }
        }
        #endregion

        #region S_QualityEvaluate
        /// <summary>
        /// Monthly evaluations (S_QualityEvaluate), scores only.
        /// </summary>
        public class S_QualityEvaluateDataTable : TypedDataTable<S_QualityEvaluateRow>
        {
            public S_QualityEvaluateDataTable() : base("S_QualityEvaluate")
            {
                AddColumn("SnID", typeof(object));
                AddColumn("SupplierID", typeof(string));
                AddColumn("EYear", typeof(int));
                AddColumn("EMonth", typeof(int));
                AddColumn("TotalScore", typeof(int));
                AddColumn("IsAlerted", typeof(bool));
            }

            protected override S_QualityEvaluateRow CreateRow(DataRowBuilder builder)
            {
                return new S_QualityEvaluateRow(builder);
            }
        }

        public class S_QualityEvaluateRow : TypedDataRow
        {
            internal S_QualityEvaluateRow(DataRowBuilder builder) : base(builder) { }
            public Guid SnID { get { return GetGuid("SnID"); } }
            public string SupplierID { get { return GetString("SupplierID"); } }
            public int EYear { get { return GetInt("EYear"); } }
            public int EMonth { get { return GetInt("EMonth"); } }
            public int TotalScore { get { return GetInt("TotalScore"); } }
            public bool IsAlerted { get { return GetBool("IsAlerted"); } }
        }
        #endregion

        #region S_QuarterlyEvaluate
        /// <summary>
        /// Quarterly evaluations (S_QuarterlyEvaluate).
        /// </summary>
        public class S_QuarterlyEvaluateDataTable : TypedDataTable<S_QuarterlyEvaluateRow>
        {
            public S_QuarterlyEvaluateDataTable() : base("S_QuarterlyEvaluate")
            {
                AddColumn("SnID", typeof(object));
                AddColumn("SupplierID", typeof(string));
                AddColumn("EYear", typeof(int));
                AddColumn("EQuarter", typeof(int));
                AddColumn("TotalScore", typeof(decimal));
            }

            protected override S_QuarterlyEvaluateRow CreateRow(DataRowBuilder builder)
            {
                return new S_QuarterlyEvaluateRow(builder);
            }
        }

        public class S_QuarterlyEvaluateRow : TypedDataRow
        {
            internal S_QuarterlyEvaluateRow(DataRowBuilder builder) : base(builder) { }
            public Guid SnID { get { return GetGuid("SnID"); } }
            public string SupplierID { get { return GetString("SupplierID"); } }
            public int EYear { get { return GetInt("EYear"); } }
            public int EQuarter { get { return GetInt("EQuarter"); } }
            public decimal TotalScore { get { return GetDecimal("TotalScore"); } }
        }
        #endregion
    }
}
