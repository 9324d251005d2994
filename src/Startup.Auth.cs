/*
 * Sets up the OWIN app at startup: certificate checks for outgoing TLS, SignalR hubs, MVC routes,
 * bundles, global filters and the Serilog logger.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Mvc;
using System.Web.Routing;
using Microsoft.AspNet.SignalR;
using Owin;
using Serilog;
using Serilog.Extras.Web.Enrichers;

namespace eAuctions.Web
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            // Applies to every outgoing connection in the process and accepts only certificates
            // with no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            GlobalHost.Configuration.DefaultMessageBufferSize = 500;
            var config = new HubConfiguration();
            config.EnableDetailedErrors = true;
            app.MapSignalR(config);
            MvcHandler.DisableMvcResponseHeader = true;
            RouteTable.Routes.MapMvcAttributeRoutes();

            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);

            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);

            // Until this assignment, Log.Logger is Serilog's silent default, so anything logged
            // earlier is dropped.
            Log.Logger = new Serilog.LoggerConfiguration()
                      .ReadAppSettings()
                      .Enrich.With<HttpRequestIdEnricher>()
                      .Enrich.With<UserNameEnricher>()
                      .CreateLogger();
                
        }
    }
}
