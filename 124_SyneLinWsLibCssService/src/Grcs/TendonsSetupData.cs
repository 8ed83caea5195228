using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// The tendons task's setup, sent with the drawing setup when the section editor's service draws the tendons (IGrcsEditorDAL.TendonsScene2D).
	/// </summary>
	[DataContract]
	public class TendonsSetupData
	{
	}
}
