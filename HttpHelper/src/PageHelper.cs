/*
 * Downloads one web page and collects the addresses of the resources and links it refers to, so a
 * caller can save them locally and point the page at the copies. The constructor adds a scheme if
 * needed, downloads and parses the page into htmlDoc, and derives pageUrl, rootUrl and domainName
 * from the address. Every Get method then reads htmlDoc, or a downloaded stylesheet or script, and
 * resolves relative paths against those fields into PageUrl pairs of original text and absolute
 * URL. DownWebFile saves one such URL under a folder and returns the local name, with
 * IsInsideFolder guarding the target path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HtmlAgilityPack;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
namespace HttpHelper
{
    public class PageHelper
    {
        public string pageUrl;
        public string rootUrl;
        /// <summary>
        /// Host without scheme or path, taken from pageUrl; a port stays attached, as in
        /// a.com:8080.
        /// </summary>
        public string domainName;
        /// <summary>
        /// Filled once by the constructor and read by every Get method; nothing reloads it.
        /// </summary>
        public HtmlDocument htmlDoc = new HtmlDocument();
        /// <summary>
        /// The address actually downloaded, after any scheme was added.
        /// </summary>
        public string oldUrl;

        /// <summary>
        /// The page is downloaded and parsed here, so construction does network I/O and can throw.
        /// </summary>
        public PageHelper(string url)
        {
            if (url.IndexOf("http://") < 0 && url.IndexOf("https://") < 0)
            {

                url = "http://" + url;
            }
            oldUrl = url;
            // The download comes before the URL parts are derived, so a failed request throws with
            // only oldUrl set.
            htmlDoc.LoadHtml(DownWebResource(url));
            // The host starts after the scheme's "//"; an address with no slash after it has no
            // path.
            int hostStart = url.IndexOf("//") + 2;
            if (url.LastIndexOf("/") < hostStart)
            {
                pageUrl = url + "/";
            }
            else
            {
                // pageUrl is the directory of the page with its trailing slash, and relative links
                // are appended to it.
                pageUrl = url.Substring(0, url.LastIndexOf("/") + 1);
            }
            if (url.LastIndexOf("/") < hostStart)
            {
                // With no path the address is already scheme plus host; its missing trailing slash
                // is added below.
                rootUrl = url;
            }
            else
            {
                // rootUrl is scheme plus host with a slash, and links starting with "/" are
                // appended to it.
                rootUrl = url.Substring(0, url.IndexOf("/", hostStart) + 1);
            }
            // Only the no-path branch can arrive here without a trailing slash, since the other
            // one cuts just after a slash.
            rootUrl = rootUrl.Substring(rootUrl.Length - 1, 1) == "/" ? rootUrl : rootUrl + "/";
            domainName = pageUrl.Replace("https://", "").Replace("http://", "");
            if (domainName.IndexOf("/") > 0)
                domainName = domainName.Substring(0, domainName.IndexOf("/"));
        }

        /// <summary>
        /// Always decodes as UTF-8, whatever charset the page declares.
        /// </summary>
        public string DownWebResource(string url)
        {
            // The using block disposes the client after each download; a failed request throws to
            // the caller.
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                return wc.DownloadString(url);
            }
        }

        /// <summary>
        /// Each result pairs the link as written in the page (OldUrl) with an absolute URL
        /// (NewUrl), so the caller can replace one with the other.
        /// </summary>
        public List<PageUrl> GetImageUrl()
        {
            // SelectNodes gives null, not an empty collection, when nothing matches, which is why
            // the null check guards the loop.
            HtmlNodeCollection list = htmlDoc.DocumentNode.SelectNodes("//img[@src]");
            List<PageUrl> uris = new List<PageUrl>();
            if (list != null)
            {
                foreach (HtmlNode node in list)
                {
                    PageUrl o = new PageUrl();
                    string uri = node.Attributes["src"].Value;
                    if (uri == "")
                        continue;
                    // OldUrl keeps the attribute text exactly as written, before any rewriting, so
                    // it can be found again in the markup.
                    o.OldUrl = uri;
                    // Protocol-relative addresses always get http, whatever the page's own scheme.
                    if (uri.StartsWith("//"))
                    {
                        uri = "http://" + uri.Substring(2);
                    }
                    if (uri.IndexOf("http://") < 0 && uri.IndexOf("https://") < 0)
                    {
                        if (uri.Substring(0, 1) == "/")
                        {
                            uri = rootUrl + uri.Substring(1, uri.Length - 1);
                        }
                        else
                        {
                            uri = pageUrl + uri;
                        }
                    }
                    o.NewUrl = uri;
                    uris.Add(o);
                }
            }
            // Also picks up parenthesised paths such as inline CSS url(...). The bracket is a
            // character class, and the optional extension groups let other endings match too, so
            // the check below filters them.
            Regex regex = new Regex(@"\([http://]?[a-zA-Z0-9.\/\-_]+\.(png)?(jpg)?(gif)?(bmp)?\)");
            // The scan covers the whole serialized document, so an image already listed from an
            // img src is added again if it also appears in parentheses.
            MatchCollection mc = regex.Matches(htmlDoc.DocumentNode.OuterHtml);
            for (var i = 0; i < mc.Count; i++)
            {
                if (mc[i].Value.IndexOf(".png") < 0 && mc[i].Value.IndexOf(".jpg") < 0 && mc[i].Value.IndexOf(".gif") < 0 && mc[i].Value.IndexOf(".bmp") < 0)
                {
                    continue;
                }
                PageUrl o = new PageUrl();
                string uri = mc[i].Value;
                // Drops the surrounding parentheses.
                uri = uri.Substring(1, uri.Length - 2);
                o.OldUrl = uri;
                if (uri.StartsWith("//"))
                {
                    uri = "http://" + uri.Substring(2);
                }
                if (uri.IndexOf("http://") < 0)
                {
                    if (uri.Substring(0, 1) == "/")
                    {
                        uri = rootUrl + uri.Substring(1);
                    }
                    else
                    {
                        uri = pageUrl + uri;
                    }
                }
                o.NewUrl = uri;
                uris.Add(o);
            }

            return uris;
        }

        public List<PageUrl> GetJSUrl()
        {
            HtmlNodeCollection list = htmlDoc.DocumentNode.SelectNodes("//script[@src]");
            List<PageUrl> uris = new List<PageUrl>();
            if (list == null)
                return uris;
            foreach (HtmlNode node in list)
            {
                PageUrl o = new PageUrl();
                string uri = node.Attributes["src"].Value;
                if (uri == "")
                    continue;
                o.OldUrl = uri;
                if (uri.StartsWith("//"))
                {
                    uri = "http://" + uri.Substring(2);
                }
                if (uri.IndexOf("http://") < 0 && uri.IndexOf("https://") < 0)
                {
                    if (uri.Substring(0, 1) == "/")
                    {
                        uri = rootUrl + uri.Substring(1, uri.Length - 1);
                    }
                    else
                    {
                        uri = pageUrl + uri;
                    }
                }
                o.NewUrl = uri;
                uris.Add(o);
            }
            return uris;
        }

        /// <summary>
        /// Every link element with an href is listed, whatever its rel, so icons and other links
        /// come back alongside stylesheets.
        /// </summary>
        public List<PageUrl> GetCSSUrl()
        {
            HtmlNodeCollection list = htmlDoc.DocumentNode.SelectNodes("//link[@href]");
            List<PageUrl> uris = new List<PageUrl>();
            if (list == null)
                return uris;
            foreach (HtmlNode node in list)
            {
                PageUrl o = new PageUrl();
                string uri = node.Attributes["href"].Value;
                if (uri == "")
                    continue;
                o.OldUrl = uri;
                if (uri.StartsWith("//"))
                {
                    uri = "http://" + uri.Substring(2);
                }
                if (uri.IndexOf("http://") < 0 && uri.IndexOf("https://") < 0)
                {
                    if (uri.Substring(0, 1) == "/")
                    {
                        uri = rootUrl + uri.Substring(1, uri.Length - 1);
                    }
                    else
                    {
                        uri = pageUrl + uri;
                    }
                }
                o.NewUrl = uri;
                uris.Add(o);
            }
            return uris;
        }

        public List<PageUrl> GetMusicUrl()
        {
            HtmlNodeCollection list = htmlDoc.DocumentNode.SelectNodes("//bgsound[@src]");
            List<PageUrl> uris = new List<PageUrl>();
            if (list == null)
                return uris;
            foreach (HtmlNode node in list)
            {
                PageUrl o = new PageUrl();
                string uri = node.Attributes["src"].Value;
                if (uri == "")
                    continue;
                o.OldUrl = uri;
                if (uri.StartsWith("//"))
                {
                    uri = "http://" + uri.Substring(2);
                }
                if (uri.IndexOf("http://") < 0 && uri.IndexOf("https://") < 0)
                {
                    if (uri.Substring(0, 1) == "/")
                    {
                        uri = rootUrl + uri.Substring(1, uri.Length - 1);
                    }
                    else
                    {
                        uri = pageUrl + uri;
                    }
                }
                o.NewUrl = uri;
                uris.Add(o);
            }
            return uris;
        }

        /// <summary>
        /// Three node sets feed one list, so a movie named by both an embed and a param is listed
        /// twice.
        /// </summary>
        public List<PageUrl> GetFlashUrl()
        {
            // These nodes are read for "src", not "value"; a PARAM without src throws.
            HtmlNodeCollection list = htmlDoc.DocumentNode.SelectNodes("//PARAM[@value]");
            List<PageUrl> uris = new List<PageUrl>();
            if (list != null)
            {
                foreach (HtmlNode node in list)
                {
                    PageUrl o = new PageUrl();
                    string uri = node.Attributes["src"].Value;
                    if (uri == "")
                        continue;
                    o.OldUrl = uri;
                    // Substring(0, 2) throws on a one-character src, where StartsWith in the other
                    // methods does not.
                    if (uri.Substring(0, 2) == "//")
                    {
                        uri = "http://" + uri.Substring(2);
                    }
                    if (uri.IndexOf("http://") < 0)
                    {
                        if (uri.Substring(0, 1) == "/")
                        {
                            uri = rootUrl + uri.Substring(1, uri.Length - 1);
                        }
                        else
                        {
                            uri = pageUrl + uri;
                        }
                    }
                    o.NewUrl = uri;
                    uris.Add(o);
                }
            }

            list = htmlDoc.DocumentNode.SelectNodes("//embed[@src]");
            if (list != null)
            {
                foreach (HtmlNode node in list)
                {
                    PageUrl o = new PageUrl();
                    string uri = node.Attributes["src"].Value;
                    // Embed sources are not checked for being empty, so an empty src throws at
                    // Substring(0, 1) below.
                    o.OldUrl = uri;
                    if (uri.IndexOf("http://") < 0 && uri.IndexOf("https://") < 0)
                    {
                        if (uri.Substring(0, 1) == "/")
                        {
                            uri = rootUrl + uri.Substring(1, uri.Length - 1);
                        }
                        else
                        {
                            uri = pageUrl + uri;
                        }
                    }
                    o.NewUrl = uri;
                    uris.Add(o);
                }
            }

            // Only params whose value contains ".swf" are kept.
            list = htmlDoc.DocumentNode.SelectNodes("//param[@value]");
            if (list != null)
            {
                foreach (HtmlNode node in list)
                {
                    PageUrl o = new PageUrl();
                    string uri = node.Attributes["value"].Value;
                    // OldUrl is set before the .swf filter, but entries that fail it are never
                    // added.
                    o.OldUrl = uri;
                    if (uri.IndexOf(".swf") < 0)
                    {
                        continue;
                    }
                    if (uri.IndexOf("http://") < 0 && uri.IndexOf("https://") < 0)
                    {
                        if (uri.Substring(0, 1) == "/")
                        {
                            uri = rootUrl + uri.Substring(1, uri.Length - 1);
                        }
                        else
                        {
                            uri = pageUrl + uri;
                        }
                    }
                    o.NewUrl = uri;
                    uris.Add(o);
                }
            }
            return uris;
        }

        /// <summary>
        /// Relative image paths inside a stylesheet resolve against the stylesheet's directory, not
        /// the page's.
        /// </summary>
        public List<PageUrl> GetImagesForCSS(string cssUrl)
        {
            List<PageUrl> images = new List<PageUrl>();
            string cssDir = cssUrl.Substring(0, cssUrl.LastIndexOf("/") + 1);
            string css = DownWebResource(cssUrl);
            Regex regex = new Regex(@"\([http://]?[a-zA-Z0-9.\/\-_]+\.(png)?(jpg)?(gif)?(bmp)?\)");
            // Quoted url('...') values do not match, since a quote fits neither class after the
            // opening parenthesis.
            MatchCollection mc = regex.Matches(css);
            for (var i = 0; i < mc.Count; i++)
            {
                if (mc[i].Value.IndexOf(".png") < 0 && mc[i].Value.IndexOf(".jpg") < 0 && mc[i].Value.IndexOf(".gif") < 0 && mc[i].Value.IndexOf(".bmp") < 0)
                {
                    continue;
                }
                PageUrl o = new PageUrl();
                string uri = mc[i].Value;
                uri = uri.Substring(1, uri.Length - 2);
                o.OldUrl = uri;
                // The shortest match leaves at least two characters inside the parentheses, so
                // this Substring cannot run past the end.
                if (uri.Substring(0, 2) == "//")
                {
                    uri = "http://" + uri.Substring(2);
                }
                if (uri.IndexOf("http://") < 0)
                {
                    if (uri.Substring(0, 1) == "/")
                    {
                        // Root-relative paths use the page's rootUrl, so they point at the page's
                        // host even when the stylesheet comes from another one.
                        uri = rootUrl + uri.Substring(1);
                    }
                    else
                    {
                        uri = cssDir + uri;
                    }
                }
                o.NewUrl = uri;
                images.Add(o);
            }
            return images;
        }


        /// <summary>
        /// Scans a downloaded script twice, for double- then single-quoted image paths, and returns
        /// both sets in one list with no duplicates removed.
        /// </summary>
        public List<PageUrl> GetImagesForJS(string jsUrl)
        {
            List<PageUrl> images = new List<PageUrl>();
            string jsDir = jsUrl.Substring(0, jsUrl.LastIndexOf("/") + 1);
            string js = DownWebResource(jsUrl);
            // Matches only double-quoted paths; the quotes are then stripped.
            Regex regex = new Regex(@"""[http://]?[a-zA-Z0-9./\-_]+\.(png)?(jpg)?(gif)?(bmp)?""");
            MatchCollection mc = regex.Matches(js);
            for (var i = 0; i < mc.Count; i++)
            {
                // The double-quoted pattern also matches paths with no image ending, so they are
                // dropped here; the single-quoted pattern below requires an ending and needs no
                // check.
                if (mc[i].Value.IndexOf(".png") < 0 && mc[i].Value.IndexOf(".jpg") < 0 && mc[i].Value.IndexOf(".gif") < 0 && mc[i].Value.IndexOf(".bmp") < 0)
                {
                    continue;
                }
                PageUrl o = new PageUrl();
                string uri = mc[i].Value;
                uri = uri.Substring(1, uri.Length - 2);
                o.OldUrl = uri;
                if (uri.Substring(0, 2) == "//")
                {
                    uri = "http://" + uri.Substring(2);
                }
                if (uri.IndexOf("http://") < 0)
                {
                    if (uri.Substring(0, 1) == "/")
                    {
                        uri = rootUrl + uri.Substring(1);
                    }
                    else
                    {
                        // Unlike GetImagesForCSS, relative paths in scripts resolve against the
                        // page directory.
                        uri = pageUrl + uri;
                    }
                }
                o.NewUrl = uri;
                images.Add(o);
            }
            // Single-quoted paths anywhere in the script, ending in one of the image types.
            regex = new Regex(@"'[http://]?[a-zA-Z0-9./\-_]+\.(png|jpg|gif|bmp)'");
            mc = regex.Matches(js);
            for (var i = 0; i < mc.Count; i++)
            {
                PageUrl o = new PageUrl();
                string uri = mc[i].Value;
                uri = uri.Substring(1, uri.Length - 2);
                o.OldUrl = uri;
                if (uri.IndexOf("http://") < 0)
                {
                    if (uri.Substring(0, 1) == "/")
                    {
                        uri = rootUrl + uri.Substring(1);
                    }
                    else
                    {
                        uri = pageUrl + uri;
                    }
                }
                o.NewUrl = uri;
                images.Add(o);
            }
            return images;
        }

        public List<PageUrl> GetChildPage()
        {
            HtmlNodeCollection list = htmlDoc.DocumentNode.SelectNodes("//a[@href]");
            List<PageUrl> uris = new List<PageUrl>();
            if (list != null)
            {
                foreach (HtmlNode node in list)
                {
                    PageUrl o = new PageUrl();
                    string uri = node.Attributes["href"].Value;
                    o.OldUrl = uri;
                    // Bare fragments, empty links, download archives and javascript links are
                    // skipped.
                    if (uri == "#") { continue; }
                    if (uri == "##") continue;
                    if (uri == "###") continue;
                    if (uri == "") continue;
                    string ex = "";
                    string uri2 = uri;
                    // The query is cut only when "?" is past the first character; for
                    // down/setup.exe?v=2 the extension is exe and the link is skipped.
                    if (uri2.IndexOf("?") > 0)
                    {
                        uri2 = uri2.Substring(0, uri2.IndexOf("?"));
                    }
                    // With no dot, LastIndexOf gives -1 and the whole link becomes the extension.
                    ex = uri2.Substring(uri2.LastIndexOf(".") + 1);
                    // The test ignores case; a link such as #top has no dot, so its extension is
                    // #top, it stays, and it resolves to pageUrl plus #top.
                    if (ex.ToLower() == "mth" || ex.ToLower() == "exe" || ex.ToLower() == "rar" || ex.ToLower() == "zip") continue;
                    // A plain substring test, so any link containing the word anywhere, not only
                    // javascript: links, is dropped.
                    if (uri.Contains("javascript")) continue;
                    // Absolute http and https links are kept as they are.
                    if (uri.IndexOf("http://") < 0 && uri.IndexOf("https://") < 0)
                    {
                        if (uri.Substring(0, 1) == "/")
                        {
                            uri = rootUrl + uri.Substring(1, uri.Length - 1);
                        }
                        else
                        {
                            uri = pageUrl + uri;
                        }
                        o.NewUrl = uri;
                    }
                    else
                    {
                        o.NewUrl = uri;
                    }
                    uris.Add(o);
                }
            }
            return uris;
        }

        /// <summary>
        /// Saves the resource to path and returns the local file name the page should point to.
        /// </summary>
        public string DownWebFile(string url, string path)
        {
            string type = "";
            string fileName = "";
            // A local copy of the full address, including any query, and not the field of the same
            // name.
            string oldUrl = url;
            // The query string is left out of the file name but still sent, because the download
            // uses oldUrl.
            if (url.IndexOf("?") > 0)
            {
                url = url.Substring(0, url.IndexOf("?"));
            }
            fileName = url.Substring(url.LastIndexOf("/") + 1);
            // A name whose only dot is its first character, such as .htaccess, takes the
            // no-extension branch.
            if (fileName.IndexOf(".") > 0)
            {
                type = fileName.Substring(fileName.LastIndexOf(".") + 1);
                // The name and the type are split at the last dot, so "a.min.js" is saved as
                // "a.min.js" and does not share a file with "a.js".
                fileName = fileName.Substring(0, fileName.LastIndexOf("."));
                // Server-side page types are saved as .html.
                if (type == "htm" || type == "aspx" || type == "do" || type == "jsp" || type == "php" || type == "perl" || type == "cgi" || type == "shtml" || type == "asp" || type == "stm" || type == "shtm")
                {
                    // The type test is case-sensitive, so PAGE.ASPX keeps ASPX as its type.
                    type = "html";
                }
            }
            else
            {
                type = "html";
                fileName = url.Substring(url.LastIndexOf("/"));
            }
            
            WebClient wc = new WebClient();
            string target = path + "/" + fileName + "." + type;
            // Rejects names whose full path falls outside path, such as ones containing "..".
            if (!IsInsideFolder(path, target))
            {
                throw new IOException("The file name '" + fileName + "." + type + "' points outside of the folder '" + path + "'.");
            }
            // An existing file is never downloaded again, so two URLs with the same name share one
            // file.
            if (!File.Exists(target))
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                wc.DownloadFile(oldUrl, target);
            }

            // Collapsing // and trimming slashes turns /about.html from the no-extension branch
            // into about.html, the name relative to path.
            return (fileName + "." + type).Replace("//", "/").Trim('/');
        }

        /// <summary>
        /// Both paths are made absolute against the current directory, so a relative folder such as
        /// out works, and the prefix comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string file)
        {
            // The trailing separator stops "C:\out" from matching a sibling such as "C:\outside".
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullFile = Path.GetFullPath(file);
            return fullFile.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
