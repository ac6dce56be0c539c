using System;
using System.Text;
using System.Web;

namespace Utility.Tools
{
    /// <summary>
    /// Builds the error report that the error pages mail to the administrator.
    /// </summary>
    public class WriteError
    {
        private readonly Exception exception;
        private readonly string pageTitle;

        #region Constructors

        /// <summary>
        /// Report on ex (may be null) for the current request.
        /// </summary>
        public WriteError(Exception ex)
            : this(ex, null)
        {
        }

        /// <summary>
        /// Report on ex (may be null) raised on the page titled pageTitle.
        /// </summary>
        public WriteError(Exception ex, string pageTitle)
        {
            this.exception = ex;
            this.pageTitle = pageTitle;
        }

        #endregion

        /// <summary>
        /// The text of the report: time, page, exception type, message, base exception and stack trace.
        /// Both kinds give the same report: each is mailed as an HTML body (MailService sets
        /// IsBodyHtml), so each value is HTML-encoded and each line ends with a &lt;br /&gt;.
        /// </summary>
        public string ErrorInfo(LogType logType)
        {
            StringBuilder sb = new StringBuilder();
            AppendLine(sb, "Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string url = RequestUrl();
            AppendLine(sb, "Page", url ?? this.pageTitle ?? "");
            if (url != null && !string.IsNullOrEmpty(this.pageTitle))
            {
                AppendLine(sb, "Page title", this.pageTitle);
            }

            if (this.exception == null)
            {
                AppendLine(sb, "Exception", "(no exception was recorded)");
                return sb.ToString();
            }

            Exception baseException = this.exception.GetBaseException();
            AppendLine(sb, "Exception type", this.exception.GetType().FullName);
            AppendLine(sb, "Message", this.exception.Message);
            if (baseException != this.exception)
            {
                AppendLine(sb, "Base exception type", baseException.GetType().FullName);
                AppendLine(sb, "Base exception message", baseException.Message);
            }
            AppendLine(sb, "Stack trace", "");
            AppendLine(sb, null, baseException.StackTrace ?? "");
            return sb.ToString();
        }

        /// <summary>
        /// The current request's URL, or null outside a request.
        /// </summary>
        private static string RequestUrl()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return null;
            }
            try
            {
                return context.Request.Url.ToString();
            }
            catch (HttpException)
            {
                // No request in this context (e.g. Application_Start).
                return null;
            }
        }

        /// <summary>
        /// Appends "name: value" (or just value), encoded, with a line break after each of its lines.
        /// </summary>
        private static void AppendLine(StringBuilder sb, string name, string value)
        {
            string text = name == null ? value : name + ": " + value;
            foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
            {
                sb.Append(HttpUtility.HtmlEncode(line)).Append("<br />").Append("\r\n");
            }
        }
    }
}
