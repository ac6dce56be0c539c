// Stand-in for the maker's SOA library: namespaces SE's code imports but takes no type from. Each
// holds one internal placeholder class so that its using directive resolves.

namespace CleverSoft.SOA.Infrastructure.Basic
{
    /// <summary>Placeholder: makes "using CleverSoft.SOA.Infrastructure.Basic;" resolve.</summary>
    internal static class BasicPlaceholder { }
}

namespace CleverSoft.SOA.Infrastructure.SupplierManager
{
    /// <summary>Placeholder: makes "using CleverSoft.SOA.Infrastructure.SupplierManager;" resolve.</summary>
    internal static class SupplierManagerPlaceholder { }
}

namespace CleverSoft.SOA.Infrastructure.Quality.ItemQuality
{
    /// <summary>Placeholder: makes "using CleverSoft.SOA.Infrastructure.Quality.ItemQuality;" resolve.</summary>
    internal static class ItemQualityPlaceholder { }
}

namespace CleverSoft.SOA.Infrastructure.USER
{
    /// <summary>Placeholder: makes "using CleverSoft.SOA.Infrastructure.USER;" resolve.</summary>
    internal static class UserPlaceholder { }
}

namespace CleverSoft.SOA.Infrastructure.ReportCenter
{
    /// <summary>Placeholder: makes "using CleverSoft.SOA.Infrastructure.ReportCenter;" resolve.</summary>
    internal static class ReportCenterPlaceholder { }
}

namespace TalviVex.SOA.Infrastructure.Supplier
{
    /// <summary>Placeholder: makes "using TalviVex.SOA.Infrastructure.Supplier;" resolve.</summary>
    internal static class TalviVexSupplierPlaceholder { }
}
