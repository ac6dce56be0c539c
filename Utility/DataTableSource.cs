using System.Web.UI.WebControls;

namespace Utility
{
    /// <summary>
    /// Data source (&lt;Utility:DataTableSource&gt;) over the business layer's methods that return
    /// DataTables: set like an ObjectDataSource (TypeName, SelectMethod, InsertMethod, UpdateMethod,
    /// DeleteMethod and their parameters); its Inserted, Updated and Deleted events carry
    /// ObjectDataSourceStatusEventArgs.
    /// </summary>
    public class DataTableSource : ObjectDataSource
    {
    }
}
