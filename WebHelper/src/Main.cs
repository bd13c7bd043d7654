/*
 * Implements the main window of a web-page grabbing tool, with four tabs. The whole-site tab
 * downloads one page or a chosen set of sub-pages into a local folder, fetches its images, CSS,
 * JavaScript, music and Flash files, and rewrites the saved HTML to point at the local copies. The
 * single-page tab lists every image found on a page. The last two tabs page through remote
 * template and image catalogues. Slow work runs on short-lived threads that share the form's
 * fields: some update controls directly, relying on the cross-thread check being off, and some
 * marshal themselves back onto the UI thread.
 */
using PelsaVia;
using PelsaVia.Controls;
using HttpHelper;
using IWshRuntimeLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows;
using System.Windows.Forms;

namespace WebHelper
{
    public partial class Main : PelsaVia.Main
    {
        /// <summary>
        /// Builds the designer controls, then turns off WinForms' cross-thread check.
        /// </summary>
        public Main()
        {
            InitializeComponent();
            // This switch is static, so it applies to every control in the process. DownOnePage,
            // DownAllChildPageThead and GetChildPage run on worker threads and write to lbResult,
            // mbtnGet and myLoding directly; with the check on, those writes would throw
            // InvalidOperationException while debugging.
            Control.CheckForIllegalCrossThreadCalls = false;


        }

        #region Global

        /// <summary>
        /// URL of the page DownOnePage fetches next. mbtnGet_Click sets it for a single page;
        /// DownAllChildPageThead sets it again before each child page.
        /// </summary>
        private string webUrl = "";
        /// <summary>
        /// Written by DownOnePage with the saved page's local file name, such as
        /// "www-example-com-news.html". DownAllChildPageThead reads it right after each call to
        /// link the parent page to that child.
        /// </summary>
        private string pageFileName = "";//保存页面的本地名称
        /// <summary>
        /// Sub-pages DownAllChildPageThead downloads, one DownOnePage call per entry. Public so the
        /// page-selection dialog, which receives this form, can supply them.
        /// </summary>
        public List<PageUrl> childUrl = new List<PageUrl>();
        /// <summary>
        /// Site address entered in child mode. GetChildPage lists its links, and DownAllChildPage
        /// uses it to name the output folder and to fetch the parent page.
        /// </summary>
        public string parentUrl = "";
        /// <summary>
        /// Set by DownOnePage to the fetched URL, trimmed of '/', with ".html" appended. Public;
        /// this class only writes it.
        /// </summary>
        public string newPagePath = "";

        /// <summary>
        /// Output folder that every download step writes under. In child mode DownAllChildPage sets
        /// it once from parentUrl, and DownOnePage never resets it, so the parent page and all its
        /// children share one folder and one set of images, css and javascript subfolders.
        /// </summary>
        private string rootPath = "";

        #endregion

        /// <summary>
        /// Guards the preview buttons, so explorer.exe only receives web addresses.
        /// </summary>
        private static bool IsWebUrl(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Runs when the form loads. It fills the footer and the default save path, builds the
        /// advert column from a database table, and then hands the network checks to a background
        /// thread, so the window appears before they finish.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            lblVersion.Text = "当前版本：" + new ConfigHelper().Version;
            // The save folder defaults to the user's desktop. txtPath is disabled, so it changes
            // only through mbtnSelectPath_Click.
            txtPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            #region 管理员广告

            // Each row of the advert table becomes a picture with a link label under it, placed in
            // a column to the right of the tabs. Columns are read by position: index 3 is the
            // picture location, 2 the address opened on click, and 1 the label text.
            SqlHelper sql = new SqlHelper();
            DataTable dt = sql.GetData("select * from T_GuangGao");
            // Vertical cursor for the column. Each placed row moves it down by 125: row 0 puts the
            // picture at 66 and its label at 161, and row 1 puts the picture at 191.
            int ytop = 66;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The fifth row (index 4) is skipped. It does not advance ytop, so the sixth row
                // takes its slot.
                if (i == 4)
                    continue;
                PictureBox p = new PictureBox();
                p.Width = 218;
                p.Height = 88;
                p.Left = 883;
                p.Top = ytop;
                p.SizeMode = PictureBoxSizeMode.Zoom;
                // ImageLocation makes the PictureBox load the image from that path or address
                // itself.
                p.ImageLocation = dt.Rows[i][3].ToString();
                // Copied into a local variable inside the loop, so each click handler keeps its
                // own row's address.
                string url = dt.Rows[i][2].ToString();
                // Opens the row's address through a hidden WebBrowser. The browser is never added
                // to the form; it only loads a tiny page that defines openUrl, which then calls
                // window.open with the address.
                p.Click += delegate(object click_sender, EventArgs click_e)
                {
                    var js = @"<script language='javascript' type='text/javascript'>  
                                       function openUrl(url){  
                                       window.open(url);  
                                       }</script>";          //注意js方法名称
                    // The script can only run after the document has loaded, which is why the call
                    // waits for DocumentCompleted rather than following the DocumentText
                    // assignment.
                    WebBrowser wb = new WebBrowser();
                    wb.DocumentText = "<html> <head>" + js + "</head><body></body></html>"; //注意html格式
                    wb.DocumentCompleted += delegate(object o, WebBrowserDocumentCompletedEventArgs args)
                    {
                        //输入参数和方法名称  
                        wb.Document.InvokeScript("openUrl", new object[] { url });
                        // The control is released once the call has returned.
                        BeginInvoke(new MethodInvoker(wb.Dispose));
                    };

                };
                LinkLabel l = new LinkLabel();
                l.Left = 890;
                l.Top = ytop + 95;
                l.Width = 218;
                // The cursor moves past both the picture (88 high) and the label (placed 95 below
                // it) before the next row.
                ytop = ytop + 125;
                l.Text = dt.Rows[i][1].ToString();
                // Same hidden-browser route as the picture's click handler, so clicking either the
                // picture or the text opens the same address.
                l.Click += delegate(object click_sender, EventArgs click_e)
                {
                    var js = @"<script language='javascript' type='text/javascript'>  
                                       function openUrl(url){  
                                       window.open(url);  
                                       }</script>";          //注意js方法名称
                    WebBrowser wb = new WebBrowser();
                    wb.DocumentText = "<html> <head>" + js + "</head><body></body></html>"; //注意html格式
                    wb.DocumentCompleted += delegate(object o, WebBrowserDocumentCompletedEventArgs args)
                    {
                        //输入参数和方法名称  
                        wb.Document.InvokeScript("openUrl", new object[] { url });
                        // The control is released once the call has returned.
                        BeginInvoke(new MethodInvoker(wb.Dispose));
                    };
                };
                // Adverts go straight on the form, not in a tab, so they stay visible on every
                // tab.
                this.Controls.Add(p);
                this.Controls.Add(l);
            }

            #endregion

            // LoadForm runs the connectivity check, update check, shortcut prompt and user
            // registration off the UI thread.
            Thread thread = new Thread(LoadForm);
            thread.Start();
        }

        /// <summary>
        /// Runs once on a background thread started by Form1_Load. The steps run in order: without
        /// internet the process ends before anything else is tried.
        /// </summary>
        public void LoadForm()
        {
            #region 判断是否有网

            // On failure the message box is shown from this worker thread, and Environment.Exit
            // then ends the whole process, UI thread included.
            if (!LinkHelper.IsInternet())
            {
                MessageBox.Show("您的计算机没有连接到互联网，无法使用该软件！请联网后重试");
                Environment.Exit(0);
            }

            #endregion
            // Passing false keeps the check silent when the version is current; only an available
            // update prompts the user.
            CheckUpdate(false);
            #region 创建桌面快捷方式

            // The shortcut is looked for under a fixed name on the desktop. The prompt appears on
            // every start until a file with that name exists.
            if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "//一把抓网页工具.lnk"))
            {
                if (MessageBox.Show("您还没有创建桌面快捷方式，是否创建？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Uses the Windows Script Host COM object to write a .lnk file that points at
                    // this executable, starts in the current working directory, and opens in a
                    // normal window (WindowStyle 1).
                    WshShell shell = new WshShellClass();
                    IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "//一把抓网页工具.lnk");

                    shortcut.TargetPath = Assembly.GetExecutingAssembly().Location;
                    shortcut.WorkingDirectory = Environment.CurrentDirectory;
                    shortcut.WindowStyle = 1;
                    shortcut.Description = "一把抓网页工具";
                    shortcut.Save();

                }
            }

            #endregion

            #region 添加用户

            // Runs last, after the connection, update and shortcut steps have finished.
            SqlHelper sql = new SqlHelper();
            sql.AddUser();

            #endregion
        }

        /// <summary>
        /// Asks SqlHelper whether an update exists. flag only decides whether the up-to-date case
        /// is reported: LoadForm passes false, and the footer link passes true.
        /// </summary>
        public void CheckUpdate(bool flag)
        {
            SqlHelper sql = new SqlHelper();

            if (sql.IsUpdate())
            {
                //提示更新
                DialogResult dr = MessageBox.Show("有新版本，是否更新？", "版本更新", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // Updater.exe is started by relative path, so it is found relative to the
                    // process's working directory. The process then exits, so the updater does not
                    // run alongside the old version.
                    Process.Start("Updater.exe");
                    Environment.Exit(0);
                }

            }
            else
            {
                if (flag)
                    MessageBox.Show("已经是最新版本");

            }
        }

        #region 抓取页面

        /// <summary>
        /// Checks the address box and then starts one of two modes. With the sub-page box checked,
        /// it lists the site's links for the user to pick; otherwise it downloads this one page at
        /// once.
        /// </summary>
        private void mbtnGet_Click(object sender, EventArgs e)
        {
            #region 验证网址
            // Treats a null Text as empty, so the next check shows the "enter an address" message
            // instead of the later code failing on null.
            if (mtxtUrl.Text == null)
                mtxtUrl.Text = "";
            if (mtxtUrl.Text == "")
            {
                MessageBox.Show("请输入网址，以'Http://'开头");
                return;
            }
            Regex r = new Regex(@"(http://)?[a-zA-Z0-9\./\?&=-]+");
            if (!r.IsMatch(mtxtUrl.Text))
            {
                MessageBox.Show("请输入正确的网址，网址必须以'Http:'//开头");
                return;
            }

            #endregion

            // Child mode only gathers links here. Downloading starts later through
            // DownAllChildPage, once sub-pages are chosen.
            if (mcbIsChild.Checked)
            {
                parentUrl = mtxtUrl.Text;
                // The button is disabled before the thread starts, so a second click cannot start
                // another run. GetChildPage re-enables it.
                mbtnGet.Enabled = false;
                myLoding.IsRun = true;
                Thread thread = new Thread(GetChildPage);
                thread.Start();
            }
            else
            {
                webUrl = mtxtUrl.Text;
                rootPath = txtPath.Text + "/" + webUrl.Replace("https://", "").Replace("http://", "").Replace("/", "-").Replace("?", "-").Replace(".", "-");
                // The log is cleared only here. DownAllChildPageThead clears it once, so the
                // entries for all its child pages build up in one list.
                lbResult.Items.Clear();
                Thread thread = new Thread(DownOnePage);
                thread.Start();
            }

        }

        /// <summary>
        /// Downloads the page at webUrl into rootPath. It works through images, CSS, JavaScript,
        /// music and Flash in that order, as the checkboxes allow, and rewrites the page's HTML as
        /// each file is saved, then writes the page. It runs on a worker thread, either alone or
        /// once per child from DownAllChildPageThead.
        /// </summary>
        public void DownOnePage()
        {
            mbtnGet.Enabled = false;
            #region 下载页面图片
            myLoding.IsRun = true;

            // PageHelper fetches and parses the page once. All later link lists and downloads go
            // through this one instance, and html holds its serialised markup, which the steps
            // below edit in place.
            PageHelper ph = new PageHelper(webUrl);
            //将html修改
            string html = ph.htmlDoc.DocumentNode.OuterHtml;

            // CreateDirectory also creates missing parent folders, so a fresh save path works
            // without extra steps.
            if (!Directory.Exists(rootPath))
            {
                Directory.CreateDirectory(rootPath);
            }

            if (mcbImage.Checked)
            {
                List<PageUrl> imgs = ph.GetImageUrl();
                if (!Directory.Exists(rootPath + "/images"))
                {
                    lbResult.Items.Add("创建路径：" + rootPath + "/images");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/images");
                }
                // Each file has its own try, so a failed download is logged and the loop moves to
                // the next file. The reference to the failed file stays unchanged in the HTML.
                foreach (PageUrl item in imgs)
                {
                    try
                    {
                        lbResult.Items.Add("下载图片文件：" + item.NewUrl);
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        string imageName = ph.DownWebFile(item.NewUrl, rootPath + "/images");
                        // Rewrites references to the downloaded file name, in three forms. First
                        // double-quoted, then single-quoted, then any bare occurrences left over,
                        // such as inside url(...). For example, "/img/a.png" becomes
                        // "images/a.png", relative to the saved page.
                        html = html.Replace("\"" + item.OldUrl + "\"", "\"images/" + imageName + "\"");
                        html = html.Replace("'" + item.OldUrl + "'", "'images/" + imageName + "'");
                        html = html.Replace(item.OldUrl, "images/" + imageName);
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }
                }
            }

            #endregion

            #region 下载Css

            // Stylesheets are saved as text, after rewriting any images they reference, so the
            // local copy shows its images without the network.
            if (mcbCss.Checked)
            {
                if (!Directory.Exists(rootPath + "/css"))
                {
                    lbResult.Items.Add("创建目录：" + rootPath + "/css");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/css");
                }


                List<PageUrl> css = ph.GetCSSUrl();
                foreach (PageUrl item in css)
                {
                    try
                    {
                        // The stylesheet is fetched as text here, and GetImagesForCSS below is
                        // given the same URL to find the images it references.
                        string content = ph.DownWebResource(item.NewUrl);
                        //处理CSS中的图片
                        List<PageUrl> cssimg = ph.GetImagesForCSS(item.NewUrl);
                        // Images referenced by the stylesheet go into the shared images folder.
                        // Any failure here jumps to the outer catch, so that whole stylesheet is
                        // skipped and its link in the page is not rewritten.
                        foreach (PageUrl imgitem in cssimg)
                        {
                            lbResult.Items.Add("下载图片文件：" + imgitem.NewUrl);
                            lbResult.TopIndex = lbResult.Items.Count - 1;
                            string imageName = ph.DownWebFile(imgitem.NewUrl, rootPath + "/images");
                            // Uses "../images/" because the stylesheet is saved in the css
                            // subfolder, one level below the images folder's parent.
                            content = content.Replace(imgitem.OldUrl, "../images/" + imageName);
                            content = content.Replace("\"" + imgitem.OldUrl + "\"", "\"../images/" + imageName + "\"");
                            content = content.Replace("'" + imgitem.OldUrl + "'", "'../images/" + imageName + "'");
                        }
                        // The local name is the last path segment, less its query string, with
                        // ".css" stripped and added back, so a segment without the extension still
                        // gets one. For example, ".../site/main" becomes "/css/main.css", and
                        // ".../style.css?v=2" becomes "/css/style.css".
                        string cssname = "/css/" + Path.GetFileName(item.NewUrl.Substring(item.NewUrl.LastIndexOf("/") + 1)).Split('?')[0].Replace(".css", "")+".css";
                        // Opened with append set to false, so a second stylesheet with the same
                        // final name overwrites the first.
                        using (StreamWriter sw = new StreamWriter(rootPath + cssname, false, Encoding.UTF8))
                        {
                            lbResult.Items.Add("下载CSS文件：" + item.NewUrl);
                            lbResult.TopIndex = lbResult.Items.Count - 1;
                            sw.Write(content);
                        }
                        // The leading '/' is trimmed so the link is relative to the saved page,
                        // for example "css/style.css".
                        html = html.Replace("\"" + item.OldUrl + "\"", "\"" + cssname.Trim('/') + "\"");
                        html = html.Replace("'" + item.OldUrl + "'", "'" + cssname.Trim('/') + "'");
                        html = html.Replace(item.OldUrl, cssname.Trim('/'));
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }

                }
            }

            #endregion

            #region 下载javascript

            // Same flow as the CSS step, but image paths inside scripts are rewritten as
            // "images/..." with no "../", so they resolve against the page the script runs in, not
            // the script's folder.
            if (mcbJs.Checked)
            {
                if (!Directory.Exists(rootPath + "/javascript"))
                {
                    lbResult.Items.Add("创建目录：" + rootPath + "/javascript");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/javascript");
                }

                List<PageUrl> js = ph.GetJSUrl();
                foreach (PageUrl item in js)
                {
                    try
                    {
                        // Fetches the script text; GetImagesForJS then scans the same URL for
                        // image addresses.
                        string content = ph.DownWebResource(item.NewUrl);
                        //处理JS中的图片
                        List<PageUrl> cssimg = ph.GetImagesForJS(item.NewUrl);
                        foreach (PageUrl imgitem in cssimg)
                        {
                            lbResult.Items.Add("下载图片文件：" + imgitem.NewUrl);
                            lbResult.TopIndex = lbResult.Items.Count - 1;
                            string imageName = ph.DownWebFile(imgitem.NewUrl, rootPath + "/images");
                            content = content.Replace(imgitem.OldUrl, "images/" + imageName);
                            content = content.Replace("\"" + imgitem.OldUrl + "\"", "\"images/" + imageName + "\"");
                            content = content.Replace("'" + imgitem.OldUrl + "'", "'images/" + imageName + "'");
                        }
                        // Derives the file name the way the CSS step does, for example
                        // ".../app.js?v=1" becomes "/javascript/app.js". A segment without ".js"
                        // gets it added.
                        string jsname = "/javascript/" + Path.GetFileName(item.NewUrl.Substring(item.NewUrl.LastIndexOf("/") + 1)).Split('?')[0].Replace(".js", "")+".js";
                        using (StreamWriter sw = new StreamWriter(rootPath + jsname, false, Encoding.UTF8))
                        {
                            lbResult.Items.Add("下载Javascript文件：" + item.NewUrl);
                            lbResult.TopIndex = lbResult.Items.Count - 1;
                            sw.Write(content);
                        }
                        // Script links are also matched in parentheses, and then any bare
                        // occurrences, rather than in quoted forms.
                        html = html.Replace("(" + item.OldUrl + ")", "(" + jsname.Trim('/') + ")");
                        html = html.Replace(item.OldUrl, jsname.Trim('/'));
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }
                }
            }

            #endregion

            #region 下载音乐
            // Music and Flash follow the image step exactly, each with its own subfolder.
            if (mcbMusic.Checked)
            {
                List<PageUrl> musics = ph.GetMusicUrl();
                if (!Directory.Exists(rootPath + "/music"))
                {
                    lbResult.Items.Add("创建路径：" + rootPath + "/music");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/music");
                }
                foreach (PageUrl item in musics)
                {
                    try
                    {
                        lbResult.Items.Add("下载音乐文件：" + item.NewUrl);
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        // DownWebFile returns the local name it saved under, and that name is
                        // written into the HTML.
                        string imageName = ph.DownWebFile(item.NewUrl, rootPath + "/music");
                        html = html.Replace("\"" + item.OldUrl + "\"", "\"music/" + imageName + "\"");
                        html = html.Replace("'" + item.OldUrl + "'", "'music/" + imageName + "'");
                        html = html.Replace(item.OldUrl, "music/" + imageName);
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }
                }
            }
            #endregion

            #region 下载Flash
            if (mcbFlash.Checked)
            {
                List<PageUrl> flashs = ph.GetFlashUrl();
                if (!Directory.Exists(rootPath + "/flash"))
                {
                    lbResult.Items.Add("创建路径：" + rootPath + "/flash");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/flash");
                }
                foreach (PageUrl item in flashs)
                {
                    try
                    {
                        lbResult.Items.Add("下载Flash文件：" + item.NewUrl);
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        string imageName = ph.DownWebFile(item.NewUrl, rootPath + "/flash");
                        html = html.Replace("\"" + item.OldUrl + "\"", "\"flash/" + imageName + "\"");
                        html = html.Replace("'" + item.OldUrl + "'", "'flash/" + imageName + "'");
                        html = html.Replace(item.OldUrl, "flash/" + imageName);
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }
                }
            }
            #endregion

            #region 保存页面

            // The page is written as UTF-8 unless the text "gb2312" appears anywhere in the
            // markup, for example in a meta charset tag. Then GB2312 is used, so the bytes match
            // what the page declares.
            Encoding en = Encoding.UTF8;

            if (html.Contains("gb2312"))
                en = Encoding.GetEncoding("gb2312");
            using (StreamWriter sw = new StreamWriter(rootPath + "/" + ph.oldUrl.Trim('/').Replace("https://", "").Replace("http://", "").Replace("/", "-").Replace(".", "-").Replace("?", "-") + ".html", false, en))
            {
                lbResult.Items.Add("保存页面：" + rootPath + "/" + ph.oldUrl.Trim('/').Replace("https://", "").Replace("http://", "").Replace("/", "-").Replace(".", "-").Replace("?", "-") + ".html");
                lbResult.TopIndex = lbResult.Items.Count - 1;
                // Only the file name is kept, not the folder. DownAllChildPageThead uses it as a
                // relative link, since all pages in one run share rootPath.
                pageFileName = ph.oldUrl.Trim('/').Replace("https://", "").Replace("http://", "").Replace("/", "-").Replace(".", "-").Replace("?", "-") + ".html";
                sw.Write(html);
                newPagePath = ph.oldUrl.Trim('/') + ".html";
            }

            #endregion
            lbResult.Items.Add(ph.rootUrl + "抓取完毕");
            lbResult.TopIndex = lbResult.Items.Count - 1;
            // The button and spinner are reset only when the whole method finishes. An exception
            // outside the per-file try blocks would leave them as they are.
            mbtnGet.Enabled = true;
            myLoding.IsRun = false;
        }

        #endregion

        private void mbtnSelectPath_Click(object sender, EventArgs e)
        {
            // Changes only the text box. rootPath is worked out from it when a download starts.
            if (fbdPath.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = fbdPath.SelectedPath;
            }
        }

        #region 获取子页面

        /// <summary>
        /// Worker-thread step of child mode. It fetches the parent page, collects its links and
        /// shows the selection dialog, passing this form so the dialog can hand back the chosen
        /// pages.
        /// </summary>
        public void GetChildPage()
        {
            PageHelper ph = new PageHelper(parentUrl);
            List<PageUrl> cPageUrl = ph.GetChildPage();
            SelectChildPage childPage = new SelectChildPage(cPageUrl, this);
            childPage.parentUrl = parentUrl;
            // The button and spinner are reset before the dialog opens, because ShowDialog blocks
            // this thread until the user closes it.
            mbtnGet.Enabled = true;
            myLoding.IsRun = false;
            // The modal dialog runs on this worker thread, not the UI thread.
            childPage.ShowDialog();
        }

        #endregion

        #region 下载所有的页面

        /// <summary>
        /// Sets the shared output folder from parentUrl, using the same rule as mbtnGet_Click, then
        /// starts the download on a new thread so the caller returns at once.
        /// </summary>
        public void DownAllChildPage()
        {
            rootPath = txtPath.Text + "/" + parentUrl.Replace("https://", "").Replace("http://", "").Replace("/", "-").Replace("?", "-").Replace(".", "-");
            Thread thread = new Thread(DownAllChildPageThead);
            thread.Start();
        }

        /// <summary>
        /// Downloads every entry of childUrl with DownOnePage, then processes the parent page the
        /// same way. Before saving the parent, it replaces each child's original link with that
        /// child's local file name, so the saved pages link to each other.
        /// </summary>
        public void DownAllChildPageThead()
        {
            lbResult.Items.Clear();
            List<PageUrl> childPagePath = new List<PageUrl>();
            // The children run one after another on this thread. webUrl must be set before each
            // call, and pageFileName read right after it, because both fields are shared with
            // DownOnePage.
            foreach (PageUrl item in childUrl)
            {
                webUrl = item.NewUrl;
                DownOnePage();
                // Pairs the child's local file name with the link text found on the parent page,
                // which is later replaced in the parent's HTML.
                childPagePath.Add(new PageUrl() { NewUrl = pageFileName, OldUrl = item.OldUrl });
            }
            // The parent page is fetched again here, into the same rootPath as its children, so
            // downloads that share a name overwrite files from the child pages.
            PageHelper ph = new PageHelper(parentUrl);
            //将html修改
            string html = ph.htmlDoc.DocumentNode.OuterHtml;

            if (!Directory.Exists(rootPath))
            {
                Directory.CreateDirectory(rootPath);
            }

            #region 下载页面图片

            // The steps from here to the save mirror DownOnePage step for step, with the same
            // rewriting rules. A change to one copy needs the same change in the other.
            if (mcbImage.Checked)
            {
                List<PageUrl> imgs = ph.GetImageUrl();
                if (!Directory.Exists(rootPath + "/images"))
                {
                    lbResult.Items.Add("创建路径：" + rootPath + "/images");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/images");
                }
                foreach (PageUrl item in imgs)
                {
                    try
                    {
                        lbResult.Items.Add("下载图片文件：" + item.NewUrl);
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        string imageName = ph.DownWebFile(item.NewUrl, rootPath + "/images");
                        html = html.Replace("\"" + item.OldUrl + "\"", "\"images/" + imageName + "\"");
                        html = html.Replace("'" + item.OldUrl + "'", "'images/" + imageName + "'");
                        html = html.Replace(item.OldUrl, "images/" + imageName);
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }
                }
            }

            #endregion

            #region 下载Css

            // CSS for the parent, with "../images/" paths inside stylesheets, as in DownOnePage.
            if (mcbCss.Checked)
            {
                if (!Directory.Exists(rootPath + "/css"))
                {
                    lbResult.Items.Add("创建目录：" + rootPath + "/css");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/css");
                }


                List<PageUrl> css = ph.GetCSSUrl();
                foreach (PageUrl item in css)
                {
                    try
                    {
                        string content = ph.DownWebResource(item.NewUrl);
                        //处理CSS中的图片
                        List<PageUrl> cssimg = ph.GetImagesForCSS(item.NewUrl);
                        foreach (PageUrl imgitem in cssimg)
                        {
                            lbResult.Items.Add("下载图片文件：" + imgitem.NewUrl);
                            lbResult.TopIndex = lbResult.Items.Count - 1;
                            string imageName = ph.DownWebFile(imgitem.NewUrl, rootPath + "/images");
                            content = content.Replace(imgitem.OldUrl, "../images/" + imageName);
                            content = content.Replace("\"" + imgitem.OldUrl + "\"", "\"../images/" + imageName + "\"");
                            content = content.Replace("'" + imgitem.OldUrl + "'", "'../images/" + imageName + "'");
                        }
                        string cssname = "/css/" + Path.GetFileName(item.NewUrl.Substring(item.NewUrl.LastIndexOf("/") + 1)).Split('?')[0].Replace(".css", "") + ".css";
                        using (StreamWriter sw = new StreamWriter(rootPath + cssname, false, Encoding.UTF8))
                        {
                            lbResult.Items.Add("下载CSS文件：" + item.NewUrl);
                            lbResult.TopIndex = lbResult.Items.Count - 1;
                            sw.Write(content);
                        }
                        html = html.Replace("\"" + item.OldUrl + "\"", "\"" + cssname.Trim('/') + "\"");
                        html = html.Replace("'" + item.OldUrl + "'", "'" + cssname.Trim('/') + "'");
                        html = html.Replace(item.OldUrl, cssname.Trim('/'));
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }

                }
            }

            #endregion

            #region 下载javascript

            // JavaScript for the parent, with "images/" paths inside scripts and parenthesised
            // links replaced first.
            if (mcbJs.Checked)
            {
                if (!Directory.Exists(rootPath + "/javascript"))
                {
                    lbResult.Items.Add("创建目录：" + rootPath + "/javascript");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/javascript");
                }

                List<PageUrl> js = ph.GetJSUrl();
                foreach (PageUrl item in js)
                {
                    try
                    {
                        string content = ph.DownWebResource(item.NewUrl);
                        //处理JS中的图片
                        List<PageUrl> cssimg = ph.GetImagesForJS(item.NewUrl);
                        foreach (PageUrl imgitem in cssimg)
                        {
                            lbResult.Items.Add("下载图片文件：" + imgitem.NewUrl);
                            lbResult.TopIndex = lbResult.Items.Count - 1;
                            string imageName = ph.DownWebFile(imgitem.NewUrl, rootPath + "/images");
                            content = content.Replace(imgitem.OldUrl, "images/" + imageName);
                            content = content.Replace("\"" + imgitem.OldUrl + "\"", "\"images/" + imageName + "\"");
                            content = content.Replace("'" + imgitem.OldUrl + "'", "'images/" + imageName + "'");
                        }
                        string jsname = "/javascript/" + Path.GetFileName(item.NewUrl.Substring(item.NewUrl.LastIndexOf("/") + 1)).Split('?')[0].Replace(".js", "") + ".js";
                        using (StreamWriter sw = new StreamWriter(rootPath + jsname, false, Encoding.UTF8))
                        {
                            lbResult.Items.Add("下载Javascript文件：" + item.NewUrl);
                            lbResult.TopIndex = lbResult.Items.Count - 1;
                            sw.Write(content);
                        }
                        html = html.Replace("(" + item.OldUrl + ")", "(" + jsname.Trim('/') + ")");
                        html = html.Replace(item.OldUrl, jsname.Trim('/'));
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }
                }
            }

            #endregion

            #region 下载音乐
            // Music for the parent page, saved under rootPath/music.
            if (mcbMusic.Checked)
            {
                List<PageUrl> musics = ph.GetMusicUrl();
                if (!Directory.Exists(rootPath + "/music"))
                {
                    lbResult.Items.Add("创建路径：" + rootPath + "/music");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/music");
                }
                foreach (PageUrl item in musics)
                {
                    try
                    {
                        lbResult.Items.Add("下载音乐文件：" + item.NewUrl);
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        string imageName = ph.DownWebFile(item.NewUrl, rootPath + "/music");
                        html = html.Replace("\"" + item.OldUrl + "\"", "\"music/" + imageName + "\"");
                        html = html.Replace("'" + item.OldUrl + "'", "'music/" + imageName + "'");
                        html = html.Replace(item.OldUrl, "music/" + imageName);
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }
                }
            }
            #endregion

            #region 下载Flash
            // Flash for the parent page, saved under rootPath/flash.
            if (mcbFlash.Checked)
            {
                List<PageUrl> flashs = ph.GetFlashUrl();
                if (!Directory.Exists(rootPath + "/flash"))
                {
                    lbResult.Items.Add("创建路径：" + rootPath + "/flash");
                    lbResult.TopIndex = lbResult.Items.Count - 1;
                    Directory.CreateDirectory(rootPath + "/flash");
                }
                foreach (PageUrl item in flashs)
                {
                    try
                    {
                        lbResult.Items.Add("下载Flash文件：" + item.NewUrl);
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        string imageName = ph.DownWebFile(item.NewUrl, rootPath + "/flash");
                        html = html.Replace("\"" + item.OldUrl + "\"", "\"flash/" + imageName + "\"");
                        html = html.Replace("'" + item.OldUrl + "'", "'flash/" + imageName + "'");
                        html = html.Replace(item.OldUrl, "flash/" + imageName);
                    }
                    catch (Exception)
                    {
                        lbResult.Items.Add("下载失败，请手动下载");
                        lbResult.TopIndex = lbResult.Items.Count - 1;
                        continue;
                    }
                }
            }
            #endregion

            #region 保存页面

            // Same encoding rule as DownOnePage: GB2312 when the markup mentions "gb2312",
            // otherwise UTF-8.
            Encoding en = Encoding.UTF8;

            if (html.Contains("gb2312"))
                en = Encoding.GetEncoding("gb2312");
            using (StreamWriter sw = new StreamWriter(rootPath + "/" + ph.oldUrl.Trim('/').Replace("https://", "").Replace("http://", "").Replace("/", "-").Replace(".", "-").Replace("?", "-") + ".html", false, en))
            {
                lbResult.Items.Add("保存页面：" + rootPath + "/" + ph.oldUrl.Trim('/').Replace("https://", "").Replace("http://", "").Replace("/", "-").Replace(".", "-").Replace("?", "-") + ".html");
                lbResult.TopIndex = lbResult.Items.Count - 1;

                //修改html中的子页面
                foreach (PageUrl item in childPagePath)
                {
                    if (item.OldUrl.Length == 1)   //去掉类似 < `这样的抓取错误
                        continue;
                    // A plain substring replace of every occurrence, run after the resource links
                    // were rewritten, so it also touches any matching text inside those rewritten
                    // paths.
                    html = html.Replace(item.OldUrl, item.NewUrl);
                }

                sw.Write(html);
            }

            #endregion
            lbResult.Items.Add(ph.rootUrl + "抓取完毕");
            lbResult.TopIndex = lbResult.Items.Count - 1;
            mbtnGet.Enabled = true;
            myLoding.IsRun = false;
        }

        #endregion

        #region 单页图片抓取

        /// <summary>
        /// Validates the address with the same pattern as mbtnGet_Click, but without the null
        /// guard, then collects the page's images on a thread.
        /// </summary>
        private void mtbImageGet_Click(object sender, EventArgs e)
        {
            #region 验证网址
            if (mtxtUrlImage.Text == "")
            {
                MessageBox.Show("请输入网址，以'Http://'开头");
                return;
            }
            Regex r = new Regex(@"(http://)?[a-zA-Z0-9\./\?&=-]+");
            if (!r.IsMatch(mtxtUrlImage.Text))
            {
                MessageBox.Show("请输入正确的网址，网址必须以'Http:'//开头");
                return;
            }

            #endregion
            Thread thread = new Thread(GetImages);
            thread.Start();
        }


        /// <summary>
        /// Gathers every image address on the page at mtxtUrlImage: page images, then those
        /// referenced by each stylesheet, then by each script. It shows one tile per address with
        /// preview and download buttons.
        /// </summary>
        public void GetImages()
        {
            // When started from the worker thread, it calls itself again through Invoke, which
            // blocks that thread. Everything below, the page fetch included, therefore runs on the
            // UI thread.
            if (InvokeRequired)
            {
                MethodInvoker inv = new MethodInvoker(() =>
                {
                    GetImages();
                });
                Invoke(inv);
                return;
            }

            flpImages.Controls.Clear();
            mtbImageGet.Enabled = false;
            myLodingImages.IsRun = true;

            PageHelper ph = new PageHelper(mtxtUrlImage.Text);
            // Duplicates are kept, so an image referenced both on the page and in a stylesheet
            // gets two tiles.
            List<PageUrl> imgList = new List<PageUrl>();

            //获取页面上的图片
            imgList.AddRange(ph.GetImageUrl());

            //获取Css文件里面的图片
            List<PageUrl> cssList = ph.GetCSSUrl();
            // Each stylesheet URL is scanned for image references as well.
            foreach (PageUrl item in cssList)
            {
                List<PageUrl> cssimg = ph.GetImagesForCSS(item.NewUrl);
                foreach (PageUrl img in cssimg)
                {
                    imgList.Add(img);
                }
            }

            //获取Js文件里面的图片
            List<PageUrl> jsList = ph.GetJSUrl();
            // Each script URL is scanned for image references as well.
            foreach (PageUrl item in jsList)
            {
                List<PageUrl> jsimg = ph.GetImagesForJS(item.NewUrl);
                foreach (PageUrl img in jsimg)
                {
                    imgList.Add(img);
                }
            }

            // Each tile is 183 by 200: the picture fills the top 170 pixels, and the two buttons
            // sit at y 173.
            foreach (PageUrl item in imgList)
            {
                Panel panle = new Panel();
                panle.Width = 183;
                panle.Height = 200;
                panle.BorderStyle = BorderStyle.FixedSingle;

                PictureBox picture = new PictureBox();
                // The PictureBox loads the address itself.
                picture.ImageLocation = item.NewUrl;
                picture.Width = 183;
                picture.Height = 170;
                picture.SizeMode = PictureBoxSizeMode.Zoom;
                picture.Top = 0;
                panle.Controls.Add(picture);

                MetroButton ShowImagebtn = new MetroButton();
                ShowImagebtn.Width = 80;
                ShowImagebtn.Height = 25;
                ShowImagebtn.Top = 173;
                ShowImagebtn.Left = 5;
                ShowImagebtn.Text = "预览";
                ShowImagebtn.Click += delegate(object click_sender, EventArgs click_e)
                {
                    // Preview hands the address to explorer.exe, which opens it with the default
                    // handler. Addresses that IsWebUrl rejects are ignored.
                    if (IsWebUrl(item.NewUrl))
                        Process.Start("explorer.exe", item.NewUrl);
                };
                panle.Controls.Add(ShowImagebtn);

                MetroButton btn = new MetroButton();
                btn.Width = 80;
                btn.Height = 25;
                btn.Top = 173;
                btn.Left = 85;
                btn.Text = "下载";
                panle.Controls.Add(btn);
                btn.Click += delegate(object click_sender, EventArgs click_e)
                {
                    string imageName = item.NewUrl.IndexOf("?") > 0 ? item.NewUrl.Substring(0, item.NewUrl.IndexOf("?")) : item.NewUrl;
                    imageName = imageName.IndexOf("/") > 0 ? imageName.Substring(imageName.LastIndexOf("/") + 1) : imageName;
                    imageName = imageName.IndexOf("http://") > 0 ? imageName.Replace("http://", "") : imageName;
                    SaveFileDialog fbd = new SaveFileDialog();
                    fbd.FileName = imageName;
                    DialogResult result = fbd.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        try
                        {
                            // The download runs on the UI thread, and any failure is reported only
                            // as a generic message.
                            WebClient client = new WebClient();
                            client.DownloadFile(item.NewUrl, fbd.FileName);
                            MessageBox.Show("下载成功！文件保存在：" + fbd.FileName);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("下载失败！");
                        }
                    }

                };
                flpImages.Controls.Add(panle);
            }
            // Reset here because the method ran wholly on the UI thread; the tiles appear only
            // after every address has been collected.
            mtbImageGet.Enabled = true;
            myLodingImages.IsRun = false;
        }

        #endregion


        #region 模版库

        private void tabPage3_Enter(object sender, EventArgs e)
        {
            // The catalogue's first page is shown once, on the first visit; after that the tab
            // keeps whatever page or search it shows.
            if (flpTems.Controls.Count > 0)
                return;
            // The first page is fetched on the UI thread. The thread started next only marshals
            // FillTemplatItem back, so the tab waits for that request.
            TemplatLiaHelper t = new TemplatLiaHelper();
            tems = t.GetTemplate(1);
            Thread thead = new Thread(FillTemplatItem);
            thead.Start();
        }

        /// <summary>
        /// Rebuilds the template grid from tems and updates the paging buttons. Callers must assign
        /// tems before starting it.
        /// </summary>
        public void FillTemplatItem()
        {
            // BeginInvoke queues the call on the UI thread and returns without waiting, so the
            // starting thread ends at once.
            if (InvokeRequired)
            {
                flpTems.BeginInvoke((MethodInvoker)delegate
                    {
                        FillTemplatItem();
                    });
                return;
            }

            // On an empty result the old tiles and paging state stay as they were, and only a
            // message appears.
            if (tems.TemplatList.Count == 0)
            {
                MessageBox.Show("没有符合条件的模板");
                return;
            }

            TemplatLiaHelper tpHelper = new TemplatLiaHelper();
            flpTems.Controls.Clear();
            foreach (Templat temp in tems.TemplatList)
            {
                // Entries whose address is empty or only "/" are skipped.
                if (temp.Url == "" || temp.Url == "/")
                    continue;
                // Each tile's details come from a separate request for that template's page, run
                // one after another on the UI thread, so a page of n templates costs n extra
                // requests.
                Templat tem = tpHelper.GetTemplat(temp.Url);
                Panel panle = new Panel();
                panle.Width = 183;
                panle.Height = 200;
                panle.BorderStyle = BorderStyle.FixedSingle;

                PictureBox picture = new PictureBox();
                picture.ImageLocation = tem.ImageUrl;
                picture.Width = 183;
                picture.Height = 150;
                picture.SizeMode = PictureBoxSizeMode.Zoom;
                picture.Top = 0;
                panle.Controls.Add(picture);

                Label lblTitle = new Label();
                lblTitle.Text = tem.Title;
                lblTitle.Top = 153;
                lblTitle.Left = 10;
                lblTitle.Height = 18;
                lblTitle.Width = 180;
                panle.Controls.Add(lblTitle);

                MetroButton btnShow = new MetroButton();
                btnShow.Width = 80;
                btnShow.Height = 25;
                btnShow.Top = 173;
                btnShow.Left = 5;
                btnShow.Text = "预览";
                // Opens the template's demo address only if it is an absolute http or https URL.
                btnShow.Click += delegate(object click_sender, EventArgs click_e)
                {
                    if (IsWebUrl(tem.DemonstrationUrl))
                        Process.Start("explorer.exe", tem.DemonstrationUrl);
                };
                panle.Controls.Add(btnShow);

                MetroButton btnDown = new MetroButton();
                btnDown.Width = 80;
                btnDown.Height = 25;
                btnDown.Top = 173;
                btnDown.Left = 85;
                btnDown.Text = "下载";
                panle.Controls.Add(btnDown);
                // Builds a suggested file name the same way as the image download does, then saves
                // the template archive to the chosen path.
                btnDown.Click += delegate(object click_sender, EventArgs click_e)
                {
                    string imageName = tem.DownUrl.IndexOf("?") > 0 ? tem.DownUrl.Substring(0, tem.DownUrl.IndexOf("?")) : tem.DownUrl;
                    imageName = imageName.IndexOf("/") > 0 ? imageName.Substring(imageName.LastIndexOf("/") + 1) : imageName;
                    imageName = imageName.IndexOf("http://") > 0 ? imageName.Replace("http://", "") : imageName;
                    SaveFileDialog fbd = new SaveFileDialog();
                    fbd.FileName = imageName;
                    DialogResult result = fbd.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        try
                        {
                            WebClient client = new WebClient();
                            client.DownloadFile(tem.DownUrl, fbd.FileName);
                            MessageBox.Show("下载成功！文件保存在：" + fbd.FileName);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("下载失败！");
                        }
                    }
                };
                flpTems.Controls.Add(panle);

                // The page state is set inside the loop, with the same values on each pass. If
                // every entry is skipped, pindex and the buttons keep their old values.
                pindex = tems.index;
                totalPageCount = tems.TotalIndex;
                mbtnPreviousPage.Enabled = true;
                mbtnNextPage.Enabled = true;
                // The ends of the range disable one button each. For example, page 1 of 3 disables
                // only Previous, and page 1 of 1 disables both.
                if (pindex == 1)
                    mbtnPreviousPage.Enabled = false;
                if (pindex == totalPageCount)
                    mbtnNextPage.Enabled = false;
            }
        }

        /// <summary>
        /// Fetches page pindex-1, within the search results if a keyword is set. The button is
        /// disabled on page 1, so the index stays at 1 or above.
        /// </summary>
        private void mbtnPreviousPage_Click(object sender, EventArgs e)
        {
            TemplatLiaHelper t = new TemplatLiaHelper();
            // Once a search has set key, paging stays within that search; key is never cleared.
            if (key != "")
            {
                tems = t.GetTemplate(pindex - 1, key);

            }
            else
            {
                tems = t.GetTemplate(pindex - 1);
            }
            Thread thead = new Thread(FillTemplatItem);
            thead.Start();
        }

        /// <summary>
        /// Fetches page pindex+1 the same way. The button is disabled on the last page.
        /// </summary>
        private void mbtnNextPage_Click(object sender, EventArgs e)
        {
            TemplatLiaHelper t = new TemplatLiaHelper();
            if (key != "")
            {
                tems = t.GetTemplate(pindex + 1, key);

            }
            else
            {
                tems = t.GetTemplate(pindex + 1);
            }
            Thread thead = new Thread(FillTemplatItem);
            thead.Start();
        }
        /// <summary>
        /// Current template page and page count, as reported by the last filled result.
        /// </summary>
        private int pindex = 1;
        private int totalPageCount = 1;
        /// <summary>
        /// Search keyword for templates. An empty value means the unfiltered catalogue.
        /// </summary>
        private string key = "";
        /// <summary>
        /// Result waiting to be shown. Each caller fetches it on the UI thread, then starts
        /// FillTemplatItem to render it.
        /// </summary>
        private Templats tems = new Templats();
        /// <summary>
        /// Starts a new keyword search at page 1. The check uses the trimmed text, but key keeps
        /// the text as typed.
        /// </summary>
        private void mbtnSearch_Click(object sender, EventArgs e)
        {
            if (mtxtKey.Text.Trim() == "")
            {
                MessageBox.Show("请输入关键字");
                return;
            }
            key = mtxtKey.Text;
            TemplatLiaHelper t = new TemplatLiaHelper();
            tems = t.GetTemplate(1, key);
            Thread thead = new Thread(FillTemplatItem);
            thead.Start();
        }

        #endregion

        #region 图片库

        /// <summary>
        /// Rebuilds the image grid from images and updates the paging buttons, following the
        /// template grid's pattern. Callers must assign images first.
        /// </summary>
        public void FillImages()
        {
            // Re-runs itself on the UI thread through Invoke, which blocks the starting thread
            // until the grid is built.
            if (InvokeRequired)
            {
                MethodInvoker inv = new MethodInvoker(() =>
                {
                    FillImages();
                });
                Invoke(inv);
                return;
            }

            // On an empty result the old tiles and paging state are left as they were.
            if (images.pageUrl.Count == 0)
            {
                MessageBox.Show("没有符合条件的图片");
                return;
            }

            ImageHelper imgHelper = new ImageHelper();
            flpImage.Controls.Clear();
            foreach (string item in images.pageUrl)
            {
                // Entries that are empty or only "/" are skipped.
                if (item == "" || item == "/")
                    continue;
                // Fetches the details of each image one at a time on the UI thread: picture,
                // title, format, pixel size and file size.
                HttpHelper.Image image = imgHelper.GetImage(item);

                // The tiles are 230 high, 30 more than the template tiles, to fit the description
                // line; the buttons move down to y 203.
                Panel panle = new Panel();
                panle.Width = 183;
                panle.Height = 230;
                panle.BorderStyle = BorderStyle.FixedSingle;

                PictureBox picture = new PictureBox();
                picture.ImageLocation = image.imageUrl;
                picture.Width = 183;
                picture.Height = 150;
                picture.SizeMode = PictureBoxSizeMode.Zoom;
                picture.Top = 0;
                panle.Controls.Add(picture);

                Label lblTitle = new Label();
                lblTitle.Text = image.title;
                lblTitle.Top = 153;
                lblTitle.Left = 10;
                lblTitle.Height = 18;
                lblTitle.Width = 180;
                panle.Controls.Add(lblTitle);

                Label lblDesc = new Label();
                lblDesc.Text = "格式：" + image.ex + "  像素：" + image.pixel + "  大小：" + image.size;
                lblDesc.Top = 173;
                lblDesc.Left = 10;
                lblDesc.Height = 30;
                lblDesc.Width = 180;
                panle.Controls.Add(lblDesc);

                MetroButton btnShow = new MetroButton();
                btnShow.Width = 80;
                btnShow.Height = 25;
                btnShow.Top = 203;
                btnShow.Left = 5;
                btnShow.Text = "预览";
                // Preview and Download both open the same address, a fixed site prefix joined with
                // downUrl, in explorer.exe. Neither one saves a file itself.
                btnShow.Click += delegate(object click_sender, EventArgs click_e)
                {
                    Process.Start("explorer.exe", "http://www.tupian114.com/" + image.downUrl);

                };
                panle.Controls.Add(btnShow);

                MetroButton btnDown = new MetroButton();
                btnDown.Width = 80;
                btnDown.Height = 25;
                btnDown.Top = 203;
                btnDown.Left = 85;
                btnDown.Text = "下载";
                panle.Controls.Add(btnDown);
                btnDown.Click += delegate(object click_sender, EventArgs click_e)
                {
                    Process.Start("explorer.exe", "http://www.tupian114.com/" + image.downUrl);

                };
                flpImage.Controls.Add(panle);

                // Paging state is updated per tile with the same values, as in FillTemplatItem.
                imageIndex = images.index;
                imageTotalPage = images.totalPage;
                mbtnImagePreviousPage.Enabled = true;
                mbtnImageNextPage.Enabled = true;
                if (imageIndex == 1)
                    mbtnImagePreviousPage.Enabled = false;
                if (imageIndex == imageTotalPage)
                    mbtnImageNextPage.Enabled = false;
            }
        }

        /// <summary>
        /// Current image page and page count, as reported by the last result.
        /// </summary>
        private int imageIndex = 1;
        private int imageTotalPage = 1;
        /// <summary>
        /// Keyword sent with every image request. The paging buttons start disabled in the designer
        /// and are enabled only by FillImages, so a search sets this before any paging.
        /// </summary>
        private string imageKey = "";
        /// <summary>
        /// Result waiting to be shown. It is assigned before FillImages runs.
        /// </summary>
        private Images images = new Images();

        /// <summary>
        /// Starts a keyword search at page 1. Unlike the template tab, an image search always needs
        /// a keyword.
        /// </summary>
        private void mbtnImageSearch_Click(object sender, EventArgs e)
        {
            if (mtxtImageKey.Text.Trim() == "")
            {
                MessageBox.Show("请输入关键字");
                return;
            }
            imageKey = mtxtImageKey.Text;
            ImageHelper imageHelper = new ImageHelper();
            images = imageHelper.GetImages(1, imageKey);
            Thread thead = new Thread(FillImages);
            thead.Start();
        }

        /// <summary>
        /// Fetches page imageIndex-1 for the current keyword; the button is disabled on page 1.
        /// </summary>
        private void mbtnImagePreviousPage_Click(object sender, EventArgs e)
        {
            ImageHelper imageHelper = new ImageHelper();
            images = imageHelper.GetImages(imageIndex - 1, imageKey);
            Thread thead = new Thread(FillImages);
            thead.Start();
        }

        /// <summary>
        /// Fetches page imageIndex+1; the button is disabled on the last page.
        /// </summary>
        private void mbtnImageNextPage_Click(object sender, EventArgs e)
        {
            ImageHelper imageHelper = new ImageHelper();
            images = imageHelper.GetImages(imageIndex + 1, imageKey);
            Thread thead = new Thread(FillImages);
            thead.Start();
        }

        #endregion

        #region Click

        /// <summary>
        /// Passing true means the user also gets a reply when no update exists.
        /// </summary>
        private void llbCheckUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CheckUpdate(true);
        }

        /// <summary>
        /// Opens the message form modally, so this window waits until it is closed.
        /// </summary>
        private void llbMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddMessage message = new AddMessage();
            message.ShowDialog();
        }

        #endregion

        /// <summary>
        /// Asks before quitting.
        /// </summary>
        private void metroButtonClose1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定退出吗？", "退出提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Environment.Exit ends the process at once, background threads and running
                // downloads included.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Minimizes the window.
        /// </summary>
        private void metroButtonMin1_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Shows fixed contact text in a message box.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("QQ:123456789 邮箱：author@mail.example");
        }


    }
}
