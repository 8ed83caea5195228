// Stand-in for Prism's IRegionCollection (Prism is not served here): the regions of a manager,
// by name.
namespace Prism.Regions
{
    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }
}
