// Plain stand-in for the presenter that draws a plate's FE results (isobands, the plate's analysis
// model, bolt and weld forces, anchor cones, the concrete block's effective and supporting areas)
// as 2D scenes: a renderer of the solver's results, which the solver's stand-in never gives. Its
// drawings are empty scenes; the plate that a grid's results are shown on is found for real.
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using ConModeler.ConnectionPlugIn;
using GALVENO.Results.Presenter;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.ResultsConnectionPresenter
{
	public class SlabPresenterFEM
	{
		public SlabPresenterFEM(IElement2D element, IAnalysisModel analysisModel, IResultsData resultsData, IConnectionModel connectionModel, PaletteSettingData paletteSettings)
		{
		}

		/// <summary>The coordinate system the plate is viewed in.</summary>
		public IMatrix44 ViewLCS { get; set; }

		/// <summary>The plate that a grid's forces are shown on: the first plate the grid connects.</summary>
		public static IPlate Plate2DPresentation(IFastenerGrid grid)
		{
			return grid.ConnectedParts.Select(p => p.Plate).FirstOrDefault(p => p != null);
		}

		public static void AddPolyLine(Scene2D scene, IPolyLine3D outline, Matrix44 lcs)
		{
		}

		public Scene2D DrawIsobands(double opacity) => new Scene2D();

		public Scene2D DrawAnalysisModel(bool drawLabels, double opacity) => new Scene2D();

		public Scene2D AddAdditionalEntitiesBolt(int selectedBolt, bool drawForces, IDictionary<int, CI.Geometry3D.Vector3D> boltForces, double angle, IAnalysisModel analysisModel) => new Scene2D();

		public Scene2D AddAdditionalEntitiesWeld(IList<int> selectedWelds) => new Scene2D();

		public Scene2D DrawConeAreas(IList<IAnchorGrid> anchorGroup, int selectedBolt, IDictionary<int, CI.Geometry3D.Vector3D> boltForces, IDictionary<int, double> heffs, IDictionary<int, double> n0rkc, double? totalAncArea) => new Scene2D();

		public Scene2D DrawEffArea(double addBearingWidth, double aeff, object effArea, IPlate basePlate, short orientation) => new Scene2D();

		public Scene2D DrawSupportAreas(IAnchorGrid anchorGrid, System.Windows.Media.Media3D.Point3D compressionCentre, IList<IRegion2D> supportingRegions, CodeType codeType) => new Scene2D();
	}
}
