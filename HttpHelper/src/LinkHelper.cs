/*
 * Network helpers built on WebClient, WebRequest and HtmlAgilityPack. GetHtml downloads a page as
 * text in a given encoding and is the fetch used by ImageHelper. GetIP returns the bracketed text
 * inside a remote page's center element, which SqlHelper stores with each inserted row. IsInternet
 * tests connectivity by attempting a download, and GetDomain works on the string alone.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using HtmlAgilityPack;

namespace HttpHelper
{
    public class LinkHelper
    {
        public static string GetDomain(string url)
        {
            if (url.Substring(0, 7) == "http://")
            {
                url = url.Substring(7);
            }
            else if (url.StartsWith("https://"))
            {
                url = url.Substring(8);
            }
            if (url.IndexOf("/") > 0)
                url = url.Substring(0, url.IndexOf("/"));
            // When no dot remains, IndexOf returns -1 and the whole host is kept.
            url = url.Substring(url.IndexOf(".") + 1);
            return url;
        }

        /// <summary>
        /// 获取html
        /// </summary>
        /// <param name="url">页面url</param>
        /// <param name="encoding">页面编码</param>
        /// <returns></returns>
        public static string GetHtml(string url, Encoding encoding)
        {
            string html = "";
            WebClient wc = new WebClient();
            wc.Encoding = encoding;
            html = wc.DownloadString(url);
            return html;
        }
        /// <summary>
        /// 获取ip地址
        /// </summary>
        /// <returns></returns>
        public static string GetIP()
        {
            string url = "http://1111.ip138.com/ic.asp";
            Uri uri = new Uri(url);

            //创建 HttpWebRequest 对象
            WebRequest wr = WebRequest.Create(uri);
            Stream s = wr.GetResponse().GetResponseStream();
            StreamReader sr = new StreamReader(s, Encoding.Default);

            string all = sr.ReadToEnd(); //读取网站的数据
            sr.Close();

            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(all);
            string ip = doc.DocumentNode.SelectSingleNode("//center").InnerText;
            // Takes the text between the first [ and the next ], so "ab[cd]ef" yields "cd".
            ip = ip.Substring(ip.IndexOf("[") + 1);
            ip = ip.Substring(0, ip.IndexOf("]"));

            return ip;
        }

        public static bool IsInternet()
        {
            try
            {
                WebClient web = new WebClient();
                string str = web.DownloadString("http://www.baidu.com");
                // Any exception from the download yields false, not only network failures. The
                // page content is never inspected.
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
