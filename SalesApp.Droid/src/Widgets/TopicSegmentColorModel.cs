namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Segment colours for a topic tile.
    /// </summary>
    public class TopicSegmentColorModel : BaseSegmentColorModel
    {
        public TopicSegmentColorModel()
        {
        }
    }
}
