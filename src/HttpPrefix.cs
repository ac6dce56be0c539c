/*
 * Holds one shared static string, reachable either through the public field or through the Prefix
 * property that reads and writes it.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SE
{
    public static  class HttpPrefix
    {
        public static string prefix;
        public static string Prefix 
        {
            get
            {
                return prefix;
            }

            set
            {
                prefix = value;
            }
        }

    }

    
}
