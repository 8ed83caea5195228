/*
 * Sealed class whose one static readonly field, of its own type, stays null.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ConModeler.DataProviderService
{
    internal sealed class Queue
    {
        protected internal static readonly Queue timerInitialized;
    }
}
