using System;
using System.Data;
using DataAccess.SEDBEntity;
using static DataAccess.SqlHelper;

namespace DataAccess.EmailContent
{
    /// <summary>
    /// E-mail templates (S_EmailContent).
    /// </summary>
    public class EmailContentDAL
    {
        /// <summary>
        /// The template of the type and frequency; with frequency null, the type's template with the
        /// lowest frequency. Null when there is none.
        /// </summary>
        public S_EmailContent GetContent(int emailType, int? frequency)
        {
            string sql = "SELECT ID, EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom FROM S_EmailContent WHERE EmailType = @EmailType";
            DataTable table = frequency.HasValue
                ? FillTable(sql + " AND Frequency = @Frequency ORDER BY ID", P("@EmailType", emailType), P("@Frequency", frequency.Value))
                : FillTable(sql + " ORDER BY Frequency, ID", P("@EmailType", emailType));
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new S_EmailContent
            {
                Subject = row["Subject"].ToString(),
                ContentUp = row["ContentUp"] == DBNull.Value ? "" : row["ContentUp"].ToString(),
                ContentMiddle = row["ContentMiddle"] == DBNull.Value ? "" : row["ContentMiddle"].ToString(),
                ContentBottom = row["ContentBottom"] == DBNull.Value ? "" : row["ContentBottom"].ToString()
            };
        }
    }
}
