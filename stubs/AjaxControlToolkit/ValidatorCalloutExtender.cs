// Stand-in for AjaxControlToolkit.ValidatorCalloutExtender: accepts its properties, adds no behaviour
// (the validator it targets shows its own message).
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Shows a validator's message in a callout (in the real toolkit).
    /// </summary>
    public class ValidatorCalloutExtender : ExtenderControlBase
    {
        public Unit Width { get; set; }
        public string CssClass { get; set; }
        public string HighlightCssClass { get; set; }
        public string WarningIconImageUrl { get; set; }
        public string CloseImageUrl { get; set; }
        public string PopupPosition { get; set; }
    }
}
