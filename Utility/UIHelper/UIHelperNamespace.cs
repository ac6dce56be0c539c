namespace Utility.UIHelper
{
    /// <summary>
    /// Holds the namespace Utility.UIHelper, which SupplierView and JobTitleManager import but take
    /// no type from; add UI helpers here when a page needs one.
    /// </summary>
    internal static class UIHelperNamespace
    {
    }
}
