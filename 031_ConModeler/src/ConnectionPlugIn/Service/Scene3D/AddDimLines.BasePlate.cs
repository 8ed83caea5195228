/*
 * Builds the dimension lines of a column base by deriving a foundation block rectangle around the
 * base plate, then adding dimension-line view models for the plate, the block and the anchoring.
 * The base plate is picked from the given parts, and its outline, measured in its own LCS, fixes
 * both the plate chains and the block extents, which are widened by the block offsets. Which
 * chains are drawn depends on the plate size method, on whether any block offset exceeds a small
 * tolerance and on whether anchoring points exist. Each created line is added to the target data
 * model and also appended to the caller's cache list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ConModeler.ConnectionPlugIn;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections.Data;
using SyneLin.Presentation.Scene3D;
using ConModeler.ConnectionPlugIn.Service.Scene3D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		/// <summary>
		/// draws the dimension lines for basic part: foundation blok and base plate.
		/// </summary>
		private void DrawDimensionLinesBasePlate(IConnectionDataRepository arg, IDataModel target, IBasePlateParam bp,
			IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
		{
			// The column is only passed on to the anchoring point helpers.
			var column = bp.Column;
			IDataModel targetDataModel = target;
            // Sampled outline points of every given plate, used as collision points for the two
            // plate lines in the flange-based branch.
            List<IPoint3D> collisionPoints = new List<IPoint3D>();
			foreach (var plate in plates)
			{
				GeomOperation.ConvertPolylineToPointList(((IPlate)plate).Geometry.Outline, collisionPoints, false, 15);
			}

            // Without a base plate the method returns before building the block, so nothing is
            // added to the model or the cache.
            var basePlate = plates.FirstOrDefault(x => (x as IPlate).PartType == SyneLin.Connections.Model.ConnectionPartType.Baseplate);
            if (basePlate == null)
                return;
            var basePlateObj = basePlate as IPlate;

			double foundationBlokHeight = bp.FoundationBlockHeight;

			// Get plate thickness
			double plateThickness = 0;
			// Despite its name, this value is the mortar joint gap, taken only for grouted or
			// mortar bag contact; for any other contact it stays 0 and the block starts directly
			// under the plate.
			if (bp.BasePlateContact == BasePlateContactType.Grouted || bp.BasePlateContact == BasePlateContactType.MortarBag)
				plateThickness = bp.MortarJointThickness;

			// Copy of the base plate LCS, used to move outline points between local and global
			// coordinates.
			var matrix = new Matrix44(basePlateObj.LCS as Matrix44);
			// The foundation block is a local Plate that only supplies rectangle geometry and an
			// LCS for the chains; it is never added to the model.
			var foundationBlok = new Plate();
			foundationBlok.ResetGeometry(new Region3D());
			(foundationBlok.Geometry as Region3D).LCS = (basePlateObj.OriginalGeometry as Region3D).LCS;
			foundationBlok.LCS = basePlateObj.LCS;

			// Move down
			var moveVector = new Vector3D(0, 0, -0.5 * ((IWeldable)basePlateObj).Thickness - plateThickness);
			moveVector = matrix.TransformToGCS(moveVector);
			// Offset
			var foundationBlokOffset = DataHelper.ParseToOffset(bp.FoundationBlockOffset, 1, null);
			List<IPoint3D> blokGeometry = null;
			BoundingBox3D bblok = null;

			// Bounding box of the plate outline in plate LCS; an arc also adds its intermediate
			// point, so curved edges widen the box.
			var bb = new BoundingBox3D();
			foreach (ISegment3D seg in basePlateObj.OriginalGeometry.Outline.Segments)
			{
				// using plate LCS 
				bb.Inflate(matrix.TransformToLCS(seg.StartPoint));
				bb.Inflate(matrix.TransformToLCS(seg.EndPoint));

				if (seg is ArcSegment3D)
				{
					bb.Inflate(basePlateObj.LCS.TransformToLCS((seg as ArcSegment3D).IntermedPoint));
				}
			}

			// The corners lie on the plate plane (local z = 0). For example, a box X -100..100 and
			// Y -150..150 with left and right offsets of 50 and no top or bottom offset gives a
			// block X -150..150, Y -150..150.
			IPoint3D bottomLeft = matrix.TransformToGCS(new Point3D(bb.MinimumValue.X - foundationBlokOffset.Left, bb.MinimumValue.Y - foundationBlokOffset.Bottom, 0));
			IPoint3D bottomRight = matrix.TransformToGCS(new Point3D(bb.MaximumValue.X + foundationBlokOffset.Right, bb.MinimumValue.Y - foundationBlokOffset.Bottom, 0));
			IPoint3D topRight = matrix.TransformToGCS(new Point3D(bb.MaximumValue.X + foundationBlokOffset.Right, bb.MaximumValue.Y + foundationBlokOffset.Top, 0));
			IPoint3D topLeft = matrix.TransformToGCS(new Point3D(bb.MinimumValue.X - foundationBlokOffset.Left, bb.MaximumValue.Y + foundationBlokOffset.Top, 0));

			var contour = new PolyLine3D(new List<ISegment3D>
				{
					new LineSegment3D(bottomLeft, bottomRight),
					new LineSegment3D(bottomRight, topRight),
					new LineSegment3D(topRight, topLeft),
					new LineSegment3D(topLeft, bottomLeft)
				}
			);

			// The contour is assigned before the move, so the later Move shifts the whole
			// rectangle down.
			foundationBlok.Geometry.Outline = contour;

			GeomOperation.Move(foundationBlok.Geometry, moveVector);
			((IWeldable)foundationBlok).Thickness = foundationBlokHeight;
			blokGeometry = new List<IPoint3D>();
			// Points of the moved block, used as collision points for every block and anchoring
			// line below.
			GeomOperation.ConvertPolylineToPointList(foundationBlok.Geometry.Outline, blokGeometry, false, 15);
			// Block box in block LCS; its minimum and maximum are opposite rectangle corners and
			// serve as end points of all block chains, and its Z already includes the downward
			// shift.
			bblok = new BoundingBox3D();
			foreach (ISegment3D seg in foundationBlok.Geometry.Outline.Segments)
			{
				// using plate LCS 
				IPoint3D p1 = foundationBlok.LCS.TransformToLCS(seg.StartPoint);
				IPoint3D p2 = foundationBlok.LCS.TransformToLCS(seg.EndPoint);
				bblok.Inflate(p1);
				bblok.Inflate(p2);
			}

			// geometry for horizontal dimension line
			IList<IPoint3D> geometry = new List<IPoint3D>();

			// Flange-based sizing: the plate chain is measured along the first outline segment,
			// with the offsets taken inward from its ends.
			if (bp.PlateSizeMethod == PlateSizeMethodTypes.ColumnFlangeLength || bp.PlateSizeMethod == PlateSizeMethodTypes.FlangesLeftRight)
			{
				// Point OffsetLeft inward from the start of the first segment along local X; gcs2
				// is OffsetRight inward from its end.
				var moved = basePlateObj.LCS.TransformToLCS(basePlateObj.OriginalGeometry.Outline[0].StartPoint);
				moved.X += bp.OffsetLeft;
				var gcs = basePlateObj.LCS.TransformToGCS(moved);

				var moved2 = basePlateObj.LCS.TransformToLCS(basePlateObj.OriginalGeometry.Outline[0].EndPoint);
				moved2.X -= bp.OffsetRight;
				var gcs2 = basePlateObj.LCS.TransformToGCS(moved2);

				// left offset is created (is not same with offset right/top/bottom)
				if (foundationBlokOffset.Left > 0.001)
				{
					geometry.Add(foundationBlok.LCS.TransformToGCS(bblok.MinimumValue));
				}
				// The chain runs block minimum, segment start, both offset points, segment end,
				// then block maximum.
				geometry.Add(basePlateObj.OriginalGeometry.Outline[0].StartPoint);
				geometry.Add(gcs);
				geometry.Add(gcs2);
				geometry.Add(basePlateObj.OriginalGeometry.Outline[0].EndPoint);
				// right offset is created (is not same with offset right/top/bottom)
				if (foundationBlokOffset.Right > 0.001)
				{
					geometry.Add(foundationBlok.LCS.TransformToGCS(bblok.MaximumValue));
				}

				var polylines = new List<IList<IPoint3D>>();
				var boundary = GetProfileBoundary(basePlateObj, bp.OffsetLeft, bp.OffsetRight, bp.OffsetTop, bp.OffsetBottom);
				var anchoringPoints = GetDimensionLinePointsForAnchoring(false, basePlateObj, bp.PlateSizeMethod, bp.Fastening, column, boundary, true);

				// The anchoring chain is kept only with at least two points, since a single point
				// spans nothing.
				if (anchoringPoints.Count > 1)
				{
					polylines.Add(anchoringPoints);
				}

				polylines.Add(geometry);

				var dimLineVMHorizontal = new SyneLin.ConnectionPresenter.DimLineVM(polylines);

				// The horizontal line uses the plate LCS unchanged and the collision points of all
				// plates.
				dimLineVMHorizontal.LCS = basePlateObj.LCS;
				dimLineVMHorizontal.OppositeSide = true;
				dimLineVMHorizontal.CollisionPoints = collisionPoints;
				targetDataModel.AddDataElement(dimLineVMHorizontal);
				cache.Add(dimLineVMHorizontal);

				// The plate LCS is rotated a quarter turn about its own Z so the vertical line
				// measures along the plate's Y.
				var matrixForVerticalDL = new Matrix44(basePlateObj.LCS);
				matrixForVerticalDL.Rotate(Math.PI / 2, matrixForVerticalDL.AxisZ);

				// The start of the last segment and the start of the first segment bound the plate
				// in Y; the top offset is subtracted from one and the bottom offset is added to
				// the other.
				var mov = basePlateObj.LCS.TransformToLCS(basePlateObj.OriginalGeometry.Outline[basePlateObj.OriginalGeometry.Outline.Count - 1].StartPoint);
				mov.Y -= bp.OffsetTop;
				var gcs3 = basePlateObj.LCS.TransformToGCS(mov);

				var mov2 = basePlateObj.LCS.TransformToLCS(basePlateObj.OriginalGeometry.Outline[0].StartPoint);
				mov2.Y += bp.OffsetBottom;
				var gcs4 = basePlateObj.LCS.TransformToGCS(mov2);
				// create new geometry for vertical dimension line
				IList<IPoint3D> geometry2 = new List<IPoint3D>();
				// bottom offset is created
				if (foundationBlokOffset.Bottom > 0.001)
				{
					geometry2.Add(foundationBlok.LCS.TransformToGCS(bblok.MinimumValue));
				}
				geometry2.Add(basePlateObj.OriginalGeometry.Outline[basePlateObj.OriginalGeometry.Outline.Count - 1].StartPoint);
				geometry2.Add(gcs3);
				geometry2.Add(gcs4);
				geometry2.Add(basePlateObj.OriginalGeometry.Outline[0].StartPoint);
				// top offset is created
				if (foundationBlokOffset.Top > 0.001)
				{
					geometry2.Add(foundationBlok.LCS.TransformToGCS(bblok.MaximumValue));
				}

				var polylines2 = new List<IList<IPoint3D>>();
				// Same keep rule as the horizontal anchoring chain, but with the vertical flag
				// set.
				anchoringPoints = GetDimensionLinePointsForAnchoring(true, basePlateObj, bp.PlateSizeMethod, bp.Fastening, column, boundary, true);
				if (anchoringPoints.Count > 1)
				{
					polylines2.Add(anchoringPoints);
				}
				polylines2.Add(geometry2);

				var dimLineVM = new SyneLin.ConnectionPresenter.DimLineVM(polylines2);
				// Unlike the horizontal line in this branch, this line gets an explicit
				// DimensionPosition and OppositeSide false.
				dimLineVM.DimensionPosition = 0.08;
				dimLineVM.LCS = matrixForVerticalDL;

				dimLineVM.OppositeSide = false;
				dimLineVM.CollisionPoints = collisionPoints;
				targetDataModel.AddDataElement(dimLineVM);
				cache.Add(dimLineVM);

			}
			else
			{
				// For other sizing methods only the base plate's own outline serves as collision
				// points, sampled from Geometry while the box below uses OriginalGeometry.
				var basePlateGeometry = new List<IPoint3D>();
				GeomOperation.ConvertPolylineToPointList(basePlateObj.Geometry.Outline, basePlateGeometry, false, 15);
				BoundingBox3D bb2 = new BoundingBox3D();
				foreach (ISegment3D seg in basePlateObj.OriginalGeometry.Outline.Segments)
				{
					// using plate LCS 
					IPoint3D p1 = basePlateObj.LCS.TransformToLCS(seg.StartPoint);
					IPoint3D p2 = basePlateObj.LCS.TransformToLCS(seg.EndPoint);
					bb2.Inflate(p1);
					bb2.Inflate(p2);

					if (seg is ArcSegment3D)
					{
						bb2.Inflate(basePlateObj.LCS.TransformToLCS((seg as ArcSegment3D).IntermedPoint));
					}
				}

				IList<IPoint3D> holesPointsForDimLines = null;

				// Only the first opening is measured, and only from segment end points, so an arc
				// bulge of that opening does not widen bbHoles.
				if (basePlateObj.OriginalGeometry.Openings.Any())
				{
					var bbHoles = new BoundingBox3D();
					foreach (ISegment3D seg in basePlateObj.OriginalGeometry.Openings.First().Segments)
					{
						// using plate LCS 
						IPoint3D p1 = basePlateObj.LCS.TransformToLCS(seg.StartPoint);
						IPoint3D p2 = basePlateObj.LCS.TransformToLCS(seg.EndPoint);
						bbHoles.Inflate(p1);
						bbHoles.Inflate(p2);
					}

					// Holes outermost points -  are used as baseplate bounding box for dimension lines
					holesPointsForDimLines = new List<IPoint3D>();
					holesPointsForDimLines.Add(basePlateObj.LCS.TransformToGCS(bbHoles.MinimumValue));
					holesPointsForDimLines.Add(basePlateObj.LCS.TransformToGCS(bbHoles.MaximumValue));
				}

				// Gives block minimum, plate minimum, plate maximum and block maximum when both
				// left and right offsets exceed the tolerance.
				var geometry3 = new List<IPoint3D>();
				// left offset is created (is not same with offset right/top/bottom)
				if (foundationBlokOffset.Left > 0.001)
				{
					// foundation block bounding box for dimension lines
					geometry3.Add(foundationBlok.LCS.TransformToGCS(bblok.MinimumValue));
				}
				// baseplate bounding box for dimension lines
				geometry3.Add(basePlateObj.LCS.TransformToGCS(bb2.MinimumValue));
				geometry3.Add(basePlateObj.LCS.TransformToGCS(bb2.MaximumValue));
				// right offset is created (is not same with offset right/top/bottom)
				if (foundationBlokOffset.Right > 0.001)
				{
					// foundation block bounding box for dimension lines
					geometry3.Add(foundationBlok.LCS.TransformToGCS(bblok.MaximumValue));
				}

				var matrixForBasePlateHorizontalDL = new Matrix44(basePlateObj.LCS);

				var polylines = new List<IList<IPoint3D>>();
				IList<IPoint3D> anchoringDLPoints = GetDimensionLinePointsForAnchoring(false, basePlateObj, bp.PlateSizeMethod, bp.Fastening, column, true);
				if (anchoringDLPoints.Count > 1)
				{
					polylines.Add(anchoringDLPoints);
				}
				if (holesPointsForDimLines != null)
				{
					polylines.Add(holesPointsForDimLines);
				}
				polylines.Add(geometry3);

				var dimLineVMHorizontal = new SyneLin.ConnectionPresenter.DimLineVM(polylines);
				dimLineVMHorizontal.DimensionPosition = 0.08;
				dimLineVMHorizontal.LCS = matrixForBasePlateHorizontalDL;

				dimLineVMHorizontal.OppositeSide = true;
				dimLineVMHorizontal.CollisionPoints = basePlateGeometry;
				targetDataModel.AddDataElement(dimLineVMHorizontal);
				cache.Add(dimLineVMHorizontal);

				// The vertical line reuses geometry3 and the hole points unchanged; only its LCS,
				// built from the plate Y and X axes, differs from the horizontal line.
				var matrixForVerticalDL = new Matrix44(basePlateObj.LCS.AxisY, basePlateObj.LCS.AxisX);

				var polylines2 = new List<IList<IPoint3D>>();
				anchoringDLPoints = GetDimensionLinePointsForAnchoring(true, basePlateObj, bp.PlateSizeMethod, bp.Fastening, column, true);
				if (anchoringDLPoints.Count > 1)
				{
					polylines2.Add(anchoringDLPoints);
				}
				if (holesPointsForDimLines != null)
				{
					polylines2.Add(holesPointsForDimLines);
				}
				polylines2.Add(geometry3);

				var dimLineVM = new SyneLin.ConnectionPresenter.DimLineVM(polylines2);
				dimLineVM.DimensionPosition = 0.08;
				dimLineVM.LCS = matrixForVerticalDL;

				dimLineVM.OppositeSide = true;
				dimLineVM.CollisionPoints = basePlateGeometry;
				targetDataModel.AddDataElement(dimLineVM);
				cache.Add(dimLineVM);
			}

			// Add foundation block dimensional lines 
			if (foundationBlokOffset.Left > 0.001 || foundationBlokOffset.Right > 0.001 || foundationBlokOffset.Top > 0.001 || foundationBlokOffset.Bottom > 0.001)
			{
				// Vertical dimension lines bounding box
				IList<IPoint3D> geometry4 = new List<IPoint3D>();
				// The height chain runs from the block minimum down by FoundationBlockHeight along
				// local Z; for example, a minimum z of -40 with a height of 600 ends at -640.
				geometry4.Add(foundationBlok.LCS.TransformToGCS(bblok.MinimumValue));
				geometry4.Add(foundationBlok.LCS.TransformToGCS(new Point3D(bblok.MinimumValue.X, bblok.MinimumValue.Y, bblok.MinimumValue.Z - bp.FoundationBlockHeight)));
				// Built from the block's Z and X axes for this height line.
				var matrixForFoundationBlokVerticalDL = new Matrix44(
						foundationBlok.LCS.AxisZ,
						foundationBlok.LCS.AxisX);

				var polylines = new List<IList<IPoint3D>>();
				polylines.Add(geometry4);

				var dimLineVM = new SyneLin.ConnectionPresenter.DimLineVM(polylines);
				dimLineVM.DimensionPosition = 0.08;
				dimLineVM.LCS = matrixForFoundationBlokVerticalDL;

				dimLineVM.OppositeSide = true;
				dimLineVM.CollisionPoints = blokGeometry;
				targetDataModel.AddDataElement(dimLineVM);
				cache.Add(dimLineVM);

				var boundary = GetProfileBoundary(basePlateObj, bp.OffsetLeft, bp.OffsetRight, bp.OffsetTop, bp.OffsetBottom);
				// Anchoring points are requested again with the last flag false, unlike the calls
				// in the plate branches.
				var anchoringPoints = GetDimensionLinePointsForAnchoring(false, basePlateObj, bp.PlateSizeMethod, bp.Fastening, column, boundary, false);

				// For anchoring in X direction
				if (anchoringPoints.Any())
				{
					// Bounding box starting point
					IList<IPoint3D> geometry5_1 = new List<IPoint3D>();
					geometry5_1.Add(foundationBlok.LCS.TransformToGCS(bblok.MinimumValue));

					foreach (var point in anchoringPoints)
					{
						geometry5_1.Add(point);
					}

					// Bounding box ending point
					geometry5_1.Add(foundationBlok.LCS.TransformToGCS(bblok.MaximumValue));

					var polylines5_1 = new List<IList<IPoint3D>>();
					polylines5_1.Add(geometry5_1);
					var dimLineVM_2 = new SyneLin.ConnectionPresenter.DimLineVM(polylines5_1);

					dimLineVM_2.DimensionPosition = 0.08;
					dimLineVM_2.LCS = basePlateObj.LCS;
					dimLineVM_2.OppositeSide = false;
					dimLineVM_2.CollisionPoints = blokGeometry;
					targetDataModel.AddDataElement(dimLineVM_2);
					cache.Add(dimLineVM_2);
				}

				var anchoringPointsVertical = GetDimensionLinePointsForAnchoring(true, basePlateObj, bp.PlateSizeMethod, bp.Fastening, column, boundary, false);

				// For anchoring in Y direction
				if (anchoringPointsVertical.Any())
				{
					// The Y-direction line uses the negated plate Y axis with the plate X axis.
					var matrixForVerticalDL2 = new Matrix44(-basePlateObj.LCS.AxisY, basePlateObj.LCS.AxisX);

					// Bounding box starting point
					IList<IPoint3D> geometry5_2 = new List<IPoint3D>();
					geometry5_2.Add(foundationBlok.LCS.TransformToGCS(bblok.MinimumValue));

					foreach (var point in anchoringPointsVertical)
					{
						geometry5_2.Add(point);
					}

					// Bounding box ending point
					geometry5_2.Add(foundationBlok.LCS.TransformToGCS(bblok.MaximumValue));

					var polylines5_2 = new List<IList<IPoint3D>>();
					polylines5_2.Add(geometry5_2);
					var dimLineVM_2 = new SyneLin.ConnectionPresenter.DimLineVM(polylines5_2);

					dimLineVM_2.DimensionPosition = 0.08;
					dimLineVM_2.LCS = matrixForVerticalDL2;
					dimLineVM_2.OppositeSide = false;
					dimLineVM_2.CollisionPoints = blokGeometry;
					targetDataModel.AddDataElement(dimLineVM_2);
					cache.Add(dimLineVM_2);
				}
			}

			// Add Anchoring dimensional lines
			var boundaryAnchoring = GetProfileBoundary(basePlateObj, bp.OffsetLeft, bp.OffsetRight, bp.OffsetTop, bp.OffsetBottom);
			List<IPoint3D> anchoringPoints2 = GetDimensionLinePointsForAnchoring(false, basePlateObj, bp.PlateSizeMethod, bp.Fastening, column, boundaryAnchoring, false);
			IList<IPoint3D> anchoringPointsVertical2 = GetDimensionLinePointsForAnchoring(true, basePlateObj, bp.PlateSizeMethod, bp.Fastening, column, boundaryAnchoring, false);

			var newMatrix = new Matrix44(
						foundationBlok.LCS.AxisZ,
						foundationBlok.LCS.AxisX);
			// Drawn when either direction has anchoring points; the chain runs from the block
			// minimum down by AnchorLength along local Z, so a minimum z of -40 with an anchor
			// length of 300 ends at -340.
			if (anchoringPoints2.Any() || anchoringPointsVertical2.Any())
			{
				IList<IPoint3D> geometry6 = new List<IPoint3D>();
				geometry6.Add(foundationBlok.LCS.TransformToGCS(bblok.MinimumValue));
				geometry6.Add(foundationBlok.LCS.TransformToGCS(new Point3D(bblok.MinimumValue.X, bblok.MinimumValue.Y, bblok.MinimumValue.Z - bp.Fastening.AnchorLength)));
				// Add dimensional line
				var polylines = new List<IList<IPoint3D>>();
				polylines.Add(geometry6);

				var dimLineVM = new SyneLin.ConnectionPresenter.DimLineVM(polylines);
				dimLineVM.DimensionPosition = 0.08;
				dimLineVM.LCS = newMatrix;

				dimLineVM.OppositeSide = false;
				dimLineVM.CollisionPoints = blokGeometry;
				// As with every line here, it goes to the target model first and then to the
				// cache.
				targetDataModel.AddDataElement(dimLineVM);
				cache.Add(dimLineVM);
			}
		}
	}
}
