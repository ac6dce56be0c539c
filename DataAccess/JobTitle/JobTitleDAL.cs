/*
 * Reads and writes the JobTitle table through SqlHelper: the two queries return DataTables, and
 * each write returns what ExecuteNonQuery returns.
 */
using System.Data;
using static DataAccess.SqlHelper;

namespace DataAccess.JobTitle
{
    /// <summary>
    /// Reads job titles (JobTitle).
    /// </summary>
    public class JobTitleDAL
    {
        /// <summary>
        /// All job titles, ordered by name.
        /// </summary>
        public DataTable GetAllJobTitle()
        {
            return FillTable("SELECT JobTitleID, JobTitleName, Remark FROM JobTitle ORDER BY JobTitleName");
        }

        /// <summary>
        /// The job title with the given ID.
        /// </summary>
        public DataTable GetJobTitleByID(int jobTitleID)
        {
            return FillTable("SELECT JobTitleID, JobTitleName, Remark FROM JobTitle WHERE JobTitleID = @JobTitleID",
                P("@JobTitleID", jobTitleID));
        }

        #region Job title manager
        /// <summary>
        /// Only the name is written; JobTitleID is left to the table to supply.
        /// </summary>
        public int InsertJobTitle(string jobTitleName)
        {
            return ExecuteNonQuery("INSERT INTO JobTitle (JobTitleName) VALUES (@JobTitleName)", P("@JobTitleName", jobTitleName));
        }

        /// <summary>
        /// Remark is read by both queries but written by neither InsertJobTitle nor UpdateJobTitle,
        /// so it keeps its stored value.
        /// </summary>
        public int UpdateJobTitle(int jobTitleID, string jobTitleName)
        {
            return ExecuteNonQuery("UPDATE JobTitle SET JobTitleName = @JobTitleName WHERE JobTitleID = @JobTitleID",
                P("@JobTitleName", jobTitleName), P("@JobTitleID", jobTitleID));
        }

        public int DeleteJobTitle(int jobTitleID)
        {
            // Deletes by ID only, so an unknown ID removes no row.
            return ExecuteNonQuery("DELETE FROM JobTitle WHERE JobTitleID = @JobTitleID", P("@JobTitleID", jobTitleID));
        }
        #endregion
    }
}
