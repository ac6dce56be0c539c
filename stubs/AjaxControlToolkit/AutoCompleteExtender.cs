// Stand-in for AjaxControlToolkit.AutoCompleteExtender: accepts its properties, adds no behaviour
// (the target text box stays a plain text box).
namespace AjaxControlToolkit
{
    /// <summary>
    /// Completes a text box from a web service method (in the real toolkit).
    /// </summary>
    public class AutoCompleteExtender : ExtenderControlBase
    {
        public string ServicePath { get; set; }
        public string ServiceMethod { get; set; }
        public int MinimumPrefixLength { get; set; }
        public int CompletionSetCount { get; set; }
        public int CompletionInterval { get; set; }
        public bool EnableCaching { get; set; }
    }
}
