/*
 * Keeps a local SQLite cache of NewsPreview rows in newsCache.db3 under the app's personal folder,
 * through one static async connection. InitSQLite opens the database, creates the table, then
 * starts deleting rows whose chronus is over a day old. Lookups by link initialize lazily, while
 * SaveItemAsync expects InitSQLite to have run already.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using GoogleNews.Model;
using System.Json;
using HtmlAgilityPack;
using System.IO;
using SQLite;
using System.Linq;

namespace GoogleNews.Data
{
    public class NewsCacheDatabase
    {
        static public SQLiteAsyncConnection db;
        static public void InitSQLite()
        {
            string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "newsCache.db3");
            db = new SQLiteAsyncConnection(dbPath, true);
            db.CreateTableAsync<NewsPreview>().Wait();

            //cleanup old entries
            int ts = (int)System.DateTime.UtcNow.Subtract(DateTime.UnixEpoch).TotalSeconds;
            
            int secondsDaily = 24 * 60 * 60;
            int compareChronus = ts - secondsDaily;
            // Example: at ts 1000000 the cutoff is 913600, so rows with chronus below that, more
            // than 86400 seconds old, are deleted.
            string sql = "DELETE FROM NewsPreviews WHERE chronus < " + compareChronus.ToString();
            // Not awaited, so InitSQLite returns before the delete completes.
            db.ExecuteAsync(sql);


        }
        static public Task<List<NewsPreview>> GetNewsPreviewsByLinkAsync(string link)
        {
            if (db == null)
            {
                InitSQLite();
            }
            var sql = "SELECT * from NewsPreviews WHERE link = ?";
            return db.QueryAsync<NewsPreview>(sql, link);
        }
        static public void SaveItemAsync(NewsPreview newsPreview)
        {
            // Not awaited and returns void, so callers cannot observe completion. db must already
            // be set, since there is no lazy initialization here.
            db.InsertAsync(newsPreview);
        }


    }
    
}
