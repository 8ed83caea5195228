/*
 * Gives one project connection's model, finite element and check parts through three getters.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    public interface IConnectionInProject
    {
        IConItemModel GetModel();

        IConItemFEM GetConItemFEM();

        IConItemChecks GetConItemChecks();
    }
}
