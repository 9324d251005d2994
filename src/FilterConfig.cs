/*
 * Registers one global MVC exception filter that writes each exception from an action to the
 * static Serilog logger with an empty message, then lets HandleErrorAttribute do its usual error
 * handling.
 */
using System.Web;
using System.Web.Mvc;
using Serilog;

namespace eAuctions.Web
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleAndLogErrorAttribute());
        }
    }

    public class HandleAndLogErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            Log.Logger.Error(filterContext.Exception, "");
            base.OnException(filterContext);
           
        }
    }
}
