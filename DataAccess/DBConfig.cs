using System.Configuration;

namespace DataAccess
{
    /// <summary>
    /// Connection settings of the data layer. Global.asax sets ConnectionString at application start;
    /// until then the SEDBConnectionString entry of the configuration file is used.
    /// </summary>
    public static class DBConfig
    {
        private static string connectionString;

        /// <summary>
        /// SQL Server connection string of SEDB.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                if (string.IsNullOrEmpty(connectionString))
                {
                    ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["SEDBConnectionString"];
                    return setting == null ? null : setting.ConnectionString;
                }
                return connectionString;
            }
            set { connectionString = value; }
        }
    }
}
