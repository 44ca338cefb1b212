using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GoogleNews.Model;

namespace GoogleNews.ViewModel
{
    /// <summary>
    /// Collects the items whose preview is not cached and fetches their previews in the
    /// background.
    /// </summary>
    public static class PreviewWorker
    {
        static List<NewsItem> chunk = new List<NewsItem>();
        static readonly object chunkLock = new object();

        /// <summary>
        /// The preview work started so far; the start awaits it before printing.
        /// </summary>
        static public Task Processing = Task.CompletedTask;

        static public void AddToChunk(NewsItem newsItem)
        {
            lock (chunkLock)
            {
                chunk.Add(newsItem);
            }
        }

        /// <summary>
        /// Takes the queued items, empties the queue and starts their previews without waiting
        /// for them.
        /// </summary>
        static public void ProcessChunk()
        {
            lock (chunkLock)
            {
                var items = chunk;
                chunk = new List<NewsItem>();
                var work = Task.Run(() => Task.WhenAll(items.Select(item => new LinkPreviewViewModel().GetLinkPreviewAsync(item))));
                Processing = Task.WhenAll(Processing, work);
            }
        }
    }
}
