/*
 * Builds the page for one auction by reading the service base address and version from appSettings
 * and turning the current WIF session into a JSON web token. That token is used to check the user
 * and to fetch the auction's currency and the language file through UserHelpers and AuctionHelper.
 * The results are copied into an AppModel for the view, and the token and service settings are
 * passed along so the page can call the same service.
 */
using System.Configuration;
using System.IdentityModel.Services;
using System.Security.Claims;
using System.Web.Mvc;
using eAuctions.Web.Helpers;
using eAuctions.Web.Models;

namespace eAuctions.Web.Controllers
{
    public class HomeController : Controller
    {
        [Route("{auctionId}")]
        public ActionResult Index(string auctionId, string languageCode)
        {
            var serviceBase = ConfigurationManager.AppSettings["ServiceBase"];
            var serviceVersion = ConfigurationManager.AppSettings["ServiceVersion"];
            // The direct cast throws if the identity is not a ClaimsIdentity.
            var identity = (ClaimsIdentity)User.Identity;
            var token = UserHelpers.ConvertSessionToJsonWebSecurityToken(FederatedAuthentication.SessionAuthenticationModule.ContextSessionSecurityToken, identity);
            // Wait makes ValidateUser finish before ValidateUserNext runs with the same identity
            // and token.
            UserHelpers.ValidateUser(identity, token, serviceBase, serviceVersion, auctionId).Wait();
            var information = UserHelpers.ValidateUserNext(identity, token, serviceBase, serviceVersion);
            var currency = AuctionHelper.GetCurrencyFromAuction(serviceBase, serviceVersion, token, auctionId).Result;
            return View(new AppModel
            {
                AuctionId = auctionId,
                LanguageCode = languageCode,
                LanguageFile = AuctionHelper.GetLanguageFile(serviceBase, serviceVersion, token, languageCode).Result,
                Currency = currency,
                CurrencySymbol = currency.Symbol,
                CurrencyThousandsSeparator = currency.ThousandsSeparator,
                CurrencyDecimalsSeparator = currency.DecimalsSeparator,
                CurrencyFormat = currency.Format,
                Token = token,
                IsValid = information.IsValidOnNext,
                IsOwner = information.IsOwner,
                ServiceBase = serviceBase,
                ServiceVersion = serviceVersion
            });
        }
    }
}
