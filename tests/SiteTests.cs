using Xunit;

namespace eAuctions.Web.Tests
{
    public class SiteTests
    {
        [Fact]
        public void Placeholder()
        {
        }
    }
}
