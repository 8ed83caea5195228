/*
 * A sealed class with a single static readonly self-typed field.
 */
using GALVENO.ServicesPresentation.Serialization;

namespace PlugIn.ConcreteService
{
	internal sealed class XmlFileSerializer
	{
		internal static readonly XmlFileSerializer childPropStore;
	}
}
