/*
 * Plain data holder pairing an old URL with its new URL.
 */
namespace HttpHelper
{
    public class PageUrl
    {
        public string OldUrl;
        public string NewUrl;
    }
}
