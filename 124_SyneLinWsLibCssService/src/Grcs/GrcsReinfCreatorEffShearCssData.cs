using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// The effective shear cross-section's creator data, read from and written to the section editor's service.
	/// </summary>
	[DataContract]
	public class GrcsReinfCreatorEffShearCssData
	{
	}
}
