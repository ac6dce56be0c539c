// Stand-in for AjaxControlToolkit (ExtenderControlBase): the extenders accept the properties the
// markup sets and add no client behaviour; they render nothing.
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Base of the stand-in extenders: holds the target control ID and renders nothing.
    /// </summary>
    public abstract class ExtenderControlBase : Control
    {
        /// <summary>
        /// ID of the control the extender is attached to.
        /// </summary>
        public string TargetControlID { get; set; }

        /// <summary>
        /// The stand-in adds no client script and no markup.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
