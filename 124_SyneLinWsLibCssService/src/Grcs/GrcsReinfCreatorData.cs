using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// A reinforcement creator's input, read from the section editor's service by creator name and sent back to create the reinforcement or draw it.
	/// </summary>
	[DataContract]
	public class GrcsReinfCreatorData
	{
	}
}
