using System;
using System.IO;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Preferences;
using GoogleNews.Data;
using Xunit;

// The tests share the stored edition and the preview cache, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GoogleNews.Tests
{
    static class TestHome
    {
        /// <summary>
        /// Gives the tests a fresh personal folder of their own, never the user's.
        /// </summary>
        [ModuleInitializer]
        internal static void Init()
        {
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("newsreader-tests").FullName);
        }

        /// <summary>
        /// Stores the chosen edition as the edition chooser did, with the host Context set.
        /// </summary>
        internal static void StoreEdition(string code)
        {
            Locales.Context = new Context();
            PreferenceManager.GetDefaultSharedPreferences(Locales.Context).Edit().PutString("currentLocale", code).Commit();
        }
    }
}
