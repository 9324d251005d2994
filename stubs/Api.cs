// Stand-in for the eAuctions API server: answers from api-data.json (keyed by route, then id) over HttpListener.
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace eAuctions.Stubs
{
    public static class Api
    {
        public static void Main(string[] args)
        {
            var data = JObject.Parse(File.ReadAllText(args[1]));
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            var prefixLength = new System.Uri(args[0]).AbsolutePath.Length;
            while (true)
            {
                var context = listener.GetContext();
                var route = context.Request.Url.AbsolutePath.Substring(prefixLength);
                var id = route.Substring(route.LastIndexOf('/') + 1);
                var authorized = (context.Request.Headers["Authorization"] ?? "").Trim().StartsWith("Bearer ");
                JToken answer = null;
                if (authorized && route == "user/CreateUser")
                {
                    var user = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                    var bidders = (JArray)data["auction/GetBiddersList"][(string)user["AuctionId"]];
                    user.Remove("AuctionId");
                    if (bidders != null && !bidders.Any(b => (string)b["UserCode"] == (string)user["UserCode"]))
                        bidders.Add(user);
                    answer = bidders;
                }
                else if (authorized && id != route)
                {
                    answer = data[route.Substring(0, route.Length - id.Length - 1)]?[id];
                }
                context.Response.StatusCode = !authorized ? 401 : answer == null ? 404 : 200;
                if (answer != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(answer.ToString(Newtonsoft.Json.Formatting.None));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                context.Response.Close();
            }
        }
    }
}
