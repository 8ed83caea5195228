/*
 * A sealed class whose one member is a static self-typed field.
 */
using GALVENO.ServicesPresentation.Serialization;
using FrameModeler.DataProviderService;

namespace PlugIn.ConcreteService
{
	internal sealed class WindowSerializer
	{
		protected internal static readonly WindowSerializer childPropStore;
	}
}
