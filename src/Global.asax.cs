/*
 * Sets up application-wide state. At start it resets the online-session counter, copies the
 * SEDBConnectionString connection string into both DBConfig classes, and stores an AutoSendEmail
 * object whose interval comes from the overdueCheckHours setting. Session start and end move the
 * counter up and down under the application lock. An unhandled error is stored in a shared
 * dictionary under a fresh key, and the user is redirected to ErrorMessage.aspx with that key.
 * SetNewHost builds a WCF service host with an unsecured WSHttpBinding and HTTP GET metadata.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.ServiceModel;
using BusinessLogic.CommonClass;
using System.Configuration;

namespace SE
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Builds a ServiceHost for typeClass at baseAddress and adds one endpoint for
        /// typeInterface, using a WSHttpBinding with no security and the base address as the
        /// endpoint address.
        /// </summary>
        static void SetNewHost(Type typeClass, Type typeInterface, string baseAddress)
        {
            //获取基地址
            Uri uri = new Uri(baseAddress);

            //创建一个新的Binding
            WSHttpBinding binding = new WSHttpBinding(SecurityMode.None);

            //创建新的EndPoint
            EndpointAddress address = new EndpointAddress(uri);

            //创建新的ServiceHost
            ServiceHost RegisterSupplierHostV2 = new ServiceHost(typeClass, uri);
            binding.Security.Mode = SecurityMode.None;
            System.ServiceModel.Description.ServiceMetadataBehavior metadataBehaviorV2 = RegisterSupplierHostV2.Description.Behaviors.Find<System.ServiceModel.Description.ServiceMetadataBehavior>();
            // Find returns null when no metadata behavior is configured. Only then is one added,
            // with HTTP GET turned on, so a configured behavior keeps its own settings.
            if (metadataBehaviorV2 == null)
            {
                metadataBehaviorV2 = new System.ServiceModel.Description.ServiceMetadataBehavior();
                metadataBehaviorV2.HttpGetEnabled = true;
                RegisterSupplierHostV2.Description.Behaviors.Add(metadataBehaviorV2);
            }

            //添加服务节点
            RegisterSupplierHostV2.AddServiceEndpoint(typeInterface, binding, uri);
        }
        protected void Application_Start(object sender, EventArgs e)
        {
            // Session_Start casts this to int, so it is set before anything below can throw.
            Application["Online"] = 0;
            try
            {
                // Both DBConfig classes need the same connection string. A missing entry throws
                // here, and the catch below writes it to the trace.
                DBConfig.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();
                DataAccess.DBConfig.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();
                DBConfig.ProviderName = "System.Data.SqlClient";

                AutoSendEmail e1 = new AutoSendEmail();
                double overtime = Convert.ToDouble(ConfigurationManager.AppSettings["overdueCheckHours"]);
                e1.SetSendInterval(overtime);
                // Stored under this exact key, so any code that reads it must use the same
                // spelling.
                Application["AutoSendEmil"] = e1;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// The site catches its own errors: the exception is kept under a new key for
        /// ErrorMessage.aspx, which shows it and can mail it to the admin.
        /// </summary>
        protected void Application_Error(object sender, EventArgs e)
        {
            Exception ex = Server.GetLastError();
            if (ex == null)
            {
                return;
            }
            // The "N" format gives 32 hex digits with no hyphens, so the key needs no escaping in
            // the query string.
            string key = Guid.NewGuid().ToString("N");
            // Several requests can fail at once, so writes to the shared dictionary are serialized
            // on the dictionary itself.
            lock (SE.UserManager.ErrorDictionary.ErrorDic)
            {
                SE.UserManager.ErrorDictionary.ErrorDic[key] = ex;
            }
            // Clearing the error stops ASP.NET from rendering its own error page over the
            // redirect.
            Server.ClearError();
            // Passing false lets the request finish normally instead of ending the thread with a
            // ThreadAbortException.
            Response.Redirect("~/ErrorMessage.aspx?err=" + key, false);
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The lock makes the read-add-write one step, so two sessions starting together cannot
        /// lose a count.
        /// </summary>
        protected void Session_Start(object sender, EventArgs e)
        {
            Application.Lock();
            Application["Online"] = (int)Application["Online"] + 1;
            Application.UnLock();
        }

        /// <summary>
        /// Session_End is raised only for in-process session state, so with other modes the counter
        /// only grows.
        /// </summary>
        protected void Session_End(object sender, EventArgs e)
        {
            Application.Lock();
            Application["Online"] = (int)Application["Online"] - 1;
            Application.UnLock();
        }
    }
}
