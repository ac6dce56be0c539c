// Stand-in for AjaxControlToolkit.ModalPopupExtender: accepts its properties, adds no behaviour.
namespace AjaxControlToolkit
{
    /// <summary>
    /// Shows a panel as a modal pop-up when the target is clicked (in the real toolkit).
    /// </summary>
    public class ModalPopupExtender : ExtenderControlBase
    {
        public string PopupControlID { get; set; }
        public string BackgroundCssClass { get; set; }
        public string OkControlID { get; set; }
        public string CancelControlID { get; set; }
        public string OnOkScript { get; set; }
        public string OnCancelScript { get; set; }
        public string PopupDragHandleControlID { get; set; }
        public bool DropShadow { get; set; }
    }
}
