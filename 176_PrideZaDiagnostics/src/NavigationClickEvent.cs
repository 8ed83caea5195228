namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The user clicked a button or menu item.
    /// </summary>
    public class NavigationClickEvent : IdeaEvent
    {
        public NavigationClickEvent(string name, string type)
            : base("navigation_click")
        {
            Properties["name"] = name;
            Properties["type"] = type;
        }
    }
}
