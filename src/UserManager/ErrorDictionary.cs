/*
 * Holds one static string-to-Exception map shared by every caller in the application domain. The
 * setter can replace the whole map.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SE.UserManager
{
    public static class ErrorDictionary
    {
        private static Dictionary<string, Exception> errorDic = new Dictionary<string, Exception>();
        public static Dictionary<string, Exception> ErrorDic
        {
            get { return errorDic; }
            set { errorDic = value; }
        }
    }
}
