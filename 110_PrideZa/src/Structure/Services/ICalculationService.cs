using SyneLin.Common;
using PrideZa.Structure.Results;
using System.Threading.Tasks;

namespace PrideZa.Structure.Services
{
    /// <summary>
    /// Global analysis and validation both read the same parameters; validation returns issues
    /// rather than results.
    /// </summary>
    public interface ICalculationService
    {
        /// <summary>
        /// Perform a global analysis
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        Task<FemResults> CalculateAsync(ICalculationParameters parameters);

        /// <summary>
        /// Trigger nonconformity validation
        /// </summary>
        /// <param name="parameters"></param>
        Task<GALVENO.Services.NonConformity.INonConformityIssues> ValidateAsync(ICalculationParameters parameters);
    }
}
