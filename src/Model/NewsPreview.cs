using SQLite;

namespace GoogleNews.Model
{
    /// <summary>
    /// A row of the preview cache. NewsCacheDatabase's raw SQL names the table NewsPreviews and
    /// its columns link and chronus.
    /// </summary>
    [Table("NewsPreviews")]
    public class NewsPreview
    {
        public string Link { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        // Unix seconds of the save.
        public int Chronus { get; set; }
    }
}
