/*
 * Declares an asynchronous check that takes the shared calculation parameters and hands back a
 * solver status together with an action sequence.
 */
using CI.Common.Store.Actions;
using PrideZa.Structure.Results;
using System.Threading.Tasks;

namespace PrideZa.Structure.Services
{
    public interface IExternalCheckResult
    {
        SolverStatus CalculationStatus { get; }

        ActionSequence Actions { get; }
    }

    public interface IExternalCheckService
    {
        Task<IExternalCheckResult> CalculateCheckAsync(ICalculationParameters parameters);
    }
}
