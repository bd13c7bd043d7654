using System.Linq;
using HttpHelper;
using Xunit;

namespace WebHelper.Tests
{
    /// <summary>
    /// How PageHelper and LinkHelper turn the links written in a page into addresses, the rules
    /// that the grab jobs rest on.
    /// </summary>
    [Collection("stand-ins")]
    public class PageHelperTests
    {
        private readonly StandIns env;

        public PageHelperTests(StandIns env)
        {
            this.env = env;
        }

        [Fact]
        public void Links_ResolveAgainstAHostOnlyAddressAndKeepAbsoluteHttpsOnes()
        {
            // A start address with no path: relative links go under the host, not onto its name.
            var home = new PageHelper(env.Site.Url.TrimEnd('/'));
            Assert.Equal(env.Site.Url + "img/logo.png", home.GetImageUrl()[0].NewUrl);

            var ph = new PageHelper(env.Site.Url + "links.html");
            Assert.Equal(new[] { env.Site.Url + "a", "https://cdn.example.org/b.png", "http://cdn.example.org/bg.png" },
                ph.GetImageUrl().Select(u => u.NewUrl));
            Assert.Equal("https://cdn.example.org/c.js", ph.GetJSUrl().Single().NewUrl);
            Assert.Equal("https://cdn.example.org/d.css", ph.GetCSSUrl().Single().NewUrl);

            Assert.Equal("example.org", LinkHelper.GetDomain("https://www.example.org/a/b.html"));
        }
    }
}
