using System.Windows;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the exit code's record, as the suite's error handler keeps it.</summary>
    internal static class InstanceHolder06
    {
        internal static void Invoke(ExitEventArgs e, IIdeaLogger logger)
        {
            ErrorMessageHelper.HandleApplicationExitError(e, logger);
        }
    }
}
