/*
 * Runs whole loads through MainNewsViewModel: each test stores an edition with TestHome, builds
 * the view model with a category, calls RefreshNewsViewModel and then GetNewsListAsync, and checks
 * the parsed items and the feed url. Preview work runs in the background on PreviewWorker, so
 * tests await PreviewWorker.Processing before reading previews. The SQLite cache's saves and
 * purges are not awaited either, so cache checks poll through Eventually. Every test shares the
 * stored edition, PreviewWorker.Processing and the cache, which is why they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GoogleNews.Data;
using GoogleNews.Model;
using GoogleNews.ViewModel;
using Xunit;

namespace GoogleNews.Tests
{
    /// <summary>
    /// The network jobs, run under stubs/with-web as the README's test command does.
    /// </summary>
    public class NewsTests
    {
        const string BridgeLink = "http://www.dailypost.example/bridge-reopens";

        /// <summary>
        /// Refresh comes before GetNewsListAsync, the same order the command-line start uses, and
        /// the list is copied so it can be indexed.
        /// </summary>
        static async Task<List<NewsItem>> Load(MainNewsViewModel viewModel)
        {
            viewModel.RefreshNewsViewModel();
            return (await viewModel.GetNewsListAsync()).ToList();
        }

        /// <summary>
        /// The edition is stored before the view model exists, so its url carries that edition's
        /// ned code, as the expected us urls show.
        /// </summary>
        static MainNewsViewModel ViewModel(string edition, string category)
        {
            TestHome.StoreEdition(edition);
            return new MainNewsViewModel { NewsCategory = category };
        }

        /// <summary>
        /// The cache saves and purges without waiting, so a change shows up a moment later:
        /// waits up to five seconds for the condition.
        /// </summary>
        static async Task Eventually(Func<Task<bool>> condition)
        {
            // At most 50 tries with 100 ms between them, about five seconds; on timeout it returns
            // quietly, and the caller's next assertion is what fails.
            for (int i = 0; i < 50 && !await condition(); i++)
            {
                await Task.Delay(100);
            }
        }

        static async Task<NewsItem> Cached(string link)
        {
            // An item with only Link set has GetLink equal to link, the cache key; the callers
            // then read Image and Description from it, which IsCached fills from the cached row.
            var item = new NewsItem { Link = link };
            await Eventually(() => new LinkPreviewViewModel().IsCached(item));
            return item;
        }

        [Fact]
        public async Task SectionNewsIsParsed()
        {
            var viewModel = ViewModel("us", "world");
            // A section feed puts the category in upper case after section/topic and the edition
            // after ned.
            Assert.Equal("https://news.google.com/news/rss/headlines/section/topic/WORLD?ned=us", viewModel.url);

            var items = await Load(viewModel);
            // Awaited so the previews started by this load finish before the next test, which may
            // clear the cache.
            await PreviewWorker.Processing;

            // The items keep the feed's order.
            Assert.Equal(new[] { "Harbour bridge reopens after repairs", "Council approves new budget", "Rain expected over the weekend", "Museum opens lighthouse exhibit in Riverton", "Tram route #7 extended to the harbour", "Storm warning for the coast" }, items.Select(item => item.Title));
            var bridge = items[0];
            Assert.Equal(BridgeLink, bridge.Link);
            Assert.Equal("Daily Post", bridge.NewsProviderTitle);
            Assert.Equal("Sun, 13 Dec 2026 08:00:00 GMT", bridge.PubDate);
            // The lead li is no related story, and the li without a source is dropped.
            var related = Assert.Single(bridge.SubItemsList);
            Assert.Equal(("Traffic flows again across the harbour", "City Times", "http://www.citytimes.example/traffic"), (related.Title, related.NewsProviderTitle, related.Link));
            Assert.Equal("http://www.citytimes.example/img/budget-thumbnail.jpg", items[1].Image);
            Assert.Equal("http://www.weatherdesk.example/img/rain-content.jpg", items[2].Image);
            Assert.Equal("http://www.weatherdesk.example/weekend-rain", items[2].GetLink);
            Assert.Equal("http://www.coastherald.example/img/lighthouse-description.jpg", items[3].Image);
            // An item without a link keeps its related story; an img without src keeps the thumbnail.
            var gales = Assert.Single(items[5].SubItemsList);
            Assert.Equal(("Gales expected tonight", "http://www.weatherdesk.example/storm-warning"), (gales.Title, gales.Link));
            Assert.Equal("http://www.weatherdesk.example/img/storm-thumbnail.jpg", items[5].Image);
        }

        [Fact]
        public async Task TopStoriesFallBackToTheOlderFeed()
        {
            var items = await Load(ViewModel("uk", "top"));
            await PreviewWorker.Processing;

            // The older feed's layout yields four items, each checked below with its related
            // stories.
            Assert.Equal(4, items.Count);
            var ferry = items[0];
            Assert.Equal(("Ferry strike ends after talks", "London Ledger", "http://www.londonledger.example/ferry-strike"), (ferry.Title, ferry.NewsProviderTitle, ferry.Link));
            Assert.Equal("http://images.newsapp.example/ferry.jpg", ferry.Image);
            var related = Assert.Single(ferry.SubItemsList);
            Assert.Equal(("Ferries sail again & queues clear", "Port News", "http://www.portnews.example/ferries"), (related.Title, related.NewsProviderTitle, related.Link));
            var rail = items[1];
            Assert.Equal(("Rail fares to rise in spring", "Northern Desk"), (rail.Title, rail.NewsProviderTitle));
            Assert.Equal("Commuters count the cost", Assert.Single(rail.SubItemsList).Title);
            var library = items[2];
            // The title keeps its quotation marks, and the description comes through as plain
            // text.
            Assert.Equal(("Library reopens its \"reading room\"", "City Gazette", "The reading room is open again after a year of work."), (library.Title, library.NewsProviderTitle, library.Description));
            // An item without a link keeps its font-layout related story.
            Assert.Equal("http://www.portnews.example/pilots", Assert.Single(items[3].SubItemsList).Link);
        }

        // An empty query or place would ask the stand-in for every stored item, so an empty list
        // shows that no request was made.
        [Fact]
        public async Task SearchFindsStoredItems()
        {
            var viewModel = ViewModel("us", "search");
            viewModel.SearchQuery = "riverton";
            // Search puts the query as a path segment after section/q, here lowercase as given.
            Assert.Equal("https://news.google.com/news/rss/search/section/q/riverton?ned=us", viewModel.url);
            Assert.Equal("http://www.coastherald.example/lighthouse-exhibit", Assert.Single(await Load(viewModel)).Link);

            // A # is part of the query, not the start of a fragment.
            viewModel.SearchQuery = "harbour #7";
            // The found item's link keeps its own query string whole.
            Assert.Equal("http://www.citytimes.example/article?id=7&lang=en", Assert.Single(await Load(viewModel)).Link);

            viewModel.SearchQuery = "";
            Assert.Empty(await Load(viewModel));
            await PreviewWorker.Processing;
        }

        [Fact]
        public async Task LocalNewsFindsThePlace()
        {
            var viewModel = ViewModel("us", "location");
            // No Location is set yet, so the load returns an empty list.
            Assert.Empty(await Load(viewModel));

            viewModel.Location = new GeoLocation("Riverton");
            // The place name from GetLocationForSearch follows section/geo as given.
            Assert.Equal("https://news.google.com/news/rss/headlines/section/geo/Riverton?ned=us", viewModel.url);
            Assert.Equal("http://www.coastherald.example/lighthouse-exhibit", Assert.Single(await Load(viewModel)).Link);
            await PreviewWorker.Processing;
        }

        [Fact]
        public async Task PreviewsAreFetchedAndCached()
        {
            // The cache is opened and emptied first, so previews saved by earlier tests cannot
            // answer for this load.
            NewsCacheDatabase.InitSQLite();
            await NewsCacheDatabase.db.DeleteAllAsync<NewsPreview>();

            var items = await Load(ViewModel("us", "world"));
            // The previews fill Image and Description on the same items the list returned, so the
            // assertions read them only after this await.
            await PreviewWorker.Processing;

            // The secondary service gives the page's own image, so the primary is asked for its copy.
            Assert.Equal("http://linkservice.newsapp.example/image?url=http%3A%2F%2Fwww.dailypost.example%2Fimg%2Fbridge-large.jpg", items[0].Image);
            Assert.Equal("The harbour bridge carries traffic again after six months of repairs.", items[0].Description);
            Assert.Equal("http://www.citytimes.example/img/budget-thumbnail.jpg", items[1].Image);
            Assert.Equal("Showers move in from the west on Saturday and clear by Monday.", items[2].Description);
            Assert.Null(items[3].Description);
            // The link's own query reaches the services whole. The primary cannot copy the outside
            // image, so the secondary's preview is shown but not cached.
            Assert.Equal(("http://images.newsapp.example/tram.jpg", "The extended route opens to passengers on Monday."), (items[4].Image, items[4].Description));

            // Cached polls because the preview rows are saved without waiting.
            var bridge = await Cached(BridgeLink);
            Assert.Equal((items[0].Image, items[0].Description), (bridge.Image, bridge.Description));
            Assert.Equal(items[2].Description, (await Cached("http://www.weatherdesk.example/weekend-rain")).Description);
            // Neither the item without a description nor the tram item, whose image could not be
            // copied, was cached.
            Assert.False(await new LinkPreviewViewModel().IsCached(items[3]));
            Assert.False(await new LinkPreviewViewModel().IsCached(items[4]));
        }

        [Fact]
        public async Task InitPurgesRowsOlderThanADay()
        {
            NewsCacheDatabase.InitSQLite();
            // Chronus holds Unix seconds, so the test builds its rows with the same clock.
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // At 25 hours old this row is past the one-day cutoff of 86400 seconds, while the next
            // row, at 23 hours old, is inside it, leaving an hour's margin on either side.
            await NewsCacheDatabase.db.InsertAsync(new NewsPreview { Link = "http://old.example/", Description = "old", Chronus = now - 25 * 60 * 60 });
            await NewsCacheDatabase.db.InsertAsync(new NewsPreview { Link = "http://recent.example/", Description = "recent", Chronus = now - 23 * 60 * 60 });

            // Opening the cache again is what starts the purge, which runs without being awaited.
            NewsCacheDatabase.InitSQLite();

            // The old row's disappearance is polled first, so the empty result below is not just a
            // purge still in progress.
            await Eventually(async () => (await NewsCacheDatabase.GetNewsPreviewsByLinkAsync("http://old.example/")).Count == 0);
            Assert.Empty(await NewsCacheDatabase.GetNewsPreviewsByLinkAsync("http://old.example/"));
            Assert.Equal("recent", (await Cached("http://recent.example/")).Description);
        }
    }
}
