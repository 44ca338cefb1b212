namespace GoogleNews.Model
{
    /// <summary>
    /// A regional edition. The Has* flags say which sections it has: science, technology and
    /// scitech unless an entry clears them, the regional ones only where an entry sets them.
    /// </summary>
    public class Locale
    {
        public string Code { get; set; }
        public string Lang { get; set; }
        public string ShortLang { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public bool HasScience { get; set; } = true;
        public bool HasTechnology { get; set; } = true;
        public bool HasScitech { get; set; } = true;
        public bool HasAfrica { get; set; }
        public bool HasArabWorld { get; set; }
        public bool HasPolitics { get; set; }
        public bool HasSouthEastAsia { get; set; }
        public bool HasSriLankaNation { get; set; }
    }
}
