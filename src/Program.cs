using System;
using GoogleNews.Data;

namespace GoogleNews
{
    /// <summary>
    /// The start: plays the part of the Android activity that created the classes and set them
    /// going.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            Locales.Context = new Android.Content.Context();
            Console.WriteLine("usage: GoogleNews editions | edition CODE | news [CATEGORY] [WORDS...]");
            return 2;
        }
    }
}
