using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using HttpHelper;
using Xunit;

namespace WebHelper.Tests
{
    /// <summary>
    /// The jobs that reach the outside web sites and Windows parts, through the web stand-in.
    /// </summary>
    [Collection("stand-ins")]
    public class WebSitesTests
    {
        private readonly StandIns env;

        public WebSitesTests(StandIns env)
        {
            this.env = env;
        }

        [Fact]
        public void LinkHelper_IsOnlineAndReadsTheAddressOnlyWhileTheSitesAnswer()
        {
            Assert.True(LinkHelper.IsInternet());
            Assert.Equal("127.0.0.1", LinkHelper.GetIP());

            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // A proxy on a free port where nothing listens makes outside requests fail, so
            // IsInternet must report false; the second argument lets local addresses bypass the
            // proxy.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + StandIns.FreePort(), true);
            try
            {
                Assert.False(LinkHelper.IsInternet());
            }
            finally
            {
                // DefaultWebProxy is process-wide, so the old proxy is restored in finally for the
                // tests that follow.
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void Startup_AsksForTheShortcutOnceAndRecordsTheVisit()
        {
            // Clearing T_User lets the final check count only this test's two visits.
            env.Query("delete from T_User");
            var main = new Main();
            string shortcut = Path.Combine(env.WorkDir, "Desktop", "一把抓网页工具.lnk");
            // The shortcut is deleted first so that the first LoadForm finds it missing.
            if (File.Exists(shortcut))
                File.Delete(shortcut);

            // The first LoadForm asks once and creates the shortcut when answered Yes. The second
            // shows no message box, and each call records one visit row with the IP.
            Assert.Equal(new[] { "您还没有创建桌面快捷方式，是否创建？" }, Ui.Answering(main.LoadForm, DialogResult.Yes));
            Assert.True(File.Exists(shortcut));
            Assert.Empty(Ui.Answering(main.LoadForm));
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.1" }, env.Query("select IP from T_User").Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()));
        }

        [Fact]
        public void Templates_CatalogueSearchAndDetailFollowThePages()
        {
            var helper = new TemplatLiaHelper();
            Templats page1 = helper.GetTemplate(1);
            Templats page2 = helper.GetTemplate(2);
            // Consecutive catalogue pages report their own index, share the same total and list no
            // template address twice.
            Assert.Equal(new[] { 1, 2 }, new[] { page1.index, page2.index });
            Assert.Equal(page1.TotalIndex, page2.TotalIndex);
            Assert.Empty(page1.TemplatList.Select(t => t.Url).Intersect(page2.TemplatList.Select(t => t.Url)));

            // A keyword search keeps the requested page index, while an unknown or empty keyword
            // yields an empty list.
            Templats found = helper.GetTemplate(2, "企业");
            Assert.Equal(2, found.index);
            Assert.True(found.TotalIndex > 2);
            Assert.Empty(helper.GetTemplate(1, "没有这种模板").TemplatList);
            Assert.Empty(helper.GetTemplate(1, "").TemplatList);

            Templat detail = helper.GetTemplat(page1.TemplatList[0].Url);
            Assert.False(string.IsNullOrEmpty(detail.Title));
            Assert.StartsWith("http://www.cssmoban.com/", detail.ImageUrl);
            Assert.StartsWith("http://", detail.DownUrl);
            Assert.StartsWith("http://", detail.DemonstrationUrl);
        }

        [Fact]
        public void Images_SearchPagesAndDetailFields()
        {
            var helper = new ImageHelper();
            Images first = helper.GetImages(1, "风景");
            Assert.Equal(1, first.index);
            Assert.True(first.totalPage > 1);
            Assert.NotEmpty(first.pageUrl);
            Assert.Empty(helper.GetImages(1, "没有这种图片").pageUrl);

            HttpHelper.Image image = helper.GetImage(first.pageUrl[0]);
            Assert.StartsWith("http://", image.imageUrl);
            // downUrl must be a site-relative path of the form /letters-or-digits/digits.html. The
            // ex, size and pixel values must be present and free of label colons.
            Assert.Matches(@"^/[a-zA-Z0-9]+/[0-9]+\.html$", image.downUrl);
            Assert.DoesNotContain(":", image.ex + image.size + image.pixel);
            Assert.False(string.IsNullOrEmpty(image.ex + image.size + image.pixel));
        }

        [Fact]
        public void TemplateTab_ListsCataloguePageOneOnEntryAndWalksThePages()
        {
            var main = Ui.NewMain();
            var list = Ui.Get<FlowLayoutPanel>(main, "flpTems");
            var previous = Ui.Get<Control>(main, "mbtnPreviousPage");
            var next = Ui.Get<Control>(main, "mbtnNextPage");

            // Entering the tab loads catalogue page one, so previous is disabled and next enabled.
            Ui.Call(main, "tabPage3_Enter", main, EventArgs.Empty);
            Ui.WaitUntil(() => list.Controls.Count > 0);
            Assert.False(previous.Enabled);
            Assert.True(next.Enabled);

            Ui.Call(main, "mbtnNextPage_Click", next, EventArgs.Empty);
            // The private pindex field, read through Ui.Get, shows when page two has loaded and
            // previous becomes enabled.
            Ui.WaitUntil(() => Ui.Get<int>(main, "pindex") == 2);
            Assert.True(previous.Enabled);

            // 预览 hands the template's demo address to explorer.exe.
            var preview = list.Controls[0].Controls.OfType<PelsaVia.Controls.MetroButton>().First(b => b.Text == "预览");
            Ui.Raise(preview, "OnClick", EventArgs.Empty);
            Assert.Contains("http://www.cssmoban.com/demo/", env.ReadLog("explorer.log", s => s.Contains("/demo/")));
        }

        [Fact]
        public void ImageTab_PagingFollowsTheImageResultNotTheTemplates()
        {
            var main = Ui.NewMain();
            var previous = Ui.Get<Control>(main, "mbtnImagePreviousPage");
            var next = Ui.Get<Control>(main, "mbtnImageNextPage");
            Ui.Get<PelsaVia.Controls.MetroTextBox>(main, "mtxtImageKey").Text = "风景";

            Ui.Call(main, "mbtnImageSearch_Click", main, EventArgs.Empty);
            Ui.WaitUntil(() => Ui.Get<FlowLayoutPanel>(main, "flpImage").Controls.Count > 0);
            Assert.False(previous.Enabled);
            Assert.True(next.Enabled);

            int total = Ui.Get<int>(main, "imageTotalPage");
            // Walks every page up to imageTotalPage; with a total of 3 it clicks twice, waiting
            // for imageIndex 2 and then 3, after which next is disabled and previous enabled.
            for (int page = 2; page <= total; page++)
            {
                Ui.Call(main, "mbtnImageNextPage_Click", next, EventArgs.Empty);
                // Copying page gives each wait lambda the value of its own iteration.
                int expected = page;
                Ui.WaitUntil(() => Ui.Get<int>(main, "imageIndex") == expected);
            }
            Assert.True(previous.Enabled);
            Assert.False(next.Enabled);
        }
    }
}
