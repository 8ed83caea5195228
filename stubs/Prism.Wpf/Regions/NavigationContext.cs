// Stand-in for Prism's NavigationContext (Prism is not served here): the region and the view
// name of one navigation.
namespace Prism.Regions
{
    public class NavigationContext
    {
        public NavigationContext(IRegion region, string source)
        {
            Region = region;
            Source = source;
        }

        public IRegion Region { get; }

        public string Source { get; }
    }
}
