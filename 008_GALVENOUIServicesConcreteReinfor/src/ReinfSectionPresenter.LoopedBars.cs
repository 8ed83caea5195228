/*
 * Builds 2D scene drawings for parts of a reinforced concrete section: looped shear bars,
 * edge-cover marks and tendon dimension lines. It also works out the bounding rectangle and
 * parameters of the stirrups, and reads default stress/strain colours. Looped bars are drawn in
 * three nested levels: all layers of a section, one layer, then one bar as a pen-weighted
 * polyline, with each level added into the scene above it. Rotation and colour for looped bars
 * come from the class's shared cssPresenter and taperedCss state. Edge-cover marks are gathered in
 * a sub-scene that is added only when at least one mark was placed.
 */
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using System.Linq;
using GALVENO.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using GALVENO.UI.Services.Concrete.CrossSection;
using CI.Presentation2D.CrossSection;
using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{

	public static partial class ReinfSectionPresenter
	{
				
		public static void PresentLoppedBarLayers(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter, 
		                                          bool tagObject = true, object selObject = null)
		{
			// A null or empty looped-bar collection at any level leaves the scene untouched.
			if (reinfSection == null || reinfSection.ShearReinf == null || reinfSection.ShearReinf.LoopedBars == null
			    || reinfSection.ShearReinf.LoopedBars.Count() < 1)
					return;
			
			// The presenter rotation is in radians, while AddItem takes degrees; for example π/2
			// becomes 90. With no presenter there is no rotation.
			double rotation = cssPresenter != null ? cssPresenter.Rotation * 180.0 / Math.PI : 0.0;
			
			Color clr = taperedCss ? Colors.Red : Colors.Blue;
			
			foreach (var item in reinfSection.ShearReinf.LoopedBars)
			{
				Scene2D s = ReinfSectionPresenter.PresentLoppedBarLayer(item, clr, tagObject, null);
				if (s != null)
					scene.AddItem(s, 1.0, rotation, new Point(), string.Empty, (tagObject ? item : null));
			}
			
			// The selected layer is drawn a second time in red on top of the normal drawing, so it
			// stands out. Other selection types are ignored.
			if (selObject != null && selObject is IShearLoopedBars)
			{
				Scene2D s = ReinfSectionPresenter.PresentLoppedBarLayer(selObject as IShearLoopedBars, Colors.Red, tagObject, null);
				if (s != null)
					scene.AddItem(s, 1.0, rotation, new Point(), string.Empty, (tagObject ? selObject as IShearLoopedBars : null));
			}
		}

		/// <summary>
		/// Returns null rather than an empty scene when there are no bars, so callers can skip
		/// adding it.
		/// </summary>
		public static Scene2D PresentLoppedBarLayer(IShearLoopedBars loopedBarLayer, Color color, bool tagObject, object addSelObject)
		{	
			if (loopedBarLayer == null || loopedBarLayer.OneLoopedBarLayer == null
			    || loopedBarLayer.OneLoopedBarLayer.Count() < 1)
			    	return null;

			Scene2D lbl = new Scene2D();
			lbl.AddPen(Scene2D.Pen.BlackPen);
			
			foreach (var item in loopedBarLayer.OneLoopedBarLayer)
			{
				// When no selection object is supplied, each bar is tagged with itself.
				Scene2D s = PresentOneLoppedBar(item, color, tagObject, (addSelObject != null ? addSelObject : item));
				if (s != null)
					lbl.AddItem(s, 1.0, 0.0, new Point(), string.Empty, (tagObject ? addSelObject : null));
			}
			
			return lbl;
		}

		public static Scene2D PresentOneLoppedBar(IOneLoopedBar loopedBar, Color color, bool tagObject, object selObject)
		{
			if (loopedBar == null || loopedBar.PolyLines == null)
				return null;

			// The pen width is the bar diameter, so the line is drawn at the bar's real thickness.
			Scene2D.Pen myPen = Scene2D.Pen.CreatePen(color, loopedBar.Diameter);
			
			Scene2D polylines = new Scene2D();
			polylines.AddPen(Scene2D.Pen.BlackPen);

			ISceneItem sitem = polylines.AddPolyLine2D( CrossSectionPresenter.GetPolyLine2DFromIPolyLine2D(loopedBar.PolyLines, false), myPen,
			                                           (tagObject ? selObject : null) );
			return polylines;
		}

		/// <summary>
		/// Each edge cover goes through four checks in order, and the first branch that places a
		/// mark ends its handling with continue. An item that matches none of them is passed over
		/// with no mark. The method returns true in every case.
		/// </summary>
		public static bool PresentEdgeCoverMarks(IReinforcedSection reinfSection, Scene2D scene, bool tagObject, double rotation)
		{
			Scene2D sceneMarks = new Scene2D();
			sceneMarks.AddPen(Scene2D.Pen.BlackPen);
			
			foreach (var item in reinfSection.CrossSection.CssComposition.CompositionItems.OfType<ICssEdgeCover>())
			{
				var ecData = new { edgeCover = item };

				// Case 1 applies only when Value is at least 1 and exactly one composition item
				// has the cover's ExtremeLineId.
				if (ecData.edgeCover.Value >= 1 && reinfSection.CrossSection.CssComposition.CompositionItems.Count(x => x.Id == ecData.edgeCover.ExtremeLineId) == 1)
				{
					if (ecData.edgeCover.WidthPercent >= 0)
					{
						var extrLine = reinfSection.CrossSection.CssComposition.CompositionItems.FirstOrDefault(x => x.Id == ecData.edgeCover.ExtremeLineId);
						// A width percent that reaches the extreme line's width is out of range,
						// so that cover is skipped.
						if (extrLine == null || ecData.edgeCover.WidthPercent >= (extrLine as ICssExtremeLine).Width)
							continue;
						// In this case Value is passed in the same argument position that the next
						// branch fills with a composition item's Id.
						ReinfSectionPresenter.SetEdgeCoverMark(reinfSection, ecData.edgeCover.WidthPercent, ecData.edgeCover.Value, sceneMarks, (int)ecData.edgeCover.Type, tagObject ? ecData.edgeCover : null);
						continue;
					}
				}
				// Case 2 covers a negative Value with a non-negative width percent, and it falls
				// back to the first composition item.
				if (ecData.edgeCover.Value < 0)
				{
					if (ecData.edgeCover.WidthPercent >= 0)
					{
						var extrLine = reinfSection.CrossSection.CssComposition.CompositionItems.FirstOrDefault();
						if (extrLine == null || ecData.edgeCover.WidthPercent >= (extrLine as ICssExtremeLine).Width)
							continue;
						ReinfSectionPresenter.SetEdgeCoverMark(reinfSection, ecData.edgeCover.WidthPercent, extrLine.Id, sceneMarks, (int)ecData.edgeCover.Type, tagObject ? ecData.edgeCover : null);
						continue;
					}
				}
				if (ecData.edgeCover.Value < 0)
				{
					// Case 3: a negative Value and a negative width percent put a mark at 0 on
					// every composition item. This needs either the symmetric type or a single
					// edge cover in the composition.
					if (ecData.edgeCover.WidthPercent < 0 && (ecData.edgeCover.Type == EdgeCoverType.LinearSymmetric || reinfSection.CrossSection.CssComposition.CompositionItems.OfType<ICssEdgeCover>().Count() == 1))
					{
						foreach (var component in reinfSection.CrossSection.CssComposition.CompositionItems)
						{
							ReinfSectionPresenter.SetEdgeCoverMark(reinfSection, 0, component.Id, sceneMarks, (int)ecData.edgeCover.Type, tagObject ? ecData.edgeCover : null);
						}
						continue;
					}
				}
				if (ecData.edgeCover.Value >= 0)
				{
					// Case 4 applies to non-negative values not handled above. This includes Value
					// 1 or more when the extreme-line id did not match exactly once, as long as
					// the width percent is negative and the type is BelowAndAbove.
					if (ecData.edgeCover.WidthPercent < 0 && ecData.edgeCover.Type == EdgeCoverType.BelowAndAbove)
					{
						ReinfSectionPresenter.SetEdgeCoverMark(reinfSection, 0, ecData.edgeCover.Value, sceneMarks, (int)ecData.edgeCover.Type, tagObject ? ecData.edgeCover : null);
					}
				}
			}
			if (sceneMarks.GetItems().Any())
				scene.AddItem(sceneMarks, 1.0, rotation * 180.0 / Math.PI, new Point(), string.Empty, null);
			
			return true;
		}

		public static void DrawTendonDimensionLines(CI.Geometry2D.IRegion2D region, GALVENO.Services.Concrete.ReinforcedSection.ShapeType reinfSectType,
		                                                                   Scene2D sceneCss, IList<Point> tendonPoints, IDimLinesSetting dimLineSetting,
		                                                                   DimensionPresenterSetup dimensionSetup, double rotation, out Scene2D sceneDimLeft, out Scene2D sceneDimRight,
		                                                                             out Scene2D sceneDimTop, out Scene2D sceneDimBottom)
		{
			
			IList<ReinfBarsProperty> reinfBarsProperties = new List<ReinfBarsProperty>();
			// The constructor gets the property list by reference. Each instance is thrown away,
			// so it has effect only through that list.
			foreach (var item in tendonPoints)
			{
				CrossSectionPresenter.TendonProperty prop = new CrossSectionPresenter.TendonProperty(item, ref reinfBarsProperties, rotation);
			}
			

			IRegion2D rgn = CrossSectionPresenter.GetSectionRegion(region, rotation);
			List<IRegion2D> compRegions = new List<IRegion2D>();
			compRegions.Add(rgn);
			// An empty bar list is passed, so only the rotated section region takes part in the
			// dimension calculation.
			ReinfSectionPresenter.GetReinfConcrRegions(ref compRegions, new List<IReinfBar>());
			
			ReinfSectionPresenter.DrawReinfDimensionLines(compRegions, reinfSectType, sceneCss, dimensionSetup, reinfBarsProperties, dimLineSetting,
			                                              out sceneDimLeft, out sceneDimRight, out sceneDimTop, out sceneDimBottom);
		}
		
		/// <summary>
		/// The result is the union of every stirrup polyline's bounding rectangle. Diameter and
		/// distance come from the first stirrup only. With no section, no shear reinforcement or no
		/// stirrups, the result is an empty rectangle and both values stay 0.
		/// </summary>
		public static CI.GiCL2D.Rect2D GetStirrupsRectangle(IReinforcedSection reinfSection, out double diameter, out double distance )
		{
			diameter = 0;
			distance = 0;
			CI.GiCL2D.Rect2D bRect = new CI.GiCL2D.Rect2D();
			
			if (reinfSection != null && reinfSection.ShearReinf != null)
			{			
				if (reinfSection.ShearReinf.Stirrups.Count() > 0)
				{
					foreach (var item in reinfSection.ShearReinf.Stirrups)
					{
						IPolyLine2D pl = CrossSectionPresenter.GetPolyLine2DFromIPolyLine2D(reinfSection.ShearReinf, item, true);
						if (pl != null)
						{
							CI.GiCL2D.Rect2D oneStirrupR = GiCL2DStatic.GetRect2DFromPoint2DCollection(CrossSectionPresenter.GetPoint2DCollectionFromIPolyLine2D(pl),null);
							bRect = bRect.AddRect2D(oneStirrupR);
						}
					}
					
					IOneStirrup s = reinfSection.ShearReinf.Stirrups.FirstOrDefault();
					if (s!=null)
					{
						diameter = s.Diameter;
						distance = s.Distance;
					}
				}
			}
			return bRect;			
		}
		
		/// <summary>
		/// Records one distance for each distinct diameter, keeping the first stirrup's value. For
		/// example, stirrups (8, 150), (10, 200), (8, 100) give {8: 150, 10: 200}.
		/// </summary>
		public static CI.GiCL2D.Rect2D GetStirrupsRectangle(IReinforcedSection reinfSection, out IDictionary<double, double> stirrupParam )
		{
			stirrupParam = new Dictionary<double, double>();
			CI.GiCL2D.Rect2D bRect = new CI.GiCL2D.Rect2D();
			
			if (reinfSection != null && reinfSection.ShearReinf != null)
			{			
				if (reinfSection.ShearReinf.Stirrups.Count() > 0)
				{
					foreach (var item in reinfSection.ShearReinf.Stirrups)
					{
						var ecData = new { stirrup = item };
						
						IPolyLine2D pl = CrossSectionPresenter.GetPolyLine2DFromIPolyLine2D(reinfSection.ShearReinf, ecData.stirrup, true);
						if (pl != null)
						{
							CI.GiCL2D.Rect2D oneStirrupR = GiCL2DStatic.GetRect2DFromPoint2DCollection(CrossSectionPresenter.GetPoint2DCollectionFromIPolyLine2D(pl),null);
							bRect = bRect.AddRect2D(oneStirrupR);
						}
						
						// This check stops Add from throwing on a repeated diameter key.
						if (stirrupParam.Count(x => x.Key == ecData.stirrup.Diameter) < 1)
						stirrupParam.Add(ecData.stirrup.Diameter, ecData.stirrup.Distance);
						
					}
				}
			}
			return bRect;			
		}
		

		#region Temperature Strain Stress PresenterSetup

		/// <summary>
		/// Each colour getter builds a new default setup, so any user-changed setup is not
		/// consulted here.
		/// </summary>
		public static Color GetStressStrainConcrColor()
		{
			return StressStrainPresenterStatic.GetColorStressStrainConcrFromSetup(SetupPresenter.CreateDefaultSetupPresenter());
		}
		
		public static Color GetStressStrainConcrInitColor()
		{
			return StressStrainPresenterStatic.GetColorStressStrainConcrInitFromSetup(SetupPresenter.CreateDefaultSetupPresenter());
		}
		
		public static Color GetStressStrainConcrTotalColor()
		{
			return StressStrainPresenterStatic.GetColorStressStrainConcrTotalFromSetup(SetupPresenter.CreateDefaultSetupPresenter());
		}

		#endregion
	}
}
