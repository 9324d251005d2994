/*
 * Holds the two user flags that HomeController copies into the page model.
 */
namespace eAuctions.Web.Controllers
{
    public class Information
    {
        public bool IsValidOnNext { get; set; }
        public bool IsOwner { get; set; }
    }
}
