/*
 * Plain data holder pairing page, image, download and demonstration URLs with a title.
 */
namespace HttpHelper
{
    public class Templat
    {
        public string Url;
        public string ImageUrl;
        public string Title;
        public string DownUrl;
        public string DemonstrationUrl;
    }
}
