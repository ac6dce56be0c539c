// Stand-in for FreeTextBoxControls.FreeTextBox (the FreeTextBox HTML editor): a multi-line text box
// whose Text (the HTML source) posts back; the editor's toolbar settings are accepted and ignored.
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
    /// <summary>
    /// HTML editor stand-in: a text area holding the HTML source as Text.
    /// The posted text is HTML, so pages that use it need ValidateRequest="false".
    /// </summary>
    public class FreeTextBox : TextBox
    {
        public FreeTextBox()
        {
            TextMode = TextBoxMode.MultiLine;
            Rows = 15;
        }

        /// <summary>
        /// Toolbar layout of the real editor (kept only).
        /// </summary>
        public string ToolbarLayout { get; set; }

        /// <summary>
        /// Folder of the real editor's support files (kept only).
        /// </summary>
        public string SupportFolder { get; set; }
    }
}
