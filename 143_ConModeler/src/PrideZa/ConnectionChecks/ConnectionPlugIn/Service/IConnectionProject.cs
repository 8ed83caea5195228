/*
 * Declares the project calls New, Open and Close, project info, and access to connections by id.
 */
using SyneLin.OpenModel.Connection;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    public interface IConnectionProject
    {
        void New();

        void Open();

        void Close();

        ConProjectInfo GetProjectInfo();

        IConnectionInProject GetConnection(int connectionId);
    }
}
