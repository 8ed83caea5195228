using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// The results of the checks that the section editor's service ran (IGrcsEditorDAL.GetChecksResults).
	/// </summary>
	[DataContract]
	public class GrcsCheckResults
	{
	}
}
