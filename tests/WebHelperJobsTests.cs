/*
 * Drives the main window and its dialogs end to end through their own event handlers, reached by
 * control and method name through the Ui helpers, against the local site and database of the
 * shared StandIns fixture. Each test builds a fresh Main or dialog, fills controls, then raises
 * events or calls private handlers. It then waits on the loading control or the result log before
 * checking saved files, listed controls or database rows. Every grab test writes into its own new
 * save folder, so a folder listing sees only that test's output.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HttpHelper;
using PelsaVia.Controls;
using Xunit;

namespace WebHelper.Tests
{
    /// <summary>
    /// The main window's jobs and its dialogs, run through WebHelper's own handlers against the
    /// local site and the stand-ins.
    /// </summary>
    [Collection("stand-ins")]
    public class WebHelperJobsTests
    {
        private readonly StandIns env;

        public WebHelperJobsTests(StandIns env)
        {
            this.env = env;
        }

        private string NewSaveFolder()
        {
            // A GUID in the 32-digit "N" form makes each folder unique, so
            // Directory.GetDirectories(folder).Single() finds exactly the one site folder this
            // test wrote.
            string folder = Path.Combine(env.WorkDir, "save-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Waits until the log says that pages pages have been grabbed.
        /// </summary>
        private static void WaitForGrab(Main main, int pages)
        {
            var log = Ui.Get<ListBox>(main, "lbResult");
            // Counts the log entries that end in 抓取完毕 instead of stopping at the first, so with
            // pages = 2 the wait lasts until both the parent and the chosen subpage are logged.
            Ui.WaitUntil(() => log.Items.Cast<object>().Count(i => i.ToString().EndsWith("抓取完毕")) == pages);
        }

        [Fact]
        public void MainWindow_IsBorderlessDraggableWithFourTabsAndItsOwnButtons()
        {
            var main = Ui.NewMain();
            Assert.Equal(FormBorderStyle.None, main.FormBorderStyle);
            Assert.Equal(new[] { "整站抓取", "单页图片抓取", "模版库", "图片库" },
                Ui.Get<TabControl>(main, "metroTabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));

            // Dragging goes through the form's own mouse overrides: a press at (100,10) and a move
            // to (130,50) must shift the window by the pointer offset, 30 right and 40 down.
            Point start = main.Location;
            Ui.Raise(main, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 10, 0));
            Ui.Raise(main, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 130, 50, 0));
            Ui.Raise(main, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 130, 50, 0));
            Assert.Equal(new Point(start.X + 30, start.Y + 40), main.Location);

            // The exit prompt is answered No, so the window stays open for the minimize check that
            // follows.
            Assert.Equal(new[] { "确定退出吗？" }, Ui.Answering(() => Ui.Raise(Ui.Get<Control>(main, "metroButtonClose1"), "OnClick", EventArgs.Empty), DialogResult.No));
            Ui.Raise(Ui.Get<Control>(main, "metroButtonMin1"), "OnClick", EventArgs.Empty);
            Assert.Equal(FormWindowState.Minimized, main.WindowState);
        }

        [Fact]
        public void UrlBox_ShowsThePlaceholderUntilClickedAndAgainWhenLeftEmpty()
        {
            var box = Ui.Get<MetroTextBox>(Ui.NewMain(), "mtxtUrl");
            // The placeholder lives only in the inner inputText box, while box.Text reads empty
            // until real input is typed.
            var inner = Ui.Get<TextBox>(box, "inputText");
            Assert.Equal("请输入网站地址", inner.Text);
            Assert.Equal("", box.Text);

            // A click clears the placeholder, after which text set on the inner box shows through
            // box.Text.
            Ui.Raise(inner, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal("", box.Text);
            inner.Text = "http://example.org/";
            Assert.Equal("http://example.org/", box.Text);

            inner.Text = "";
            // Leaving with the inner box empty puts the placeholder back in gray, and box.Text
            // still reads empty rather than the placeholder.
            Ui.Raise(inner, "OnLeave", EventArgs.Empty);
            Assert.Equal("请输入网站地址", inner.Text);
            Assert.Equal("", box.Text);
            Assert.Equal(Color.Gray, inner.ForeColor);
        }

        [Fact]
        public void GrabOnePage_SavesThePageWithItsImagesStylesheetScriptMusicAndFlash()
        {
            var main = Ui.NewMain();
            string folder = NewSaveFolder();
            Ui.Get<TextBox>(main, "txtPath").Text = folder;

            // With the placeholder still in the box nothing is fetched.
            Assert.Equal(new[] { "请输入网址，以'Http://'开头" }, Ui.Answering(() => Ui.Call(main, "mbtnGet_Click", main, EventArgs.Empty)));
            // The empty folder shows that the rejected click wrote nothing.
            Assert.Empty(Directory.GetFileSystemEntries(folder));

            Ui.Get<MetroTextBox>(main, "mtxtUrl").Text = env.Site.Url + "index.html";
            // mbtnGet_Click returns before the grab ends, so the test waits first for the loading
            // control to start and then for the log, and at the end checks that the loading
            // control has stopped.
            Ui.Call(main, "mbtnGet_Click", main, EventArgs.Empty);
            Ui.WaitUntil(() => Ui.Get<MyLoading>(main, "myLoding").IsRun);
            WaitForGrab(main, 1);

            // The grab writes one site folder inside the save folder, holding a single html page
            // and a subfolder for each kind of resource.
            string root = Directory.GetDirectories(folder).Single();
            string page = File.ReadAllText(Directory.GetFiles(root, "*.html").Single());
            // References in the saved page must be rewritten as quoted relative paths under
            // images, css, javascript, music and flash.
            Assert.Contains("\"images/logo.png\"", page);
            Assert.Contains("\"images/photo.jpg\"", page);
            Assert.Contains("\"images/photo.small.jpg\"", page);
            Assert.Contains("\"css/style.css\"", page);
            Assert.Contains("\"javascript/app.js\"", page);
            Assert.Contains("\"music/tea.mid\"", page);
            Assert.Equal(new[] { "tea.mid" }, Directory.GetFiles(Path.Combine(root, "music")).Select(Path.GetFileName));
            Assert.Contains("\"flash/movie.swf\"", page);
            Assert.Equal(new[] { "movie.swf" }, Directory.GetFiles(Path.Combine(root, "flash")).Select(Path.GetFileName));
            string css = File.ReadAllText(Path.Combine(root, "css", "style.css"));
            // Stylesheet urls go one level up into images because the css file sits in its own
            // folder.
            Assert.Contains("url(../images/bg.png)", css);
            Assert.Contains("url(../images/mark.gif)", css);
            string js = File.ReadAllText(Path.Combine(root, "javascript", "app.js"));
            // Images named inside the script, in double or single quotes, are also fetched and
            // rewritten.
            Assert.Contains("\"images/banner.png\"", js);
            Assert.Contains("'images/sub.png'", js);
            // Ordinal order makes the list independent of file system order: banner.png comes
            // before bg.png because 'a' < 'g', and photo.jpg before photo.small.jpg because 'j' <
            // 's'. The seven files include those found only through the stylesheet and the script.
            Assert.Equal(new[] { "banner.png", "bg.png", "logo.png", "mark.gif", "photo.jpg", "photo.small.jpg", "sub.png" },
                Directory.GetFiles(Path.Combine(root, "images")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.False(Ui.Get<MyLoading>(main, "myLoding").IsRun);
        }

        [Fact]
        public void GrabImages_ListsThePagesStylesheetsAndScriptsImagesWithPreview()
        {
            var main = Ui.NewMain();
            Ui.Get<MetroTextBox>(main, "mtxtUrlImage").Text = env.Site.Url + "index.html";

            // No wait follows GetImages, so the panels must already be filled when it returns.
            main.GetImages();

            var panels = Ui.Get<FlowLayoutPanel>(main, "flpImages").Controls.Cast<Control>().ToList();
            var pictures = panels.Select(p => p.Controls.OfType<PictureBox>().Single().ImageLocation).ToList();
            // Each panel holds one PictureBox whose ImageLocation is an absolute site address.
            // Stylesheet images keep a css/../ segment, which is stripped here so that img/bg.png
            // matches. The expected order is page images, then stylesheet images, then script
            // images.
            Assert.Equal(new[] { "img/logo.png", "img/photo.jpg", "img/photo.small.jpg", "img/bg.png", "img/mark.gif", "img/banner.png", "img/sub.png" }.Select(i => env.Site.Url + i),
                pictures.Select(p => p.Replace("css/../", "")));

            // Clicking 预览 on the first panel must start explorer with the image address, which is
            // seen through the explorer.log read by env.ReadLog.
            Ui.Raise(panels[0].Controls.OfType<MetroButton>().First(b => b.Text == "预览"), "OnClick", EventArgs.Empty);
            Assert.Contains(env.Site.Url + "img/logo.png", env.ReadLog("explorer.log", s => s.Contains("logo.png")));
        }

        [Fact]
        public void SubpageGrab_ListsOwnDomainLinksAndSavesParentAndSubpagesSideBySide()
        {
            var main = Ui.NewMain();
            string folder = NewSaveFolder();
            Ui.Get<TextBox>(main, "txtPath").Text = folder;
            string parent = env.Site.Url + "index.html";

            // GetChildPage supplies the candidate links of the parent page, and parentUrl is set
            // in the initializer before the dialog is shown.
            var dialog = new SelectChildPage(new PageHelper(parent).GetChildPage(), main) { parentUrl = parent };
            dialog.Show();
            var list = Ui.Get<CheckedListBox>(dialog, "clbChildPage");
            // Only links on the site's own host are listed, in page order, and lbCount reads 2/2
            // for the two of them.
            Assert.Equal(new[] { env.Site.Url + "sub.html", env.Site.Url + "about.html" }, list.Items.Cast<string>());
            Assert.Equal("2/2", Ui.Get<Label>(dialog, "lbCount").Text);

            // mcQX clears every check and mcbFX then inverts them, checking both; unchecking index
            // 1 leaves only sub.html chosen.
            Ui.Raise(Ui.Get<MetroCheckBox>(dialog, "mcQX"), "OnClick", EventArgs.Empty);
            Assert.Empty(list.CheckedItems);
            Ui.Raise(Ui.Get<MetroCheckBox>(dialog, "mcbFX"), "OnClick", EventArgs.Empty);
            Assert.Equal(2, list.CheckedItems.Count);
            list.SetItemChecked(1, false);

            Ui.Get<MetroButton>(dialog, "metroButton1").PerformClick();
            WaitForGrab(main, 2);
            // main.childUrl keeps only the checked subpage.
            Assert.Equal(new[] { env.Site.Url + "sub.html" }, main.childUrl.Select(u => u.NewUrl));

            string root = Directory.GetDirectories(folder).Single();
            string[] pages = Directory.GetFiles(root, "*.html").Select(Path.GetFileName).ToArray();
            Assert.Equal(2, pages.Length);
            // Saved page names end in the url's file name with the dot turned into a dash, and the
            // parent's link to sub.html is rewritten to the subpage's saved file name.
            string parentPage = File.ReadAllText(Path.Combine(root, pages.Single(p => p.EndsWith("index-html.html"))));
            Assert.Contains("\"images/logo.png\"", parentPage);
            Assert.Contains(pages.Single(p => p.EndsWith("sub-html.html")), parentPage);
            // Both pages share the css and images folders of the one site folder.
            Assert.Contains("url(../images/bg.png)", File.ReadAllText(Path.Combine(root, "css", "style.css")));
            Assert.True(File.Exists(Path.Combine(root, "images", "sub.png")));
        }

        [Fact]
        public void AddMessage_SendSavesTheMessageAndCancelSavesNothing()
        {
            // The table is emptied first so that the later row count reflects only this test.
            env.Query("delete from T_Message");
            var form = new AddMessage();
            form.Show();
            Ui.Get<TextBox>(form, "txtMessage").Text = "希望增加更多模板";
            // Send must show exactly one message box, dispose the form and store the text in
            // T_Message.
            Assert.Single(Ui.Answering(() => Ui.Get<MetroButton>(form, "mbtnSend").PerformClick()));
            Assert.True(form.IsDisposed);
            Assert.Equal("希望增加更多模板", env.Query("select Content from T_Message").Rows[0][0].ToString());

            form = new AddMessage();
            form.Show();
            Ui.Get<TextBox>(form, "txtMessage").Text = "不发送";
            Ui.Get<MetroButton>(form, "mbtnCancel").PerformClick();
            Assert.True(form.IsDisposed);
            // Cancel also disposes the form but adds no row, so the count stays at one.
            Assert.Equal(1, env.Query("select Content from T_Message").Rows.Count);
        }
    }
}
