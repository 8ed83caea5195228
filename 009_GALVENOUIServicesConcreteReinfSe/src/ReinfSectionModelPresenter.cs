/*
 * Draws the reinforcement of a reinforced concrete section into a Scene2D: longitudinal bars, bar
 * centres as points, tendon group markers, shear stirrups, looped bars and a title. Each drawing
 * method draws an element only when its ElemID matches a component in sectModel.CompModels. The
 * rotation from presSetup.RotAngle, in radians, is turned into degrees and either passed to the
 * scene when a sub-scene is added or applied through a Matrix to stirrup polylines.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	using System;
	using System.Linq;
	using System.Windows.Media;
	using System.Windows;

	using CI.Geometry2D;
	using CI.SceneDrw2D;

	public static partial class ReinfSectionModelPresenter {
		static Color BarColor = Colors.DarkRed;
		static
		int DefaultItemLimit = 100;

		/// <summary>
		/// For each bar group of the longitudinal reinforcement, draws the bars marked
		/// ShowInModelPresentation with a gray pen and brush, at PresentationDiam. Each bar goes
		/// into its own sub-scene, which is added to the main scene with the rotation.
		/// </summary>
		static void DrawLongitudinalBars(GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel sectModel,
		                                 GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSect,
		                                 Scene2D scene,
		                                 UI.Presentation2D.CrossSection.CrossSectionPresenterSetup presSetup) {
			// Radians to degrees, as the scene expects; a RotAngle of π/2 gives 90.
			double angleInDegs = presSetup.RotAngle * 180.0 / Math.PI;
			foreach (var reinfBarsGr in reinfSect.LongitudinalReinforcement.ReinfBarsGroups) {
				Scene2D.Pen pen = new Scene2D.Pen(Colors.Gray, 0);
				Scene2D.Brush brush = new Scene2D.Brush(Colors.Gray);
				foreach (var bar in reinfBarsGr.Bars)
				{
					// Bars whose element is not among the model's components are skipped.
					if (!(sectModel.CompModels.Any((comp) => comp.ElemID == bar.ElemID))) {
						continue;
					}

					if (bar.ShowInModelPresentation) {
						var barScene = new Scene2D();
						var context = CI.SceneDrw2D.CrossSectionPresenterTools.CreateRefGeomPointsContextForReinfBar(reinfSect, bar, bar.PresentationDiam, presSetup.RotAngle, pen, brush, null);
						var item = barScene.AddItem(context, 1.0, 0.0, new System.Windows.Point(), "", null, "");
						var item2 = scene.AddItem(barScene, 1.0, angleInDegs, new System.Windows.Point(), "", null, "");
					}
				}
			}
		}

		/// <summary>
		/// Draws each bar of every reinforcement bar group as a filled circle at its centre. Each
		/// group gets its own sub-scene, which is added to the main scene with the rotation.
		/// </summary>
		internal static void DrawBarCentersAsPoints(GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel sectModel,
		                                            GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSect,
		                                            Scene2D scene,
		                                            UI.Presentation2D.CrossSection.CrossSectionPresenterSetup presSetup) {
			double angleInDegs = presSetup.RotAngle * 180.0 / Math.PI;

			foreach (var reinfBarsGr in reinfSect.ReinfBarsGroups)
			{
				var legendBarsGroup = new Scene2D();

				Color pointsColor;
				// A null ratio or one of zero or less gives gray; only a positive tension
				// reinforcement ratio gives dark red.
				if (reinfBarsGr.TensionReinfRatio != null && reinfBarsGr.TensionReinfRatio > 0) {
					pointsColor = Colors.DarkRed;
				} else {
					pointsColor = Colors.DarkGray;
				}
				{
					// Pen and brush are appended before any bar is added. The bar items below then
					// take the group's CurrentPen and CurrentBrush.
					legendBarsGroup.AppendBrushItem(new Scene2D.Pen(pointsColor, 0));
					legendBarsGroup.AppendBrushItem(new Scene2D.Brush(pointsColor));
					foreach (var bar in reinfBarsGr.Bars)
					{
						if ( ! ( sectModel.CompModels.Any(comp => comp.ElemID == bar.ElemID) ) ) {
							continue;
						}

						// The circle radius is half the diameter, so a Diam of 0.02 gives 0.01.
						var item1 = legendBarsGroup.AddItem(new [] {(System.Windows.Point)bar.BarPos}, bar.Diam / 2.0, legendBarsGroup.CurrentPen, legendBarsGroup.CurrentBrush, null);
						var item2 = scene.AddItem(legendBarsGroup, 1.0, angleInDegs, new System.Windows.Point(), "", null, "");
					}
				}
			}
		}

		/// <summary>
		/// Marks the bars of each tendon group as circles with a black outline and a white fill.
		/// The marker placement and scene handling are the same as for bar centres.
		/// </summary>
		internal static void DrawGroupBarMarkers(GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel sectModel,
		                                         GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSect,
		                                         Scene2D scene,
		                                         UI.Presentation2D.CrossSection.CrossSectionPresenterSetup presSetup) {
			double angleInDegs = presSetup.RotAngle * 180.0 / Math.PI;

			foreach (var barsGroup in reinfSect.TendonGroups)
			{
				var groupScene = new Scene2D();
				groupScene.AppendBrushItem(new Scene2D.Pen(Colors.Black, 0));
				groupScene.AppendBrushItem(new Scene2D.Brush(Colors.White));
				foreach (var bar in barsGroup.Bars)
				{
					if (!(sectModel.CompModels.Any(comp => comp.ElemID == bar.ElemID))) {
						continue;
					}

					var item1 = groupScene.AddItem(new [] {(System.Windows.Point)bar.BarPos}, bar.Diam / 2.0, groupScene.CurrentPen, groupScene.CurrentBrush, null);
					var item2 = scene.AddItem(groupScene, 1.0, angleInDegs, new System.Windows.Point(), "", null, "");
				}
			}
		}

		/// <summary>
		/// Draws symmetric shear stirrups as outset polylines and looped bars as polygons, all with
		/// a dark green pen whose width is the bar diameter.
		/// </summary>
		static void DrawStirrups(GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel sectModel,
		                         GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSect,
		                         Scene2D scene,
		                         UI.Presentation2D.CrossSection.CrossSectionPresenterSetup presSetup)
		{
			// polyline 2D transformation
			Matrix matrix = new Matrix();
			// Matrix.Rotate takes degrees, so the angle is converted here.
			matrix.Rotate(presSetup.RotAngle * 180.0 / Math.PI);

			foreach (var shearStirrup in reinfSect.ShearReinforcement.SymmetricShearStirrups)
			{
				var stirrupPen = new Scene2D.Pen(Colors.DarkGreen, shearStirrup.Diam);
				// The polyline is looked up by the stirrup's index in the list. A null result
				// skips the stirrup.
				IPolyLine2D stirrupPolyLine = reinfSect.ShearReinforcement.PolylineForShearStirrup(reinfSect.ShearReinforcement.SymmetricShearStirrups.IndexOf(shearStirrup), true);
				if (stirrupPolyLine != null)
				{
					CI.Geometry2D.PolyLine2D polyLine;
					polyLine = stirrupPolyLine.GetTransformed(ref matrix);
					if (sectModel.CompModels.Any(comp => comp.ElemID == shearStirrup.ElemID))
					{
						// The outline is pushed outward by OutsetRatio times the diameter. For
						// example, a ratio of 0.5 and a Diam of 0.01 give 0.005.
						var item = scene.AddItem(polyLine.Outset(shearStirrup.OutsetRatio * shearStirrup.Diam, false), stirrupPen, null);
					}
				}
			}

			foreach (var loopedStirr in reinfSect.ShearReinforcement.ShearLoopedBars) {
				var loopPen = new Scene2D.Pen(Colors.DarkGreen, loopedStirr.Diam);
				// Keeps a looped bar unless its BarPos value is zero and its reference edge is
				// Center.
				var loopedBars = from loopedBar in loopedStirr.Bars
				                 where loopedBar.BarPos.Value != 0.0 || loopedBar.BarRefEdge != BarRefEdge.Center
				                 select loopedBar;

				foreach (var loopedBar in loopedBars) {
					if (sectModel.CompModels.Any((comp) => comp.ElemID == loopedBar.ElemID)) {
						CI.Geometry2D.PolyLine2D polyline = loopedBar.Polyline.GetTransformed(ref matrix);
						var item = scene.AddItem(polyline.GetPolygon(false), loopPen, null);
					}
				}
			}
		}

		/// <summary>
		/// Adds the reinforcement title at the origin, centred, in the title font from
		/// PresentationSettings.
		/// </summary>
		internal static void DrawSectionTitle(Scene2D scene) {
			var item = scene.AddText(GALVENO.Services.Concrete.ReinforcedSection.Strings.Reinforcement,
			                         PresentationSettings.Instance.TitleFont, new System.Windows.Point(), 0.0,
			                         Scene2D.TextAlign.Center, null, null);
		}
	}
}
