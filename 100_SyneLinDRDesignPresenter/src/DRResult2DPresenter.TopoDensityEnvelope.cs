/*
 * Draws element values over the fixed range -1 to +1 onto a 2D scene, using a symmetric alpha list
 * scaled by the caller's transparency; no legend is produced.
 */
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using System.Collections.Generic;
using AnalysisModel;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRResult2DPresenter
	{
		#region Эпюры ДПТ
		public static void DrawDesignTopoDensityCompressionTensionEnvelope(Scene2D scene, IDRModel2D model, List<IAnalysisElemBase> femElements, IDictionary<int, ElementValuesBase> femValues, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, double transparency, out Scene2D sceneLegend)
		{
			// The legend stays null on every path, including early returns.
			sceneLegend = null;

			if (scene == null || model == null)
				return;

			// Null or empty elements, values or nodes skip drawing; points is passed on unchecked.
			if (femElements == null || femValues == null || nodes == null || femElements.Count == 0 || femValues.Count == 0 || nodes.Count == 0)
				return;

			// Transparency 0.8 gives alphas 0.8, 0.4 and 0.12.
			double alpha1 = 1.0 * transparency;
			double alpha2 = 0.5 * transparency;
			double alpha3 = 0.15 * transparency;

			// Sixteen symmetric entries: six full, half, two faintest, half, six full.
			List<double> colorsAlphasList = new List<double>
			{
				alpha1,
				alpha1,
				alpha1,
				alpha1,
				alpha1,
				alpha1,
				alpha2,
				alpha3,
				alpha3,
				alpha2,
				alpha1,
				alpha1,
				alpha1,
				alpha1,
				alpha1,
				alpha1,
			};

			DesignTopoPresenter.DrawFEMElemValueDecorsAmplitudeMapEditableEx(scene, nodes, points, femElements, femValues, -1.0, +1.0, colorsAlphasList);
		}
		#endregion
	}
}
