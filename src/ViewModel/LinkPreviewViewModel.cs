/*
 * Fetches a link preview, made of an image and a description, for a news item and writes it onto
 * that item. The preview comes either from the local cache or from two JSON lookup services.
 * IsCached and GetLinkPreviewAsync both store the item in a shared field, and the private helpers
 * read that field, so each call works on the most recently passed item. GenerateLinkPreviewAsync
 * asks the second service first, then may ask the first service (which has its own fallback),
 * chooses which reply to apply, and saves some replies to the cache keyed by link. HTTP, timeout
 * and parse failures become empty replies instead of exceptions.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using HtmlAgilityPack;
using Uri = System.Uri;
using System.Json;

using GoogleNews.Data;
using GoogleNews.Model;

namespace GoogleNews.ViewModel
{
    public class LinkPreviewViewModel
    {
        /// <summary>
        /// The item the current lookup works on. Both public methods set it, and
        /// GenerateLinkPreviewAsync and GetLinkPreviewJsonString read it.
        /// </summary>
        private NewsItem newsItem = null;

        private object thisLock = new object();

        public LinkPreviewViewModel()
        {
        }

        /// <summary>
        /// Copies the non-empty description and image from every cached row for the item's link
        /// onto the item, and returns true when at least one row exists. When there are several
        /// rows, later rows overwrite values from earlier ones.
        /// </summary>
        public async Task<bool> IsCached(NewsItem newsItem)
        {
            this.newsItem = newsItem;

            if (string.IsNullOrEmpty(this.newsItem.GetLink))
            {
                return false;
            }

            bool isCached = false;

            var newsPreviews = await NewsCacheDatabase.GetNewsPreviewsByLinkAsync(newsItem.GetLink);

            foreach (var item in newsPreviews)
            {
                // Each property read is guarded, so a read that throws leaves the local value null
                // and the item's field unchanged.
                string Description = null;
                try
                {
                    Description = item.Description;
                }
                catch (Exception exception)
                {
                }

                string Image = null;
                try
                {
                    Image = item.Image;
                }
                catch (Exception exception)
                {
                }

                if (!string.IsNullOrEmpty(Description))
                {
                    this.newsItem.Description = Description;
                }

                if (!string.IsNullOrEmpty(Image))
                {
                    this.newsItem.Image = Image;
                }

                // Any row counts as a hit, even a row with neither field set.
                isCached = true;
            }

            return isCached;
        }

        public async Task GetLinkPreviewAsync(NewsItem newsItem)
        {
            this.newsItem = newsItem;

            await GenerateLinkPreviewAsync();
        }

        private async Task GenerateLinkPreviewAsync()
        {
            // Starts as an empty array, so Count is 0 and the status check below short-circuits
            // when nothing usable came back.
            JsonValue result = new JsonArray();
            JsonValue backupResult = null;
            bool haveCorrectResult = false;

            // Passing false picks the second service's URL and turns off the internal retry, so
            // this is a single request.
            var responseString = await GetLinkPreviewJsonString(false);
            if (!string.IsNullOrEmpty(responseString))
            {
                try
                {
                    result = JsonValue.Parse(responseString);
                }
                catch (Exception exception)
                {
                    result = new JsonArray();
                }

                if (result.Count > 0 && result.ContainsKey("status") && (result["status"] != null) && ("ok".Equals((string)result["status"])))
                {
                    haveCorrectResult = true;

                    string strImage = null;
                    if (result.ContainsKey("image") && (result["image"] != null) && (!string.IsNullOrEmpty((string)result["image"])))
                    {
                        strImage = (string)result["image"];
                        // An image not served from the first service's host keeps this reply only
                        // as a backup and forces a second request. For example, status ok with an
                        // image on another host sets backupResult and makes haveCorrectResult
                        // false.
                        if (string.IsNullOrEmpty(strImage) || (strImage.IndexOf("linkservice.newsapp.example") < 0))
                        {
                            if (!string.IsNullOrEmpty(strImage))
                            {
                                backupResult = result;
                                haveCorrectResult = false;
                            }
                        }
                    }
                }
            }

            if (!haveCorrectResult)
            {
                // Passing true asks the first service, and falls back to the second service when
                // the reply is not a 200 status.
                responseString = await GetLinkPreviewJsonString(true);
                if (!string.IsNullOrEmpty(responseString))
                {
                    try
                    {
                        result = JsonValue.Parse(responseString);
                    }
                    catch(Exception exception)
                    {
                        // An unparsable second reply becomes the backup if there is one. Otherwise
                        // it becomes an empty object, which fails the status check.
                        result = new JsonObject();
                        if (backupResult != null)
                        {
                            result = backupResult;
                        }
                    }
                }
                // A second reply without an OK status falls back to the first request's preview.
                if (backupResult != null && !(result.ContainsKey("status") && (result["status"] != null) && ("ok".Equals((string)result["status"]))))
                {
                    result = backupResult;
                }
                // Set regardless of outcome, so whether anything is applied now depends only on
                // the status check below.
                haveCorrectResult = true;
            }
            if (haveCorrectResult && (result.Count > 0) && result.ContainsKey("status") && (result["status"] != null) && ("ok".Equals((string)result["status"])))
            {
                {
                    string strImage = null;
                    string strDescription = null;

                    if (result.ContainsKey("image") && (result["image"] != null) && (!string.IsNullOrEmpty((string)result["image"])))
                    {
                        newsItem.Image = (string)result["image"];
                        strImage = (string)result["image"];
                    }
                    // The description is filled only when the item has none, for example from the
                    // cache. The image is always replaced.
                    if (result.ContainsKey("description") && (result["description"] != null) && (!string.IsNullOrEmpty((string)result["description"])) && string.IsNullOrEmpty(newsItem.Description))
                    {
                        newsItem.Description = (string)result["description"];
                        strDescription = (string)result["description"];
                    }
                    // Whole seconds since the Unix epoch, cast to Int32 for Chronus.
                    int nowUTC = (Int32)(DateTime.UtcNow.Subtract(DateTime.UnixEpoch)).TotalSeconds;
                    // Only replies whose image is on the first service's host, or that have no
                    // image at all, are cached. A backup reply with an image from elsewhere
                    // updates the item but is not saved.
                    if ((!string.IsNullOrEmpty(strImage) && (strImage.IndexOf("linkservice.newsapp.example") >= 0)) ||
                        string.IsNullOrEmpty(strImage))
                    {
                        var newsPreview = new NewsPreview();
                        newsPreview.Link = newsItem.GetLink;
                        if (!string.IsNullOrEmpty(strDescription))
                        {
                            newsPreview.Description = strDescription;
                        }
                        if (!string.IsNullOrEmpty(strImage))
                        {
                            newsPreview.Image = strImage;
                        }
                        newsPreview.Chronus = nowUTC;
                        // Not awaited, so the method returns without waiting for the save to
                        // finish.
                        NewsCacheDatabase.SaveItemAsync(newsPreview);
                    }
                }
            }
        }

        /// <summary>
        /// primary chooses which service is asked first. Only primary requests retry the other
        /// service.
        /// </summary>
        private async Task<string> GetLinkPreviewJsonString(bool primary = true)
        {
            string strParams = "";
            // Without a link, the query string after "?" stays empty.
            if (!string.IsNullOrEmpty(newsItem.GetLink))
            {
                strParams = "&link=" + Uri.EscapeDataString(newsItem.GetLink);
            }

            string myUrl = "http://linkservice.newsapp.example/json/get_link_data?" + strParams;
            string backupUrl = "http://linkservice2.newsapp.example/json/get_link_data?" + strParams;

            if (!primary)
            {
                myUrl = "http://linkservice2.newsapp.example/json/get_link_data?" + strParams;
                backupUrl = "http://linkservice.newsapp.example/json/get_link_data?" + strParams;
            }

            using HttpClient client = new HttpClient();
            Uri uri = new Uri(myUrl);
            Uri backupUri = new Uri(backupUrl);

            var result = "";
            try
            {
                // One 4000 ms token covers both requests, so a retry gets only the time that
                // remains.
                var cancellationTokenSource = new System.Threading.CancellationTokenSource(4000);
                var response = await client.GetAsync(uri, cancellationTokenSource.Token);
                // A retry happens only on a non-200 status. A 200 reply with an error body is
                // returned as it is.
                if (primary && (response.StatusCode != HttpStatusCode.OK))
                {
                    response = await client.GetAsync(backupUri, cancellationTokenSource.Token);
                }
                // Any exception here, including a timeout cancellation, is swallowed, and the
                // method returns an empty string.
                result = await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
            }

            return result;
        }
    }
}
