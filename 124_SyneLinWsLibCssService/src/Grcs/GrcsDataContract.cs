using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// The reinforced section editor's whole data, as its wrapper controller holds it (IGrcsEditorVM.Wrapper).
	/// </summary>
	[DataContract]
	public class GrcsDataContract
	{
	}
}
