/*
 * Builds the story list for a news category, search query or place by downloading an RSS feed,
 * turning each item into a NewsItem and collecting them in one shared observable collection.
 * GetNewsListAsync is the entry point: it fetches the address given by the url property, which
 * reads NewsCategory, SearchQuery, Location and the locale code, and passes it to
 * GenerateNewsListAsync. For the default or top category it falls back to GenerateTopNewsListAsync
 * on a second address when the first feed gave nothing. Each generator parses the feed text twice
 * (XmlDocument, then XDocument), fills fields from RSS and Media RSS elements, mines the item's
 * HTML description for an image, a source name and related stories, and queues uncached items for
 * link previews. NoMoreItems is set by every load and reset only by RefreshNewsViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using HtmlAgilityPack;
using GoogleNews.Data;
using GoogleNews.Model;

namespace GoogleNews.ViewModel
{
    /// <summary>
    /// Holds the feed settings and the loaded stories for one news list; set NewsCategory and,
    /// where needed, SearchQuery or Location before calling GetNewsListAsync.
    /// </summary>
    class MainNewsViewModel
    {
        /// <summary>
        /// The only store of loaded stories. GetNewsListAsync returns this same instance, so each
        /// new load clears and refills the collection a caller already holds rather than handing
        /// out a new one.
        /// </summary>
        ObservableCollection<NewsItem> _mainNewsItems = new ObservableCollection<NewsItem>();

        public static NewsItem NewsItemTMP;
        /// <summary>
        /// Read once when the view model is built; a later change of the current locale reaches the
        /// feed addresses only if this field is set again.
        /// </summary>
        public string UrlLocaleParam = Locales.GetCurrentLocale().Code;
        /// <summary>
        /// The checks are separate ifs, but the category strings all differ, so at most one
        /// matches; null, "top" or any unknown category keeps the default headlines address.
        /// Comparison is case-sensitive, so "Sports" also gets the default.
        /// </summary>
        public string url
        {
            get
            {
                var newsUrl = "https://news.google.com/news/rss/?ned=" + UrlLocaleParam;
                if ("search".Equals(NewsCategory)) {
                    var rawString = "";
                    // An empty or null query leaves an empty path segment, a case GetNewsListAsync
                    // never requests. EscapeDataString encodes reserved characters too, so "a&b c"
                    // becomes "a%26b%20c".
                    if (!string.IsNullOrEmpty(SearchQuery))
                    {
                        rawString = Uri.EscapeDataString(SearchQuery);
                    }
                    newsUrl = "https://news.google.com/news/rss/search/section/q/" + rawString + "?ned=" + UrlLocaleParam;
                }
                if ("location".Equals(NewsCategory))
                {
                    var rawString = "";
                    // Without a location the segment stays empty, which GetNewsListAsync also
                    // screens out. EscapeUriString leaves reserved characters such as commas and
                    // slashes as they are, unlike the search branch.
                    if (Location != null)
                    {
                        rawString = Uri.EscapeUriString(Location.GetLocationForSearch());
                    }
                    newsUrl = "https://news.google.com/news/rss/headlines/section/geo/" + rawString + "?ned=" + UrlLocaleParam;
                }
                if ("africa".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/AFRICA?ned=" + UrlLocaleParam;
                }
                if ("arabWorld".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/ARABWORLD_NATION?ned=" + UrlLocaleParam;
                }
                if ("politics".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/POLITICS?ned=" + UrlLocaleParam;
                }
                if ("sriLankaNation".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/SRI_LANKA_NATION?ned=" + UrlLocaleParam;
                }
                if ("southEastAsia".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/SOUTHEAST_ASIA?ned=" + UrlLocaleParam;
                }
                if ("world".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/WORLD?ned=" + UrlLocaleParam;
                }
                if ("nation".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/NATION?ned=" + UrlLocaleParam;
                }
                if ("business".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/BUSINESS?ned=" + UrlLocaleParam;
                }
                if ("scitech".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/SCITECH?ned=" + UrlLocaleParam;
                }
                if ("technology".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/TECHNOLOGY?ned=" + UrlLocaleParam;
                }
                if ("entertainment".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/ENTERTAINMENT?ned=" + UrlLocaleParam;
                }
                if ("sports".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/SPORTS?ned=" + UrlLocaleParam;
                }
                if ("science".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/SCIENCE?ned=" + UrlLocaleParam;
                }
                if ("health".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/HEALTH?ned=" + UrlLocaleParam;
                }
                if ("spotlight".Equals(NewsCategory))
                {
                    newsUrl = "https://news.google.com/news/rss/headlines/section/topic/INTERESTING?ned=" + UrlLocaleParam;
                }
                return newsUrl;
            }
        }
        /// <summary>
        /// Alternate headlines address that takes the output format as a query parameter; only
        /// GetTopNewsListXMLString requests it.
        /// </summary>
        public string secondaryTopUrl
        {
            get
            {
                return "https://news.google.com/news?output=rss&ned=" + UrlLocaleParam;
            }
        }
        public MainNewsViewModel()
        {
           
        }

        /// <summary>
        /// Read only when NewsCategory is "search"; it starts empty, so a search load returns no
        /// items until a query is set.
        /// </summary>
        public string SearchQuery = "";
        public string NewsCategory;
        /// <summary>
        /// Read only when NewsCategory is "location"; null makes such a load return no items.
        /// </summary>
        public GeoLocation Location;

        /// <summary>
        /// Empties the shared collection and clears NoMoreItems; a load itself never sets the flag
        /// back to false.
        /// </summary>
        public void RefreshNewsViewModel()
        {
            _mainNewsItems.Clear();
            NoMoreItems = false;
        }


        /// <summary>
        /// Set to true by every path of GetNewsListAsync, including the early exits, since each
        /// load makes one request for the whole feed.
        /// </summary>
        public bool NoMoreItems;

        /// <summary>
        /// Loads the stories for the current settings into the shared collection and returns it.
        /// The result is empty when the feed cannot be fetched or parsed.
        /// </summary>
        public async Task<IEnumerable<NewsItem>> GetNewsListAsync()
        {
            // A search with no query, or a location category with no location, returns an emptied
            // list without any network request.
            if ("search".Equals(NewsCategory) && string.IsNullOrEmpty(SearchQuery))
            {
                _mainNewsItems.Clear();
                NoMoreItems = true;
                return _mainNewsItems;
            }
            if ("location".Equals(NewsCategory) && Location == null)
            {
                _mainNewsItems.Clear();
                NoMoreItems = true;
                return _mainNewsItems;
            }
            await GenerateNewsListAsync();
            // Fallback only for the default category (null, empty or "top") when the first feed
            // produced no items, for example because the download failed. GenerateTopNewsListAsync
            // clears the list again before filling it.
            if (_mainNewsItems.Count == 0 && ("top".Equals(NewsCategory) || string.IsNullOrEmpty(NewsCategory)))
            {
                await GenerateTopNewsListAsync();
            }
            NoMoreItems = true;
            return _mainNewsItems;
        }

        

        /// <summary>
        /// Downloads the feed at url and replaces the collection's contents with one NewsItem per
        /// item element. The list is cleared before the download, so a failed fetch or parse leaves
        /// it empty and ProcessChunk is not called.
        /// </summary>
        public async Task GenerateNewsListAsync()
        {
            var doc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities named in
            // the feed.
            doc.XmlResolver = null;
            _mainNewsItems.Clear();
            var newsListXMLString = await GetNewsListXMLString();
            if (newsListXMLString != "")
            {
                try
                {
                    doc.LoadXml(newsListXMLString);
                }
                catch (Exception e)
                {
                    return;
                }
                XDocument xdoc = null;
                try
                {
                    // The text is parsed again from OuterXml as an XDocument so the items can be
                    // walked with LINQ to XML; the XmlDocument serves only for that first parse.
                    xdoc = XDocument.Parse(doc.OuterXml);
                }
                catch (Exception e)
                {
                    return;
                }

                // Namespaces for Media RSS, the RSS content module and the extension that carries
                // origLink. Unprefixed elements such as title and link are matched in no
                // namespace.
                var media = XNamespace.Get("http://search.yahoo.com/mrss/");
                var content = XNamespace.Get("http://purl.org/rss/1.0/modules/content/");
                var feedburner = XNamespace.Get("http://rssnamespace.org/feedburner/ext/1.0");

                //Get the XML feed child node containing the information to read, using LINQ
                var query = from post in xdoc.Descendants("item")
                            select post;

                //Start to loop through each of the posts, adding them to the Post Object
                foreach (var post in query)
                {
                    // Fields are filled in element order, and later ones overwrite earlier ones.
                    // Content ends as content:encoded if present, else description. Image ends as
                    // the first img in the content HTML if present, else media:content, else
                    // media:thumbnail, else enclosure.
                    var newsItem = new NewsItem();

                    //Grab Title
                    if (post.Elements("title").Any())
                    {
                        newsItem.Title = post.Element("title").Value;
                    }

                    //Grab link
                    if (post.Elements("link").Any())
                    {
                        newsItem.Link = post.Element("link").Value;
                    }

                    //Grab Description
                    if (post.Elements("description").Any())
                    {
                        newsItem.Content = post.Element("description").Value;
                    }

                    //Grab enclosure
                    if (post.Elements("enclosure").Any())
                    {
                        newsItem.Image = post.Element("enclosure").Attribute("url").Value;
                    }

                    //Grab pubDate
                    if (post.Elements("pubDate").Any())
                    {
                        newsItem.PubDate = post.Element("pubDate").Value;
                    }

                    //Grab source
                    if (post.Elements("source").Any())
                    {
                        newsItem.NewsProviderTitle = post.Element("source").Value;
                    }

                    //Grab thumbnail
                    if (post.Elements(media + "thumbnail").Any())
                    {
                        newsItem.Image = post.Element(media + "thumbnail").Attribute("url").Value;
                    }

                    //Grab media content
                    if (post.Elements(media + "content").Any())
                    {
                        newsItem.Image = post.Element(media + "content").Attribute("url").Value;
                    }

                    //Grab content:encoded
                    if (post.Elements(content + "encoded").Any())
                    {
                        newsItem.Content = post.Element(content + "encoded").Value;
                    }

                    //Grab origLink
                    if (post.Elements(feedburner + "origLink").Any())
                    {
                        newsItem.OrigLink = post.Element(feedburner + "origLink").Value;
                    }

                    // The content text is parsed as HTML to pull out an image and the story's
                    // related links.
                    var htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    htmlDoc.LoadHtml(newsItem.Content);
                    var imageNodes = htmlDoc.DocumentNode.Descendants().Where(x => (x.Name == "img")).ToList();
                    if (imageNodes.Count > 0 && imageNodes[0].Attributes["src"] != null)
                    {
                        newsItem.Image = imageNodes[0].Attributes["src"].Value;
                    }
                    // Each li is read as one story: its first anchor gives the link and title, and
                    // its first font element gives the source name; missing parts stay null.
                    var nodes = htmlDoc.DocumentNode.Descendants("li").ToList();
                    foreach (var node in nodes)
                    {
                        string link = null;
                        if (node.Descendants("a").Count() > 0)
                        {
                            link = node.Descendants("a").ToList()[0].GetAttributeValue("href", null);
                        }
                        string title = null;
                        if (node.Descendants("a").Count() > 0)
                        {
                            title = node.Descendants("a").ToList()[0].InnerText;
                        }
                        string newspaper = null;
                        if (node.Descendants("font").Count() > 0)
                        {
                            newspaper = node.Descendants("font").ToList()[0].InnerText;
                        }
                        // An li whose first anchor points at the story's own link is the lead
                        // item, so it only fills in a missing source name and never becomes a
                        // related story. An item without a link element has no lead item.
                        if (newsItem.Link != null && newsItem.Link.Equals(link))
                        {
                            if (string.IsNullOrEmpty(newsItem.NewsProviderTitle))
                            {
                                newsItem.NewsProviderTitle = newspaper;
                            }
                        }
                        else
                        {
                            // The list is created at the first non-lead li even if that entry is
                            // then rejected, so SubItemsList can be non-null and empty.
                            if (newsItem.SubItemsList == null)
                            {
                                newsItem.SubItemsList = new List<NewsItem>();
                            }
                            var subNews = new NewsItem();
                            subNews.Link = link;
                            subNews.Title = title;
                            subNews.NewsProviderTitle = newspaper;
                            // Related stories missing a link, title or source are dropped.
                            if (!string.IsNullOrEmpty(subNews.Link) && !string.IsNullOrEmpty(subNews.Title) && !string.IsNullOrEmpty(subNews.NewsProviderTitle))
                            {
                                newsItem.SubItemsList.Add(subNews);
                            }
                        }
                    }
                    // Strips the " - Source" suffix from titles. For example, "Rain due - Local
                    // Paper" with source "Local Paper" becomes "Rain due". With no source the
                    // search text is just " - ", so every such separator is removed from the
                    // title.
                    if (!string.IsNullOrEmpty(newsItem.Title)) {
                        newsItem.Title = newsItem.Title.Replace(" - " + newsItem.NewsProviderTitle, "");
                    }

                    // Items whose link preview is not cached yet are queued one by one, and one
                    // ProcessChunk call after the loop hands on the batch. Each item is queued
                    // before it joins the collection.
                    LinkPreviewViewModel previewModel = new LinkPreviewViewModel();
                    if (!await previewModel.IsCached(newsItem))
                    {
                        PreviewWorker.AddToChunk(newsItem);
                    }
                    _mainNewsItems.Add(newsItem);
                }
                PreviewWorker.ProcessChunk();

            }
        }

        /// <summary>
        /// Returns the body of the url feed, or an empty string when the request throws; callers
        /// read the empty string as no feed. GetAsync does not throw on a non-success status, so an
        /// error page's body is passed on to the XML parsing.
        /// </summary>
        public async Task<string> GetNewsListXMLString()
        {
            using HttpClient client = new HttpClient();

            string responseBody = "";
            try
            {
                // Registers the code-page encodings so ReadAsStringAsync can decode a body whose
                // declared charset is not among the built-in encodings.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                using HttpResponseMessage response = await client.GetAsync(url);
                responseBody = await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                responseBody = "";
            }
            return responseBody;
        }
        /// <summary>
        /// Same flow as GenerateNewsListAsync, but for the alternate headlines feed. That feed
        /// carries link targets after a url= parameter and lays out its description HTML
        /// differently. This method therefore unwraps links, fixes protocol-relative images and
        /// tries two more ways of finding sources and related stories.
        /// </summary>
        public async Task GenerateTopNewsListAsync()
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            _mainNewsItems.Clear();
            var newsListXMLString = await GetTopNewsListXMLString();
            if (newsListXMLString != "")
            {
                try
                {
                    // A failed load is swallowed here; the OuterXml check below and the XDocument
                    // parse decide whether to go on.
                    doc.LoadXml(newsListXMLString);
                }
                catch (Exception e)
                {

                }
                if (string.IsNullOrEmpty(doc.OuterXml))
                {
                    return;
                }
                XDocument xdoc = null;
                try
                {
                    xdoc = XDocument.Parse(doc.OuterXml);
                }
                catch (Exception e)
                {
                    return;
                }

                var media = XNamespace.Get("http://search.yahoo.com/mrss/");
                var content = XNamespace.Get("http://purl.org/rss/1.0/modules/content/");
                var feedburner = XNamespace.Get("http://rssnamespace.org/feedburner/ext/1.0");

                //Get the XML feed child node containing the information to read, using LINQ
                var query = from post in xdoc.Descendants("item")
                            select post;

                //Start to loop through each of the posts, adding them to the Post Object
                foreach (var post in query)
                {
                    var newsItem = new NewsItem();

                    //Grab Title
                    if (post.Elements("title").Any())
                    {
                        newsItem.Title = post.Element("title").Value;
                    }

                    //Grab link
                    if (post.Elements("link").Any())
                    {
                        // The link is unescaped and then split on "url=", keeping the part after
                        // the first occurrence. A link ending in url=<escaped address> therefore
                        // yields the plain address, and any text after a second "url=" is cut off.
                        // A link without url= is kept whole after unescaping.
                        var rawString = post.Element("link").Value;
                        rawString = Uri.UnescapeDataString(rawString);
                        var rawStringArray = rawString.Split(new[] { "url=" }, StringSplitOptions.None);
                        if (rawStringArray.Count() > 1)
                        {
                            newsItem.Link = rawStringArray[1];
                        }
                        else
                        {
                            newsItem.Link = rawString;
                        }
                    }

                    //Grab Description
                    if (post.Elements("description").Any())
                    {
                        newsItem.Content = post.Element("description").Value;
                    }

                    //Grab enclosure
                    if (post.Elements("enclosure").Any())
                    {
                        newsItem.Image = post.Element("enclosure").Attribute("url").Value;
                    }

                    //Grab pubDate
                    if (post.Elements("pubDate").Any())
                    {
                        newsItem.PubDate = post.Element("pubDate").Value;
                    }

                    //Grab source
                    if (post.Elements("source").Any())
                    {
                        newsItem.NewsProviderTitle = post.Element("source").Value;
                    }

                    //Grab thumbnail
                    if (post.Elements(media + "thumbnail").Any())
                    {
                        newsItem.Image = post.Element(media + "thumbnail").Attribute("url").Value;
                    }

                    //Grab media content
                    if (post.Elements(media + "content").Any())
                    {
                        newsItem.Image = post.Element(media + "content").Attribute("url").Value;
                    }

                    //Grab content:encoded
                    if (post.Elements(content + "encoded").Any())
                    {
                        newsItem.Content = post.Element(content + "encoded").Value;
                    }

                    //Grab origLink
                    if (post.Elements(feedburner + "origLink").Any())
                    {
                        newsItem.OrigLink = post.Element(feedburner + "origLink").Value;
                    }

                    var htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    htmlDoc.LoadHtml(newsItem.Content);
                    var imageNodes = htmlDoc.DocumentNode.Descendants().Where(x => (x.Name == "img")).ToList();
                    if (imageNodes.Count > 0 && imageNodes[0].Attributes["src"] != null)
                    {
                        var imgSrc = imageNodes[0].Attributes["src"].Value;
                        // A src that starts with // gets "http:" in front, so it becomes an
                        // absolute address.
                        if ("//".Equals(imgSrc.Substring(0, 2))) {
                            imgSrc = "http:" + imgSrc;
                        }
                        newsItem.Image = imgSrc;
                    }
                    // First layout: a font element whose first two children are an anchor and a
                    // nested font holds one story. The anchor gives the link and title, and the
                    // inner font gives the source. Nested fonts are visited too but are skipped
                    // unless they have the same shape.
                    var nodes = htmlDoc.DocumentNode.Descendants("font").ToList();
                    foreach (var node in nodes)
                    {
                        var childNodes = node.ChildNodes.ToList();
                        if (childNodes.Count > 1 && childNodes[0].Name == "a" && childNodes[1].Name == "font") {
                            var link = childNodes[0].GetAttributeValue("href", null);
                            var title = childNodes[0].InnerText;
                            var newspaper = childNodes[1].InnerText;
                            title = System.Net.WebUtility.HtmlDecode(title);
                            // Links are unwrapped like the item link so they can be compared with
                            // it. A match sets the lead story's source, replacing any value taken
                            // from the source element.
                            link = Uri.UnescapeDataString(link);
                            var queryString = link.Split(new[] { "url=" }, StringSplitOptions.None);
                            if (queryString.Length > 1)
                            {
                                link = queryString[1];
                            }

                            if (newsItem.Link != null && newsItem.Link.Equals(link))
                            {
                                newsItem.NewsProviderTitle = newspaper;
                            }
                            else {
                                // Unlike the li pass, related stories from this layout are kept
                                // even when their link, title or source is empty.
                                if (newsItem.SubItemsList == null)
                                {
                                    newsItem.SubItemsList = new List<NewsItem>();
                                }
                                var subNews = new NewsItem();
                                subNews.Link = link;
                                subNews.Title = title;
                                subNews.NewsProviderTitle = newspaper;
                                newsItem.SubItemsList.Add(subNews);
                            }
                        }
                    }

                    // Second layout, handled as in GenerateNewsListAsync. Its hrefs are compared
                    // as they stand, without the unescaping and url= unwrapping used above, and
                    // related stories from both passes go into the same list.
                    var listNodes = htmlDoc.DocumentNode.Descendants("li").ToList();
                    foreach (var node in listNodes)
                    {
                        string link = null;
                        if (node.Descendants("a").Count() > 0)
                        {
                            link = node.Descendants("a").ToList()[0].GetAttributeValue("href", null);
                        }
                        string title = null;
                        if (node.Descendants("a").Count() > 0)
                        {
                            title = node.Descendants("a").ToList()[0].InnerText;
                        }
                        string newspaper = null;
                        if (node.Descendants("font").Count() > 0)
                        {
                            newspaper = node.Descendants("font").ToList()[0].InnerText;
                        }
                        if (newsItem.Link != null && newsItem.Link.Equals(link))
                        {
                            if (string.IsNullOrEmpty(newsItem.NewsProviderTitle)) {
                                newsItem.NewsProviderTitle = newspaper;
                            }
                        }
                        else
                        {
                            if (newsItem.SubItemsList == null)
                            {
                                newsItem.SubItemsList = new List<NewsItem>();
                            }
                            var subNews = new NewsItem();
                            subNews.Link = link;
                            subNews.Title = title;
                            subNews.NewsProviderTitle = newspaper;
                            if (!string.IsNullOrEmpty(subNews.Link) && !string.IsNullOrEmpty(subNews.Title) && !string.IsNullOrEmpty(subNews.NewsProviderTitle))
                            {
                                newsItem.SubItemsList.Add(subNews);
                            }
                        }
                    }

                    // Third layout, tried only when no source name has been found yet: a div with
                    // at least five children, an anchor first and a font third, describes a story,
                    // and its fifth child's text is the description. Only a div pointing at the
                    // lead story is used; it replaces the title when that is non-empty and sets
                    // the source and Description.
                    if (string.IsNullOrEmpty(newsItem.NewsProviderTitle))
                    {

                        var divNodes = htmlDoc.DocumentNode.Descendants("div").ToList();
                        foreach (var node in divNodes)
                        {
                            var childNodes = node.ChildNodes.ToList();
                            if (childNodes.Count > 4 && childNodes[0].Name == "a" && childNodes[2].Name == "font")
                            {
                                var link = childNodes[0].GetAttributeValue("href", null);
                                var title = childNodes[0].InnerText;
                                var newspaper = childNodes[2].InnerText;
                                var des = childNodes[4].InnerText;
                                title = System.Net.WebUtility.HtmlDecode(title);
                                des = System.Net.WebUtility.HtmlDecode(des);

                                link = Uri.UnescapeDataString(link);
                                var queryString = link.Split(new[] { "url=" }, StringSplitOptions.None);
                                if (queryString.Length > 1)
                                {
                                    link = queryString[1];
                                }

                                if (newsItem.Link != null && newsItem.Link.Equals(link))
                                {
                                    if (!string.IsNullOrEmpty(title))
                                    {
                                        title = System.Net.WebUtility.HtmlDecode(title);
                                        newsItem.Title = title;
                                    }
                                    newsItem.NewsProviderTitle = newspaper;
                                    newsItem.Description = des;
                                }
                            }
                        }
                    }

                    // Same suffix stripping as in GenerateNewsListAsync, now using whichever
                    // source name the passes above settled on.
                    if (!string.IsNullOrEmpty(newsItem.Title))
                    {
                        newsItem.Title = newsItem.Title.Replace(" - " + newsItem.NewsProviderTitle, "");
                    }

                    LinkPreviewViewModel previewModel = new LinkPreviewViewModel();
                    if (!await previewModel.IsCached(newsItem))
                    {
                        PreviewWorker.AddToChunk(newsItem);
                    }
                    _mainNewsItems.Add(newsItem);
                }
                PreviewWorker.ProcessChunk();

            }
        }

        /// <summary>
        /// Same request and error handling as GetNewsListXMLString, but it requests
        /// secondaryTopUrl.
        /// </summary>
        public async Task<string> GetTopNewsListXMLString()
        {
            using HttpClient client = new HttpClient();

            string responseBody = "";
            try
            {
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                using HttpResponseMessage response = await client.GetAsync(secondaryTopUrl);
                responseBody = await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                responseBody = "";
            }
            return responseBody;
        }



    }
}
