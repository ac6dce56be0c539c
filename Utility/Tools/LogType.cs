namespace Utility.Tools
{
    /// <summary>
    /// What an error report is written for.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// The error log: the report sent by the error pages' "send error" buttons.
        /// </summary>
        ErrorLog,

        /// <summary>
        /// An e-mail to the support address.
        /// </summary>
        Email
    }
}
