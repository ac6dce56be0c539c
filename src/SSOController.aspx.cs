/*
 * Sends the browser to the single sign-on service named in the "sso" config section. It passes the
 * system number, a return URL on this host and a sync URL under this application, all in the query
 * string.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CleverSoft.Web.Util;

namespace SE
{
    public class SSOController : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            SsoSection ssoSection = ConfigurationManager.GetSection("sso") as SsoSection;

            string localPath = "http://" + Request.Url.Authority;
            string retUrl = localPath + Request["ReturnUrl"];
            Uri retUri;
            if (!Uri.TryCreate(retUrl, UriKind.Absolute, out retUri)
                || !string.Equals(retUri.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase)
                || !string.IsNullOrEmpty(retUri.UserInfo))
            {
                retUrl = localPath + Request.ApplicationPath;
            }
            string syndUrl = localPath + (Request.ApplicationPath != "/" ? Request.ApplicationPath : "") + (ssoSection.SynUrl[0] == '/' ? ssoSection.SynUrl : "/" + ssoSection.SynUrl);
            // Both URLs are encoded so their own ? and & characters stay inside the ru and su
            // values.
            Response.Redirect(string.Format("{0}?sn={1}&ru={2}&su={3}", ssoSection.SsoUrl, ssoSection.SysNo, Server.UrlEncode(retUrl), Server.UrlEncode(syndUrl)));
        }
    }
}
