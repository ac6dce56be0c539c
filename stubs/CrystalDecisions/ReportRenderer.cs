// Stand-in for Crystal Reports: the plain rendering of a report (title, parameter values, data
// rows) as an HTML table for the viewer and the Excel and Word exports, and as a one-page PDF text
// listing.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    internal static class ReportRenderer
    {
        #region HTML

        /// <summary>
        /// The report as an HTML fragment: a heading, a table of parameter values (when any) and a
        /// table with one header row of column names and one row per data row.
        /// </summary>
        public static string ToHtml(ReportDocument report)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"crystalReport\">\r\n<h3>").Append(Encode(report.Title)).Append("</h3>\r\n");
            ParameterFields parameters = report.ParameterFields;
            if (parameters.Count > 0)
            {
                sb.Append("<table class=\"crParameters\" border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\r\n");
                for (int i = 0; i < parameters.Count; i++)
                {
                    sb.Append("<tr><th>").Append(Encode(parameters[i].Name)).Append("</th><td>")
                        .Append(Encode(Format(parameters[i].Value))).Append("</td></tr>\r\n");
                }
                sb.Append("</table>\r\n<br />\r\n");
            }
            DataTable data = report.Data;
            if (data == null || data.Rows.Count == 0)
            {
                sb.Append("<p>No data.</p>\r\n");
            }
            else
            {
                sb.Append("<table class=\"crData\" border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\r\n<tr>");
                foreach (DataColumn column in data.Columns)
                {
                    sb.Append("<th>").Append(Encode(column.ColumnName)).Append("</th>");
                }
                sb.Append("</tr>\r\n");
                foreach (DataRow row in data.Rows)
                {
                    sb.Append("<tr>");
                    foreach (object value in row.ItemArray)
                    {
                        sb.Append("<td>").Append(Encode(Format(value))).Append("</td>");
                    }
                    sb.Append("</tr>\r\n");
                }
                sb.Append("</table>\r\n");
            }
            sb.Append("</div>\r\n");
            return sb.ToString();
        }

        private static string Encode(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        #endregion

        /// <summary>
        /// The report in an export format: Excel and Word get a UTF-8 HTML page holding the
        /// tables (both programs open it), PDF a one-page listing.
        /// </summary>
        public static byte[] Export(ReportDocument report, ExportFormatType formatType)
        {
            switch (formatType)
            {
                case ExportFormatType.Excel:
                case ExportFormatType.WordForWindows:
                    string page = "<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n<title>"
                        + Encode(report.Title) + "</title>\r\n</head>\r\n<body>\r\n" + ToHtml(report) + "</body>\r\n</html>\r\n";
                    return new UTF8Encoding(true).GetPreamble().Concat(Encoding.UTF8.GetBytes(page)).ToArray();
                case ExportFormatType.PortableDocFormat:
                    return ToPdf(report);
                default:
                    throw new NotSupportedException("Export format " + formatType + " is not supported.");
            }
        }

        #region PDF

        private const int MaxLineLength = 100;
        private const int MaxLines = 66;

        /// <summary>
        /// A one-page A4 PDF: the title in 14pt Helvetica, then in 9pt one line per parameter
        /// ("name: value"), the column names and one line per row (cells joined by " | ").
        /// Characters outside Latin-1 print as '?'; rows that do not fit end in a "more rows"
        /// line.
        /// </summary>
        private static byte[] ToPdf(ReportDocument report)
        {
            List<string> lines = new List<string>();
            ParameterFields parameters = report.ParameterFields;
            for (int i = 0; i < parameters.Count; i++)
            {
                lines.Add(parameters[i].Name + ": " + Format(parameters[i].Value));
            }
            DataTable data = report.Data;
            if (data == null || data.Rows.Count == 0)
            {
                lines.Add("No data.");
            }
            else
            {
                if (lines.Count > 0)
                {
                    lines.Add("");
                }
                List<string> names = new List<string>();
                foreach (DataColumn column in data.Columns)
                {
                    names.Add(column.ColumnName);
                }
                lines.Add(string.Join(" | ", names.ToArray()));
                for (int r = 0; r < data.Rows.Count; r++)
                {
                    if (lines.Count == MaxLines - 1 && r < data.Rows.Count - 1)
                    {
                        lines.Add("... " + (data.Rows.Count - r) + " more rows");
                        break;
                    }
                    List<string> cells = new List<string>();
                    foreach (object value in data.Rows[r].ItemArray)
                    {
                        cells.Add(Format(value));
                    }
                    lines.Add(string.Join(" | ", cells.ToArray()));
                }
            }

            StringBuilder content = new StringBuilder();
            content.Append("BT\n/F1 14 Tf\n40 800 Td\n(").Append(PdfText(report.Title)).Append(") Tj\n");
            content.Append("/F1 9 Tf\n11 TL\n0 -22 Td\n");
            foreach (string line in lines)
            {
                content.Append("(").Append(PdfText(line)).Append(") Tj T*\n");
            }
            content.Append("ET\n");
            byte[] stream = Latin1(content.ToString());

            MemoryStream pdf = new MemoryStream();
            List<long> offsets = new List<long>();
            Write(pdf, "%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Position);
                Write(pdf, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            offsets.Add(pdf.Position);
            Write(pdf, "5 0 obj\n<< /Length " + stream.Length + " >>\nstream\n");
            pdf.Write(stream, 0, stream.Length);
            Write(pdf, "endstream\nendobj\n");
            long xref = pdf.Position;
            Write(pdf, "xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long offset in offsets)
            {
                Write(pdf, offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
            }
            Write(pdf, "trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return pdf.ToArray();
        }

        /// <summary>
        /// A PDF string literal's text: cut to MaxLineLength, '(' ')' '\' escaped, characters
        /// above Latin-1 and control characters replaced by '?'.
        /// </summary>
        private static string PdfText(string text)
        {
            if (text.Length > MaxLineLength)
            {
                text = text.Substring(0, MaxLineLength - 3) + "...";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '(' || c == ')' || c == '\\')
                {
                    sb.Append('\\').Append(c);
                }
                else if (c < ' ' || c > '\u00ff' || (c >= '\u007f' && c < '\u00a0'))
                {
                    sb.Append('?');
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static byte[] Latin1(string text)
        {
            byte[] bytes = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                bytes[i] = (byte)text[i];
            }
            return bytes;
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Latin1(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        #endregion

        /// <summary>
        /// A value as text; null and DBNull give "".
        /// </summary>
        private static string Format(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A report file's name without folder or extension, for either kind of path separator;
        /// null for an empty path.
        /// </summary>
        public static string NameOf(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string name = path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            int dot = name.LastIndexOf('.');
            return dot > 0 ? name.Substring(0, dot) : name;
        }
    }
}
