using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// The covers task's setup, sent with the drawing setup when the section editor's service draws the covers (IGrcsEditorDAL.CoversScene2D).
	/// </summary>
	[DataContract]
	public class CoversSetupData
	{
	}
}
