namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A user action of a given category.
    /// </summary>
    public class IdeaGeneralUserEvent : IdeaEvent
    {
        public IdeaGeneralUserEvent(EventCategories category, string action, string label)
            : base("general_user_event")
        {
            Properties["category"] = category;
            Properties["action"] = action;
            Properties["label"] = label;
        }
    }
}
