/*
 * Scrapes an image site's search result pages and detail pages into plain data objects. GetImages
 * downloads one search page for a key and a page index. It collects the relative detail-page links
 * into Images, along with the selected page number and the last page number. Each of those links
 * can then be passed to GetImage, which prefixes the site host, downloads the detail page and
 * extracts the picture address, title, download path and three parameter values. Both methods
 * fetch HTML through LinkHelper.GetHtml and decode it as gb2312.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HtmlAgilityPack;
using System.Text.RegularExpressions;

namespace HttpHelper
{
    public class ImageHelper
    {
        public Images GetImages(int? index, string key)
        {
            Images images = new Images();
            images.pageUrl = new List<string>();
            HtmlDocument doc = new HtmlDocument();
            // A null index is concatenated as an empty string, so the page-number segment of the
            // address is left blank.
            doc.LoadHtml(LinkHelper.GetHtml("http://www.tupian114.com/tupian/search-" + key + "-quanbu-0_1_2_3_4_5_6-0-0-" + index + ".html", Encoding.GetEncoding("gb2312")));

            // When the result container is absent, this returns an Images with an empty pageUrl
            // list, and index and totalPage stay at zero.
            if (doc.DocumentNode.SelectNodes("//div[@id='new_top_box']") == null)
                return images;

            HtmlNodeCollection list = doc.DocumentNode.SelectNodes("//div[@id='new_top_box']/dl");
            foreach (HtmlNode node in list)
            {
                images.pageUrl.Add(node.SelectSingleNode("./dt/a").Attributes["href"].Value);
            }
            // The current page comes from the selected option of the page dropdown. The total
            // comes from the value of its last option.
            images.index = Convert.ToInt32(doc.DocumentNode.SelectSingleNode("//select[@id='pageto']/option[@selected]").Attributes["value"].Value);
            images.totalPage = Convert.ToInt32(doc.DocumentNode.SelectSingleNode("//select[@id='pageto']/option[last()]").Attributes["value"].Value);
            return images;
        }

        public Image GetImage(string url)
        {
            Image image = new Image();
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(LinkHelper.GetHtml("http://www.tupian114.com" + url, Encoding.GetEncoding("gb2312")));
            image.imageUrl = doc.DocumentNode.SelectSingleNode("//div[@class='bigimg']//img").Attributes["src"].Value;
            image.title = doc.DocumentNode.SelectSingleNode("//div[@class='view-box-l']//h1").InnerText;
            image.downUrl = doc.DocumentNode.SelectSingleNode("//div[@class='down-and-click-and']").OuterHtml;
            // Keeps only the first substring shaped like /letters-or-digits/digits.html in the
            // download box markup, or an empty string if nothing matches.
            Regex regex = new Regex(@"/[a-zA-Z0-9]+/[0-9]+\.html");
            image.downUrl = regex.Match(image.downUrl).Value;
            image.ex = doc.DocumentNode.SelectSingleNode("//ul[@class='canshu']/li[2]").InnerText;
            // Keeps the text after the first colon, so "Format:JPG" becomes "JPG". With no colon,
            // IndexOf returns -1 and the whole text is kept.
            image.ex = image.ex.Substring(image.ex.IndexOf(":") + 1);
            // List items are read out of order: the second holds the format, the fourth the pixel
            // size and the third the file size.
            image.pixel = doc.DocumentNode.SelectSingleNode("//ul[@class='canshu']/li[4]").InnerText;
            image.pixel = image.pixel.Substring(image.pixel.IndexOf(":") + 1);
            image.size = doc.DocumentNode.SelectSingleNode("//ul[@class='canshu']/li[3]").InnerText;
            image.size = image.size.Substring(image.size.IndexOf(":") + 1);
            return image;
        }
    }

    public class Images
    {
        public int index;
        public int totalPage;
        /// <summary>
        /// Initialized here and assigned again in GetImages, so a returned Images never has a null
        /// list.
        /// </summary>
        public List<string> pageUrl = new List<string>();
    }

    public class Image
    {
        public string imageUrl;
        public string title;
        public string downUrl;
        /// <summary>
        /// 文件格式
        /// </summary>
        public string ex;
        /// <summary>
        /// 分辨率
        /// </summary>
        public string pixel;
        /// <summary>
        /// 图片大小
        /// </summary>
        public string size;

    }
}
