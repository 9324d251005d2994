/*
 * Currency display settings, each copied into the home page model.
 */
namespace eAuctions.Core.Domain.Common
{
    public class Currency
    {
        public string Symbol { get; set; }
        public string ThousandsSeparator { get; set; }
        public string DecimalsSeparator { get; set; }
        public string Format { get; set; }
    }
}
