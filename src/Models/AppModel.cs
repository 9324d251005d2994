/*
 * Data holders with no logic. AppModel gathers auction, currency-format, language,
 * service-endpoint and user values, and Translations carries a group of UI strings.
 */
using eAuctions.Core.Domain.Common;

namespace eAuctions.Web.Models
{
    public class AppModel
    {
        /// <summary>
        /// An empty value makes the AuctionHelper methods return null, so Currency can be null.
        /// </summary>
        public string AuctionId { get; set; }
        public string MarketCode { get; set; }
        /// <summary>
        /// Same type as the value returned by AuctionHelper.GetCurrencyFromAuction.
        /// </summary>
        public Currency Currency { get; set; }
        public string CurrencySymbol { get; set; }
        public string CurrencyThousandsSeparator { get; set; }
        public string CurrencyDecimalsSeparator { get; set; }
        public string CurrencyFormat { get; set; }
        public string LanguageCode { get; set; }
        /// <summary>
        /// Can hold the raw text returned by AuctionHelper.GetLanguageFile.
        /// </summary>
        public string LanguageFile { get; set; }
        public string Token { get; set; }
        public bool IsOwner { get; set; }
        public bool IsValid { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// AuctionHelper joins this and ServiceVersion with no separator, so both need a trailing
        /// '/'.
        /// </summary>
        public string ServiceBase { get; set; }
        public string ServiceVersion { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// Plain ints with no range check; zero and negatives are accepted as they are.
        /// </summary>
        public int DecimalCases { get; set; }
        public int IntegerCases { get; set; }

        /// <summary>
        ///     Horas de diferencia entre la BBDD y el ordenador donde se muestra la aplicación.
        /// </summary>
        public double? HourDifference { get; set; }
        public int SyncTime { get; set; }

        public bool IgnorePauseToFinishAuction { get; set; }
        public bool IsSuggestedBidActive { get; set; }
        public Translation Translations { get; set; }
        public string STSLoginPageUrl { get; set; }
    }

    /// <summary>
    /// Only string properties, each null until it is set.
    /// </summary>
    public class Translation
    {
        public string ResetZoom { get; set; }
        public string ResetZoomTitle { get; set; }
        public string OtherBiddersName { get; set; }
        public string ModalWarningTitle { get; set; }
        public string ModalWarningExpiredSession { get; set; }
        public string Global { get; set; }
        public string TestAuctionTitle { get; set; }
        public string TestAuctionBody { get; set; }
        public string TestHeader { get; set; }
        public string WarningMessage { get; set; }
    }
}
