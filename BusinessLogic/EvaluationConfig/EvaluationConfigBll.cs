using System;
using DataAccess.EvaluationConfig;

namespace BusinessLogic.EvaluationConfig
{
    /// <summary>
    /// 评分配置 The score table of the evaluation items ("Lot Qualified Rate (QZ1)",
    /// "Audit Failure Rate", "Block Rate", "Production Stop Time", "0-Hour Defect").
    /// </summary>
    public class EvaluationConfigBll
    {
        /// <summary>
        /// The score of a measured value: the range of the item with MinValue &lt;= value &lt;= MaxValue.
        /// Throws when no range of the item holds the value.
        /// </summary>
        public int GetScore(string evaluationItem, int value)
        {
            int? score = new EvaluationConfigDAL().GetScore(evaluationItem, value);
            if (!score.HasValue)
            {
                throw new Exception("No score range of '" + evaluationItem + "' holds the value " + value + ".");
            }
            return score.Value;
        }
    }
}
