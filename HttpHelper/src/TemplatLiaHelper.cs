/*
 * Scrapes a template website with HtmlAgilityPack: each method fetches one page through
 * LinkHelper.GetHtml as UTF-8 and picks values out with XPath queries. The two GetTemplate
 * overloads read a listing page, either a tag search or the plain catalogue. They return each
 * item's site-relative url with the total and current page numbers. A url from those lists can
 * then be passed to GetTemplat to fill in that template's image, title, download and demo links.
 * Nothing is kept between calls, and each one parses a fresh document.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HttpHelper
{
    public class TemplatLiaHelper
    {

        public TemplatLiaHelper()
        {

        }


        /// <summary>
        ///  网站模板
        /// </summary>
        /// <param name="url">传递的参数 "/cssthemes/7259.shtml"</param>
        /// <returns></returns>
        public Templat GetTemplat(string url)
        {
            HtmlAgilityPack.HtmlDocument html = new HtmlDocument();
            // The url is appended straight to the host, so it must be a site-relative path
            // starting with "/", as listing items supply.
            html.LoadHtml(LinkHelper.GetHtml("http://www.cssmoban.com" + url, Encoding.UTF8));
            Templat templat = new Templat();
            HtmlNode node = html.DocumentNode.SelectSingleNode("//div[@class='large-Imgs']/img");//图片
            // If the preview image is missing, the page is not treated as a template detail page,
            // and a Templat with every field unset is returned.
            if (node == null)
            {
                return templat;
            }
            // The image src is relative, so the host is prefixed; the download and demo hrefs
            // below are stored exactly as found.
            templat.ImageUrl = "http://www.cssmoban.com" + node.Attributes["src"].Value;
            templat.Title = html.DocumentNode.SelectSingleNode("//div[@class='con-right']/h1").InnerText;
            templat.DownUrl = html.DocumentNode.SelectSingleNode("//a[@class='button btn-down']").Attributes["href"].Value;//下载链接
            // Url keeps the relative path that was passed in, matching the form the listing
            // methods return.
            templat.Url = url;
            templat.DemonstrationUrl = html.DocumentNode.SelectSingleNode("//a[@class='button btn-demo']").Attributes["href"].Value;//演示链接
            return templat;
        }

        /// <summary>
        ///  按关键字搜索网站模板
        /// </summary>
        /// <param name="index">页码</param>
        /// <param name="key">关键字</param>
        /// <returns></returns>
        public Templats GetTemplate(int? index, string key)
        {
            HtmlAgilityPack.HtmlDocument html = new HtmlDocument();
            Templats templats = new Templats();
            templats.TemplatList = new List<Templat>();
            // An empty key returns an empty list without making any request.
            if (key=="")
            {
                return templats;
            }
            // A null page number means the first page.
            int startindex = index == null ? 1 : (int)index;
            // The key is percent-escaped so non-ASCII tags survive in the query string; for
            // example, page 2 with key "blog" requests "tags.asp?page=2&n=blog".
            html.LoadHtml(LinkHelper.GetHtml("http://www.cssmoban.com/tags.asp?page=" + startindex + "&n=" + Uri.EscapeDataString(key) , Encoding.UTF8));
            //网站不存在
            if (html.DocumentNode.OuterHtml.Contains("您要找的页面不在地球上或者已经被删除"))
            {
                return templats;
            }

            HtmlNodeCollection nodes = html.DocumentNode.SelectNodes("//ul[@class='thumbItem large clearfix']/li");//图片
            //没有符合条件的模板
            if (nodes == null)
            {
                return templats;
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                // List items without a linked image are skipped, as are items whose link href is
                // empty.
                if (nodes[i].SelectNodes("./a/img") == null)
                {
                    continue;
                }
                var url = nodes[i].SelectSingleNode("./a").Attributes["href"].Value;
                if (url == "") continue;
                templats.TemplatList.Add(new Templat { Url = url });

            }
            //获取总页数
            templats.TotalIndex = Convert.ToInt32(html.DocumentNode.SelectSingleNode("//div[@class='tagsPage']/font[2]").InnerText);
            //获取当前页数
            templats.index = Convert.ToInt32(html.DocumentNode.SelectSingleNode("//div[@class='tagsPage']/font[3]").InnerText);

            return templats;
        }


        /// <summary>
        ///  爬取网站模板
        /// </summary>
        /// <param name="index">小爬虫。。自然需要页码</param>
        /// <returns></returns>
        public Templats GetTemplate(int? index)
        {
            HtmlAgilityPack.HtmlDocument html = new HtmlDocument();
            Templats templats = new Templats();
            templats.TemplatList = new List<Templat>();
            int startindex = index == null ? 1 : (int)index;
            // The first catalogue page lives at the bare directory, while later pages use numbered
            // files; for example, index 3 requests "/cssthemes/index_3.shtml".
            if (startindex == 1)
                html.LoadHtml(LinkHelper.GetHtml("http://www.cssmoban.com/cssthemes/", Encoding.UTF8));
            else
                html.LoadHtml(LinkHelper.GetHtml("http://www.cssmoban.com/cssthemes/index_" + startindex + ".shtml", Encoding.UTF8));
            HtmlNodeCollection nodes = html.DocumentNode.SelectNodes("//ul[@class='thumbItem large clearfix']/li");//图片
            //没有这一页
            if (nodes == null)
            {
                return templats;
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].SelectNodes("./a/img") == null)
                {
                    continue;
                }
                var url = nodes[i].SelectSingleNode("./a").Attributes["href"].Value;
                if (url == "") continue;
                templats.TemplatList.Add(new Templat { Url = url });

            }
            // The pager text wraps the number in the words removed here, so only the digits reach
            // Convert.ToInt32.
            templats.TotalIndex = Convert.ToInt32(html.DocumentNode.SelectSingleNode("//div[@class='plist']//table//span").InnerText.Replace("总共", "").Replace("页", ""));//总页数
            // The current page comes from the highlighted pager link, so it reports the page the
            // site actually served.
            templats.index = Convert.ToInt32(html.DocumentNode.SelectSingleNode("//div[@class='plist']//table//a[@class='curr']//font").InnerText);//当前

            return templats;
        }
    }


    /// <summary>
    ///  爬下来的列表 有模板下载地址 等等
    /// </summary>
    public class Templats
    {
        /// <summary>
        /// 网站模板
        /// </summary>
        public List<Templat> TemplatList;
        /// <summary>
        ///  当前页码
        /// </summary>
        public int index;
        /// <summary>
        ///  总页数
        /// </summary>
        public int TotalIndex;

    }
}
