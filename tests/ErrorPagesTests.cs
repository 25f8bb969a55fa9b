/*
 * Checks that an anonymous request for a path no route serves gets status 404 and the Page Not
 * Found view, which shows the status code and the requested path.
 */
using System.Net;

namespace Vendor_Zenrino.Tests
{
    public class ErrorPagesTests
    {
        [Fact]
        public async Task UnknownUrl_Answers404_WithNotFoundPageFromErrorController()
        {
            using var site = new Site();

            var page = await site.GetPage("No/Such/Page");

            Assert.Equal(HttpStatusCode.NotFound, page.Status);
            Assert.Contains("<title>Page Not Found</title>", page.Body);
            // ErrorController.NotFound shows the route values httpStatusCode and ErrorMessage.
            Assert.Contains("<span id=\"status\">404</span>", page.Body);
            Assert.Contains("/No/Such/Page", page.Body);
        }
    }
}
