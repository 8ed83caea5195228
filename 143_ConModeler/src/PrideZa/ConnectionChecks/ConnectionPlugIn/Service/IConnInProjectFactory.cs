/*
 * Builds one connection of a project from the project contract and a connection id.
 */
using ConModeler.Data;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    public interface IConnInProjectFactory
    {
        IConnectionInProject Create(ConDataContract conProject, int connectionId);
    }
}
