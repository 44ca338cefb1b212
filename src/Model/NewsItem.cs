using System.Collections.Generic;

namespace GoogleNews.Model
{
    public class NewsItem
    {
        public string Title { get; set; }
        public string Link { get; set; }
        public string OrigLink { get; set; }
        public string Content { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public string PubDate { get; set; }
        public string NewsProviderTitle { get; set; }
        public List<NewsItem> SubItemsList { get; set; }

        /// <summary>
        /// The link that the preview request and the cache key use: the feed's
        /// feedburner:origLink when it gave one, else Link.
        /// </summary>
        public string GetLink
        {
            get { return string.IsNullOrEmpty(OrigLink) ? Link : OrigLink; }
        }
    }
}
