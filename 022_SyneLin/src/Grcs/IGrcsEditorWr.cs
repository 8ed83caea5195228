/*
 * Exposes the wrapper's materials as a keyed collection that pairs MaterialData with
 * MaterialDiWrapper.
 */
namespace SyneLin.Grcs
{
	using SyneLin.WsLibCssService;
	using SyneLin.Common;
	using SyneLin.WsLibCssClient;

	public interface IGrcsEditorWr
	{
		DiWrapperDictionary<MaterialData, SyneLin.WsLibCssClient.MaterialDiWrapper> Materials { get; }
	}

}
