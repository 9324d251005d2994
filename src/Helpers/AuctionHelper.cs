/*
 * Fetches auction and localization data from a remote HTTP API for the web layer. Each method
 * builds an absolute URI by joining serviceBase, serviceVersion, a fixed route and an id, sends a
 * GET with the caller's bearer token, and deserializes the JSON body. No state is shared. Every
 * call creates and disposes its own HttpClient. A non-success status makes the call throw instead
 * of returning null.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;
using eAuctions.Core.Domain.Bidders;
using eAuctions.Core.Domain.Common;
using IdentityModel.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace eAuctions.Web.Helpers
{
    public class AuctionHelper
    {
        public static async Task<Currency> GetCurrencyFromAuction(string serviceBase, string serviceVersion, string token, string auctionId)
        {
            if (string.IsNullOrEmpty(auctionId))
                return null;

            using (var client = new HttpClient())
            {
                client.SetBearerToken(token);
                // The parts are joined with no separator added, so serviceBase and serviceVersion
                // must end with '/'; for example "v1/" plus "auction/GetAuctionCurrency/" plus
                // "42" gives "v1/auction/GetAuctionCurrency/42".
                var resp = await client.GetAsync(new Uri(serviceBase + serviceVersion + "auction/GetAuctionCurrency/" + auctionId));
                // Throws HttpRequestException for any non-2xx status, so callers only ever get
                // null from the empty-id check above.
                resp.EnsureSuccessStatusCode();
                var content = await resp.Content.ReadAsStringAsync();
                var currency = JsonConvert.DeserializeObject<Currency>(content);
                return currency;
            }
        }

        public static async Task<string> GetLanguageFile(string serviceBase, string serviceVersion, string token, string languageCode)
        {
            if (string.IsNullOrEmpty(languageCode))
                languageCode = ConfigurationManager.AppSettings["DefaultLanguageCode"];

            using (var client = new HttpClient())
            {
                client.SetBearerToken(token);
                var resp =
                    await client.GetAsync(new Uri(serviceBase + serviceVersion + "localization/GetLanguageFile/" + languageCode));
                resp.EnsureSuccessStatusCode();
                var content = await resp.Content.ReadAsStringAsync();
                // The body is read as a JSON string literal, so this removes the quotes and
                // escaping and returns the raw file text.
                var langFile = JsonConvert.DeserializeObject<string>(content);
                return langFile;
            }
        }

        public static async Task<List<BidderList>> GetAuctionBidders(string serviceBase, string serviceVersion, string token, string auctionId)
        {
            if (string.IsNullOrEmpty(auctionId))
                return null;

            using (var client = new HttpClient())
            {
                client.SetBearerToken(token);
                var resp = await client.GetAsync(new Uri(serviceBase + serviceVersion + "auction/GetBiddersList/" + auctionId));
                resp.EnsureSuccessStatusCode();
                var content = await resp.Content.ReadAsStringAsync();
                var bidderList = JsonConvert.DeserializeObject<List<BidderList>>(content);
                return bidderList;
            }
        }

        public static async Task<JObject> GetAditionalInformation(string serviceBase, string serviceVersion, string token, string auctionId)
        {
            if (string.IsNullOrEmpty(auctionId))
                return null;

            using (var client = new HttpClient())
            {
                client.SetBearerToken(token);
                var resp =
                    await client.GetAsync(new Uri(serviceBase + serviceVersion + "auction/GetAuctionAditionalInfo/" + auctionId));
                resp.EnsureSuccessStatusCode();
                var content = await resp.Content.ReadAsStringAsync();
                // The body is parsed with no fixed type, so an empty object or one with unknown
                // fields comes back as it is, and a non-object body throws.
                var jsonObject = JObject.Parse(content);
                return jsonObject;
            }
        }
    }
}
