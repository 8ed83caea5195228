using System;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: a failed start handled as the suite's error handler
    /// takes it, giving the exit code.</summary>
    internal static class ErrorHolder
    {
        internal static int Invoke(Exception exception, IIdeaLogger logger)
        {
            return ErrorMessageHelper.HandleApplicationStartupException(exception, logger);
        }
    }
}
