using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// The effective torsion cross-section's creator data, read from and written to the section editor's service, drawn and checked by it.
	/// </summary>
	[DataContract]
	public class GrcsReinfCreatorEffTorsionCssData
	{
	}
}
