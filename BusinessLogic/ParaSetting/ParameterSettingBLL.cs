using System;
using System.Data;
using DataAccess.ParaSetting;

namespace BusinessLogic.ParaSetting
{
    /// <summary>
    /// 参数设置 The parameters, kept as one row: target PPM, first day of the notice window
    /// (EBeginDate), day of the report mail (AlertDate) and the alert score.
    /// </summary>
    public class ParameterSettingBLL
    {
        private readonly ParaSettingDAL dal = new ParaSettingDAL();

        /// <summary>
        /// The parameter rows (TargetPPM, EBeginDate, AlertDate, alertscore), first row first.
        /// </summary>
        public DataTable getall()
        {
            return dal.GetAll();
        }

        /// <summary>
        /// Deletes the parameter rows.
        /// </summary>
        public int delete()
        {
            return dal.DeleteAll();
        }

        /// <summary>
        /// Inserts a parameter row from the texts of the setting page (current culture); throws
        /// FormatException for text that is not a number.
        /// </summary>
        public int Insert(string targetPPM, string beginDate, string alertDate, string alertScore)
        {
            return dal.Insert(Convert.ToDouble(targetPPM.Trim()), Convert.ToInt32(beginDate.Trim()),
                Convert.ToInt32(alertDate.Trim()), Convert.ToInt32(alertScore.Trim()));
        }
    }
}
