// Stand-in for Prism's IRegionBehavior (Prism is not served here): a behaviour attached to a
// region when the region is added to the region manager.
namespace Prism.Regions
{
    public interface IRegionBehavior
    {
        IRegion Region { get; set; }

        void Attach();
    }
}
