/*
 * Sealed class with two static readonly fields of its own type; neither is initialized, so both
 * stay null.
 */
using System.Windows.Forms;

namespace ConModeler.DataProviderService
{
    internal sealed class AssemblyStream
    {
        protected internal static readonly AssemblyStream timerInitialized;
        internal static readonly AssemblyStream outputCollection;
    }
}
