/*
 * A sealed class holding one static readonly field of its type.
 */
using GALVENO.ServicesPresentation.Serialization;
using FrameModeler.DataProviderService;

namespace PlugIn.ConcreteService
{
	internal sealed class XmlFileSettings
	{
		internal static readonly XmlFileSettings childPropStore;
	}
}
