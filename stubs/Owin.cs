// Stand-in for Owin's IAppBuilder and Microsoft.Owin.Host.SystemWeb's start module (host glue): calls the owin:AppStartup class once.
using System;
using System.Configuration;
using System.Web;
using System.Web.Compilation;

namespace Owin
{
    /// <summary>
    /// Declares no members, unlike Owin's IAppBuilder with Use, Build, New and Properties.
    /// </summary>
    public interface IAppBuilder
    {
    }
}

namespace Microsoft.Owin.Host.SystemWeb
{
    public class OwinHttpModule : IHttpModule, global::Owin.IAppBuilder
    {
        private static bool started;

        public void Init(HttpApplication context)
        {
            lock (typeof(OwinHttpModule))
            {
                if (started)
                    return;
                started = true;
                var startup = BuildManager.GetType(ConfigurationManager.AppSettings["owin:AppStartup"], true);
                startup.GetMethod("Configuration").Invoke(Activator.CreateInstance(startup), new object[] { this });
            }
        }

        public void Dispose()
        {
        }
    }
}
