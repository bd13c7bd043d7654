// Stand-in for the four outside web sites the program fetches (for local runs and tests), not the
// real sites. The pages are built here from catalogue.json with just the markup the program's
// XPath selectors read; they are not copies of the real sites' pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace WebSitesStandIn
{
    public class TemplateEntry
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public List<string> Tags { get; set; } = new List<string>();
    }

    public class ImageEntry
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public List<string> Tags { get; set; } = new List<string>();
        public string Format { get; set; }
        public string Size { get; set; }
        public string Resolution { get; set; }
    }

    public class Catalogue
    {
        public List<TemplateEntry> Templates { get; set; } = new List<TemplateEntry>();
        public List<ImageEntry> Images { get; set; } = new List<ImageEntry>();

        public static Catalogue Load(string path)
        {
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            return JsonSerializer.Deserialize<Catalogue>(File.ReadAllText(path), options);
        }
    }

    public class Sites
    {
        private const int PerPage = 4;
        private const string Css = "http://www.cssmoban.com";
        private const string Pic = "http://www.tupian114.com";
        // A 1x1 light grey PNG, served for every preview and image file.
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mN4BwAA8ADvXeFULAAAAABJRU5ErkJggg==");

        private readonly Catalogue catalogue;
        private readonly Encoding gb2312 = Encoding.GetEncoding("gb2312");

        public Sites(Catalogue catalogue)
        {
            this.catalogue = catalogue;
        }

        public Response Handle(Request r)
        {
            switch (r.Host)
            {
                case "www.baidu.com":
                    // Any path on this host gets this same fixed page, unlike the real search
                    // site, whose pages differ by path.
                    return Html("<html><head><title>baidu</title></head><body>online</body></html>");
                case "1111.ip138.com":
                    if (r.Path != "/ic.asp") return Response.NotFound();
                    // The address shown is the requester's as this stub's server sees it, and the
                    // place is always 本机. The real page reports the address and location that the
                    // public service sees.
                    return Html("<html><head><meta charset=\"utf-8\"></head><body><center>您的IP是：["
                        + r.RemoteAddress + "] 来自：本机</center></body></html>");
                case "www.cssmoban.com":
                    return CssMoban(r);
                case "www.tupian114.com":
                    return Tupian(r);
                default:
                    return Response.NotFound();
            }
        }

        // ---- www.cssmoban.com ----

        private Response CssMoban(Request r)
        {
            Match m;
            if (r.Path == "/cssthemes/")
                return CataloguePage(1);
            if ((m = Regex.Match(r.Path, @"^/cssthemes/index_(\d+)\.shtml$")).Success)
                return CataloguePage(int.Parse(m.Groups[1].Value));
            if (r.Path == "/tags.asp")
                return TemplateSearch(r.Query);
            if ((m = Regex.Match(r.Path, @"^/cssthemes/(\d+)\.shtml$")).Success)
                return WithTemplate(m, TemplateDetail);
            if ((m = Regex.Match(r.Path, @"^/uploads/(\d+)\.png$")).Success)
                return WithTemplate(m, t => Png());
            if ((m = Regex.Match(r.Path, @"^/down/(\d+)\.zip$")).Success)
                return WithTemplate(m, TemplateZip);
            if ((m = Regex.Match(r.Path, @"^/demo/(\d+)/index\.html$")).Success)
                return WithTemplate(m, t => Html("<html><head><meta charset=\"utf-8\"><title>" + Enc(t.Title)
                    + " 演示</title></head><body><h1>" + Enc(t.Title) + "</h1><p>模板演示页</p></body></html>"));
            return Response.NotFound();
        }

        private Response WithTemplate(Match m, Func<TemplateEntry, Response> page)
        {
            int id = int.Parse(m.Groups[1].Value);
            TemplateEntry t = catalogue.Templates.FirstOrDefault(x => x.Id == id);
            return t == null ? Response.NotFound() : page(t);
        }

        private static string TemplateItems(IEnumerable<TemplateEntry> items)
        {
            StringBuilder sb = new StringBuilder("<ul class=\"thumbItem large clearfix\">\n");
            foreach (TemplateEntry t in items)
                sb.Append("<li><a href=\"/cssthemes/" + t.Id + ".shtml\"><img src=\"/uploads/" + t.Id
                    + ".png\" alt=\"" + Enc(t.Title) + "\"></a><p>" + Enc(t.Title) + "</p></li>\n");
            return sb.Append("</ul>\n").ToString();
        }

        private Response CataloguePage(int page)
        {
            int total = Pages(catalogue.Templates.Count);
            if (page < 1 || page > total) return Response.NotFound();
            StringBuilder sb = new StringBuilder("<div class=\"plist\"><table><tr><td><span>总共" + total + "页</span>");
            for (int i = 1; i <= total; i++)
            {
                string href = i == 1 ? "/cssthemes/" : "/cssthemes/index_" + i + ".shtml";
                sb.Append(i == page ? " <a class=\"curr\" href=\"" + href + "\"><font>" + i + "</font></a>"
                                    : " <a href=\"" + href + "\">" + i + "</a>");
            }
            sb.Append("</td></tr></table></div>\n");
            return Html(Page("网页模板 第" + page + "页", TemplateItems(Slice(catalogue.Templates, page)) + sb));
        }

        private Response TemplateSearch(string query)
        {
            Dictionary<string, string> q = Program.ParseQuery(query);
            string key = q.TryGetValue("n", out string n) ? n.Trim() : "";
            int page = q.TryGetValue("page", out string p) && int.TryParse(p, out int pn) ? pn : 1;
            List<TemplateEntry> found = catalogue.Templates.Where(t => Matches(t.Title, t.Tags, key)).ToList();
            int total = Pages(found.Count);
            if (found.Count == 0 || page < 1 || page > total)
                return Html(Page("404", "<p>您要找的页面不在地球上或者已经被删除</p>"));
            string pager = "<div class=\"tagsPage\">共<font>" + found.Count + "</font>个模板 共<font>" + total
                + "</font>页 当前第<font>" + page + "</font>页</div>\n";
            return Html(Page(Enc(key) + " 模板", TemplateItems(Slice(found, page)) + pager));
        }

        private Response TemplateDetail(TemplateEntry t)
        {
            string body = "<div class=\"large-Imgs\"><img src=\"/uploads/" + t.Id + ".png\" alt=\"" + Enc(t.Title) + "\"></div>\n"
                + "<div class=\"con-right\"><h1>" + Enc(t.Title) + "</h1>\n"
                + "<p>标签：" + Enc(string.Join(" ", t.Tags)) + "</p>\n"
                + "<a class=\"button btn-demo\" href=\"" + Css + "/demo/" + t.Id + "/index.html\">演示</a>\n"
                + "<a class=\"button btn-down\" href=\"" + Css + "/down/" + t.Id + ".zip\">下载</a></div>\n";
            return Html(Page(Enc(t.Title), body));
        }

        /// <summary>A zip made for the template at request time, holding an index.html with its title.</summary>
        private static Response TemplateZip(TemplateEntry t)
        {
            MemoryStream ms = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry("index.html").Open(), new UTF8Encoding(false)))
                w.Write(Page(Enc(t.Title), "<h1>" + Enc(t.Title) + "</h1>"));
            return new Response { ContentType = "application/zip", Body = ms.ToArray() };
        }

        // ---- www.tupian114.com (gb2312) ----

        private Response Tupian(Request r)
        {
            // The program puts "/" before a downUrl that already starts with "/", so "//" is allowed.
            string path = Regex.Replace(r.Path, "^/+", "/");
            Match m;
            if ((m = Regex.Match(path, @"^/tupian/search-(.*)-quanbu-0_1_2_3_4_5_6-0-0-(\d*)\.html$")).Success)
                return ImageSearch(Uri.UnescapeDataString(m.Groups[1].Value).Trim(),
                    m.Groups[2].Value == "" ? 1 : int.Parse(m.Groups[2].Value));
            if ((m = Regex.Match(path, @"^/view/(\d+)\.html$")).Success)
                return WithImage(m, ImageDetail);
            if ((m = Regex.Match(path, @"^/pic/(\d+)\.png$")).Success)
                return WithImage(m, i => Png());
            if ((m = Regex.Match(path, @"^/down/(\d+)\.html$")).Success)
                return WithImage(m, i => Gb(Page(Enc(i.Title) + " 下载", "<h1>" + Enc(i.Title) + "</h1>\n<p>格式:" + Enc(i.Format)
                    + " 大小:" + Enc(i.Size) + " 分辨率:" + Enc(i.Resolution) + "</p>\n<p><a href=\"" + Pic + "/pic/" + i.Id
                    + ".png\">下载原图</a></p>", "gb2312")));
            return Response.NotFound();
        }

        private Response WithImage(Match m, Func<ImageEntry, Response> page)
        {
            int id = int.Parse(m.Groups[1].Value);
            ImageEntry i = catalogue.Images.FirstOrDefault(x => x.Id == id);
            return i == null ? Response.NotFound() : page(i);
        }

        private Response ImageSearch(string key, int page)
        {
            List<ImageEntry> found = catalogue.Images.Where(i => Matches(i.Title, i.Tags, key)).ToList();
            int total = Pages(found.Count);
            if (found.Count == 0 || page < 1 || page > total)
                return Gb(Page("没有找到", "<div class=\"no_result\">没有找到与“" + Enc(key) + "”相关的图片</div>", "gb2312"));
            StringBuilder sb = new StringBuilder("<div id=\"new_top_box\">\n");
            foreach (ImageEntry i in Slice(found, page))
                sb.Append("<dl><dt><a href=\"/view/" + i.Id + ".html\"><img src=\"" + Pic + "/pic/" + i.Id + ".png\" alt=\""
                    + Enc(i.Title) + "\"></a></dt><dd>" + Enc(i.Title) + "</dd></dl>\n");
            sb.Append("</div>\n<div class=\"pages\">转到 <select id=\"pageto\">");
            for (int n = 1; n <= total; n++)
                sb.Append("<option value=\"" + n + "\"" + (n == page ? " selected=\"selected\"" : "") + ">" + n + "</option>");
            sb.Append("</select> 页</div>\n");
            return Gb(Page(Enc(key) + " 图片", sb.ToString(), "gb2312"));
        }

        private Response ImageDetail(ImageEntry i)
        {
            string body = "<div class=\"view-box-l\"><h1>" + Enc(i.Title) + "</h1>\n"
                + "<div class=\"bigimg\"><img src=\"" + Pic + "/pic/" + i.Id + ".png\" alt=\"" + Enc(i.Title) + "\"></div>\n"
                + "<div class=\"down-and-click-and\"><a href=\"/down/" + i.Id + ".html\">下载图片</a></div>\n"
                + "<ul class=\"canshu\"><li>编号:" + i.Id + "</li><li>格式:" + Enc(i.Format) + "</li><li>大小:" + Enc(i.Size)
                + "</li><li>分辨率:" + Enc(i.Resolution) + "</li></ul></div>\n";
            return Gb(Page(Enc(i.Title), body, "gb2312"));
        }

        // ---- shared helpers ----

        private static bool Matches(string title, List<string> tags, string key)
        {
            return key != "" && (title.Contains(key, StringComparison.OrdinalIgnoreCase)
                || tags.Any(t => t.Contains(key, StringComparison.OrdinalIgnoreCase)));
        }

        private static int Pages(int count)
        {
            return Math.Max(1, (count + PerPage - 1) / PerPage);
        }

        private static IEnumerable<T> Slice<T>(List<T> all, int page)
        {
            return all.Skip((page - 1) * PerPage).Take(PerPage);
        }

        private static string Enc(string s)
        {
            return WebUtility.HtmlEncode(s ?? "");
        }

        private static string Page(string title, string body, string charset = "utf-8")
        {
            return "<!DOCTYPE html>\n<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + charset
                + "\"><title>" + title + "</title></head>\n<body>\n" + body + "</body></html>\n";
        }

        private static Response Html(string html)
        {
            return new Response { Body = Encoding.UTF8.GetBytes(html) };
        }

        private Response Gb(string html)
        {
            return new Response { ContentType = "text/html; charset=gb2312", Body = gb2312.GetBytes(html) };
        }

        private static Response Png()
        {
            return new Response { ContentType = "image/png", Body = BlankPng };
        }
    }
}
