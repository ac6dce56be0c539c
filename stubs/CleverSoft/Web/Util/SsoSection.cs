// Stand-in for the maker's SSO client library (CleverSoft.Web.Util.SsoSection): the "sso" section of
// Web.config, e.g.
//   <section name="sso" type="CleverSoft.Web.Util.SsoSection, CleverSoft" />
//   <sso ssoUrl="http://127.0.0.1:8080/Sso/Default.aspx" sysNo="SE" synUrl="SsoSyn.axd" />
using System.Configuration;

namespace CleverSoft.Web.Util
{
    /// <summary>
    /// Settings of the sign-in service, read with ConfigurationManager.GetSection("sso").
    /// </summary>
    public class SsoSection : ConfigurationSection
    {
        /// <summary>
        /// Address of the sign-in service's page.
        /// </summary>
        [ConfigurationProperty("ssoUrl", IsRequired = true)]
        public string SsoUrl
        {
            get { return (string)this["ssoUrl"]; }
            set { this["ssoUrl"] = value; }
        }

        /// <summary>
        /// This system's number at the sign-in service (sent as sn).
        /// </summary>
        [ConfigurationProperty("sysNo", IsRequired = true)]
        public string SysNo
        {
            get { return (string)this["sysNo"]; }
            set { this["sysNo"] = value; }
        }

        /// <summary>
        /// Path of the sign-in handler (SsoSynHandler) relative to the application root (sent as su).
        /// </summary>
        [ConfigurationProperty("synUrl", IsRequired = true)]
        public string SynUrl
        {
            get { return (string)this["synUrl"]; }
            set { this["synUrl"] = value; }
        }
    }
}
