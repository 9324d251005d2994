// Stand-in for System.Web.Optimization, WebGrease and AspNetBundling: serves each bundle at its path, minified with NUglify.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Routing;
using NUglify;

namespace AspNetBundling
{
    public enum BundleFileTypes
    {
        JavaScript,
        StyleSheet
    }

    public class AjaxMinBundle : System.Web.Optimization.Bundle
    {
        public AjaxMinBundle(string virtualPath, BundleFileTypes fileType) : base(virtualPath, fileType == BundleFileTypes.StyleSheet)
        {
        }
    }
}

namespace System.Web.Optimization
{
    public static class BundleTable
    {
        public static readonly BundleCollection Bundles = new BundleCollection();

        /// <summary>
        /// Defaults to false here whatever the debug setting, where System.Web.Optimization
        /// defaults it to the opposite of compilation debug.
        /// </summary>
        public static bool EnableOptimizations { get; set; }
    }

    public class BundleCollection
    {
        public void Add(Bundle bundle)
        {
            // Registers the bundle as a route at its path minus the first two characters, where
            // the real collection only stores bundles for rendering.
            RouteTable.Routes.Add(new Route(bundle.Path.Substring(2), bundle));
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath, false)
        {
        }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath, true)
        {
        }
    }

    public class Bundle : IRouteHandler, IHttpHandler
    {
        private readonly List<Tuple<string, CssRewriteUrlTransform>> files = new List<Tuple<string, CssRewriteUrlTransform>>();
        private readonly bool css;

        public Bundle(string virtualPath, bool css)
        {
            Path = virtualPath;
            this.css = css;
        }

        public string Path { get; }

        public bool IsReusable => true;

        public Bundle Include(params string[] virtualPaths)
        {
            foreach (var virtualPath in virtualPaths)
                Include(virtualPath, default(CssRewriteUrlTransform));
            return this;
        }

        public Bundle Include(string virtualPath, CssRewriteUrlTransform transform)
        {
            files.Add(Tuple.Create(virtualPath, transform));
            return this;
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }

        public void ProcessRequest(HttpContext context)
        {
            // Reads and joins the files on every request, without the response caching the real
            // bundle has.
            var text = string.Join(css ? "\n" : ";\n", files.SelectMany(f =>
            {
                var path = IO.Path.Combine(HttpRuntime.AppDomainAppPath, f.Item1.Substring(2));
                var folder = IO.Path.GetDirectoryName(path);
                var found = Directory.Exists(folder) ? Directory.GetFiles(folder, IO.Path.GetFileName(path)).OrderBy(p => p, StringComparer.Ordinal) : Enumerable.Empty<string>();
                return found.Select(p => f.Item2 == null ? File.ReadAllText(p) : f.Item2.Process(f.Item1, File.ReadAllText(p)));
            }));
            if (BundleTable.EnableOptimizations)
                text = css ? Uglify.Css(text).Code : Uglify.Js(text).Code;
            context.Response.ContentType = css ? "text/css" : "text/javascript";
            context.Response.Write(text);
        }
    }

    public class CssRewriteUrlTransform
    {
        public string Process(string includedVirtualPath, string input)
        {
            var file = new Uri("http://site" + includedVirtualPath.Substring(1));
            return Regex.Replace(input, @"url\((['""]?)(?!/|data:|https?:)([^'"")]+)\1\)", m => "url(" + m.Groups[1].Value + new Uri(file, m.Groups[2].Value).AbsoluteUri.Substring(11) + m.Groups[1].Value + ")");
        }
    }
}
