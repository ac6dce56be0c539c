// Stand-in for FreeTextBoxControls.FreeTextBox (the FreeTextBox HTML editor): a multi-line text box
// whose Text (the HTML source) posts back.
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
    }
}
