// Stand-in for Prism's INavigationAware (Prism is not served here): a view, or its DataContext,
// told when a region navigates to it and away from it.
namespace Prism.Regions
{
    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }
}
