/*
 * Sealed class whose one static readonly field, of its own type, stays null.
 */
using System.Windows.Forms;

namespace ConModeler.DataProviderService
{
    internal sealed class ClientLayout
    {
        protected internal static readonly ClientLayout timerInitialized;
    }
}
