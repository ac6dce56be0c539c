using System.Web.UI.WebControls;

namespace Utility
{
    /// <summary>
    /// The site's grid (&lt;Utility:SmartGridView&gt;): a GridView with the site's usual settings set in markup.
    /// </summary>
    public class SmartGridView : GridView
    {
    }
}
