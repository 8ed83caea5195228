/*
 * Implements IExternalCheckService by handing itself and the parameters to
 * PaneServiceXmlFileInvoker.UpdateDirectory. The synchronous and asynchronous entry points run
 * that same call; the async one only moves it onto a thread-pool task.
 */
using System.Threading.Tasks;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services;
using CI.Common.Store.Actions;

namespace PrideZa.SMember.Service.RCS
{
    public class ExternalCheckService : IExternalCheckService
    {
        public ExternalCheckService()
        {
        }

        public IExternalCheckResult CalculateCheck(ICalculationParameters parameters)
        {
            return PaneServiceXmlFileInvoker.UpdateDirectory(this,parameters);
        }

        public Task<IExternalCheckResult> CalculateCheckAsync(ICalculationParameters parameters)
        {
            // Task.Run runs the call on the thread pool, so any exception it throws is carried by
            // the returned task instead of being thrown to the caller here.
            return Task.Run(() => PaneServiceXmlFileInvoker.UpdateDirectory(this,parameters));
        }

        /// <summary>
        /// Both properties are settable, so whoever creates this result fills in the status and
        /// actions after construction.
        /// </summary>
        internal class RcsCheckResult : IExternalCheckResult
        {
            public RcsCheckResult()
            {
            }

            public SolverStatus CalculationStatus { get; set; }
            public ActionSequence Actions { get; set; }
        }
    }
}
