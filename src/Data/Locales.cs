/*
 * Builds a fixed table of news editions as Locale objects and works out which one the user picked.
 * It reads the "currentLocale" string from Android's default shared preferences and matches it
 * against each entry's Code. GetLocales refills the shared LocalesList from scratch, and
 * GetCurrentLocale calls it on every lookup. GetCurrentLocale falls back to a U.S. English Locale
 * when there is no Context, no stored value, or no matching Code. GetCurrentLang reduces the
 * chosen edition to a short language string, and IsLocaleSet only reports whether any value is
 * stored.
 */
using Android.Content;
using Android.Preferences;
using GoogleNews.Model;
using System;
using System.Collections.Generic;
using System.Json;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace GoogleNews.Data
{
	public static class Locales
	{
		/// <summary>
		/// Android context used only to open the default shared preferences. GetCurrentLocale
		/// checks it for null and then returns the U.S. default. IsLocaleSet passes it straight to
		/// PreferenceManager, so it must be assigned before IsLocaleSet is called.
		/// </summary>
		public static Android.Content.Context Context;
		/// <summary>
		/// One list instance shared by every caller. GetLocales clears and refills it rather than
		/// creating a new list, so a reference handed out earlier is emptied and refilled on the
		/// next call. Enumerating it while GetLocales runs would throw List's collection-modified
		/// exception.
		/// </summary>
		public static List<Locale> LocalesList = new List<Locale>();
		/// <summary>
		/// Returns the complete edition table in alphabetical order of Name. Each call builds every
		/// entry as a new Locale object, so compare locales by Code, not by reference. Code is the
		/// key GetCurrentLocale matches against, so each Code must stay unique: with a duplicate,
		/// only the first in list order could ever be selected.
		/// </summary>
		public static List<Locale> GetLocales()
        {
			// Clearing first keeps repeated calls from appending a second copy of every entry.
			// Without it the list would grow by the whole table on each GetCurrentLocale call.
			LocalesList.Clear();
			// Every entry follows the same pattern: a fresh Locale, its fields set, then Add. The
			// new Locale() before each block matters because the list stores references, and
			// reusing the previous object would make later assignments overwrite entries already
			// added.
			Locale currentLocale = new Locale();
			currentLocale.Code = "ar_me";
			currentLocale.Lang = "ar";
			// Title holds the edition's own-language name, while Name pairs an English label with
			// that native text in parentheses. Many strings end in one or more U+200E
			// left-to-right marks. These are real characters of the value, so any equality check
			// against Title or Name must include them exactly.
			currentLocale.Title = "العالم العربي";
			currentLocale.Name = "Arabic (العالم العربي)";
			// Most entries turn off HasScience and HasTechnology separately, while others set only
			// HasScitech to false. Whichever flags an entry leaves untouched keep the Locale
			// type's own defaults.
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "es_ar";
			// es-419 is the BCP 47 tag for Latin American Spanish. Argentina, Chile, Colombia,
			// Cuba, México, Perú, the Spanish U.S. edition and Venezuela all share it, so Lang
			// alone cannot identify an edition.
			currentLocale.Lang = "es-419";
			currentLocale.Title = "Argentina";
			currentLocale.Name = "Argentina (Español)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "au";
			currentLocale.Lang = "en";
			currentLocale.Title = "Australia\u200E";
			currentLocale.Name = "Australia\u200E";
			// Sets HasScitech instead of the separate HasScience and HasTechnology flags. Canada
			// (English), India (English), Indonesia, Ireland, Lithuania, Malaysia, Romania,
			// Singapore, Slovakia, Slovenia, South Africa, Thailand, U.K. and U.S. make the same
			// choice.
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "de_at";
			currentLocale.Lang = "de";
			currentLocale.Title = "Österreich";
			currentLocale.Name = "Austria (Österreich)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "bn_bd";
			currentLocale.Lang = "bn";
			currentLocale.Title = "বাংলাদেশ";
			currentLocale.Name = "Bangladesh (বাংলাদেশ)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "nl_be";
			currentLocale.Lang = "nl";
			currentLocale.Title = "België";
			currentLocale.Name = "Belgium (België)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "fr_be";
			currentLocale.Lang = "fr";
			currentLocale.Title = "Belgique";
			currentLocale.Name = "Belgium (Belgique)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_bw";
			currentLocale.Lang = "en";
			currentLocale.Title = "Botswana\u200E";
			currentLocale.Name = "Botswana\u200E";
			// First of the entries with HasAfrica set to true. Ethiopia, Ghana, Kenya, Namibia,
			// Nigeria, Senegal, South Africa, Tanzania, Uganda and Zimbabwe set it too.
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// Code is not always a plain language_country pair. Here the part before the
			// underscore is itself a hyphenated tag, while entries such as au, ca, fr or us use a
			// single token. Lookups treat Code as an opaque string and compare it exactly, case
			// included.
			currentLocale.Code = "pt-BR_br";
			currentLocale.Lang = "pt-BR";
			currentLocale.Title = "Brasil";
			currentLocale.Name = "Brazil (Brasil)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "bg_bg";
			currentLocale.Lang = "bg";
			currentLocale.Title = "България";
			currentLocale.Name = "Bulgaria (България)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// The English Canada edition uses the bare Code "ca" with Lang "en-CA", and the French
			// one uses "fr_ca" with "fr-CA". Both carry the same Title "Canada", so Title does not
			// tell them apart either.
			currentLocale.Code = "ca";
			currentLocale.Lang = "en-CA";
			currentLocale.Title = "Canada";
			currentLocale.Name = "Canada (English)\u200E\u200E\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "fr_ca";
			currentLocale.Lang = "fr-CA";
			currentLocale.Title = "Canada";
			currentLocale.Name = "Canada (Français)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "es_cl";
			currentLocale.Lang = "es-419";
			currentLocale.Title = "Chile";
			currentLocale.Name = "Chile (Español)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "cn";
			currentLocale.Lang = "zh-CN";
			currentLocale.Title = "中国";
			currentLocale.Name = "China (中国)\u200E\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "es_co";
			currentLocale.Lang = "es-419";
			currentLocale.Title = "Colombia";
			currentLocale.Name = "Colombia (Español)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "es_cu";
			currentLocale.Lang = "es-419";
			currentLocale.Title = "Cuba";
			currentLocale.Name = "Cuba (Español)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "cs_cz";
			currentLocale.Lang = "cs";
			currentLocale.Title = "Česká republika";
			currentLocale.Name = "Czech Republic (Česká republika)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "ar_eg";
			currentLocale.Lang = "ar-EG";
			currentLocale.Title = "مصر";
			currentLocale.Name = "Egypt (مصر)\u200E";
			// HasArabWorld is set on Egypt, Israel (English), India (Malayalam), KSA, Lebanon and
			// UAE, but not on the ar_me entry that opens the list. Egypt is also the only Arabic
			// entry whose Lang carries a region, "ar-EG".
			currentLocale.HasArabWorld = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_et";
			currentLocale.Lang = "en";
			currentLocale.Title = "Ethiopia\u200E";
			currentLocale.Name = "Ethiopia\u200E\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// For France, Code and Lang are both "fr". Belgium (French), the fr_ma entry and
			// Senegal also use Lang "fr", while Canada and Switzerland use region-qualified fr-CA
			// and fr-CH.
			currentLocale.Code = "fr";
			currentLocale.Lang = "fr";
			currentLocale.Title = "France\u200E";
			currentLocale.Name = "France (Français)\u200E\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "de";
			currentLocale.Lang = "de";
			currentLocale.Title = "Deutschland\u200E";
			currentLocale.Name = "Germany (Deutschland)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_gh";
			currentLocale.Lang = "en";
			currentLocale.Title = "Ghana\u200E\u200E";
			currentLocale.Name = "Ghana\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "el_gr";
			currentLocale.Lang = "el";
			currentLocale.Title = "Ελλάδα\u200E\u200E";
			currentLocale.Name = "Greece (Ελλάδα)\u200E\u200E";
			// HasPolitics is set to true only for Greece, Japan and Korea in this table.
			currentLocale.HasPolitics = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "hk";
			currentLocale.Lang = "zh-HK";
			currentLocale.Title = "香港\u200E\u200E";
			currentLocale.Name = "Hong Kong (香港)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "hu_hu";
			currentLocale.Lang = "hu";
			currentLocale.Title = "Magyarország\u200E\u200E";
			currentLocale.Name = "Hungary (Magyarország)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// Five entries share India as the country. The English one has the short Code "in" and
			// Lang "en-IN", and the Hindi, Tamil, Malayalam and Telugu ones use language_in Codes,
			// each with its own flags.
			currentLocale.Code = "in";
			currentLocale.Lang = "en-IN";
			currentLocale.Title = "India\u200E";
			currentLocale.Name = "India\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "hi_in";
			currentLocale.Lang = "hi";
			currentLocale.Title = "भारत\u200E\u200E";
			currentLocale.Name = "India (हिन्दी)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "ta_in";
			currentLocale.Lang = "ta";
			currentLocale.Title = "இந்தியா";
			currentLocale.Name = "India (தமிழ்)\u200E";
			// The only entry in the table that sets HasSriLankaNation to true.
			currentLocale.HasSriLankaNation = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "ml_in";
			currentLocale.Lang = "ml";
			currentLocale.Title = "ഇന്ത്യ";
			currentLocale.Name = "India (മലയാളം)\u200E";
			currentLocale.HasArabWorld = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "te_in";
			currentLocale.Lang = "te";
			currentLocale.Title = "భారతదేశం";
			currentLocale.Name = "India (తెలుగు)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "id_id";
			currentLocale.Lang = "id";
			currentLocale.Title = "Indonesia";
			currentLocale.Name = "Indonesia (Bahasa Indonesia)\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_ie";
			currentLocale.Lang = "en-IE";
			currentLocale.Title = "Ireland\u200E";
			currentLocale.Name = "Ireland\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_il";
			currentLocale.Lang = "en";
			currentLocale.Title = "Israel";
			currentLocale.Name = "Israel (English)\u200E\u200E\u200E";
			currentLocale.HasArabWorld = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// The Hebrew edition uses Lang "iw" and Code "iw_il", while the English Israel edition
			// just above uses en_il with Lang "en". Both Names start with Israel, so only the part
			// in parentheses distinguishes them.
			currentLocale.Code = "iw_il";
			currentLocale.Lang = "iw";
			currentLocale.Title = "ישראל";
			currentLocale.Name = "Israel (ישראל)\u200E\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "it";
			currentLocale.Lang = "it";
			currentLocale.Title = "Italia";
			currentLocale.Name = "Italy (Italia)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// Code "jp" differs from its Lang "ja", just as "kr" differs from "ko" below. Code and
			// Lang are independent values, so neither can be derived from the other.
			currentLocale.Code = "jp";
			currentLocale.Lang = "ja";
			currentLocale.Title = "日本";
			currentLocale.Name = "Japan (日本)\u200E\u200E";
			currentLocale.HasPolitics = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_ke";
			currentLocale.Lang = "en";
			currentLocale.Title = "Kenya\u200E";
			currentLocale.Name = "Kenya\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "kr";
			currentLocale.Lang = "ko";
			currentLocale.Title = "한국\u200E";
			currentLocale.Name = "Korea (한국)\u200E\u200E";
			currentLocale.HasPolitics = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "ar_sa";
			currentLocale.Lang = "ar";
			currentLocale.Title = "السعودي\u200E";
			currentLocale.Name = "KSA (السعودي)\u200E\u200E";
			currentLocale.HasArabWorld = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "lv_lv";
			currentLocale.Lang = "lv";
			currentLocale.Title = "Latvija";
			currentLocale.Name = "Latvia (Latvija)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "ar_lb";
			currentLocale.Lang = "ar";
			currentLocale.Title = "لبنان";
			currentLocale.Name = "Lebanon (لبنان)\u200E\u200E";
			currentLocale.HasArabWorld = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "lt_lt";
			currentLocale.Lang = "lt";
			currentLocale.Title = "Lietuva";
			currentLocale.Name = "Lithuania (Lietuva)\u200E\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_my";
			currentLocale.Lang = "en-MY";
			currentLocale.Title = "Malaysia\u200E";
			currentLocale.Name = "Malaysia\u200E";
			// HasSouthEastAsia is set on Malaysia, the Philippines and Singapore. Malaysia and
			// Singapore also use HasScitech, whereas the Philippines turns off HasScience and
			// HasTechnology.
			currentLocale.HasSouthEastAsia = true;
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "es_mx";
			currentLocale.Lang = "es-419";
			currentLocale.Title = "México";
			currentLocale.Name = "México (Español)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "fr_ma";
			currentLocale.Lang = "fr";
			currentLocale.Title = "Maroc";
			currentLocale.Name = "Morroco (Maroc)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_na";
			currentLocale.Lang = "en";
			currentLocale.Title = "Namibia\u200E";
			currentLocale.Name = "Namibia\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "nl_nl";
			currentLocale.Lang = "nl";
			currentLocale.Title = "Nederland\u200E";
			currentLocale.Name = "Netherlands (Nederland)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "nz";
			currentLocale.Lang = "en-NZ";
			currentLocale.Title = "New Zealand\u200E";
			currentLocale.Name = "New Zealand\u200E";
			// New Zealand carries the region tag en-NZ but, unlike Australia, Ireland and the
			// U.K., switches off HasScience and HasTechnology rather than HasScitech.
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_ng";
			currentLocale.Lang = "en";
			currentLocale.Title = "Nigeria\u200E\u200E";
			currentLocale.Name = "Nigeria\u200E\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "no_no";
			currentLocale.Lang = "no";
			currentLocale.Title = "Norge\u200E\u200E";
			currentLocale.Name = "Norway (Norge)\u200E\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// An English edition with no regional flag such as HasAfrica or HasSouthEastAsia; only
			// the science and technology flags are set.
			currentLocale.Code = "en_pk";
			currentLocale.Lang = "en";
			currentLocale.Title = "Pakistan\u200E\u200E\u200E";
			currentLocale.Name = "Pakistan\u200E\u200E\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "es_pe";
			currentLocale.Lang = "es-419";
			currentLocale.Title = "Perú\u200E\u200E";
			currentLocale.Name = "Perú (Español)\u200E\u200E\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_ph";
			currentLocale.Lang = "en";
			currentLocale.Title = "Philippines\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Philippines\u200E\u200E\u200E\u200E\u200E";
			currentLocale.HasSouthEastAsia = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "pl_pl";
			currentLocale.Lang = "pl";
			currentLocale.Title = "Polska\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Poland (Polska)\u200E\u200E\u200E\u200E\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "pt-PT_pt";
			currentLocale.Lang = "pt-PT";
			currentLocale.Title = "Portugal\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Portugal (Português)\u200E\u200E\u200E\u200E\u200E\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "ro_ro";
			currentLocale.Lang = "ro";
			currentLocale.Title = "România";
			currentLocale.Name = "Romania (România)\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "ru_ru";
			currentLocale.Lang = "ru";
			currentLocale.Title = "Россия\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Russia (Россия)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "fr_sn";
			currentLocale.Lang = "fr";
			currentLocale.Title = "Sénégal\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Senegal (Sénégal)\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "sr_rs";
			currentLocale.Lang = "sr";
			currentLocale.Title = "Србија\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Serbia (Србија)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_sg";
			currentLocale.Lang = "en-SG";
			currentLocale.Title = "Singapore\u200E";
			currentLocale.Name = "Singapore\u200E";
			currentLocale.HasSouthEastAsia = true;
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "sk_sk";
			currentLocale.Lang = "sk";
			currentLocale.Title = "Slovensko\u200E";
			currentLocale.Name = "Slovakia (Slovensko)\u200E\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "sl_si";
			currentLocale.Lang = "sl";
			currentLocale.Title = "Slovenija\u200E";
			currentLocale.Name = "Slovenia (Slovenija)\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_za";
			currentLocale.Lang = "en";
			currentLocale.Title = "South Africa\u200E\u200E";
			currentLocale.Name = "South Africa\u200E\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "sv_se";
			currentLocale.Lang = "sv";
			currentLocale.Title = "Sverige\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Sweden (Sverige)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "de_ch";
			currentLocale.Lang = "de-CH";
			currentLocale.Title = "Schweiz\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Switzerland (Schweiz)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "fr_ch";
			currentLocale.Lang = "fr-CH";
			currentLocale.Title = "Suisse\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Switzerland (Suisse)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "tw";
			currentLocale.Lang = "zh-TW";
			currentLocale.Title = "台灣\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Taiwan (台灣)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_tz";
			currentLocale.Lang = "en";
			currentLocale.Title = "Tanzania\u200E\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Tanzania\u200E\u200E\u200E\u200E\u200E\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "th_th";
			currentLocale.Lang = "th";
			currentLocale.Title = "ประเทศไทย\u200E\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Thailand (ประเทศไทย)\u200E\u200E\u200E\u200E\u200E\u200E\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "tr_tr";
			currentLocale.Lang = "tr";
			currentLocale.Title = "Türkiye\u200E\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Turkey (Türkiye)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// Code "uk" here is the U.K. English edition with Lang "en-GB". It is unrelated to the
			// Ukrainian entry further down, whose Code is "uk_ua" and whose Lang and ShortLang are
			// "uk". A stored "uk" therefore selects this entry, not Ukraine.
			currentLocale.Code = "uk";
			currentLocale.Lang = "en-GB";
			currentLocale.Title = "U.K.\u200E";
			currentLocale.Name = "U.K.\u200E";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// These fields match the fallback built in GetCurrentLocale, so a stored "us" and a
			// fallback give equal-looking results. The fallback is a separate object, though, and
			// is not contained in LocalesList.
			currentLocale.Code = "us";
			currentLocale.Lang = "en";
			currentLocale.Title = "U.S.";
			currentLocale.Name = "U.S.";
			currentLocale.HasScitech = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "ar_ae";
			currentLocale.Lang = "ar";
			currentLocale.Title = "الإمارات\u200E\u200E\u200E\u200E\u200E";
			// Unlike its Title, this Name has no trailing left-to-right mark, so the two strings
			// differ in that respect.
			currentLocale.Name = "UAE (الإمارات)";
			currentLocale.HasArabWorld = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "en_ug";
			currentLocale.Lang = "en";
			currentLocale.Title = "Uganda\u200E\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Uganda\u200E\u200E\u200E\u200E\u200E\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "uk_ua";
			currentLocale.Lang = "uk";
			// The only entry in this table that assigns ShortLang, which GetCurrentLang returns
			// when it is non-empty. Selecting uk_ua yields "uk"; other entries yield "en" as long
			// as Locale leaves ShortLang null or empty by default.
			currentLocale.ShortLang = "uk";
			currentLocale.Title = "Україна";
			currentLocale.Name = "Ukraine (Україна)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// The Spanish U.S. edition, with Code es_us and Lang es-419, is distinct from the
			// English "us" entry. Only the exact Code string decides which one GetCurrentLocale
			// returns.
			currentLocale.Code = "es_us";
			currentLocale.Lang = "es-419";
			currentLocale.Title = "Estados Unidos";
			currentLocale.Name = "United States (Estados Unidos)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "es_ve";
			currentLocale.Lang = "es-419";
			currentLocale.Title = "Venezuela";
			currentLocale.Name = "Venezuela (Español)\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			currentLocale.Code = "vi_vn";
			currentLocale.Lang = "vi";
			currentLocale.Title = "Việt Nam";
			currentLocale.Name = "Vietnam (Việt Nam)\u200E\u200E";
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			currentLocale = new Locale();
			// Last entry. Anything added after it still needs its own new Locale() and Add before
			// the return below.
			currentLocale.Code = "en_zw";
			currentLocale.Lang = "en";
			currentLocale.Title = "Zimbabwe\u200E\u200E\u200E\u200E\u200E\u200E";
			currentLocale.Name = "Zimbabwe\u200E\u200E\u200E\u200E\u200E\u200E\u200E";
			currentLocale.HasAfrica = true;
			currentLocale.HasScience = false;
			currentLocale.HasTechnology = false;
			LocalesList.Add(currentLocale);
			// Returns the shared LocalesList itself, not a copy, so changes made by the caller
			// persist until the next GetLocales call clears them.
			return LocalesList;
		}
		/// <summary>
		/// With "fr_ca" stored, GetLocales rebuilds the table, the Where finds the French Canada
		/// entry, and that instance is returned. With "xx" stored, nothing matches and the U.S.
		/// fallback built below is returned.
		/// </summary>
		public static Locale GetCurrentLocale()
        {
			// Fallback used when Context is null, nothing is stored, the stored value is empty, or
			// it matches no Code. It is a new object on each call and mirrors the "us" entry's
			// fields.
			Locale selectedLocale = new Locale();
			selectedLocale.Code = "us";
			selectedLocale.Lang = "en";
			selectedLocale.Title = "U.S.";
			selectedLocale.Name = "U.S.";
			selectedLocale.HasScitech = false;
			if (Context != null)
            {
				ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Context);
				// The null default lets a missing key and an empty stored string take the same
				// IsNullOrEmpty branch.
				string currentLocale = prefs.GetString("currentLocale", null);
				if (!string.IsNullOrEmpty(currentLocale))
				{
					// string.Equals with one argument compares ordinally and case-sensitively, so
					// "US" would not match "us". The call to GetLocales clears and refills
					// LocalesList on every lookup.
					var items = GetLocales().Where(item => item.Code.Equals(currentLocale));
					// Count() and ToList() each run the Where over the list. If several entries
					// shared a Code, the first in list order would win.
					if (items.Count() > 0)
						selectedLocale = items.ToList()[0];
				}
			}

			return selectedLocale;

		}
		/// <summary>
		/// Returns ShortLang of the selected locale, or "en" when it is null or empty; Lang itself
		/// is never read. For example, the de_at entry has Lang "de" but is assigned no ShortLang
		/// here, so unless Locale supplies one by default the result is "en".
		/// </summary>
		public static string GetCurrentLang()
        {
			string lang = "en";
			Locale currentLocale = GetCurrentLocale();
			if (!string.IsNullOrEmpty(currentLocale.ShortLang))
			{
				lang = currentLocale.ShortLang;
			}
			return lang;

		}
		/// <summary>
		/// Reports whether any non-empty value is stored under "currentLocale", without checking it
		/// against the table. A stored "xx" makes this return true even though GetCurrentLocale
		/// would still fall back to the U.S. entry.
		/// </summary>
		public static bool IsLocaleSet()
        {
			bool isLocaleSet = false;
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Context);
			string currentLocale = prefs.GetString("currentLocale", null);
			if (!string.IsNullOrEmpty(currentLocale))
			{
				isLocaleSet = true;
			}
			return isLocaleSet;
        }
	}
}
