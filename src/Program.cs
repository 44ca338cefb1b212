/*
 * Runs the reader from the command line: editions lists every edition's code and name, edition
 * CODE stores a code under the currentLocale preference and echoes what it resolves to, and news
 * loads one category through MainNewsViewModel as a tab would. Locales.Context is set before any
 * command, because the edition calls and the preference store are reached through it. The news
 * path refreshes the view model and awaits its list, then awaits PreviewWorker.Processing so that
 * the images and descriptions the previews fill in are printed too. Exit code 0 means a command
 * ran, and 2 means the usage line was shown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Preferences;
using GoogleNews.Data;
using GoogleNews.Model;
using GoogleNews.ViewModel;

namespace GoogleNews
{
    /// <summary>
    /// The start: plays the part of the Android activity that created the classes and set them
    /// going.
    /// </summary>
    static class Program
    {
        static async Task<int> Main(string[] args)
        {
            Locales.Context = new Android.Content.Context();
            // With no arguments, command is null, which matches no branch and ends at the usage
            // line; a known word with the wrong argument count, such as editions with one extra,
            // does the same.
            string command = args.Length > 0 ? args[0] : null;
            if (command == "editions" && args.Length == 1)
            {
                foreach (var locale in Locales.GetLocales())
                {
                    Console.WriteLine(locale.Code + "\t" + locale.Name);
                }
                return 0;
            }
            if (command == "edition" && args.Length == 2)
            {
                // Any code is stored as given; a code missing from the catalogue still reads as
                // the US edition afterwards, as LocalesTests shows.
                PreferenceManager.GetDefaultSharedPreferences(Locales.Context).Edit().PutString("currentLocale", args[1]).Commit();
                Console.WriteLine("Edition: " + Locales.GetCurrentLocale().Name + ", language: " + Locales.GetCurrentLang());
                return 0;
            }
            if (command == "news")
            {
                await News(args.Skip(1).FirstOrDefault(), string.Join(" ", args.Skip(2)));
                return 0;
            }
            Console.WriteLine("usage: GoogleNews editions | edition CODE | news [CATEGORY] [WORDS...]");
            return 2;
        }

        /// <summary>
        /// Loads a category's news the way a tab does and prints it once the previews are in.
        /// </summary>
        static async Task News(string category, string words)
        {
            if (!Locales.IsLocaleSet())
            {
                Console.WriteLine("No edition is stored; 'editions' lists them and 'edition CODE' chooses one.");
            }
            var viewModel = new MainNewsViewModel();
            viewModel.NewsCategory = category;
            if (category == "search")
            {
                viewModel.SearchQuery = words;
            }
            if (category == "location" && words != "")
            {
                viewModel.Location = new GeoLocation(words);
            }
            Console.WriteLine("Feed: " + viewModel.url);
            viewModel.RefreshNewsViewModel();
            var items = (await viewModel.GetNewsListAsync()).ToList();
            await PreviewWorker.Processing;
            if (items.Count == 0)
            {
                Console.WriteLine("No news.");
            }
            foreach (var item in items)
            {
                Console.WriteLine();
                Console.WriteLine(item.Title);
                Console.WriteLine("  source: " + item.NewsProviderTitle + ", " + item.PubDate);
                Console.WriteLine("  link: " + item.GetLink);
                Console.WriteLine("  image: " + item.Image);
                Console.WriteLine("  description: " + item.Description);
                foreach (var subItem in item.SubItemsList ?? Enumerable.Empty<NewsItem>())
                {
                    Console.WriteLine("    - " + subItem.Title + " (" + subItem.NewsProviderTitle + ") " + subItem.Link);
                }
            }
        }
    }
}
