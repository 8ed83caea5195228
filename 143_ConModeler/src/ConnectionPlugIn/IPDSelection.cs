/*
 * Picks a pre-design strategy from settings and data, and gets that data from a connection model
 * and an operation id.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;

namespace ConModeler.ConnectionPlugIn
{
    public interface IPDSelection
    {
        IPDStrategy GetStrategy(IPDSettings pDSettings, object dataForPreDesign);
        object GetInstanceForPreDesign(IConnectionModel connectionModel, int operationId);
    }
}
