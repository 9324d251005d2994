// Stand-in for Microsoft.AspNet.SignalR (plain: its OWIN host is not served and no hubs exist here).
namespace Microsoft.AspNet.SignalR
{
    public class HubConfiguration
    {
        public bool EnableDetailedErrors { get; set; }
    }

    public class HostConfiguration
    {
        public int DefaultMessageBufferSize { get; set; }
    }

    public static class GlobalHost
    {
        public static readonly HostConfiguration Configuration = new HostConfiguration();
    }
}

namespace Owin
{
    public static class OwinExtensions
    {
        /// <summary>
        /// Ignores configuration, while SignalR maps "/signalr".
        /// </summary>
        public static IAppBuilder MapSignalR(this IAppBuilder app, Microsoft.AspNet.SignalR.HubConfiguration configuration)
        {
            return app;
        }
    }
}
