// Stand-in for Crystal Reports: the CrystalDecisions.CrystalReports.ViewerObjectModel namespace,
// which SummationHistory imports without using any of its types.
namespace CrystalDecisions.CrystalReports.ViewerObjectModel
{
    /// <summary>
    /// A report part bookmark; only here so the namespace exists.
    /// </summary>
    public class ReportPartBookmark
    {
    }
}
