using System.Web.UI.WebControls;

namespace Utility
{
    /// <summary>
    /// The site's image button (&lt;Utility:SmartImageButton&gt;): an ImageButton, clicked through its Click event.
    /// </summary>
    public class SmartImageButton : ImageButton
    {
    }
}
