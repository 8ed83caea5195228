namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The user opened a link.
    /// </summary>
    public class NavigationLinkClickEvent : IdeaEvent
    {
        public NavigationLinkClickEvent(string url)
            : base("navigation_link_click")
        {
            Properties["url"] = url;
        }
    }
}
