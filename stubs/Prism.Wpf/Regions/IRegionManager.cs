// Stand-in for Prism's IRegionManager (Prism is not served here).
namespace Prism.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}
