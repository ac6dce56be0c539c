namespace DataAccess.ConcessionLSManager.ConcessionLSManagerDALTableAdapters
{
    /// <summary>Placeholder: makes "using DataAccess.ConcessionLSManager.ConcessionLSManagerDALTableAdapters;" resolve.</summary>
    internal static class ConcessionLSManagerPlaceholder { }
}
