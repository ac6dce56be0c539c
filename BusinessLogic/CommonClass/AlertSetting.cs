using System;
using System.Data;
using DataAccess.ParaSetting;

namespace BusinessLogic.CommonClass
{
    /// <summary>
    /// The alert score: the alertscore of the first parameter row (S_ParaSetting).
    /// </summary>
    internal static class AlertSetting
    {
        internal static int GetAlertScore()
        {
            DataTable table = new ParaSettingDAL().GetAll();
            if (table.Rows.Count == 0)
            {
                throw new InvalidOperationException("No parameter setting (S_ParaSetting) exists: set the alert score first.");
            }
            return Convert.ToInt32(table.Rows[0]["alertscore"]);
        }
    }
}
