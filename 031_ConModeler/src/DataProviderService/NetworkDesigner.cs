/*
 * Sealed class whose one static readonly field, of its own type, stays null.
 */
using System.Windows.Forms;

namespace ConModeler.DataProviderService
{
    internal sealed class NetworkDesigner
    {
        internal static readonly NetworkDesigner timerInitialized;
    }
}
