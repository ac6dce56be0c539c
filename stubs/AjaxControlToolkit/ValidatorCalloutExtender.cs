// Stand-in for AjaxControlToolkit.ValidatorCalloutExtender: accepts its properties, adds no behaviour
// (the validator it targets shows its own message).
namespace AjaxControlToolkit
{
    /// <summary>
    /// Shows a validator's message in a callout (in the real toolkit).
    /// </summary>
    public class ValidatorCalloutExtender : ExtenderControlBase
    {
    }
}
