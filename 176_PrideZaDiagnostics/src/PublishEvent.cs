namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A connection design was published to a design set.
    /// </summary>
    public class PublishEvent : IdeaEvent
    {
        public PublishEvent(string designSetId, string designSetType)
            : base("publish")
        {
            Properties["design_set_id"] = designSetId;
            Properties["design_set_type"] = designSetType;
        }
    }
}
