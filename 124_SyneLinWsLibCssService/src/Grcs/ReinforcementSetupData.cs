using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// The reinforcement task's setup, sent with the drawing setup when the section editor's service draws the reinforcement (IGrcsEditorDAL.ReinforcementScene2D).
	/// </summary>
	[DataContract]
	public class ReinforcementSetupData
	{
	}
}
