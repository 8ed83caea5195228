/*
 * Runs connection calculation asynchronously, keyed by a project string. It returns results, the
 * connection model, or all connection data as text.
 */
using System.Threading.Tasks;
using SyneLin.OpenModel.Connection;

namespace PrideZa.Store.Services
{
    public interface IConnHiddenCalcService
	{
		Task<ConnectionResultsData> CalculateAsync(string project);

		Task<ConnectionData> GetConnectionModel(string project);

		Task<string> GetAllConnectionData(string project);
    }
}
