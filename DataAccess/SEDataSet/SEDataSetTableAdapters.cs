namespace DataAccess.SEDataSetTableAdapters
{
    /// <summary>Placeholder: makes "using DataAccess.SEDataSetTableAdapters;" resolve.</summary>
    internal static class SEDataSetPlaceholder { }
}
