/*
 * Builds the 2D scenes that show a tendon, either for a report or for interactive editing: profile
 * drawings in the XY and XZ projections with stationing, dimension grids and curvature labels,
 * cross-section drawings for pretensioned tendon groups, and clickable dots on editable tendon
 * points. DrawTendonInReport is the entry point: it sends pretensioned groups to
 * DrawPreTendonsGroupInReport and DrawPretensionedTendonGroupInCss, and otherwise runs
 * DrawTendonShape once per plane. DrawTendonShape draws the profile and then calls
 * DrawStationingOfTendon, which picks a stationing routine by source-geometry type and adds the
 * dimension and curvature scenes. Every method is static and keeps no shared state; the partial
 * scenes are collected into Scene2D grids and placed with AddBlockInsertGrid.
 */
using GALVENO.Prestress.TendonDesignerProject;
using CI.Common;
using CI.Common.CheckMember;
using CI.MathSupport;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using CI.SceneDrw2D;
using GALVENO.StructModel.Original;
using GALVENO.Services.Prestress;
using GALVENO.UI.Services.Prestress;
using CI.Geometry2D;
using System.Windows.Media;
using CI.Geometry3D;
using System.Windows.Media.Imaging;
using System;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Model of view corresponding to  tendon to TendoDesignerView
	/// </summary>
	public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, UI.Common.IServiceViewModel
	{
		#region PublicMethods

		#region SceneTypes

		/// <summary>
		/// Draws the tendon shape.
		/// </summary>
		/// <param name="designMember">The design member.</param>
		/// <param name="localScale">The local scale.</param>
		/// <param name="matrix">The matrix.</param>
		/// <param name="projection2D">The projection2 d.</param>
		/// <param name="tendon">The tendon.</param>
		/// <param name="tendonSettings">The tendon settings.</param>
		private static TendonDetailedScenes DrawTendonShape(IDesignMember designMember, int localScale, Matrix matrix,
			Projection2D projection2D, ITendon tendon, TendonPresentationSettings tendonSettings)
		{
			// The scene receives the profile drawn by DrawTendon and is then stored as
			// TendonShape. Rect is a struct passed without ref, so the same zero-size box from new
			// Rect() reaches DrawStationingOfTendon.
			Scene2D scene = new Scene2D();
			var boundBox = new Rect();

			// The same value is passed to DrawTendon as overpointsOnDrape and to
			// DrawStationingOfTendon as the stationing text height.
			double delta = -0.003;
			double width = 0.0;

			// The reference geometry must be ITendonReferenceGeometryMember1D, otherwise the 'as'
			// cast gives null and SortedMembers throws. The loop adds up the lengths of the design
			// member's 1D members that come before the tendon's first sorted member, which gives
			// the abscissa where the tendon starts. For example, members of 5 m and 7 m before it
			// give width = 12. If the first member is not found, all lengths are added.
			var firstSrtmember = (tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault();
			foreach (var member in designMember.Members.OfType<IMember1D>())
			{
				if (member == firstSrtmember)
					break;

				width += member.Geometry.GetLength();
			}

			// The tendon start abscissa is passed as detailedscene_overpointdistance. The flags
			// turn on deviations, seals and grips, angles and outside text for this detailed
			// drawing.
			DrawTendon(scene, matrix, tendon, projection2D, boundBox, false, -1, tendonSettings, localScale
				, addDeviation: true, addSealAndGrips: true, addAngle: true, addDeviationLine: false, overpointsOnDrape: delta, showOutSideText: true, detailedscene_overpointdistance: width);
			// DrawStationingOfTendon as shown always returns a new TendonDetailedScenes, so the
			// profile scene is attached to it and returned.
			TendonDetailedScenes detailedScenes = DrawStationingOfTendon(scene, matrix, localScale, tendon, projection2D, designMember,
				boundBox, tendonSettings, delta);
			if (detailedScenes != null)
			{
				detailedScenes.TendonShape = scene;
				return detailedScenes;
			}
			return null;
		}


		#region SceneTypes_Tendon

		/// <summary>
		/// Drawses the tendon in report.
		/// </summary>
		/// <param name="scene">The scene.</param>
		/// <param name="designMember">The design member.</param>
		/// <param name="tendon">The tendon.</param>
		/// <param name="project">The project.</param>
		/// <param name="presentationSettings">The presentation settings.</param>
		/// <param name="sceneType">The scenetype.</param>
		/// <param name="planeXY">if set to <c>true</c> [plane xy].</param>
		/// <param name="planeXZ">if set to <c>true</c> [plane xz].</param>
		internal static bool DrawTendonInReport(Scene2D scene, IDesignMember designMember, ITendon tendon
			, TendonDesignerProject project, UI.Services.Prestress.Settings.TendonDesignerPresentationSettings presentationSettings
			, TendonDesignerScene2DPresenters sceneType, bool planeXY = true, bool planeXZ = true)
		{
			// Pretensioned groups get only a cross-section drawing and skip the profile path
			// below.
			if (tendon is IPretensionedTendonGroup pretensionedTendonGroup)
			{
				return DrawPreTendonsGroupInReport(scene, designMember, tendon, project, presentationSettings, sceneType);
			}

			// Both scales start at 1 and are passed by ref to UncoiledViewReport. It gets a
			// throwaway scene, so only the updated scales are kept from that call.
			var localScaleY = 1; // scale in xy
			var localScaleZ = 1;   // scale in xz
			UncoiledViewReport(new Scene2D(), designMember, project, presentationSettings, ref localScaleY, ref localScaleZ);

			// A default Matrix is the identity, so tendon coordinates reach the scenes unchanged
			// apart from offsets added later.
			var matrix = new Matrix();
			// The presentation settings are built again for each plane because they depend on that
			// plane's scale.
			var tp = GetTendonPresentationSettings(presentationSettings, sceneType, localScaleZ);
			TendonDetailedScenes sceneXz = null;
			TendonDetailedScenes sceneXy = null;

			// Both planes are always drawn. The planeXY and planeXZ flags only decide which
			// results are labelled and placed in the grid.
			sceneXz = DrawTendonShape(designMember, localScaleZ, matrix, Projection2D.XZ, tendon, tp);
			tp = GetTendonPresentationSettings(presentationSettings, sceneType, localScaleY);
			sceneXy = DrawTendonShape(designMember, localScaleY, matrix, Projection2D.XY, tendon, tp);

			// numScenes adds up the lines of each accepted plane and becomes the column count of
			// the grid. For example, 3 lines in XY and 4 in XZ give a 2 × 7 grid.
			int numScenes = 0;
			if (planeXY && sceneXy != null && sceneXy.TendonShape != null)
			{
				#region add PlaneXY Label
				string planeText = Properties.Resources.Plane + " XY";
				Scene2D tendonNameScene11 = new Scene2D();
				// The plane caption is placed at the origin of its own scene, so the grid decides
				// where it ends up.
				tendonNameScene11.AddText(planeText, -0.0035, new Point(), 0, Scene2D.TextAlign.Bottom, null, null);
				sceneXy.TendonName = tendonNameScene11;
				#endregion
				// The member centre line is drawn into the tendon shape scene, so it appears under
				// the profile of the same plane.
				DrawMember1DAxis(sceneXy.TendonShape, designMember, project, Projection2D.XY, matrix, Pen: presentationSettings.Beam.PenCentreLine);
				numScenes += sceneXy.GetNumSceneLines();
			}
			if (planeXZ && sceneXz != null && sceneXz.TendonShape != null)
			{
				#region add PlaneXZ Label
				string planeText = Properties.Resources.Plane + " XZ";
				Scene2D tendonNameScene12 = new Scene2D();
				tendonNameScene12.AddText(planeText, -0.0035, new Point(), 0, Scene2D.TextAlign.Bottom, null, null);
				sceneXz.TendonName = tendonNameScene12;
				#endregion
				DrawMember1DAxis(sceneXz.TendonShape, designMember, project, Projection2D.XZ, matrix, Pen: presentationSettings.Beam.PenCentreLine);
				numScenes += sceneXz.GetNumSceneLines();
			}

			// The method returns false when neither plane gives any lines, so the caller can leave
			// the scene empty.
			if (numScenes < 1)
				return false;

			// XZ is added before XY, so the XZ cells come first. setToAllScene2DIndex carries the
			// next free index from one call to the next.
			var scenesTendonShape2 = new Scene2D[2, numScenes];
			var setToAllScene2DIndex = 0;

			if (planeXZ && sceneXz != null && sceneXz.TendonShape != null)
			{
				AddDetailedScenesToAll(sceneXz, scenesTendonShape2, ref setToAllScene2DIndex);
			}
			if (planeXY && sceneXy != null && sceneXy.TendonShape != null)
			{
				AddDetailedScenesToAll(sceneXy, scenesTendonShape2, ref setToAllScene2DIndex);
			}

			double offset = -0.001;
			scene.AddBlockInsertGrid(scenesTendonShape2, 0, new Point(), offset);

			return true;
		}

		/// <summary>
		/// Only the Crosssection scene type is drawn for pretensioned groups; any other type
		/// returns false and draws nothing.
		/// </summary>
		internal static bool DrawPreTendonsGroupInReport(Scene2D scene, IDesignMember designMember, ITendon tendon
		, TendonDesignerProject project, UI.Services.Prestress.Settings.TendonDesignerPresentationSettings presentationSettings
		, TendonDesignerScene2DPresenters sceneType)
		{
			if (sceneType != TendonDesignerScene2DPresenters.Crosssection)
				return false;

			ICrossSection actualCss = null;

			CrossSectionPresenterSetup cssSetup = new CrossSectionPresenterSetup();
			// When a first member and element exist, the cross-section defaults to that element's
			// begin section, and the LCS rotation comes from its presentation attribute.
			ITendonReferenceGeometryMember1D referenceGeometryMember = tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D;
			if (referenceGeometryMember != null && referenceGeometryMember.ListMember != null)
			{
				IMember1D member1D = referenceGeometryMember.ListMember.FirstOrDefault();
				if (member1D != null)
				{
					IElement1D element1D = member1D.Elements1D.FirstOrDefault();
					if (element1D != null)
					{
						actualCss = element1D.CrossSectionBegin;
						var presentationAttr = (element1D as CI.DataModel.IMemberAttributes).GetAttribute<IPresentationAttribute>();
						if (presentationAttr != null)
							cssSetup.LcsRotation = presentationAttr.CssRotation;
					}
				}
			}

			// A pretensioned-group source geometry overrides that section with its
			// ActualCrossection, even if that is null, while the rotation still comes from the
			// element.
			var sourceGeometry = tendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase;
			if (sourceGeometry != null)
				actualCss = sourceGeometry.ActualCrossection;

			return DrawPretensionedTendonGroupInCss(scene, actualCss, tendon, cssSetup);
		}

		internal static bool DrawPretensionedTendonGroupInCss(Scene2D scene, ICrossSection actualCss, ITendon tendon
			, CrossSectionPresenterSetup cssSetup, bool drawDimLines = true, bool filterVertexesLabel = true)
		{
			// A missing section or tendon returns false before any drawing starts.
			if (actualCss == null || tendon == null)
				return false;

			bool drawEdgeLabel = true;
			bool locdimlines = drawDimLines;

			// In-line groups label the section vertexes instead of its component edges, and always
			// draw dimension labels on the section. The tendon dimension lines further down still
			// follow drawDimLines.
			if (tendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupInLine)
			{
				drawEdgeLabel = false;
				locdimlines = true;
			}

			// GetPositionsInCss is called later without a null check, so the source geometry must
			// be a pretensioned group base.
			ITendonSourceGeometryPretensionedGroupBase tendonSource = tendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase;
			Scene2D sceneCssWithTendon = new Scene2D();
			// The circle diameter has a floor of 0.001, so tendons with zero or tiny diameter
			// still show.
			double diameter = tendon != null ? Math.Max(0.001, tendon.Diameter) : 0.001;
			CrossSectionPresenter.PresentCrossSectionInDlg(actualCss, sceneCssWithTendon, cssSetup, planeXZ: false, drawLabelDim: locdimlines);

			if (drawEdgeLabel)
				CrossSectionPresenter.LabelComponentEdges(actualCss, cssSetup, sceneCssWithTendon);
			else
			{
				double txtHeightDim = -0.004;
				ReinfSectionPresenter.SetupPresenter rst = new ReinfSectionPresenter.SetupPresenter();
				rst.LableConcretePointsInReinfSection = DepictConcretePoint.DepictEdges;
				rst.CssPresenterSetup.FilterVertexesLabel = filterVertexesLabel;

				ReinfSectionBaseObjectPresenter.LabelCssVertexes(actualCss, sceneCssWithTendon, txtHeightDim, cssSetup.LcsRotation, rst);
			}

			IList<Point> positionInCss = tendonSource.GetPositionsInCss(out var groupIndexes);
			var clrTendon = Colors.DarkBlue;
			var penTendon = new Scene2D.Pen(clrTendon, 0);
			var brsTendon = new Scene2D.Brush(clrTendon);
			var sceneTendon = new Scene2D();
			if (positionInCss != null && positionInCss.Count > 0)
			{
				foreach (var point in positionInCss)
					sceneTendon.AddCircle(point, diameter / 2.0, penTendon, brsTendon);
			}
			// The tendon circles are inserted as one block at scale 1, rotated by the LCS rotation
			// converted from radians to degrees, so they turn together with the section.
			sceneCssWithTendon.AddBlockInsert(sceneTendon, 1, cssSetup.LcsRotation * UsefulFunctions.RadToDeg);

			Scene2D sceneDimXY1 = null;
			Scene2D sceneDimXY2 = null;
			Scene2D sceneDimXZ1 = null;
			Scene2D sceneDimXZ2 = null;
			if (drawDimLines && positionInCss != null && positionInCss.Count > 0)
			{
				// The dimension domain is the first component's geometry, so the section needs at
				// least one component. It is passed as a rectangle shape.
				IRegion2D domain = actualCss.Components.Items.FirstOrDefault().Geometry;
				DimLinesSetting dimLineSet = new DimLinesSetting(DimLineBarsTypes.PlaneXZandXY);
				dimLineSet.DimLineStyle = DimLineBarsTypes.LinearAllBarsWith2Dims;

				var cssSetupDim = new CrossSectionPresenterSetup();
				double textHeightDim = -0.0035;
				cssSetupDim.DimensionSetup.FixedTextHeightForDimension = true;
				cssSetupDim.DimensionSetup.DimensionTextHeight = Math.Abs(textHeightDim);
				// The four dimension scenes come back through ref. They stay null when
				// drawDimLines is false or there are no tendon positions.
				ReinfSectionPresenter.DrawTendonDimensionLines(domain, ShapeType.Rectangle, sceneCssWithTendon, positionInCss,
							dimLineSet, cssSetupDim.DimensionSetup, cssSetup.LcsRotation,
							ref sceneDimXY1, ref sceneDimXY2, ref sceneDimXZ1, ref sceneDimXZ2);
			}

			// In the 3 × 3 grid the section sits in the centre, the XY dimension scenes in rows 0
			// and 2 of the middle column, and the XZ ones in the left and right cells of the
			// middle row. Null cells stay empty.
			Scene2D[,] scenesTendonShape2 = new Scene2D[3, 3];
			scenesTendonShape2[0, 1] = sceneDimXY1;
			scenesTendonShape2[1, 0] = sceneDimXZ2;
			scenesTendonShape2[1, 1] = sceneCssWithTendon;
			scenesTendonShape2[1, 2] = sceneDimXZ1;
			scenesTendonShape2[2, 1] = sceneDimXY2;

			// The spacing between grid cells comes from the cross-section presenter, so this
			// drawing lines up with other section drawings.
			double offset = CrossSectionPresenterStatica.BaseObjectPresenter.GetScenesDistance(); ;
			scene.AddBlockInsertGrid(scenesTendonShape2, 0.0, new Point(), offset);

			return true;
		}

		#endregion

		#endregion

		#region Ex_-_Tendon_Detail 

		/// <summary>
		/// Adds the tendon editation points that enables edit tendon points.
		/// </summary>
		/// <param name="scene">The scene.</param>
		/// <param name="matrix">The matrix transform the points in real coordinates to drawing coordinate system.</param>
		/// <param name="tendon">The tendon.</param>
		/// <param name="plane">The reference plane in which the points will be added.</param>
		/// <param name="settings">Settings</param>
		/// <param name="selPoint">The selected point.</param>
		/// <param name="labelEditPoint">if set to <c>true</c> [label edit point].</param>
		/// <param name="txtHeightDim">Height of the text dim.</param>
		/// <param name="tagObject">if set to <c>true</c> [tag object].</param>
		private static void DrawEditationPoint(Scene2D scene, Matrix matrix, ITendon tendon, Projection2D plane
			, TendonPresentationSettings settings, object selPoint
			, bool labelEditPoint, double txtHeightDim, bool tagObject)
		{
			// Only span and polygon source geometries get edit points; any other source type draws
			// nothing.
			if (tendon.Geometry.SourceGeometry is ITendonSourceGeometry2DSpans)
			{
				var selPointData = selPoint as TendonSourceGeometryPointDataViewModel;
				IList<ITendonSourceGeometrySpan> spansInPlane = GetTendonSpansInPlane(tendon, plane);

				int cntPoint = 0;

				foreach (var span in spansInPlane)
				{
					cntPoint += span.Curve.Segments.Count;
				}

				// Label numbers run on across all spans. A real point equal to one already
				// labelled gets no new label. For example, the points A, B, A get the labels 1 and
				// 2, and the second A is skipped. lastKey is always the current count.
				Dictionary<int, Point> iDLabelPoint = new Dictionary<int, Point>();

				// Dots are twice as large when tagged for interaction as they are in plain
				// drawings.
				double dotsize = tagObject ? settings.PenTendonActive.Thickness * 8 : settings.PenTendonActive.Thickness * 4;

				foreach (var span in spansInPlane)
				{
					// Each span gets its own tooltip panel, which is attached only when tagObject
					// is set.
					StackPanel panelHelp = new StackPanel();
					TextBlock txt = new TextBlock();
					txt.Text = Properties.Resources.EditTendonPointToolTip;
					panelHelp.Children.Add(txt);
					string locPathImages = "pack://application:,,,/GALVENO.PrestressUI;component/Images/";
					System.Windows.Controls.Image editPointImg = new System.Windows.Controls.Image();
					editPointImg.Source = new BitmapImage(new Uri(locPathImages + "EditTendonPointControl.png"));

					var points = span.RealPoints;
					var pointsObj = span.Points;
					for (int i = 0; i < points.Count; i++)
					{
						var realPoint = points[i];
						// The point that matches the selected point data is drawn red; all others
						// use the tendon point pen colour.
						var drawColor = selPointData != null && pointsObj[i] == selPointData.PointData
							? Colors.Red : settings.PenTendonPoint.Color;
						// When tagged, each dot carries a view model built from its point data, so
						// a hit on the dot can identify the point.
						scene.AddDot(matrix.Transform(realPoint), dotsize, drawColor
							, tagObject ? TendonSourceGeometrySpanPointViewModelBase.Create(pointsObj[i]) : null
							, tagObject ? panelHelp : null);

						if (labelEditPoint
							&& iDLabelPoint.Where(r => r.Value == realPoint).Count() == 0)
						{
							int lastKey = iDLabelPoint.Any() ? iDLabelPoint.OrderBy(r => r.Key).Last().Key : 0;
							iDLabelPoint.Add(lastKey + 1, realPoint);
							scene.AddText((lastKey + 1).ToString(), txtHeightDim, matrix.Transform(realPoint),
								0, Scene2D.TextAlign.BottomLeft, new Scene2D.FontPattern(pattColor: drawColor)
								, tagObject ? TendonSourceGeometrySpanPointViewModelBase.Create(pointsObj[i]) : null);
						}
					}

					// End points of segments that are not editable points are drawn as a black dot
					// with a white dot of 7/8 its size on top, which makes a ring. For example, a
					// size of 8 gives a white dot of 7. Duplicates are filtered with
					// IsNearlyEqualTo against both the editable points and the rings already
					// drawn.
					if (tagObject)
					{
						// A new panel is made so the rings show the "not editable" tooltip instead
						// of the edit tooltip.
						panelHelp = new StackPanel();
						txt = new TextBlock();
						txt.Text = Properties.Resources.NoEditedTendonPointToolTip;
						panelHelp.Children.Add(txt);
						//Add dots to the other points in the tendon (the points that can not be edited)
						List<Point> noEditPointCircle = new List<Point>();
						double dotsize2 = dotsize * 7 / 8;
						foreach (var segment in span.Curve.Segments)
						{
							if (span.RealPoints.Where(r => r.IsNearlyEqualTo(segment.EndPoint)).Count() == 0
								&& noEditPointCircle.Where(r => r.IsNearlyEqualTo(segment.EndPoint)).Count() == 0)
							{
								noEditPointCircle.Add((Point)segment.EndPoint);
								scene.AddDot(matrix.Transform((Point)segment.EndPoint), dotsize, System.Windows.Media.Colors.Black
								, null, tagObject ? panelHelp : null);
								scene.AddDot(matrix.Transform((Point)segment.EndPoint), dotsize2, System.Windows.Media.Colors.White
								, null, tagObject ? panelHelp : null);
							}
						}
					}
				}
			}
			else if (tendon.Geometry.SourceGeometry is ITendonSourceGeometry2DPolygons)
			{

				ITendonSourceGeometry2DPolygons sourceGeom2DPolygon = tendon.Geometry.SourceGeometry as ITendonSourceGeometry2DPolygons;
				var selPointData = selPoint as TendonSourceGeometryPolygonPointViewModel;

				ITendonSourceGeometryPolygon polygonInXY = null;
				// Only the XY and XZ projections pick a polygon; any other projection leaves it
				// null and returns.
				switch (plane)
				{
					case Projection2D.XY:
						polygonInXY = sourceGeom2DPolygon.PolygonXY;
						break;
					case Projection2D.XZ:
						polygonInXY = sourceGeom2DPolygon.PolygonXZ;
						break;
				}

				if (polygonInXY == null)
					return;

				double dotsize = tagObject ? settings.PenTendonActive.Thickness * 8 : settings.PenTendonActive.Thickness * 4;

				StackPanel panelHelp = new StackPanel();
				var realPoints = polygonInXY.RealPoints.ToList();
				var points = polygonInXY.Points.ToList();
				// Unlike the span branch, labels here are simply index + 1 with no deduplication,
				// and the tag is the raw polygon point.
				for (int i = 0; i < realPoints.Count; i++)
				{
					var realPoint = realPoints[i];
					var drawColor = selPointData != null && points[i] == selPointData.Point
						? Colors.Red : settings.PenTendonPoint.Color;
					scene.AddDot(matrix.Transform(realPoint), dotsize, drawColor
						, tagObject ? points[i] : null
						, tagObject ? panelHelp : null);

					if (labelEditPoint)
					{
						int ind = i;
						scene.AddText((ind + 1).ToString(), txtHeightDim, matrix.Transform(realPoint),
							0, Scene2D.TextAlign.BottomLeft, new Scene2D.FontPattern(pattColor: drawColor)
							, tagObject ? points[i] : null);
					}
				}
			}
		}

		#endregion

		#region Ex_-_Display_Tendon

		/// <summary>
		/// Draws the stationing of tendon, draw detailed scenes of stattioning
		/// </summary>
		/// <param name="sceneTendon">The scene.</param>
		/// <param name="matrix">The matrix.</param>
		/// <param name="localScale">The local scale.</param>
		/// <param name="tendon">The tendon.</param>
		/// <param name="plane">The reference plane.</param>
		/// <param name="designMember">The design member.</param>
		/// <param name="boundBox">The bound box.</param>
		/// <param name="settings">The settings.</param>
		private static TendonDetailedScenes DrawStationingOfTendon(Scene2D sceneTendon, Matrix matrix
			, double localScale, ITendon tendon, Projection2D plane
			, IDesignMember designMember, Rect boundBox, TendonPresentationSettings settings, double txtHeightDim)
		{
			// ret collects separate scenes for stationing, dimension grids and curvature; members
			// that do not apply stay null.
			var ret = new TendonDetailedScenes();

			#region EvaluateLocalCoordinates
			// This is the same start-abscissa sum as in DrawTendonShape.
			double beamLenghtAbsissaThatTendonBegin = 0;

			var firstSrtmember = (tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault();
			foreach (var member in designMember.Members.OfType<IMember1D>())
			{
				if (member == firstSrtmember)
					break;

				beamLenghtAbsissaThatTendonBegin += member.Geometry.GetLength();
			}

			// Matrix is a struct, so setting OffsetX changes only this local copy. The offset
			// replaces any existing OffsetX, and only when the abscissa is non-zero within 1e-9.
			// Only the stationing routines use this shifted matrix; the dimension and curvature
			// routines get the original one.
			var localMatrix = matrix;
			if (!beamLenghtAbsissaThatTendonBegin.IsZero(1e-9))
				localMatrix.OffsetX = beamLenghtAbsissaThatTendonBegin;
			#endregion

			#region DataTendonStationing
			// Pretensioned groups are stationed only when they have drapes. Any other source type
			// leaves Stationing null, and then no label is made.
			if (settings.DrawTendonStationing)
			{
				if (tendon.Geometry.SourceGeometry is ITendonSourceGeometry2DSpans)
					ret.Stationing = DrawStationingOfTendonSpansGeometry(localMatrix, tendon, plane, boundBox,
						settings, txtHeightDim);
				else if (tendon.Geometry.SourceGeometry is ITendonSourceGeometry2DPolygons)
					ret.Stationing = DrawStationingOfTendonPolygonGeometry(localMatrix, tendon, plane, boundBox,
						settings, txtHeightDim);
				else if (tendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupBase)
				{
					var preGroup = tendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase;
					if (preGroup.Drapes != null && preGroup.Drapes.Drapes.Any())
					{
						ret.Stationing = DrawStationingOfTendonPretensionedGroupDrapedGeometry(localMatrix, tendon, plane, boundBox,
						settings, txtHeightDim);
					}
				}

				if (ret.Stationing != null)
				{
					string text = Properties.Resources.Stationing;
					text += "\n" + Properties.Resources.TendonPoints;

					ret.StationingLabel = new Scene2D();
					ret.StationingLabel.AddText(text, txtHeightDim, new Point(), 0, Scene2D.TextAlign.RightCenter);
				}
			}

			#endregion

			#region DataTendonDimensions
			double beamLong = GetBeamLength(designMember);
			if (settings.TendonPointsDimType == TendonPointsDimType.HorizontalGinStations)
			{
				// A grid distance within 1e-3 of zero falls back to 1.0.
				double dim15 = settings.TendonDimGridDistX.IsZero(1e-3) ? 1.0 : settings.TendonDimGridDistX;
				ret.DimGridXStationing = DrawTendonPointsDimLine(designMember.Members.OfType<IMember1D>(), tendon, plane, beamLong,
					dim15, settings.TendonDimPositionXFrom, txtHeightDim);

				TendonOnXBeamDistRelatedTo onXBeamRelatedTo = settings.TendonVerticalPositionRelatedTo;

				double barDiameter = settings.GridBarDiameter;

				Scene2D labelFromSc = null;
				// The label for the reference position comes back through labelFromSc and is
				// stored next to the positions scene.
				ret.DimGridXPositionsYZ = DrawTendonPointsYPosition(sceneTendon, matrix, localScale,
					tendon, designMember, plane, dim15, settings.TendonDimPositionXFrom,
					settings.TendonDimGridXVertDist, txtHeightDim, onXBeamRelatedTo, barDiameter, out labelFromSc);
				ret.DimGridXPositionsYZLabelFrom = labelFromSc;
			}
			else if (settings.TendonPointsDimType == TendonPointsDimType.VerticalYZGrid)
			{
				Scene2D labelLvl;
				ret.DimGridYZStationing = DrawTendonPointsVerticalGrig(designMember.Members.OfType<IMember1D>(), sceneTendon, matrix
					, localScale, tendon, designMember, plane, settings, beamLong, txtHeightDim, out labelLvl);
				ret.DimGridYZLabelLevels = labelLvl;
				if (ret.DimGridYZStationing != null)
				{
					string text = Properties.Resources.Stationing;
					text += "\n" + Properties.Resources.Intersections;
					text += "\n" + Properties.Resources.Grid;
					// Any plane other than XY is captioned as grid Z.
					text += plane == Projection2D.XY ? " Y" : " Z";

					ret.DimGridYZStationingLabel = new Scene2D();
					ret.DimGridYZStationingLabel.AddText(text, txtHeightDim, new Point(), 0, Scene2D.TextAlign.RightCenter);
				}
			}
			#endregion

			#region DataCurvature

			// The curvature label scene is built only when LabelSegmentCurvature is set.
			ret.SegmentCurvatureLabel = settings.LabelSegmentCurvature
				? LabelTendonCurve(designMember.Members.OfType<IMember1D>(), tendon, plane, sceneTendon, matrix,
				localScale, txtHeightDim) : null;
			#endregion

			return ret;
		}

		/// <summary>
		/// Draws the stationing of tendon spans.
		/// </summary>
		/// <param name="matrix">The matrix.</param>
		/// <param name="tendon">The tendon.</param>
		/// <param name="plane">The plane.</param>
		/// <param name="boundBox">The bound box.</param>
		/// <param name="settings">The settings.</param>
		private static Scene2D DrawStationingOfTendonSpansGeometry(Matrix matrix, ITendon tendon,
			Projection2D plane, Rect boundBox, TendonPresentationSettings settings, double txtHeightDim)
		{
			var visBound = settings.DimensionHorizontalPosition;
			IList<ITendonSourceGeometrySpan> spansInPlane = GetTendonSpansInPlane(tendon, plane);
			IPolyLine3D sourceCurve = tendon.Geometry.SourceGeometry.SourceCurve;


			// There is one station per segment end across all spans, plus one for the start when
			// the smallest span start X is above 0 by more than 1e-3. For example, spans with 3
			// and 2 segments that start at X = 0.5 give 6 stations.
			int cntPoints = 0;
			double? startAbscissa = null;
			foreach (var span in spansInPlane)
			{
				cntPoints += span.Curve.Segments.Count;
				startAbscissa = startAbscissa.HasValue ? Math.Min(startAbscissa.Value, span.Curve.StartPoint.X) : span.Curve.StartPoint.X;
			}
			cntPoints = startAbscissa.HasValue && startAbscissa.Value.IsGreater(0.0, 1e-3) ? cntPoints + 1 : cntPoints;

			Point[] ptsStation = new Point[cntPoints];
			int indexPtsStaion = 0;
			if (startAbscissa.HasValue && startAbscissa.Value.IsGreater(0.0, 1e-3))
			{
				// Only the X of each station is transformed by the matrix. Y is fixed at
				// boundBox.Top - 0.2 and is not transformed.
				Point ptp = matrix.Transform(new Point(startAbscissa.Value, 0));
				ptsStation[indexPtsStaion].X = ptp.X;
				ptsStation[indexPtsStaion].Y = boundBox.Top - 0.2;
				indexPtsStaion++;
			}
			foreach (var span in spansInPlane)
			{
				foreach (var seg in span.Curve.Segments)
				{
					Point ptp = matrix.Transform((Point)seg.EndPoint);
					ptsStation[indexPtsStaion].X = ptp.X;
					ptsStation[indexPtsStaion].Y = boundBox.Top - 0.2;
					indexPtsStaion++;
				}
			}

			// A scene is returned only when dimensions are enabled and the source curve has
			// segments; otherwise the stations are dropped and null is returned.
			if (settings.DrawDimensions && sourceCurve != null && sourceCurve.Count > 0)
			{
				Scene2D sceneDimStationing = new Scene2D();
				Point startp = matrix.Transform(GetPointInPlane(sourceCurve[0].StartPoint, plane));
				double offsetCloseText = 0.3;
				// The reference point is local x = 0 transformed by the same matrix as the
				// stations, so stations are measured from the shifted origin. Its text offset is
				// 0.3 × 0.75 = 0.225.
				sceneDimStationing.AddDimStationing(matrix.Transform(new Point(0, boundBox.Top - offsetCloseText))
					, 0, ptsStation, offsetCloseText * 0.75, txtHeightDim, Scene2D.DimAlign.BottomRight, settings.PattDimension);
				return sceneDimStationing;
			}

			return null;
		}
		#endregion

		#endregion
	}
}
