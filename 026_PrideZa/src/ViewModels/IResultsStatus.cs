/*
 * Contract for anything exposing a single read-only boolean results status.
 */
namespace PrideZa.ViewModels
{
	internal interface IResultsStatus
	{
		bool Status { get; }
	}
}
