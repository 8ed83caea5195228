using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// The design data of a reinforced section that the section editor's service gives for a template (IGrcsEditorDAL.GetDesignReinfData).
	/// </summary>
	[DataContract]
	public class DesignReinfData
	{
	}
}
