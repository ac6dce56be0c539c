using static DataAccess.SqlHelper;

namespace DataAccess.EvaluationConfig
{
    /// <summary>
    /// The score table of the evaluation items (S_EvaluationConfig).
    /// </summary>
    public class EvaluationConfigDAL
    {
        /// <summary>
        /// The score of the range [MinValue, MaxValue] of the item that holds value, or null when no
        /// range holds it.
        /// </summary>
        public int? GetScore(string evaluationItem, int value)
        {
            object score = ExecuteScalar(
                "SELECT Score FROM S_EvaluationConfig WHERE EvaluationItem = @EvaluationItem AND MinValue <= @Value AND MaxValue >= @Value ORDER BY ID",
                P("@EvaluationItem", evaluationItem), P("@Value", value));
            return score == null ? (int?)null : System.Convert.ToInt32(score);
        }
    }
}
