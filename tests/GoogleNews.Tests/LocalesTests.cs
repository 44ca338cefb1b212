/*
 * Checks the edition catalogue that Locales.GetLocales returns and how the stored currentLocale
 * preference, written through TestHome, picks the current edition and its language.
 */
using System.Linq;
using GoogleNews.Data;
using Xunit;

namespace GoogleNews.Tests
{
    public class LocalesTests
    {
        [Fact]
        public void CatalogueHoldsEveryEditionWithItsSections()
        {
            var locales = Locales.GetLocales();

            Assert.Equal(79, locales.Count);
            // Counting the distinct codes against the list size proves that no code appears twice.
            Assert.Equal(locales.Count, locales.Select(locale => locale.Code).Distinct().Count());
            var us = locales.Single(locale => locale.Code == "us");
            // The US entry clears only scitech, so science and technology keep their true
            // defaults.
            Assert.False(us.HasScitech);
            Assert.True(us.HasScience && us.HasTechnology);
            var kenya = locales.Single(locale => locale.Code == "en_ke");
            Assert.True(kenya.HasAfrica);
            // Kenya sets Africa but clears science, and Arab World stays at its false default.
            Assert.False(kenya.HasScience || kenya.HasArabWorld);
            // A second call refills the same list instead of appending to it.
            Assert.Same(locales, Locales.GetLocales());
            Assert.Equal(79, locales.Count);
        }

        [Fact]
        public void StoredChoiceGivesItsEditionElseUS()
        {
            TestHome.StoreEdition(null);
            Assert.False(Locales.IsLocaleSet());
            Assert.Equal("us", Locales.GetCurrentLocale().Code);

            TestHome.StoreEdition("uk_ua");
            Assert.True(Locales.IsLocaleSet());
            Assert.Equal("Україна", Locales.GetCurrentLocale().Title);
            Assert.Equal("uk", Locales.GetCurrentLang());

            // Code "uk" is the U.K. edition, whose language is not stored in ShortLang.
            TestHome.StoreEdition("uk");
            Assert.Equal("en-GB", Locales.GetCurrentLocale().Lang);
            Assert.Equal("en", Locales.GetCurrentLang());

            // A code absent from the catalogue still counts as set, yet the edition falls back to
            // US.
            TestHome.StoreEdition("xx_none");
            Assert.True(Locales.IsLocaleSet());
            Assert.Equal("us", Locales.GetCurrentLocale().Code);

            // Without a Context, the lookup still gives US.
            Locales.Context = null;
            Assert.Equal("us", Locales.GetCurrentLocale().Code);
        }
    }
}
