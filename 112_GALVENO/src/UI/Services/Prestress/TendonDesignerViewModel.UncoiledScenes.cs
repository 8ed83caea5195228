/*
 * Builds the 2D drawing scenes of a design member laid out flat along its length, in the XY or XZ
 * plane. UncoiledViewPlaneScenes and SimpleUncoiledViewPlaneScenes each build a matrix that
 * stretches the vertical axis and draw the 1D members through DrawMembers1D. Supports are added
 * only in the XZ plane, then tendons, then a title scene, and the beam scene is returned ahead of
 * the title scene. DrawSupport gets point and line supports from BeamDecomposer and inserts a
 * support symbol at each transformed position. The bounding rectangle grows with each tendon
 * drawn, so the marker lines drawn by DrawActualCssPosition and DrawCheckPosition, clamped into
 * those bounds, also span the tendons.
 */
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Prestress.TendonDesignerProject;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress.Tools;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Prestress.Settings;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.StructuralModelPresenter2D.ElementPresenters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Media = System.Windows.Media;

namespace GALVENO.UI.Services.Prestress
{
	public partial class TendonDesignerViewModel : CI.Common.NotifyPropertyChangedImpl, GALVENO.UI.Common.IServiceViewModel
	{
		/// <summary>
		/// Returns null when there is no design member, and only the beam scene when the drawn
		/// members have no extent. Otherwise it returns the beam scene followed by the title scene.
		/// baseMatrix is set on every path, and localScale is 1 unless DrawMembers1D changes it.
		/// </summary>
		private static IList<Scene2D> UncoiledViewPlaneScenes(CI.Common.CheckMember.IDesignMember actualDesignMember, DesignMemberLoadCasePartContextVM activeContext, CssViewModel actualCss, GALVENO.StructModel.Structure.ITendon actualTendon, GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project, CI.Geometry2D.Projection2D projection, double elevation, double scale, UncoiledViewSetting drawSetting, GALVENO.UI.Services.Prestress.Settings.TendonDesignerPresentationSettings presentationSettings, TendonsViewModel tendons, SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage, out Media.Matrix baseMatrix, out int localScale, bool drawPretenCssPosition)
		{
			localScale = 1;
			// A default Matrix is the identity, so Scale(1, scale) stretches only Y: with scale 5
			// the point (10, 0.2) maps to (10, 1.0), keeping lengths along the beam true while
			// exaggerating depths.
			Media.Matrix matrix = default(System.Windows.Media.Matrix);
			matrix.Scale(1.0, scale);
			Scene2D beamScene = new CI.SceneDrw2D.Scene2D();
			// Assigned before the null check so the out parameter holds the scale matrix even when
			// null is returned.
			baseMatrix = matrix;
			if (actualDesignMember == null)
			{
				return null;
			}
			IList<Scene2D> scenes = new System.Collections.Generic.List<CI.SceneDrw2D.Scene2D>();
			Scene2D.Pen penCentreLine = (Scene2D.Pen)presentationSettings.Beam.PenCentreLine;
            Scene2D.Pen penOutline = (Scene2D.Pen)presentationSettings.Beam.PenOutline;
            Scene2D.Pen penEdge = (Scene2D.Pen)presentationSettings.Beam.PenEdge;
			Scene2D.Pen penTendonActive = (Scene2D.Pen)presentationSettings.Tendon.ActivePen;
			Scene2D.Pen penSelectedSpan = (Scene2D.Pen)presentationSettings.Tendon.ActiveSpanPen;
			Scene2D.Brush brushTendonPoint = new Scene2D.Brush(Media.Colors.White);
			new Scene2D.Brush(Media.Colors.Black);
			Scene2D.Pen penTendonNonActive = (Scene2D.Pen)presentationSettings.Tendon.Pen;
			Scene2D.Brush brushBeam = new Scene2D.Brush(presentationSettings.Beam.Brush);
			Scene2D.Brush brushSelectedSpan = new Scene2D.Brush(Media.Colors.LightGray);
			Scene2D.DimPattern pattDimension = StationingPattern(UnitsEnum.Meter);
			Scene2D.Pen penSupp = new Scene2D.Pen(Media.Colors.Green, -0.0002);
			// One settings object is shared by every DrawTendon call below;
			// DimensionHorizontalPosition is filled in later, before the first tendon is drawn.
			TendonDesignerViewModel.TendonPresentationSettings tendonSettings = new TendonDesignerViewModel.TendonPresentationSettings
			{
				PenTendonActive = penTendonActive,
				PenTendonNonActive = penTendonNonActive,
				PenSelectedSpan = penSelectedSpan,
				PenTendonPoint = penOutline,
				BrushTendonPoint = brushTendonPoint,
				PattDimension = pattDimension,
				DrawDimensions = presentationSettings.UncoiledView.DimensionLines
			};
			double dimTextHeight = GALVENO.UI.Services.Prestress.Settings.TendonDesignerPresentationSettings.GetTextHeight(presentationSettings.UncoiledView.TxtHeightDim, presentationSettings.UncoiledView.TxtSizeByDevice);
			List<Member1DPresentationData> member1DPresentationData;
			// Draws the members into beamScene and returns their bounds, the per-member data
			// (including lengths) used for stationing, and the localScale that fixes the sign of
			// the vertical axis.
			Rect boundingRectangle = DrawMembers1D(actualDesignMember, project, beamScene, matrix, projection, ViewMember1D.ViewMember1DWithCenterLine, penOutline, penEdge, penCentreLine, brushBeam, brushSelectedSpan, drawSetting.MemberNumber, activeContext, out member1DPresentationData, out localScale);
			if (presentationSettings.UncoiledView.BeamAxis)
			{
				// The vertical axis is green in the XY plane and cyan in XZ, while the axis along
				// the beam is always red.
				Media.Color color = (projection == CI.Geometry2D.Projection2D.XY) ? Media.Colors.Green : Media.Colors.Cyan;
				beamScene.AddLine(new Point(0.0, 0.0), new Point(Math.Abs(boundingRectangle.Bottom + 0.01), 0.0), new Scene2D.Pen(Media.Colors.Red, penCentreLine.Thickness * 4.0));
				// The vertical axis end is multiplied by localScale and its arrow is turned 90 or
				// -90 degrees to match: with Bottom 2 and localScale -1 the axis runs to (0,
				// -2.01) and the arrow points at -90.
				beamScene.AddLine(new Point(0.0, 0.0), new Point(0.0, (boundingRectangle.Bottom + 0.01) * localScale), new Scene2D.Pen(color, penCentreLine.Thickness * 4.0));
				// Arrow size is a tenth of the bounds' Bottom, so with Bottom 3 the arrows are
				// scaled by 0.3.
				double arrowScale = boundingRectangle.Bottom / 10.0;
				beamScene.AddBlockInsert(BaseObjectPresenter.AddArrowAxis(arrowScale, 0.0, new Scene2D.Pen(Media.Colors.Red, penCentreLine.Thickness * 4.0)), 1.0, 0.0, new Point(Math.Abs(boundingRectangle.Bottom + 0.01), 0.0), "");
				beamScene.AddBlockInsert(BaseObjectPresenter.AddArrowAxis(arrowScale, (localScale > 0) ? 90.0 : -90.0, new Scene2D.Pen(color, penCentreLine.Thickness * 4.0)), 1.0, 0.0, new Point(0.0, (boundingRectangle.Bottom + 0.01) * localScale), "");
			}
			// A zero height (within 1e-9) gets no height dimension, since the member has no depth
			// to show.
			if (drawSetting.MemberDimLines && !boundingRectangle.Height.IsZero(1E-09))
			{
				DimensionPresenterSetup dimensionPresenterSetup = new GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup
				{
					DimensionTextHeight = dimTextHeight,
					FixedTextHeightForDimension = false,
					DistDimLines = Math.Max(0.2, boundingRectangle.Width / 100.0)
				};
				// Dividing by scale undoes the vertical stretch so the label shows the real
				// height: a drawn height of 5 at scale 5 is labelled as 1.
				string heightText = (string)((StraightConverter)new GLConverter()).Convert(boundingRectangle.Height / scale, typeof(double), null, null);
				GALVENO.UI.Presentation2D.DimensionPresenterHelpers.AddDimV(new Point(boundingRectangle.Right, boundingRectangle.Top), new Point(boundingRectangle.Right, boundingRectangle.Bottom), true, heightText, beamScene, dimensionPresenterSetup);
			}
			// An empty rectangle, or one with both sides zero, ends the method with just the beam
			// scene: no supports, tendons, markers or title are added.
			if (boundingRectangle.IsEmpty || boundingRectangle.Height.IsZero(1E-09) && boundingRectangle.Width.IsZero(1E-09))
			{
				scenes.Add(beamScene);
				return scenes;
			}
			if (projection == CI.Geometry2D.Projection2D.XZ)
			{
				// Supports are looked up for all 1D members of the design member, whatever the
				// active context holds.
				DrawSupport(actualDesignMember, project, beamScene, matrix, (from x in actualDesignMember.Members.OfType<GALVENO.StructModel.Structure.IMember1D>()
				select x).ToList<GALVENO.StructModel.Structure.IMember1D>(), boundingRectangle, penSupp, stage);
				// The station array has one slot per member in the active context, or one per
				// drawn member without a context, and at least one slot so it is never empty.
				int stationCount = member1DPresentationData.Count;
				if (activeContext != null)
				{
					stationCount = activeContext.Members.Count<GALVENO.StructModel.Structure.IMember1D>();
				}
				if (stationCount < 1)
				{
					stationCount = 1;
				}
				Point[] stations = new Point[stationCount];
				int stationIndex = 0;
				double stationing = 0.0;
				double firstStationing = double.NaN;
				// Walks the members in drawing order, adding up lengths. Members outside the
				// active context only advance the running stationing, while included ones record
				// their end station. With lengths 10, 20 and 15 and only the last two active, the
				// first station is 10 and the stations lie at 30 and 45.
				foreach (Member1DPresentationData memberData in member1DPresentationData)
				{
					if (activeContext != null && !activeContext.Members.Contains(memberData.Member))
					{
						stationing += memberData.Length;
					}
					else
					{
						if (double.IsNaN(firstStationing))
						{
							firstStationing = stationing;
						}
						stationing += memberData.Length;
						Point stationPoint = new Point(stationing, 0.0);
						Point transformedPoint = matrix.Transform(stationPoint);
						stations[stationIndex].X = transformedPoint.X;
						// Station marks sit 0.2 above the bounds (at Top minus 0.2), independent
						// of the vertical scale.
						stations[stationIndex].Y = boundingRectangle.Top - 0.2;
						stationIndex++;
					}
				}
				// When no member matched the context, the stationing dimension starts at the beam
				// origin.
				if (double.IsNaN(firstStationing))
				{
					firstStationing = 0.0;
				}
				if (drawSetting.MemberDimLines)
				{
					Point firstPoint = new Point(firstStationing, 0.0);
					Point start = matrix.Transform(firstPoint);
					double dimOffset = 0.3;
					// The dimension base line lies 0.3 beyond Top, and its text offset is three
					// quarters of that, 0.225.
					start.Y = boundingRectangle.Top - dimOffset;
					beamScene.AddDimStationing(start, 0.0, stations, dimOffset * 0.75, dimTextHeight, Scene2D.DimAlign.Above, tendonSettings.PattDimension);
				}
			}
			// Centres the dimension text of every tendon drawn after this point.
			tendonSettings.DimensionHorizontalPosition = 0.5;
			// With no prestressed attribute no tendons are drawn here, but the highlighted tendon
			// below can still be drawn.
			IPrestressedAttribute prestressedAttribute = GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.GetPrestressedAttribute(null, actualDesignMember, false);
			if (prestressedAttribute != null)
			{
				foreach (GALVENO.StructModel.Structure.ITendon tendon in prestressedAttribute.Tendons)
				{
					// When highlighting is on, the actual tendon is skipped here and drawn only by
					// the highlight block below, which also needs tendons and its ActualTendon to
					// be non-null. With highlighting off, every tendon, including the actual one,
					// is drawn plainly.
					if (!tendon.Equals(actualTendon) || !drawSetting.HighlightTendon)
					{
						bool highlightAllTendons = drawSetting.HighlightAllTendons;
						double memberPositionXReal = 0.0;
						// The tendon's reference geometry has to be an
						// ITendonReferenceGeometryMember1D; any other type makes this member
						// access throw.
						GALVENO.StructModel.Structure.IMember1D member3DGeometry = (tendon.Geometry.ReferenceGeometry as GALVENO.StructModel.Structure.ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault<GALVENO.StructModel.Structure.IMember1D>();
						// Sums the lengths of the design member's 1D members ahead of the tendon's
						// first reference member, giving its start along the flattened beam. With
						// lengths 12 and 8 before it, the offset is 20. If that member is not in
						// the list, the sum is the full length.
						foreach (GALVENO.StructModel.Structure.IMember1D member in actualDesignMember.Members.OfType<GALVENO.StructModel.Structure.IMember1D>())
						{
							if (member == member3DGeometry)
							{
								break;
							}
							memberPositionXReal += CI.Geometry3D.GeomOperation.GetLength(member.Geometry);
						}
						// Union grows the local bounds by the drawn tendon, so the marker lines
						// drawn later reach past the tendons as well.
						boundingRectangle.Union(DrawTendon(beamScene, matrix, tendon, projection, boundingRectangle, highlightAllTendons, -1, tendonSettings, localScale, null, drawSetting.TendonDimLines, false, false, false, dimTextHeight, false, memberPositionXReal));
					}
				}
			}
			// Highlight data (active span and point) comes from the view model's ActualTendon,
			// while the geometry drawn is the actualTendon parameter.
			if (tendons != null && tendons.ActualTendon != null && drawSetting.HighlightTendon)
			{
				object highlightedPoint = null;
				int activeSpanIndex = -1;
				if (tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DSpansViewModel)
				{
					TendonSourceGeometrySpansViewModel span = null;
					TendonSourceGeometryPointsDataViewModel pointsData = null;
					// The span and point sets are chosen by plane: the XZ sets for the XZ
					// projection and the XY sets for any other.
					if (projection == CI.Geometry2D.Projection2D.XZ && tendons != null)
					{
						span = (tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).SpansXZ;
						pointsData = (tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).PointsSpanXZ;
					}
					else if (tendons != null)
					{
						span = (tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).SpansXY;
						pointsData = (tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).PointsSpanXY;
					}
					if (span != null && span.ActualSpan != null && drawSetting.HighlighSpan)
					{
						// Subtracting one turns the span Index into the drawing's zero-based
						// index, so Index 1 becomes 0. The default -1 means no span is
						// highlighted.
						activeSpanIndex = span.ActualSpan.Index - 1;
					}
					if (pointsData != null && pointsData.ActualPoint != null)
					{
						highlightedPoint = pointsData.ActualPoint;
					}
				}
				else if (tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DPolygonsViewModel)
				{
					TendonSourceGeometryPolygonViewModel polygon = null;
					if (projection == CI.Geometry2D.Projection2D.XZ && tendons != null)
					{
						polygon = (tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel).PolygonXZ;
					}
					else if (tendons != null)
					{
						polygon = (tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel).PolygonXY;
					}
					if (polygon != null && polygon.ActualPoint != null)
					{
						highlightedPoint = polygon.ActualPoint;
					}
				}
				else if (tendons.ActualTendon.SourceGeometry is TendonSourceGeometryPretensionedGroupOnEdgeViewModel)
				{
					highlightedPoint = null;
					activeSpanIndex = -1;
				}
				else
				{
					// Any source geometry type not handled above stops the drawing with
					// NotImplementedException.
					if (!(tendons.ActualTendon.SourceGeometry is TendonSourceGeometryPretensionedGroupInLineViewModel))
					{
						throw new System.NotImplementedException("Tendon drawing 2D - unknown tendon source geometry type");
					}
					highlightedPoint = null;
					activeSpanIndex = -1;
				}
				// Same start offset as for the other tendons, computed for actualTendon.
				double memberPositionXReal = 0.0;
				GALVENO.StructModel.Structure.IMember1D member3DGeometry = (actualTendon.Geometry.ReferenceGeometry as GALVENO.StructModel.Structure.ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault<GALVENO.StructModel.Structure.IMember1D>();
				foreach (GALVENO.StructModel.Structure.IMember1D member in actualDesignMember.Members.OfType<GALVENO.StructModel.Structure.IMember1D>())
				{
					if (member == member3DGeometry)
					{
						break;
					}
					memberPositionXReal += CI.Geometry3D.GeomOperation.GetLength(member.Geometry);
				}
				// This call is the only one here that highlights the tendon in the design, marks
				// the selected point and labels tendon points when the settings ask for it.
				boundingRectangle.Union(DrawTendon(beamScene, matrix, actualTendon, projection, boundingRectangle, highlightedInDesign: true, activeSpanIndex, tendonSettings, localScale, highlightedPoint, drawSetting.TendonDimLines, bHightLightTendonPointLabel: true, presentationSettings.UncoiledView.TendonPointsLabel, for2DPresenter: true, dimTextHeight, false, memberPositionXReal));
			}
			// Drawn after all tendons, so the marker spans the bounds they enlarged; nothing is
			// drawn when no cross-section is selected.
			DrawActualCssPosition(actualCss, beamScene, boundingRectangle, matrix, projection);
			//pretensioned tendon Css
			if (drawPretenCssPosition && actualTendon is GALVENO.StructModel.Structure.IPretensionedTendonGroup)
			{
				GALVENO.StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase tendonSourceGeometryPretensionedGroupBase = actualTendon.Geometry.SourceGeometry as GALVENO.StructModel.Structure.ITendonSourceGeometryPretensionedGroupBase;
				if (tendonSourceGeometryPretensionedGroupBase != null)
				{
					DesignMemberWrapper designMemberWrapper = new DesignMemberWrapper(actualDesignMember);
					double cssPosition = tendonSourceGeometryPretensionedGroupBase.PositionOfCss;
					// A relative position is a fraction of the reference curve length: 0.25 on a
					// 40-long curve becomes 10.
					if (tendonSourceGeometryPretensionedGroupBase.RelativePositionOfCss)
					{
						cssPosition *= CI.Geometry3D.GeomOperation.GetLength(actualTendon.Geometry.ReferenceGeometry.ReferenceCurve);
					}
					GALVENO.StructModel.Structure.IMember1D member3DGeometry = (actualTendon.Geometry.ReferenceGeometry as GALVENO.StructModel.Structure.ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault<GALVENO.StructModel.Structure.IMember1D>();
					if (member3DGeometry != null)
					{
						// Shifts the position by where the tendon's first reference member starts
						// in the design member, so 10 plus a start of 20 gives 30.
						cssPosition += designMemberWrapper.PositionOfMember1D(member3DGeometry);
					}
					DrawPretenCssPosition(beamScene, cssPosition, boundingRectangle, matrix, projection, penTendonActive);
				}
			}
			// The title names the plane, with XY for the XY projection and XZ for every other
			// projection.
			string titleStr = GALVENO.UI.Services.Prestress.Properties.Resources.Plane + ((projection == CI.Geometry2D.Projection2D.XY) ? " XY" : " XZ");
			double textSize = GALVENO.UI.Services.Prestress.Settings.TendonDesignerPresentationSettings.GetTextHeight(presentationSettings.UncoiledView.TxtHeightHeader, presentationSettings.UncoiledView.TxtSizeByDevice);
			Scene2D titleScene = new CI.SceneDrw2D.Scene2D();
			// The title is a separate scene anchored at its own origin and aligned top-centre, so
			// it does not affect the beam bounds.
			titleScene.AddText(titleStr, textSize, default(Point), 0.0, Scene2D.TextAlign.TopCenter);
			scenes.Add(beamScene);
			scenes.Add(titleScene);
			return scenes;
		}

		/// <summary>
		/// A reduced version of the above: both axes are also scaled by scaleGlobal, and only
		/// actualTendon is drawn, without highlighting. It adds no axes, dimension lines or
		/// cross-section markers. Return rules match: null without a member, only the beam scene
		/// when the bounds are empty.
		/// </summary>
		private static IList<Scene2D> SimpleUncoiledViewPlaneScenes(CI.Common.CheckMember.IDesignMember actualDesignMember, IEnumerable<GALVENO.StructModel.Structure.IMember1D> activeContext, GALVENO.StructModel.Structure.ITendon actualTendon, GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project, CI.Geometry2D.Projection2D projection, double scale, double scaleGlobal, UncoiledViewSetting drawSetting, GALVENO.UI.Services.Prestress.Settings.TendonDesignerPresentationSettings presentationSettings, SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage, out Media.Matrix baseMatrix, out int localScale)
		{
			localScale = 1;
			Media.Matrix matrix = default(System.Windows.Media.Matrix);
			// With scaleGlobal 0.5 and scale 4, the model point (10, 1) maps to (5, 2).
			matrix.Scale(1.0 * scaleGlobal, scale * scaleGlobal);
			Scene2D beamScene = new CI.SceneDrw2D.Scene2D();
			baseMatrix = matrix;
			if (actualDesignMember == null)
			{
				return null;
			}
			IList<Scene2D> scenes = new System.Collections.Generic.List<CI.SceneDrw2D.Scene2D>();
			Scene2D.Pen penCentreLine = (Scene2D.Pen)presentationSettings.Beam.PenCentreLine;
            Scene2D.Pen penOutline = (Scene2D.Pen)presentationSettings.Beam.PenOutline;
            Scene2D.Pen penEdge = (Scene2D.Pen)presentationSettings.Beam.PenEdge;
			Scene2D.Pen penTendonActive = (Scene2D.Pen)presentationSettings.Tendon.ActivePen;
			Scene2D.Pen penSelectedSpan = (Scene2D.Pen)presentationSettings.Tendon.ActiveSpanPen;
			Scene2D.Brush brushTendonPoint = new Scene2D.Brush(Media.Colors.White);
			new Scene2D.Brush(Media.Colors.Black);
			Scene2D.Pen penTendonNonActive = (Scene2D.Pen)presentationSettings.Tendon.Pen;
			Scene2D.Brush brushBeam = new Scene2D.Brush(presentationSettings.Beam.Brush);
			Scene2D.Brush brushSelectedSpan = new Scene2D.Brush(Media.Colors.LightGray);
			Scene2D.DimPattern pattDimension = StationingPattern(UnitsEnum.Meter);
			Scene2D.Pen penSupp = new Scene2D.Pen(Media.Colors.Green, -0.0002);
			TendonDesignerViewModel.TendonPresentationSettings tendonSettings = new TendonDesignerViewModel.TendonPresentationSettings
			{
				PenTendonActive = penTendonActive,
				PenTendonNonActive = penTendonNonActive,
				PenSelectedSpan = penSelectedSpan,
				PenTendonPoint = penOutline,
				BrushTendonPoint = brushTendonPoint,
				PattDimension = pattDimension,
				DrawDimensions = presentationSettings.UncoiledView.DimensionLines
			};
			double dimTextHeight = GALVENO.UI.Services.Prestress.Settings.TendonDesignerPresentationSettings.GetTextHeight(presentationSettings.UncoiledView.TxtHeightDim, presentationSettings.UncoiledView.TxtSizeByDevice);
			List<Member1DPresentationData> member1DPresentationData;
			// The active context replaces the design member's members, but only when choosing
			// which supports to draw.
			IEnumerable<CI.DataModel.IModelItem> members = actualDesignMember.Members;
			if (activeContext != null)
			{
				members = activeContext;
			}
			// The context is passed as null here, so all members are drawn whatever activeContext
			// holds.
			Rect rect = DrawMembers1D(actualDesignMember, project, beamScene, matrix, projection, ViewMember1D.ViewMember1DWithCenterLine, penOutline, penEdge, penCentreLine, brushBeam, brushSelectedSpan, drawSetting.MemberNumber, null, out member1DPresentationData, out localScale);
			Size size = rect.Size;
			if (!size.IsEmpty && !(size.Height.IsZero(1E-09) && size.Width.IsZero(1E-09)))
			{
				if (projection == CI.Geometry2D.Projection2D.XZ)
				{
					// Support symbols shrink as the beam gets longer relative to its depth. The
					// size is 10 divided by the aspect ratio, clamped to 0.2 through 1.5. Width
					// 100 and height 2 give 0.2, and width 20 with height 4 gives 2, capped at
					// 1.5. A zero height makes the ratio infinite and the size 0.2.
					double aspectRatio = rect.Width / rect.Height;
					double supportSize = 1.0 / (aspectRatio / 10.0);
					if (supportSize > 1.5)
					{
						supportSize = 1.5;
					}
					else if (supportSize < 0.2)
					{
						supportSize = 0.2;
					}
					DrawSupport(actualDesignMember, project, beamScene, matrix, (from x in members.OfType<GALVENO.StructModel.Structure.IMember1D>()
					select x).ToList<GALVENO.StructModel.Structure.IMember1D>(), rect, penSupp, stage, supportSize);
					Point[] stations = new Point[member1DPresentationData.Count];
					int stationIndex = 0;
					double stationing = 0.0;
					foreach (Member1DPresentationData memberData in member1DPresentationData)
					{
						stationing += memberData.Length;
						Point stationPoint = new Point(stationing, 0.0);
						Point transformedPoint = matrix.Transform(stationPoint);
						stations[stationIndex].X = transformedPoint.X;
						stations[stationIndex].Y = rect.Top - 0.2;
						stationIndex++;
					}
				}
				tendonSettings.DimensionHorizontalPosition = 0.5;
				bool highlightAllTendons = drawSetting.HighlightAllTendons;
				// Unlike the method above, each preceding length is multiplied by scaleGlobal: 20
				// at scaleGlobal 0.5 gives 10.
				double memberPositionXReal = 0.0;
				// actualTendon must be non-null and its reference geometry an
				// ITendonReferenceGeometryMember1D, or this line throws.
				GALVENO.StructModel.Structure.IMember1D member3DGeometry = (actualTendon.Geometry.ReferenceGeometry as GALVENO.StructModel.Structure.ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault<GALVENO.StructModel.Structure.IMember1D>();
				foreach (GALVENO.StructModel.Structure.IMember1D member in actualDesignMember.Members.OfType<GALVENO.StructModel.Structure.IMember1D>())
				{
					if (member == member3DGeometry)
					{
						break;
					}
					memberPositionXReal += CI.Geometry3D.GeomOperation.GetLength(member.Geometry) * scaleGlobal;
				}
                rect.Union(DrawTendon(beamScene, matrix, actualTendon, projection, rect, highlightAllTendons, -1, tendonSettings, localScale, null, drawSetting.TendonDimLines, false, false, false, dimTextHeight, false, memberPositionXReal));
				string title = GALVENO.UI.Services.Prestress.Properties.Resources.Plane + " XZ";
				if (projection == CI.Geometry2D.Projection2D.XY)
				{
					title = GALVENO.UI.Services.Prestress.Properties.Resources.Plane + " XY";
				}
				// A fixed text height is used here instead of the header height from the
				// presentation settings.
				double textSize = -0.002;
                Scene2D titleScene = new CI.SceneDrw2D.Scene2D();
				titleScene.AddText(title, textSize, default(Point), 0.0, Scene2D.TextAlign.TopCenter);
				scenes.Add(beamScene);
				scenes.Add(titleScene);
				return scenes;
			}
			scenes.Add(beamScene);
			return scenes;
		}

		/// <summary>
		/// Supports are always resolved and drawn in the XZ plane, whatever the caller's
		/// projection. A non-null iList replaces the design member's members. size is handed to
		/// each support presenter and defaults to 1.
		/// </summary>
		private static void DrawSupport(CI.Common.CheckMember.IDesignMember actualDesignMember, GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project, CI.SceneDrw2D.Scene2D scene, Media.Matrix matrix, IList<GALVENO.StructModel.Structure.IMember1D> iList, Rect boundBox, Scene2D.Pen penSupport, SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage, double size = 1.0)
		{
			IList<Tuple<CI.Geometry3D.IPoint3D, Point>> supportPoints;
			IList<Tuple<CI.Geometry3D.ISegment3D, Tuple<Point, Point>>> supportSegments;
			IEnumerable<CI.DataModel.IModelItem> members = actualDesignMember.Members;
			if (iList != null)
			{
				members = iList;
			}
            // supportPoints is filled by this call but only the returned node positions are drawn.
            IList<GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.PointSupportNodePosition> pointSupportNodePositions = GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.GetPointSupports(members.OfType<GALVENO.StructModel.Structure.IMember1D>().ToList<GALVENO.StructModel.Structure.IMember1D>(), Projection2D.XZ, project.StructuralModel, stage, out supportPoints);
			if (pointSupportNodePositions != null)
			{
				foreach (GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.PointSupportNodePosition pointSupportNodePosition in pointSupportNodePositions)
				{
					Scene2D supportScene = new CI.SceneDrw2D.Scene2D();
					PointSupportPresenter2D presenter = new PointSupportPresenter2D(pointSupportNodePosition.Movement, pointSupportNodePosition.Rotation, Projection2D.XZ, default(System.Windows.Media.Matrix), penSupport, size);
					supportScene.AddItem(presenter);
					// Each point support gets its own scene, inserted at the node position mapped
					// through the beam matrix so it lines up with the stretched drawing.
					scene.AddShapeInsert(supportScene, -0.003, 0.0, matrix.Transform(pointSupportNodePosition.Position), "");
				}
			}
            IList<GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.LineSupportSegmentPosition> lineSupports = GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.GetLineSupports(members.OfType<GALVENO.StructModel.Structure.IMember1D>().ToList<GALVENO.StructModel.Structure.IMember1D>(), Projection2D.XZ, project.StructuralModel, stage, out supportSegments);
			if (lineSupports != null)
			{
				using (IEnumerator<GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.LineSupportSegmentPosition> enumerator = lineSupports.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.LineSupportSegmentPosition supp = enumerator.Current;
						// Positions are in unscaled model coordinates along the beam; length is
						// the distance between the segment's two ends.
						double length = (supp.Position.Item2 - supp.Position.Item1).Length;
						Point start = new Point(0.0, 0.0);
						Point end = new Point(length, 0.0);
						// Formwork supports lose their rotation and are lifted onto the top of the
						// cross-section. The top comes from the element whose geometry segment is
						// the support's segment, with its begin and end eccentricities, so the
						// symbols follow the top face.
						if (supp.Support.IsFormwork)
						{
							supp.Rotation = default(CI.Geometry3D.Vector3D);
                            GALVENO.StructModel.Structure.IMember1D supportMember = members.OfType<GALVENO.StructModel.Structure.IMember1D>().FirstOrDefault(x => Enumerable.Range(0, x.Geometry.Count).Any(j => x.Geometry[j] == supp.Support.GeoSegment));
							if (supportMember != null)
							{
								int count = supportMember.Geometry.Count;
								for (int i = 0; i < count; i++)
								{
									if (supportMember.Geometry[i] == supp.Support.GeoSegment)
									{
										start.Y = supportMember.Elements1D[i].EccentricityBeginZ + supportMember.Elements1D[i].CrossSectionBegin.Bounds.Top;
										end.Y = supportMember.Elements1D[i].EccentricityEndZ + supportMember.Elements1D[i].CrossSectionEnd.Bounds.Top;
										break;
									}
								}
							}
						}
						Vector direction = end - start;
						direction.Normalize();
						// start.X is always 0, so the offset only raises the symbols by the start
						// height, while direction tilts them along the slope from start to end.
						Vector offset = new System.Windows.Vector(start.X, start.Y);
						Scene2D supportScene = new CI.SceneDrw2D.Scene2D();
						PointSupportPresenter2D presenter = new PointSupportPresenter2D(supp.Movement, supp.Rotation, Projection2D.XZ, default(System.Windows.Media.Matrix), penSupport, size);
						supportScene.AddItem(presenter);
						// Symbols are repeated every half length, but never farther apart than
						// 0.5. For length 1.2 they land at 0, 0.5 and 1.0, and because the loop
						// leaves distance at 1.5 an extra symbol is placed at 1.2.
						double step = Math.Min(length / 2.0, 0.5);
						double distance = 0.0;
						while (distance.IsLesserOrEqual(length, 1E-10))
						{
							Vector shift = distance * direction;
							scene.AddShapeInsert(supportScene, -0.002, 0.0, matrix.Transform(supp.Position.Item1 + offset + shift), "");
							distance += step;
						}
						// For length 0.6 the step is 0.3 and the loop already places one at 0.6,
						// so distance minus step equals the length and no duplicate end symbol is
						// added.
						if (!distance.IsEqual(length, 1E-10) && !(distance - step).IsEqual(length, 1E-10))
						{
							Vector endShift = new System.Windows.Vector(length, 0.0);
							scene.AddShapeInsert(supportScene, -0.002, 0.0, matrix.Transform(supp.Position.Item1 + offset + endShift), "");
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the selected cross-section as a red marker across the given beam bounds through
		/// DrawCheckPosition; nothing is drawn without a selection.
		/// </summary>
		private static void DrawActualCssPosition(CssViewModel actualCss, CI.SceneDrw2D.Scene2D scene, Rect beamBoundary, Media.Matrix matrix, CI.Geometry2D.Projection2D plane)
		{
			if (actualCss == null)
			{
				return;
			}
			Scene2D.Pen pen = new CI.SceneDrw2D.Scene2D.Pen(Media.Colors.Red, -0.0002);
			TendonDesignerViewModel.DrawCheckPosition(scene, null, actualCss.CssPosition, beamBoundary, matrix, plane, pen);
		}

		/// <summary>
		/// Sizes the marker from the scene's own bounds instead of a given rectangle; nothing is
		/// drawn without a selection.
		/// </summary>
		private static void DrawActualCssPosition(CssViewModel actualCss, CI.SceneDrw2D.Scene2D scene)
		{
			if (actualCss == null)
			{
				return;
			}
			Scene2D.Pen pen = new CI.SceneDrw2D.Scene2D.Pen(Media.Colors.Red, -0.0002);
			// Starts from the smaller of the nonzero absolute Top and Bottom values, or whichever
			// one is nonzero.
			double overhang = Math.Abs(scene.Bounds.Top).IsGreater(0.0, 1E-10) ? Math.Abs(scene.Bounds.Top) : 0.0;
			overhang = (overhang.IsZero(1E-09) ? (Math.Abs(scene.Bounds.Bottom).IsGreater(0.0, 1E-10) ? Math.Abs(scene.Bounds.Bottom) : 0.0) : (Math.Abs(scene.Bounds.Bottom).IsGreater(0.0, 1E-10) ? Math.Min(overhang, Math.Abs(scene.Bounds.Bottom)) : overhang));
			// Together with the Max below, this always leaves the overhang at 0.1, whatever the
			// bounds.
			overhang = Math.Min(overhang * 0.1, 0.1);
			overhang = Math.Max(overhang, 0.1);
			// The position is clamped into the scene's horizontal extent: 50 with bounds from 0 to
			// 40 becomes 40.
			double position = Math.Max(scene.Bounds.Left, actualCss.CssPosition);
			position = Math.Min(scene.Bounds.Right, position);
			double minSize = scene.Bounds.Width / 20.0;
			// A scene flatter than a twentieth of its width gets a short line centred on Y 0. With
			// width 40 the line runs from -1 to 1.
			if (scene.Bounds.Height.IsLesser(minSize, 1E-10))
			{
				scene.AddLine(new Point(position, -minSize / 2.0), new Point(position, minSize / 2.0), pen);
				return;
			}
			// Otherwise the line spans the full height plus 0.1 beyond each edge, whichever of Top
			// and Bottom is smaller.
			scene.AddLine(new Point(position, Math.Min(scene.Bounds.Top, scene.Bounds.Bottom) - overhang), new Point(position, Math.Max(scene.Bounds.Top, scene.Bounds.Bottom) + overhang), pen);
		}

		private static void DrawCheckPosition(CI.SceneDrw2D.Scene2D scene, GALVENO.StructModel.Structure.ICheckPositionOnDesignMember1D sp, double pos, Rect beamBoundary, Media.Matrix matrix, CI.Geometry2D.Projection2D plane, CI.SceneDrw2D.Scene2D.Pen pen)
		{
			// The overhang is 30% of the beam height, capped at 0.15: a height of 0.4 gives 0.12,
			// and a height of 1 gives 0.15.
			double overhang = Math.Min(beamBoundary.Height * 0.3, 0.15);
			// The position is clamped into the bounds horizontally, so a marker never lies beyond
			// the beam ends.
			double position = Math.Max(beamBoundary.Left, pos);
			position = Math.Min(beamBoundary.Right, position);
			Point top = new Point(position, beamBoundary.Top - overhang);
			Point bottom = new Point(position, beamBoundary.Bottom + overhang);
			// The line runs from Top minus the overhang to Bottom plus the overhang, and sp is
			// handed to AddLine along with it.
			scene.AddLine(top, bottom, pen, sp);
		}
	}
}
