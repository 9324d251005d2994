using System.Web;
using System.Web.Optimization;
using AspNetBundling;

namespace eAuctions.Web
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            bundles.Add(new ScriptBundle("~/bundles/modernizr").Include("~/Scripts/modernizr-*"));

           
           bundles.Add(new AjaxMinBundle("~/bundles/spacommon", BundleFileTypes.JavaScript)
                .Include(
                    "~/Scripts/jquery-1.9.1.js",
                    "~/Scripts/bootstrap.js",
                    "~/Scripts/select2.js",
                    "~/Scripts/moment.js",
                    "~/Scripts/DataTables-1.10.0/jquery.dataTables.js",
                    "~/Scripts/DataTables-1.10.0/dataTables.bootstrap.js",
                    "~/Scripts/jquery.signalR-2.2.2.js",
                    "~/Scripts/highcharts/highcharts-all.js",
                    "~/Scripts/toastr.js",
                    "~/Scripts/dropzone/dropzone.js",
                   "~/Scripts/dropzone/dropzone-amd-module.js",
                    "~/Scripts/currency-filter.js",
                    "~/Scripts/foundation.js",

                    "~/Scripts/perfect-scrollbar.js",
                    "~/Scripts/autoNumeric.js",
                     "~/Scripts/angular.js",
                    "~/Scripts/angular-route.js",
                    "~/Scripts/angular-local-storage.js",
                     "~/Scripts/loading-bar.js",
                     "~/Scripts/angular-sanitize.js",
                     "~/Scripts/angular-resource.js",
                      "~/Scripts/angular-animate.js",
                      "~/Scripts/angular-ui-select2.js",
                      "~/Scripts/angular-signalr-hub.js",
                      "~/Scripts/angular-ui/ui-utils.js",
                      "~/Scripts/angular-ui/ui-bootstrap-tpls.js",
                      "~/Scripts/angular-ui/ui-bootstrap.js",
                      "~/Scripts/angular-moment.js",
                      "~/Scripts/angular-translate.js",
                      "~/Scripts/angular-translate-static-files.js",
                      "~/Scripts/angular-datatables.js",
                      "~/Scripts/highcharts-ng.js",
                      "~/Scripts/angular-dynamic-locale.js",
                    "~/Scripts/accounting.js",
                    "~/Scripts/checklist-model.js",
                    "~/Scripts/lodash.js",
                     "~/Scripts/bootstrap-datetimepicker.js",
                    "~/Scripts/MathContext.js",
                    "~/Scripts/BigDecimal.js"
                   ));

            bundles.Add(new AjaxMinBundle("~/bundles/admin", BundleFileTypes.JavaScript)
                .Include(
                    "~/app/app.js",
                    "~/app/services/authInterceptorService.js",
                    "~/app/services/apiService.js",
                    "~/app/services/auctionService.js",
                    "~/app/controllers/admin/*.js"
                   ));

            bundles.Add(new AjaxMinBundle("~/bundles/auctionsadmin", BundleFileTypes.JavaScript)
               .Include(
                   "~/app/app.js",
                   "~/app/services/authInterceptorService.js",
                   "~/app/services/apiService.js",
                   "~/app/services/auctionService.js",
                   "~/app/controllers/auctionsadmin/auctionsController.js"
                  ));


            bundles.Add(new AjaxMinBundle("~/bundles/home", BundleFileTypes.JavaScript)
                .Include(
                    "~/app/app.js",
                    "~/app/services/authInterceptorService.js",
                    "~/app/services/chatService.js",
                    "~/app/services/apiService.js",
                    "~/app/services/auctionService.js",
                    "~/app/controllers/indexController.js",
                    "~/app/controllers/homeController.js",
                    "~/app/controllers/chatController.js",
                    "~/app/controllers/home/*.js",
                    "~/app/controllers/sidebar/*.js"
                ));



            bundles.Add(new AjaxMinBundle("~/bundles/onlygraph", BundleFileTypes.JavaScript)
         .Include(
          "~/app/app.js",
          "~/app/services/authInterceptorService.js",
          "~/app/services/apiService.js",
          "~/app/services/auctionService.js",
          "~/app/controllers/indexController.js",
          "~/app/controllers/home/graphController.js"
      ));

            bundles.Add(new AjaxMinBundle("~/bundles/angular", BundleFileTypes.JavaScript)
                .Include(
                    "~/Scripts/angular-1-2.js",
                    "~/Scripts/angular-route.js",
                    "~/Scripts/angular-local-storage.js",
                    "~/Scripts/loading-bar.js",
                    "~/Scripts/angular-sanitize.js",
                    "~/Scripts/angular-resource.js",
                    "~/Scripts/angular-animate.js",
                    "~/Scripts/angular-ui-select2.js",
                    "~/Scripts/angular-signalr-hub.js",
                    "~/Scripts/angular-ui/ui-utils.js",
                    "~/Scripts/angular-ui/ui-bootstrap-tpls.js",
                    "~/Scripts/angular-ui/ui-bootstrap.js",
                    "~/Scripts/angular-moment.js",
                    "~/Scripts/angular-translate.js",
                    "~/Scripts/angular-translate-static-files.js",
                    "~/Scripts/angular-datatables.js",
                    "~/Scripts/highcharts-ng.js",
                    "~/Scripts/angular-dynamic-locale.js",
                    "~/Scripts/accounting.js",
                    "~/Scripts/checklist-model.js",
                    "~/Scripts/bootstrap-datetimepicker.js"
                ));

            var css = new StyleBundle("~/css/site");
            css.Include("~/Content/css/bootstrap.css", new CssRewriteUrlTransform());
            css.Include("~/Content/css/font-awesome.css", new CssRewriteUrlTransform());

            css.Include("~/Content/css/datatables-angular.bootstrap.css");

            css.Include("~/Content/icons/iconsSprite.png.css", new CssRewriteUrlTransform());
            css.Include("~/Content/css/select2.css");
            css.Include("~/Content/css/loading-bar.css");
            css.Include("~/Content/dropzone/css/dropzone.css");
            css.Include("~/Content/css/toastr.css");
            css.Include("~/Content/css/perfect-scrollbar.min.css");
            css.Include("~/Content/css/bootstrap-datetimepicker.min.css");

            css.Include("~/Content/css/site.css");
          
            bundles.Add(css);

                
            bundles.Add(new StyleBundle("~/css/ie9").Include("~/Content/css/site.ie9.css"));

#if DEBUG
            BundleTable.EnableOptimizations = false;
#else
			 BundleTable.EnableOptimizations = true;
#endif
        }
    }
}
