namespace BusinessLogic.CommonClass
{
    /// <summary>
    /// Database settings of the business layer, set in Global.asax. The connection string is handed
    /// on to the data layer (DataAccess.DBConfig).
    /// </summary>
    public static class DBConfig
    {
        private static string connectionString;

        /// <summary>
        /// SQL Server connection string of SEDB.
        /// </summary>
        public static string ConnectionString
        {
            get { return connectionString ?? DataAccess.DBConfig.ConnectionString; }
            set
            {
                connectionString = value;
                DataAccess.DBConfig.ConnectionString = value;
            }
        }

        /// <summary>
        /// ADO.NET provider name ("System.Data.SqlClient").
        /// </summary>
        public static string ProviderName { get; set; }
    }
}
