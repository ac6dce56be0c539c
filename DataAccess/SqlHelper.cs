using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccess
{
    /// <summary>
    /// Runs parameterised SQL on DBConfig.ConnectionString (System.Data.SqlClient).
    /// Every value goes in as a parameter made with P(name, value).
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// A parameter; null becomes DBNull and a Guid is sent as its lower-case text, the form
        /// the schema keeps Guids in.
        /// </summary>
        public static SqlParameter P(string name, object value)
        {
            if (value == null)
            {
                return new SqlParameter(name, DBNull.Value);
            }
            if (value is Guid)
            {
                return new SqlParameter(name, SqlDbType.NVarChar, 36) { Value = ((Guid)value).ToString() };
            }
            return new SqlParameter(name, value);
        }

        /// <summary>
        /// Executes a command and returns the number of rows affected.
        /// </summary>
        public static int ExecuteNonQuery(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(DBConfig.ConnectionString))
            using (SqlCommand cmd = CreateCommand(sql, conn, parameters))
            {
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Executes a query and returns the first column of the first row (null when there is none).
        /// </summary>
        public static object ExecuteScalar(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(DBConfig.ConnectionString))
            using (SqlCommand cmd = CreateCommand(sql, conn, parameters))
            {
                conn.Open();
                object value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        /// <summary>
        /// Executes a query and returns its rows as a new DataTable.
        /// </summary>
        public static DataTable FillTable(string sql, params SqlParameter[] parameters)
        {
            return Fill(new DataTable(), sql, parameters);
        }

        /// <summary>
        /// Fills the given (typed) table with the rows of a query and returns it.
        /// </summary>
        public static T Fill<T>(T table, string sql, params SqlParameter[] parameters) where T : DataTable
        {
            using (SqlConnection conn = new SqlConnection(DBConfig.ConnectionString))
            using (SqlCommand cmd = CreateCommand(sql, conn, parameters))
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Count queries: the scalar as an int (0 for none).
        /// </summary>
        public static int ExecuteCount(string sql, params SqlParameter[] parameters)
        {
            object value = ExecuteScalar(sql, parameters);
            return value == null ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// A Guid read back from the database, whether the driver hands it over as Guid or text.
        /// </summary>
        public static Guid ToGuid(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return Guid.Empty;
            }
            return value is Guid ? (Guid)value : new Guid(value.ToString());
        }

        private static SqlCommand CreateCommand(string sql, SqlConnection conn, SqlParameter[] parameters)
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }
            return cmd;
        }
    }
}
