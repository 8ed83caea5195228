namespace GALVENO.Results
{
    /// <summary>
    /// creates a IResultsActionService of 1D members (internal forces, deformations, reactions)
    /// </summary>
    public class ServiceProviderResults : ServiceProviderBase
    {
        protected override void InitServiceImpl(string nameService)
        {
            serviceAction = new ResultsService1D();
            servicePresentationObject = null;
            serviceAction.GetPresentationService(nameService, ref servicePresentationObject);
        }
    }
}
