namespace GoogleNews.Model
{
    /// <summary>
    /// The place that the device reports.
    /// </summary>
    public class GeoLocation
    {
        public string PlaceName { get; set; }

        public GeoLocation(string placeName)
        {
            PlaceName = placeName;
        }

        /// <summary>
        /// The place name that goes into the geo feed's path.
        /// </summary>
        public string GetLocationForSearch()
        {
            return PlaceName;
        }
    }
}
