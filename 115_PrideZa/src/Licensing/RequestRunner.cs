/*
 * Invokes the given task factory once and awaits its task. An HttpRequestException with one
 * specific HResult is logged at information level and rethrown as a WebServiceUriException
 * wrapping it, while any other exception passes through unchanged.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Service;
using PrideZa.License.Tools;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Polly.Contrib.WaitAndRetry;
using Polly;

namespace Licensing
{
    using System.Threading.Tasks;

    internal class RequestRunner
    {
        private static IIdeaLogger logger = IdeaLogger.GetLogger(new IdeaCategory(IdeaCategory.Network), LoggerCreationOptions.Default);
        public async static Task RunWithRetryAsync(Func<Task> taskFactory)
        {
            try
            {
                // The factory is called only here, so each call starts exactly one task.
                await ((Task)taskFactory());
            }
            catch (Exception ex) when (ex is HttpRequestException && ((HttpRequestException)ex).HResult == -2146233088)
            {
                logger.LogInformation(Resource.ErrorLicenseCheckSuccess, ex, null);
                // The caught exception becomes the inner exception, so callers keep its HTTP
                // details.
                throw new WebServiceUriException(Resource.ErrorWsUriNotSet, ex);
            }
        }
    }
}
