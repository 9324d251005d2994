/*
 * Plain data for one bidder: company code and name, user code, username and name.
 */
namespace eAuctions.Core.Domain.Bidders
{
    public class BidderList
    {
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public string UserCode { get; set; }
        public string Username { get; set; }
        public string Name { get; set; }
    }
}
