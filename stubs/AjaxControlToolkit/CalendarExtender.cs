// Stand-in for AjaxControlToolkit.CalendarExtender: accepts its properties, adds no behaviour
// (dates are typed into the target text box).
namespace AjaxControlToolkit
{
    /// <summary>
    /// Attaches a pop-up calendar to a text box (in the real toolkit).
    /// </summary>
    public class CalendarExtender : ExtenderControlBase
    {
        public string Format { get; set; }
        public string CssClass { get; set; }
        public string PopupButtonID { get; set; }
    }
}
