/*
 * Declares the read-only surface of a Gcss editor view model: a wrapper controller over GcssData,
 * drawing setup, task view models and a material list, with getters only and no methods.
 */
namespace SyneLin.GcssModeler.VM
{
	using CI.SceneDrw2D;

	using SyneLin.Common.PlugIn;
	using SyneLin.GcssModeler.Wrapper;
	using SyneLin.WsLibCssClient;
	using SyneLin.WsBase;

	/// <summary>
	/// Interface for GcssEditor - GCSSEDITORVM
	/// </summary>
	public interface IGcssEditorVM
	{
		IWrController<GcssData> Wrapper { get; }

		GcssDrawingSetupWrapper SetupWrapper { get; }

		GcssModeler.VM.CssComponentTaskVM CssComponents { get; }

		GcssModeler.VM.StressPointsTaskVM StressPoints { get; }

		DesignDataTaskVM DesignData { get; }

		DiViewModelList<MaterialVM> Material { get; }
	}
}
