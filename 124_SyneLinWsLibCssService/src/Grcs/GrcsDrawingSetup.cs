using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// How the section editor's service draws a reinforced section's scenes (covers, reinforcement, tendons).
	/// </summary>
	[DataContract]
	public class GrcsDrawingSetup
	{
	}
}
