// Stand-in for Prism's IRegionMemberLifetime (Prism is not served here): a view (or its data
// context) that says whether the region keeps it once the region has navigated away from it.
namespace Prism.Regions
{
    public interface IRegionMemberLifetime
    {
        bool KeepAlive { get; }
    }
}
