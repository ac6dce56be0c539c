// Stand-in for Microsoft Word, driven through Microsoft.Office.Interop.Word (used by
// SEMethod/WordParser.cs). Opens a .docx with DocumentFormat.OpenXml and saves it as HTML the way
// Word's "Web Page" format lays out tables.
using System;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// The Word application: holds the open documents until Quit.
    /// </summary>
    public class ApplicationClass
    {
        private readonly Documents _documents = new Documents();

        /// <summary>
        /// The documents collection; WordParser opens files through it by reflection.
        /// </summary>
        public Documents Documents
        {
            get { return _documents; }
        }

        /// <summary>
        /// Ends the application. WordParser calls it by reflection with no arguments.
        /// </summary>
        public void Quit()
        {
        }
    }

    /// <summary>
    /// The open documents of one application.
    /// </summary>
    public class Documents
    {
        /// <summary>
        /// Opens a .docx file. Lower-case like the COM name WordParser invokes by reflection
        /// (InvokeMember "open", case-sensitive); the arguments come boxed (string, bool, bool).
        /// The file is read at once, so ReadOnly always holds.
        /// </summary>
        public Document open(object FileName, object ConfirmConversions, object ReadOnly)
        {
            return new Document((string)FileName);
        }
    }

    /// <summary>
    /// One open document.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// The document body as Word would save it as HTML.
        /// </summary>
        private readonly string _html;

        internal Document(string fileName)
        {
            using (WordprocessingDocument doc = WordprocessingDocument.Open(fileName, false))
            {
                _html = ToHtml(doc.MainDocumentPart.Document.Body);
            }
        }

        /// <summary>
        /// Saves the document. Only WdSaveFormat.wdFormatHTML is known: the HTML is written in the
        /// system default encoding (as Word writes the machine's ANSI code page).
        /// </summary>
        public void SaveAs(object FileName, object FileFormat)
        {
            if (!(FileFormat is WdSaveFormat) || (WdSaveFormat)FileFormat != WdSaveFormat.wdFormatHTML)
            {
                throw new NotSupportedException("Only wdFormatHTML is supported.");
            }
            File.WriteAllText((string)FileName, _html, Encoding.Default);
        }

        #region HTML

        /// <summary>
        /// Writes paragraphs as &lt;p class=MsoNormal&gt; and tables with each cell from a "&lt;td" line
        /// to its "&lt;/td&gt;" line and every run's text in a &lt;span&gt;; an empty paragraph gets
        /// &lt;o:p&gt;&amp;nbsp;&lt;/o:p&gt; inside its span, as Word writes it.
        /// </summary>
        private static string ToHtml(W.Body body)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\n");
            sb.Append("xmlns:w=\"urn:schemas-microsoft-com:office:word\">\r\n\r\n<head>\r\n");
            sb.Append("<meta http-equiv=Content-Type content=\"text/html; charset=" + Encoding.Default.WebName + "\">\r\n");
            sb.Append("<meta name=Generator content=\"Microsoft Word 11\">\r\n</head>\r\n\r\n");
            sb.Append("<body lang=ZH-CN>\r\n\r\n<div class=Section1>\r\n\r\n");
            foreach (OpenXmlElement element in body.ChildElements)
            {
                if (element is W.Paragraph)
                {
                    AppendParagraph(sb, (W.Paragraph)element, "");
                }
                else if (element is W.Table)
                {
                    AppendTable(sb, (W.Table)element);
                }
            }
            sb.Append("\r\n</div>\r\n\r\n</body>\r\n\r\n</html>\r\n");
            return sb.ToString();
        }

        private static void AppendTable(StringBuilder sb, W.Table table)
        {
            sb.Append("<table class=MsoTableGrid border=1 cellspacing=0 cellpadding=0\r\n");
            sb.Append(" style='border-collapse:collapse;border:none'>\r\n");
            foreach (W.TableRow row in table.Elements<W.TableRow>())
            {
                sb.Append(" <tr>\r\n");
                foreach (W.TableCell cell in row.Elements<W.TableCell>())
                {
                    sb.Append("  <td valign=top style='border:solid windowtext 1.0pt;\r\n");
                    sb.Append("  padding:0cm 5.4pt 0cm 5.4pt'>\r\n");
                    foreach (W.Paragraph paragraph in cell.Elements<W.Paragraph>())
                    {
                        AppendParagraph(sb, paragraph, "  ");
                    }
                    sb.Append("  </td>\r\n");
                }
                sb.Append(" </tr>\r\n");
            }
            sb.Append("</table>\r\n\r\n");
        }

        private static void AppendParagraph(StringBuilder sb, W.Paragraph paragraph, string indent)
        {
            sb.Append(indent).Append("<p class=MsoNormal>");
            bool any = false;
            foreach (W.Run run in paragraph.Descendants<W.Run>())
            {
                string text = string.Concat(run.Elements<W.Text>().Select(t => t.Text));
                if (text.Length > 0)
                {
                    sb.Append("<span lang=EN-US>").Append(Encode(text)).Append("</span>");
                    any = true;
                }
            }
            if (!any)
            {
                sb.Append("<span lang=EN-US><o:p>&nbsp;</o:p></span>");
            }
            sb.Append("</p>\r\n");
        }

        /// <summary>
        /// Escapes only the markup characters; other text stays as it is, as Word writes it.
        /// </summary>
        private static string Encode(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        #endregion
    }

    /// <summary>
    /// File formats for Document.SaveAs (values as in Word).
    /// </summary>
    public enum WdSaveFormat
    {
        wdFormatHTML = 8,
    }
}
