// Stand-in for Serilog 1.x's ReadAppSettings() (Serilog.Settings.AppSettings) and Serilog.Extras.Web's enrichers, over Serilog 2.x.
using System;
using System.Configuration;
using System.IO;
using System.Web;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    public static class AppSettingsExtensions
    {
        public static LoggerConfiguration ReadAppSettings(this LoggerConfiguration configuration)
        {
            var settings = ConfigurationManager.AppSettings;
            // Only the level and one File sink come from three fixed keys, where Serilog's
            // ReadAppSettings reads every serilog: key; a missing key throws here.
            configuration.MinimumLevel.Is((LogEventLevel)Enum.Parse(typeof(LogEventLevel), settings["serilog:minimum-level"]));
            return configuration.WriteTo.File(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["serilog:write-to:File.path"]), outputTemplate: settings["serilog:write-to:File.outputTemplate"]);
        }
    }
}

namespace Serilog.Extras.Web.Enrichers
{
    public class HttpRequestIdEnricher : ILogEventEnricher
    {
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            var context = HttpContext.Current;
            if (context != null)
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("HttpRequestId", context.Items["HttpRequestId"] ?? (context.Items["HttpRequestId"] = Guid.NewGuid())));
        }
    }

    public class UserNameEnricher : ILogEventEnricher
    {
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            var context = HttpContext.Current;
            if (context?.User != null)
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("UserName", context.User.Identity.Name));
        }
    }
}
