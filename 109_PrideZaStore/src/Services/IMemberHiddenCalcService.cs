/*
 * Calculates one substructure of the project at a given location asynchronously and returns the
 * outcome as text.
 */
using System.Threading.Tasks;

namespace PrideZa.Store.Services
{
	public interface IMemberHiddenCalcService
	{
		Task<string> CalculateAsync(string projectLocation, int subStructureId);
	}
}
