/*
 * Sealed class whose one static readonly field, of its own type, stays null.
 */
using System.Windows.Forms;

namespace ConModeler.DataProviderService
{
    internal sealed class DeviceSet
    {
        protected internal static readonly DeviceSet timerInitialized;
    }
}
