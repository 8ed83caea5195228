using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// A reinforced section's alternative concrete strength data, read from the section editor's service.
	/// </summary>
	[DataContract]
	public class GrcsAlternativeConcreteStrength
	{
	}
}
