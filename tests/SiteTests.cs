using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using eAuctions.Web.Helpers;
using Microsoft.IdentityModel.Tokens;
using Xunit;

namespace eAuctions.Web.Tests
{
    public class SiteTests
    {
        private const string Site = "http://127.0.0.1:8080/";
        private const string ServiceBase = "http://127.0.0.1:8091/";
        private const string ServiceVersion = "api/v1/";
        /// <summary>
        /// Climbs four folders from the test binaries to the folder that holds src and stubs.
        /// </summary>
        private static readonly string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../");

        private static string Get(string path)
        {
            using (var client = new HttpClient())
            {
                // Blocks on the request and the body and returns the body whatever the status, so
                // error pages come back as text too.
                return client.GetAsync(Site + path).Result.Content.ReadAsStringAsync().Result;
            }
        }

        [Fact]
        public async Task AuctionPageShowsTheAuctionFromTheApiAndRegistersTheUserOnce()
        {
            // Auction A without languageCode gives the default language's labels, HTML-encoded in
            // quotes.
            var page = Get("A");
            Assert.Contains("Currency: € (thousands ., decimals ,, format #.##0,00 €)", page);
            Assert.Contains("&quot;Pujar&quot;", page);
            Assert.Contains("Valid: True, owner: False", page);
            // A JSON web token starts with ey because its header is base64url-encoded JSON.
            Assert.Contains("token\">ey", page);
            page = Get("B?languageCode=en");
            Assert.Contains("Currency: $", page);
            Assert.Contains("&quot;Bid&quot;", page);
            // A second visit to A must not add the same user again, and Single throws unless the
            // list holds exactly one bidder.
            Get("A");
            var bidder = (await AuctionHelper.GetAuctionBidders(ServiceBase, ServiceVersion, "t", "A")).Single();
            Assert.Equal("U001 Ana Bidder C001", bidder.UserCode + " " + bidder.Name + " " + bidder.CompanyCode);
        }

        [Fact]
        public async Task AditionalInformationComesFromTheApiAndAnEmptyAuctionGivesNull()
        {
            Assert.Equal("Paper auction", (string)(await AuctionHelper.GetAditionalInformation(ServiceBase, ServiceVersion, "t", "B"))["Description"]);
            // Both an empty and a null auction id give null rather than throwing.
            Assert.Null(await AuctionHelper.GetAditionalInformation(ServiceBase, ServiceVersion, "t", ""));
            Assert.Null(await AuctionHelper.GetAuctionBidders(ServiceBase, ServiceVersion, "t", null));
        }

        [Fact]
        public void TokenIsSignedByTheTrustedIssuerForTheAudienceWithTheUsersClaimsForOneDay()
        {
            // Takes the token text between token"> and the next < in the page.
            var token = Regex.Match(Get("A"), "token\">([^<]+)<").Groups[1].Value;
            // ValidateToken throws on a wrong issuer, audience, signature or lifetime, which fails
            // the test; the key is the certificate in stubs/sts.pfx.
            var parameters = new TokenValidationParameters
            {
                ValidIssuer = "http://127.0.0.1:8080/sts",
                ValidAudience = "http://127.0.0.1:8080/",
                IssuerSigningKey = new X509SecurityKey(new X509Certificate2(Root + "stubs/sts.pfx", "sts"))
            };
            new JwtSecurityTokenHandler().ValidateToken(token, parameters, out var validated);
            var jwt = (JwtSecurityToken)validated;
            Assert.Equal("U001", jwt.Claims.Single(c => c.Type == "http://www.alnedex.com/AlneDex.STS.Claim/LoggedInUserCode").Value);
            // Expiry is exactly one day after the start, and the start lies within the last
            // minute.
            Assert.Equal(TimeSpan.FromDays(1), jwt.ValidTo - jwt.ValidFrom);
            Assert.InRange(DateTime.UtcNow - jwt.ValidFrom, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void WithoutTheIssuersCertificateThereIsNoTokenAndThePageEndsInTheErrorView()
        {
            // Moving Mono's My store folder hides the issuer certificate; finally moves it back so
            // later tests still find it.
            Directory.Move("/usr/share/.mono/certs/My", "/usr/share/.mono/certs/My.off");
            try
            {
                Assert.Contains("<h1>Error.</h1>", Get("A"));
            }
            finally
            {
                Directory.Move("/usr/share/.mono/certs/My.off", "/usr/share/.mono/certs/My");
            }
        }

        [Fact]
        public void BundlesJoinTheirFilesInOrderMinifiedAndRewriteRelativeUrls()
        {
            // Writes the files the bundles pick up; finally deletes the whole src/app and
            // src/Content trees, not just these files.
            Directory.CreateDirectory(Root + "src/app/controllers/home");
            Directory.CreateDirectory(Root + "src/Content/css");
            File.WriteAllText(Root + "src/app/controllers/home/a.js", "function first(value) {\n    return value + 1;\n}\n");
            File.WriteAllText(Root + "src/app/controllers/home/b.js", "var second = first(2);\n");
            File.WriteAllText(Root + "src/Content/css/bootstrap.css", ".a {\n    background: url(../img/x.png);\n}\n");
            try
            {
                // The scripts join a before b with a separating semicolon, then minify, which
                // renames the parameter value to n.
                Assert.Equal("function first(n){return n+1}var second=first(2)", Get("bundles/home"));
                // The relative ../img/x.png in Content/css resolves to /Content/img/x.png before
                // minifying.
                Assert.Equal(".a{background:url(/Content/img/x.png)}", Get("css/site"));
            }
            finally
            {
                Directory.Delete(Root + "src/app", true);
                Directory.Delete(Root + "src/Content", true);
            }
        }

        [Fact]
        public void ActionErrorsShowTheErrorViewAndAreLoggedWithRequestIdAndUserName()
        {
            var log = Root + "src/App_Data/log.txt";
            // The log's length is noted first, so only text written during this test is searched.
            var before = File.Exists(log) ? File.ReadAllText(log).Length : 0;
            Assert.Contains("<h1>Error.</h1>", Get("Z"));
            Assert.Contains("<h1>Error.</h1>", Get("Z"));
            // Each failed request for auction Z logs an Error line carrying a request id, the
            // user's name and the 404; two distinct ids show that each request got its own.
            var ids = Regex.Matches(File.ReadAllText(log).Substring(before), @"\[Error\] (\S+) Ana Bidder.*?404 \(Not Found\)", RegexOptions.Singleline).Cast<Match>().Select(m => m.Groups[1].Value);
            Assert.Equal(2, ids.Distinct().Count());
        }
    }
}
