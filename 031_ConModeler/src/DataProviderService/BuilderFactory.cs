/*
 * Sealed class whose one static readonly field, of its own type, stays null.
 */
using System.Windows.Forms;
using CI.SceneDrw2D;

namespace ConModeler.DataProviderService
{
    internal sealed class BuilderFactory
    {
        protected internal static readonly BuilderFactory timerInitialized;
    }
}
