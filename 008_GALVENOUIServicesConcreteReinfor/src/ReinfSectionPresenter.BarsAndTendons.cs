/*
 * Draws a reinforced section's reinforcement into a 2D scene: transverse bars become recolored
 * polylines, while longitudinal bar groups, tendon groups and tendon duct groups become sub-scenes
 * built by GetTransformedReinfGroup or GetTransformedReinfBar. Each group method first draws every
 * group of its collection. Then, when the drawing setup holds a selected object of the kind it
 * handles, it builds that object once more in a highlight color and adds it after the rest. For
 * bars and tendons, labels are requested only when both the caller's flag and the presenter
 * setup's flag are set. A separate helper tests whether a bar position lies inside any closed
 * component of a cross-section.
 */
using CI.Geometry2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
	public static partial class ReinfSectionPresenter
	{
		/// <summary>
		/// Adds one path per transverse bar. When tagObject is false the paths carry no model
		/// object.
		/// </summary>
		private static void PresentTransvReinf(IReinforcedSection reinfSection, CI.SceneDrw2D.Scene2D scene, SetupPresenter mySetupPresenter, bool tagObject = true)
		{
			using (IEnumerator<ITransverseBar> transvReinforcement = reinfSection.TransverseReinforcement.CssComponents.GetEnumerator())
			{
				while (transvReinforcement.MoveNext())
				{
					ITransverseBar transvBar = transvReinforcement.Current;

					// Each bar gets its own pen: the default pen recolored by the bar's
					// ColorIndex.
					Scene2D.Pen pen = SceneFuncs.AllGenerFuncs.ChangeColorLineItemInScene(ReinfSectDrawingStyle.Default.DefaultPen, transvBar.ColorIndex);

					// The polyline is looked up by the bar's position in CssComponents. IndexOf
					// returns the first match, so a bar listed twice resolves to its first
					// occurrence.
					IPolyLine2D myPolline = reinfSection.TransverseReinforcement.GetBarPolyLine(reinfSection.TransverseReinforcement.CssComponents.IndexOf(transvBar));
					// Bars that yield no polyline are skipped instead of adding an empty path.
					if (myPolline != null)
					{
						scene.AddPath(myPolline.AsPath2D(false), pen, tagObject ? transvBar : null);
					}
				}
			}
		}

		private static void PresentLongReinfBars(IReinforcedSection reinfSection, CI.SceneDrw2D.Scene2D scene, SetupPresenter mySetupPresenter, ReinfSectDrawingSetup drawingSetup,
			bool tagObject = true, bool labelBars = false)
		{
			// The color is chosen once for all groups. When taperedCss is set, the tapered color
			// replaces the normal long-reinforcement color.
			Color color = (taperedCss) ? SceneFuncs.AllGenerFuncs.CssTaperedColor() : ReinfSectDrawingStyle.Default.LongReinfColor;
			using (IEnumerator<IReinfBarsGroupBase> reinfBars = reinfSection.Reinforcement.CssComponents.GetEnumerator())
			{
				while (reinfBars.MoveNext())
				{
					// Iterate through reinf groups
					IReinfBarsGroupBase reinfGroup = reinfBars.Current;
					string label = string.Empty;
					// Labels are produced only when both mySetupPresenter.LabelBars and labelBars
					// are true. The label comes back through the out parameter and is passed to
					// AddScene.
					Scene2D scene2D = ReinfSectionPresenter.GetTransformedReinfGroup(reinfSection, reinfGroup, drawingSetup, color, tagObject, out label, mySetupPresenter.LabelBars & labelBars);
					if (scene2D != null)
					{
						ISceneItem sceneItemAux = scene.AddScene(scene2D, 1.0, 0.0, default(System.Windows.Point), label);
					}
				}
			}

			// The selected object is built again and added after all groups, so it exists twice in
			// the scene.
			if (drawingSetup.SelectedObject != null)
			{
				// Drawing setup for selected bars group
				string label = string.Empty;
				Scene2D scene2D = null;
				if (drawingSetup.SelectedObject is IReinfBarsGroupBase)
				{
					// The highlight is yellow (255, 210, 0) while drawingSetup.Selected is true,
					// and black otherwise.
					scene2D = ReinfSectionPresenter.GetTransformedReinfGroup(reinfSection, drawingSetup.SelectedObject as IReinfBarsGroupBase, drawingSetup,
						drawingSetup.Selected ? System.Windows.Media.Color.FromRgb((byte)255, (byte)210, (byte)0) : Colors.Black, tagObject, out label, mySetupPresenter.LabelBars & labelBars);
				}
				// This test runs after the group test. An object implementing both interfaces ends
				// up drawn as a single bar, because this result replaces the group result.
				if (drawingSetup.SelectedObject is IReinfBarBase)
				{
					scene2D = ReinfSectionPresenter.GetTransformedReinfBar(reinfSection, drawingSetup.SelectedObject as IReinfBarBase, drawingSetup,
						drawingSetup.Selected ? System.Windows.Media.Color.FromRgb((byte)255, (byte)210, (byte)0) : Colors.Black, tagObject, out label);
				}
				if (scene2D != null)
				{
					ISceneItem sceneItemAux = scene.AddScene(scene2D, 1.0, 0.0, default(System.Windows.Point), label);
				}
			}
		}

		private static void PresentTendons(IReinforcedSection reinfSection, CI.SceneDrw2D.Scene2D scene, SetupPresenter mySetupPresenter, ReinfSectDrawingSetup drawingSetup,
			bool tagObject = true, bool labelBars = false)
		{
			// Iterate through all long. reinfRects
			using (IEnumerator<IReinfBarsGroupBase> tendonsGroups = reinfSection.Tendons.GetEnumerator())
			{
				while (tendonsGroups.MoveNext())
				{
					// Iterate through tendons groups
					IReinfBarsGroupBase tendonGroup = tendonsGroups.Current;

					// Tapered css
					string label = string.Empty;
					int? groupLayersCountAux = tendonGroup.DuctLayer;
					// A positive duct layer marks a tendon placed in a duct. For example,
					// DuctLayer 2 gives DuctTendonColor, while null or 0 gives TendonColor.
					System.Windows.Media.Color colorAux = (groupLayersCountAux != null && groupLayersCountAux > 0) ? ReinfSectDrawingStyle.Default.DuctTendonColor : ReinfSectDrawingStyle.Default.TendonColor;
					// taperedCss overrides the color chosen from the duct layer.
					Color color = (taperedCss) ? SceneFuncs.AllGenerFuncs.CssTaperedColor() : colorAux;

					Scene2D scene2D = ReinfSectionPresenter.GetTransformedReinfGroup(reinfSection, tendonGroup, drawingSetup, color, tagObject, out label, mySetupPresenter.LabelTendons & labelBars);
					if (scene2D != null)
					{
						ISceneItem sceneItemAux = scene.AddScene(scene2D, 1.0, 0.0, default(System.Windows.Point), label);
					}
				}
			}

			if (drawingSetup.SelectedObject != null)
			{
				// Drawing setup for selected bars group
				string label = string.Empty;
				Scene2D scene2D = null;
				// Only tendon groups are highlighted here. Other selected groups leave scene2D
				// null, so nothing extra is added.
				if (drawingSetup.SelectedObject is IReinfBarsGroupBase)
				{
					if ((drawingSetup.SelectedObject as IReinfBarsGroupBase).IsTendonGroup)
						scene2D = ReinfSectionPresenter.GetTransformedReinfGroup(reinfSection, drawingSetup.SelectedObject as IReinfBarsGroupBase, drawingSetup, Colors.Black, tagObject, out label, mySetupPresenter.LabelTendons & labelBars);
				}
				// Only tendon bars are highlighted. Other bars fall through with no overlay.
				if (drawingSetup.SelectedObject is IReinfBarBase)
				{
					if (drawingSetup.SelectedObject is ITendonBar)
						scene2D = ReinfSectionPresenter.GetTransformedReinfBar(reinfSection, drawingSetup.SelectedObject as IReinfBarBase, drawingSetup, Colors.Black, tagObject, out label);
				}
				// A selected duct group is highlighted together with the tendon group the matcher
				// pairs it with.
				if (drawingSetup.SelectedObject is IReinfBarsGroupBase)
				{
					if ((drawingSetup.SelectedObject as IReinfBarsGroupBase).IsTendonDuctGroup)
					{
						DuctLayerMatcher ductRefGroup = new DuctLayerMatcher();
						ductRefGroup.ductLayer = drawingSetup.SelectedObject as IReinfBarsGroupBase;

						// Takes the first tendon group the matcher accepts. If none is accepted,
						// this branch adds nothing.
						IReinfBarsGroupBase tendonGroup = reinfSection.Tendons.FirstOrDefault(ductRefGroup.MatchesDuctLayer);
						if (tendonGroup != null)
						{
							int? groupLayersCountAux = tendonGroup.DuctLayer;
							// The tendon color is recomputed as in the loop, but taperedCss is not
							// applied here.
							System.Windows.Media.Color colorAux = (groupLayersCountAux != null && groupLayersCountAux > 0) ? ReinfSectDrawingStyle.Default.DuctTendonColor : ReinfSectDrawingStyle.Default.TendonColor;
							Color color = colorAux;
							// The duct overlay is built only when the maximum cross-bar diameters
							// agree within 1e-6. For example, 0.016 against 0.0160000004 passes,
							// while 0.016 against 0.020 leaves scene2D unchanged.
							if (GALVENO.Services.Types.RealComparer.RealComparerWitDefinedError.AreEqual(tendonGroup.CrossBarDiameter(TypeBarDiameterFromLayer.MAX, 0), ductRefGroup.ductLayer.CrossBarDiameter(TypeBarDiameterFromLayer.MAX, 0), 0.000001))
								scene2D = ReinfSectionPresenter.GetTransformedReinfGroup(reinfSection, drawingSetup.SelectedObject as IReinfBarsGroupBase, drawingSetup, Colors.Black, color, tagObject, out label, mySetupPresenter.LabelTendons & labelBars);
						}
					}
				}

				if (scene2D != null)
				{
					ISceneItem sceneItemAux = scene.AddScene(scene2D, 1.0, 0.0, default(System.Windows.Point), label);
				}
			}
		}

		/// <summary>
		/// Draws every tendon duct group in two fixed gray tones, never labelled, then adds a black
		/// overlay for a selected duct group or duct bar.
		/// </summary>
		private static void PresentTendonDucts(IReinforcedSection reinfSection, CI.SceneDrw2D.Scene2D scene, ReinfSectDrawingSetup drawingSetup, bool tagObject = true)
		{
			// Iterate through all long. reinfRects
			using (IEnumerator<IReinfBarsGroupBase> reinfBars = reinfSection.TendonDucts.GetEnumerator())
			{
				while (reinfBars.MoveNext())
				{
					// Iterate through reinf groups
					IReinfBarsGroupBase reinfGroup = reinfBars.Current;

					string label = string.Empty;
					Scene2D scene2D = ReinfSectionPresenter.GetTransformedReinfGroup(reinfSection, reinfGroup, drawingSetup, Colors.Gray, Colors.DarkGray, tagObject, out label, false);
					if (scene2D != null)
					{
						ISceneItem sceneItemAux = scene.AddScene(scene2D, 1.0, 0.0, default(System.Windows.Point), label);
					}
				}
			}

			if (drawingSetup.SelectedObject != null)
			{
				// Drawing setup for selected bars group
				string label = string.Empty;
				Scene2D scene2D = null;
				if (drawingSetup.SelectedObject is IReinfBarsGroupBase)
				{
					// Only duct groups qualify. Any other selected group produces no overlay.
					if ((drawingSetup.SelectedObject as IReinfBarsGroupBase).IsTendonDuctGroup)
						scene2D = ReinfSectionPresenter.GetTransformedReinfGroup(reinfSection, drawingSetup.SelectedObject as IReinfBarsGroupBase, drawingSetup, Colors.Black, tagObject, out label, false);
				}
				if (drawingSetup.SelectedObject is IReinfBarBase)
				{
					if (drawingSetup.SelectedObject is ITendonDuctBar)
						scene2D = ReinfSectionPresenter.GetTransformedReinfBar(reinfSection, drawingSetup.SelectedObject as IReinfBarBase, drawingSetup, Colors.Black, tagObject, out label);
				}
				if (scene2D != null)
				{
					ISceneItem sceneItemAux = scene.AddScene(scene2D, 1.0, 0.0, default(System.Windows.Point), label);
				}
			}
		}

		/// <summary>
		/// Returns true as soon as any qualifying component's polygon contains the bar's X/Y
		/// position. Later components are not examined.
		/// </summary>
		private static bool BarInsideCrossSection(ICrossSection crossSection, IReinfBarBase bar)
		{
			using (IEnumerator<ICssComponent> css = crossSection.Components.CssComponents.GetEnumerator())
			{
				while (css.MoveNext())
				{
					ICssComponent component = css.Current;
					// Components are tested only when their outline has at least three points or
					// their shape is ShapeO. Any other component is skipped.
					if (component.Shape.Outline.Points.Count >= 3 || (component.Shape is ShapeO))
						if (new PointInsideInPolygon(component.GetPolygon()).PointsInside(bar.Position.X, bar.Position.Y))
							return true;
				}
			}
			// Reached when no component contains the bar, including when the cross-section has no
			// components.
			return false;
		}
	}
}
