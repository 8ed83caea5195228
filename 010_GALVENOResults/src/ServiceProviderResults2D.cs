/*
 * Creates a new ResultsService2D on each initialisation and lets it choose the presentation
 * service by name, starting from a null reference.
 */
namespace GALVENO.Results
{
    /// <summary>
    /// creates a IResultsActionService
    /// </summary>
    public class ServiceProviderResults2D: ServiceProviderBase
    {
        protected override void InitServiceImpl(string nameService)
        {
            serviceAction = new ResultsService2D();
            servicePresentationObject = null;
            serviceAction.GetPresentationService(nameService, ref servicePresentationObject);
        }    
    }
}
