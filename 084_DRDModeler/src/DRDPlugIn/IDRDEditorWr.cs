using SyneLin.Common;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The client's wrapper of the DRD editor's data as the property editors see it (DRDEditorWr
	/// implements it and the container hands it out).
	/// </summary>
	public interface IDRDEditorWr
	{
		/// <summary>Gets the materials of the project, kept under their ids.</summary>
		DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials { get; }

		/// <summary>The container that the editor's wrappers and their collections are resolved from.</summary>
		Unity.IUnityContainer GetResourceContext();
	}
}
