/*
 * Declares the data-access contract for the Gcss editor. Every operation except the Data property
 * returns nothing and hands its result to a callback argument, so a caller must continue its work
 * inside that callback.
 */
namespace SyneLin.GcssModeler
{
	using CI.SceneDrw2D;

	using SyneLin.WsLibCssService.Gcss;
	using System.Collections.Generic;
	using SyneLin.WsLibCssService.Gcss.DataContract;

	public interface IGcssEditorDAL
	{
		void ReadData(System.Action<bool> callback);

		void SaveData(System.Action<bool> callback);

		void MainScene2D(GcssDrawingSetup drawingSetup, System.Action<Scene2D> callback);

		/// <summary>
		/// The callback receives two Scene2D values built from one drawing setup, unlike
		/// MainScene2D, which yields a single scene.
		/// </summary>
		void ResultsScene2D(GcssDrawingSetup drawingSetup, System.Action<Scene2D, Scene2D> callback);

		/// <summary>
		/// Provides whole cross section characteristics
		/// </summary>
		void GetCrossSectionCharacteristics(GcssData data, GcssDrawingSetup drawingSetup, System.Action<CssCharactData> callback);

		/// <summary>
		/// Generate mesh
		/// </summary>
		void GenerateMesh(GcssDrawingSetup drawingSetup, System.Action<string> callback);

		/// <summary>
		/// Estimation of count of elements
		/// </summary>
		void EstimateElementsCount(int maxElementsCountWarning, System.Action<string> callback);

		/// <summary>
		/// The callback takes no arguments, so it can only signal that the call has finished.
		/// </summary>
		void RaiseChangeData(IEnumerable<string> changedProperties, System.Action callback);

		void CreateGcssFibresForComponent(GcssData data, int componentId, System.Action<GcssFibresMessenger> callback);

		void CalculateFibres(GcssData data, System.Action<GcssFibresMessenger> callback);

		void GetCalculatedZjIftIfc(System.Action<LTBDesignDataMessenger> callback);

		GcssData Data { get; }
	}


}
