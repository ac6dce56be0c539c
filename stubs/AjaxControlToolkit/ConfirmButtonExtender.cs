// Stand-in for AjaxControlToolkit.ConfirmButtonExtender: accepts its properties, adds no behaviour
// (the target button posts back without asking).
namespace AjaxControlToolkit
{
    /// <summary>
    /// Asks for confirmation before a button posts back (in the real toolkit).
    /// </summary>
    public class ConfirmButtonExtender : ExtenderControlBase
    {
        public string ConfirmText { get; set; }
    }
}
