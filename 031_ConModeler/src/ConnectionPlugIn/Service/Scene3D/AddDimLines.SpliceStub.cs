/*
 * Builds dimension-line view models for splices, end plates on flanges and beam stubs, and adds
 * each one both to the target data model and to the caller's cache list. Each method picks a
 * reference plate and reads corner points from its original outline. It shifts copies of those
 * points in the plate's local frame by offsets from the parameter object, then maps them back to
 * global coordinates as tick points. A DimLineVM receives a list of point chains, with any
 * fastener chain placed before the plate chain. Plate outline points are passed as collision
 * points, and the vertical dimensions use a rotated or axis-swapped frame.
 */
using GALVENO;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		/// <summary>
		/// Draws a horizontal and a vertical dimension on the web plate of a splice, but only when
		/// a web plate exists and the splice is connected to Member2.
		/// </summary>
		private void DrawDimensionLinesForSplice(IConnectionDataRepository arg, IDataModel target, ISpliceParam splice, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache)
		{
			// The web plate is the reference for every point and frame below, so without it
			// nothing is drawn.
			IPlate webPlate = plates.FirstOrDefault((IConnectionPart x) => x is IPlate && (x as IPlate).PartType == ConnectionPartType.Web) as IPlate;
			if (webPlate == null)
			{
				return;
			}
			IDataModel dataModel = target;
			// Collision points gather the outlines of every passed part, not just the web plate;
			// each part is cast to IPlate here.
			List<IPoint3D> collisionPoints = new List<IPoint3D>();
			foreach (IConnectionPart part in plates)
			{
				GeomOperation.ConvertPolylineToPointList(((IPlate)part).Geometry.Outline, collisionPoints);
			}
			// Only a grid whose local Z axis matches the splice's Z axis is used; with no match,
			// the bolt chains below are skipped and only plate dimensions are drawn.
			IFastenerGrid fastenerGrid = model.GetConnectorGridsConnectingThePlate(webPlate)?.FirstOrDefault((IFastenerGrid x) => x.LCS.AxisZ == splice.LCS.AxisZ);
			// A fastening whose unique type is NotSupported is treated as an offset layout, which
			// switches to the B1/B2 and Offset1/Offset2 ticks and to the anchoring-around-point
			// bolt chain.
			bool offsetLayout = splice.Fastening.UniqueType == UniqueType.NotSupported;
			List<IPoint3D> horizontalLine = new List<IPoint3D>();
			List<IPoint3D> verticalLine = new List<IPoint3D>();
			List<IList<IPoint3D>> horizontalChains = new List<IList<IPoint3D>>();
			List<IList<IPoint3D>> verticalChains = new List<IList<IPoint3D>>();
			// This check comes after the collision points have been gathered, so those points are
			// discarded when the splice is not on Member2.
			if (splice.ConnectedTo != ConnectedToType.Member2)
			{
				return;
			}
			// The first outline segment gives the plate's bottom edge; its start point is reused
			// below as the bottom corner of the vertical dimension.
			IPoint3D edgeStart = webPlate.OriginalGeometry.Outline[0].StartPoint;
			IPoint3D edgeEnd = webPlate.OriginalGeometry.Outline[0].EndPoint;
			IPoint3D localEdgeStart = webPlate.LCS.TransformToLCS(edgeStart);
			IPoint3D localEdgeEnd = webPlate.LCS.TransformToLCS(edgeEnd);
			horizontalLine.Add(edgeStart);
			horizontalLine.Add(edgeEnd);
			// B1 is measured inward from the edge start and B2 inward from the edge end, both
			// along local X. The local edge points are modified in place here.
			if (offsetLayout || splice.ConnectionType == ConnectionType.BetweenBothSides)
			{
				localEdgeStart.X += splice.B1;
				IPoint3D b1Tick = webPlate.LCS.TransformToGCS(localEdgeStart);
				localEdgeEnd.X -= splice.B2;
				IPoint3D b2Tick = webPlate.LCS.TransformToGCS(localEdgeEnd);
				horizontalLine.Add(b1Tick);
				horizontalLine.Add(b2Tick);
			}
			// Bolt chains are added only for beam splices that have a matching fastener grid.
			if (splice.ConnectionType == ConnectionType.Beam && fastenerGrid != null)
			{
				IList<IPoint3D> horizontalBoltChain;
				if (!offsetLayout)
				{
					// The chain from the grid is closed with the edge start, so the first bolt
					// distance is measured from the plate edge.
					horizontalBoltChain = GetDimensionLinePointsFromBegin(arg: false, fastenerGrid.LCS, splice.Fastening).ToList();
					horizontalBoltChain.Add(edgeStart);
					double gap = splice.Gap;
					// The B1/B2 block cannot have run in this branch, because it needs an offset
					// layout or BetweenBothSides. The local edge points are therefore still the
					// raw edge ends. Example: an edge from X=0 to X=400, a box length of 400 and a
					// gap of 10 give ticks at 195 and 205, a 10-wide gap centred on the midpoint.
					if (!gap.IsZero())
					{
						BoundingBox3D boundingBox = webPlate.GetBoundingBox();
						localEdgeStart.X = localEdgeStart.X + boundingBox.Length * 0.5 - gap * 0.5;
						IPoint3D gapStartTick = webPlate.LCS.TransformToGCS(localEdgeStart);
						localEdgeEnd.X = localEdgeEnd.X - boundingBox.Length * 0.5 + gap * 0.5;
						IPoint3D gapEndTick = webPlate.LCS.TransformToGCS(localEdgeEnd);
						horizontalLine.Add(gapStartTick);
						horizontalLine.Add(gapEndTick);
					}
				}
				else
				{
					horizontalBoltChain = GetDimensionLinePointsForAnchoringAroundPoint(arg: false, fastenerGrid.LCS, splice.Fastening);
				}
				// A single point cannot form a dimension, so shorter chains are dropped.
				if (horizontalBoltChain.Count > 1)
				{
					horizontalChains.Add(horizontalBoltChain);
				}
			}
			// The plate line always goes last, after any bolt chain.
			horizontalChains.Add(horizontalLine);
			DimLineVM horizontalDimLine = new DimLineVM(horizontalChains);
			horizontalDimLine.LCS = webPlate.LCS;
			horizontalDimLine.OppositeSide = false;
			horizontalDimLine.CollisionPoints = collisionPoints;
			dataModel.AddDataElement(horizontalDimLine);
			cache.Add(horizontalDimLine);
			// The vertical dimension uses a copy of the plate frame turned a quarter turn about
			// its own Z axis, so the measuring direction becomes the plate's local Y.
			IMatrix44 matrix = new Matrix44(webPlate.LCS);
			matrix.Rotate(Math.PI / 2.0, matrix.AxisZ);
			// The last outline segment starts at the top corner above the bottom corner used for
			// the first segment.
			IPoint3D topCorner = webPlate.OriginalGeometry.Outline[webPlate.OriginalGeometry.Outline.Count - 1].StartPoint;
			IPoint3D bottomCorner = webPlate.OriginalGeometry.Outline[0].StartPoint;
			verticalLine.Add(topCorner);
			verticalLine.Add(bottomCorner);
			if (offsetLayout)
			{
				IPoint3D localTopCorner = webPlate.LCS.TransformToLCS(topCorner);
				// Offset2 is measured down from the top corner and Offset1 up from the bottom
				// corner.
				localTopCorner.Y -= splice.Offset2;
				IPoint3D offset2Tick = webPlate.LCS.TransformToGCS(localTopCorner);
				verticalLine.Add(offset2Tick);
				IPoint3D localBottomCorner = webPlate.LCS.TransformToLCS(bottomCorner);
				localBottomCorner.Y += splice.Offset1;
				IPoint3D offset1Tick = webPlate.LCS.TransformToGCS(localBottomCorner);
				verticalLine.Add(offset1Tick);
			}
			else
			{
				IPoint3D localTopCorner = webPlate.LCS.TransformToLCS(topCorner);
				// Without an offset layout, only the top-of-steel offset from the top corner is
				// ticked.
				localTopCorner.Y -= splice.TopOfSteelOffset;
				IPoint3D topOfSteelTick = webPlate.LCS.TransformToGCS(localTopCorner);
				verticalLine.Add(topOfSteelTick);
			}
			if (splice.ConnectionType == ConnectionType.Beam && fastenerGrid != null)
			{
				IList<IPoint3D> verticalBoltChain;
				if (!offsetLayout)
				{
					verticalBoltChain = GetDimensionLinePointsFromBegin(arg: true, fastenerGrid.LCS, splice.Fastening).ToList();
					// The bottom corner closes the vertical bolt chain, matching how the edge
					// start closes the horizontal one.
					verticalBoltChain.Add(bottomCorner);
				}
				else
				{
					verticalBoltChain = GetDimensionLinePointsForAnchoringAroundPoint(arg: true, fastenerGrid.LCS, splice.Fastening);
				}
				if (verticalBoltChain.Count > 1)
				{
					verticalChains.Add(verticalBoltChain);
				}
			}
			verticalChains.Add(verticalLine);
			DimLineVM verticalDimLine = new DimLineVM(verticalChains);
			// Only the vertical splice dimension sets a dimension position; the horizontal one
			// keeps the DimLineVM default.
			verticalDimLine.DimensionPosition = 0.08;
			verticalDimLine.LCS = matrix;
			verticalDimLine.OppositeSide = false;
			verticalDimLine.CollisionPoints = collisionPoints;
			dataModel.AddDataElement(verticalDimLine);
			cache.Add(verticalDimLine);
		}

		/// <summary>
		/// Draws dimensions for the middle end plate. When its size is measured from the back or
		/// centre of the column, it uses edge offsets; otherwise it uses the overall extent of the
		/// plate.
		/// </summary>
		private void DrawDimensionLinesForEndPlateOnFlanges(IConnectionDataRepository arg, IDataModel target, IEndPlateOnFlangesParam ep, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
		{
			// Member1 is the beam passed to the anchoring helper for both fastener chains.
			IConnectedBeam member = ep.Member1;
			IDataModel dataModel = target;
			List<IPoint3D> collisionPoints = new List<IPoint3D>();
			foreach (IConnectionPart part in plates)
			{
				GeomOperation.ConvertPolylineToPointList(((IPlate)part).Geometry.Outline, collisionPoints);
			}
			// Only the EndPlateMiddle part is dimensioned; without one, nothing is added, though
			// the collision points are still gathered.
			IConnectionPart connectionPart = plates.FirstOrDefault((IConnectionPart x) => (x as IPlate).PartType == ConnectionPartType.EndPlateMiddle);
			if (connectionPart == null)
			{
				return;
			}
			IPlate endPlate = connectionPart as IPlate;
			List<IPoint3D> horizontalLine = new List<IPoint3D>();
			// Each chain in this branch holds four points in order: a corner, the inward offset
			// tick, the opposite offset tick and the opposite corner. The result is three
			// segments: offset, inner width and offset.
			if (ep.PlateSizeMethod == PlateSizeMethodTypes.FromBackOfColumn || ep.PlateSizeMethod == PlateSizeMethodTypes.FromCentreOfColumn)
			{
				IPoint3D localStart = endPlate.LCS.TransformToLCS(endPlate.OriginalGeometry.Outline[0].StartPoint);
				localStart.X += ep.OffsetLeft;
				IPoint3D offsetLeftTick = endPlate.LCS.TransformToGCS(localStart);
				IPoint3D localEnd = endPlate.LCS.TransformToLCS(endPlate.OriginalGeometry.Outline[0].EndPoint);
				localEnd.X -= ep.OffsetRight;
				IPoint3D offsetRightTick = endPlate.LCS.TransformToGCS(localEnd);
				horizontalLine.Add(endPlate.OriginalGeometry.Outline[0].StartPoint);
				horizontalLine.Add(offsetLeftTick);
				horizontalLine.Add(offsetRightTick);
				horizontalLine.Add(endPlate.OriginalGeometry.Outline[0].EndPoint);
				IList<IList<IPoint3D>> horizontalChains = new List<IList<IPoint3D>>();
				IList<IPoint3D> dimensionLinePointsForAnchoring = GetDimensionLinePointsForAnchoring(arg: false, endPlate, ep.PlateSizeMethod, ep.Fastening, member, checkWebShifted: true);
				// The fastener chain is used only for beam connections, and only when it has at
				// least two points.
				if (ep.ConnectionType == ConnectionType.Beam && dimensionLinePointsForAnchoring.Count > 1)
				{
					horizontalChains.Add(dimensionLinePointsForAnchoring);
				}
				horizontalChains.Add(horizontalLine);
				DimLineVM horizontalDimLine = new DimLineVM(horizontalChains);
				horizontalDimLine.LCS = endPlate.LCS;
				horizontalDimLine.OppositeSide = false;
				horizontalDimLine.CollisionPoints = collisionPoints;
				dataModel.AddDataElement(horizontalDimLine);
				cache.Add(horizontalDimLine);
				IMatrix44 matrix = new Matrix44(endPlate.LCS);
				matrix.Rotate(Math.PI / 2.0, matrix.AxisZ);
				// The top corner is the start of the last outline segment, and the bottom corner
				// is the start of the first.
				IPoint3D localTopCorner = endPlate.LCS.TransformToLCS(endPlate.OriginalGeometry.Outline[endPlate.OriginalGeometry.Outline.Count - 1].StartPoint);
				localTopCorner.Y -= ep.OffsetTop;
				IPoint3D offsetTopTick = endPlate.LCS.TransformToGCS(localTopCorner);
				IPoint3D localBottomCorner = endPlate.LCS.TransformToLCS(endPlate.OriginalGeometry.Outline[0].StartPoint);
				localBottomCorner.Y += ep.OffsetBottom;
				IPoint3D offsetBottomTick = endPlate.LCS.TransformToGCS(localBottomCorner);
				IList<IPoint3D> verticalLine = new List<IPoint3D>();
				verticalLine.Add(endPlate.OriginalGeometry.Outline[endPlate.OriginalGeometry.Outline.Count - 1].StartPoint);
				verticalLine.Add(offsetTopTick);
				verticalLine.Add(offsetBottomTick);
				verticalLine.Add(endPlate.OriginalGeometry.Outline[0].StartPoint);
				IList<IList<IPoint3D>> verticalChains = new List<IList<IPoint3D>>();
				dimensionLinePointsForAnchoring = GetDimensionLinePointsForAnchoring(arg: true, endPlate, ep.PlateSizeMethod, ep.Fastening, member, checkWebShifted: true);
				if (ep.ConnectionType == ConnectionType.Beam && dimensionLinePointsForAnchoring.Count > 1)
				{
					verticalChains.Add(dimensionLinePointsForAnchoring);
				}
				verticalChains.Add(verticalLine);
				DimLineVM verticalDimLine = new DimLineVM(verticalChains);
				verticalDimLine.DimensionPosition = 0.08;
				verticalDimLine.LCS = matrix;
				verticalDimLine.OppositeSide = false;
				verticalDimLine.CollisionPoints = collisionPoints;
				dataModel.AddDataElement(verticalDimLine);
				cache.Add(verticalDimLine);
			}
			else
			{
				// Unlike the other branch, collisions here consider only this end plate's current
				// outline, not every passed part.
				List<IPoint3D> plateCollisionPoints = new List<IPoint3D>();
				GeomOperation.ConvertPolylineToPointList(endPlate.Geometry.Outline, plateCollisionPoints);
				BoundingBox3D boundingBox = new BoundingBox3D();
				// The box is inflated in plate-local coordinates, so its minimum and maximum are
				// opposite corners of the plate's axis-aligned extent in its own frame.
				foreach (ISegment3D segment in endPlate.OriginalGeometry.Outline.Segments)
				{
					IPoint3D segmentStart = endPlate.LCS.TransformToLCS(segment.StartPoint);
					IPoint3D segmentEnd = endPlate.LCS.TransformToLCS(segment.EndPoint);
					boundingBox.Inflate(segmentStart);
					boundingBox.Inflate(segmentEnd);
				}
				// The two corners, mapped back to global coordinates, form a single overall chain
				// that both the horizontal and the vertical dimension share.
				IList<IPoint3D> boxCorners = new List<IPoint3D>();
				boxCorners.Add(endPlate.LCS.TransformToGCS(boundingBox.MinimumValue));
				boxCorners.Add(endPlate.LCS.TransformToGCS(boundingBox.MaximumValue));
				IMatrix44 horizontalLCS = new Matrix44(endPlate.LCS);
				IList<IList<IPoint3D>> horizontalChains = new List<IList<IPoint3D>>();
				IList<IPoint3D> dimensionLinePointsForAnchoring = GetDimensionLinePointsForAnchoring(arg: false, endPlate, ep.PlateSizeMethod, ep.Fastening, member, checkWebShifted: true);
				if (ep.ConnectionType == ConnectionType.Beam && dimensionLinePointsForAnchoring.Count > 1)
				{
					horizontalChains.Add(dimensionLinePointsForAnchoring);
				}
				horizontalChains.Add(boxCorners);
				DimLineVM horizontalDimLine = new DimLineVM(horizontalChains);
				horizontalDimLine.DimensionPosition = 0.08;
				horizontalDimLine.LCS = horizontalLCS;
				// Both overall dimensions in this branch are placed on the opposite side, at
				// position 0.08.
				horizontalDimLine.OppositeSide = true;
				horizontalDimLine.CollisionPoints = plateCollisionPoints;
				dataModel.AddDataElement(horizontalDimLine);
				cache.Add(horizontalDimLine);
				// The vertical frame is built from the plate's Y and X axes in swapped order
				// rather than by rotating a copy.
				IMatrix44 verticalLCS = new Matrix44(endPlate.LCS.AxisY, endPlate.LCS.AxisX);
				IList<IList<IPoint3D>> verticalChains = new List<IList<IPoint3D>>();
				dimensionLinePointsForAnchoring = GetDimensionLinePointsForAnchoring(arg: true, endPlate, ep.PlateSizeMethod, ep.Fastening, member, checkWebShifted: true);
				if (ep.ConnectionType == ConnectionType.Beam && dimensionLinePointsForAnchoring.Count > 1)
				{
					verticalChains.Add(dimensionLinePointsForAnchoring);
				}
				verticalChains.Add(boxCorners);
				DimLineVM verticalDimLine = new DimLineVM(verticalChains);
				verticalDimLine.DimensionPosition = 0.08;
				verticalDimLine.LCS = verticalLCS;
				verticalDimLine.OppositeSide = true;
				verticalDimLine.CollisionPoints = plateCollisionPoints;
				dataModel.AddDataElement(verticalDimLine);
				cache.Add(verticalDimLine);
			}
		}

		/// <summary>
		/// Draws the distance from Member1's connection point to where the stub sits along that
		/// member, then hands the stub's plate-to-plate parameters to the end plate dimension
		/// drawing.
		/// </summary>
		private void DrawDimensionLinesForStub(IConnectionDataRepository arg, IDataModel target, IBeamSegmentStubParam stub, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache)
		{
			List<IPoint3D> collisionPoints = new List<IPoint3D>();
			// Each part is cast to IPlate by the foreach, but only beam stub outlines count as
			// collision points.
			foreach (IPlate plate in plates)
			{
				if (plate.PartType == ConnectionPartType.BeamStub)
				{
					GeomOperation.ConvertPolylineToPointList(plate.Geometry.Outline, collisionPoints);
				}
			}
			IPoint3D localPosition = (stub.Plate2Plate.Member1 as ICompoundConnectionPart).LCS.TransformToLCS(stub.Plate2Plate.Member1.ConnectionPoint);
			// When the member connects at reference-line position 1.0, the offset is taken toward
			// negative local X; otherwise it is taken toward positive X. Example: a position of
			// 1.0 and PositionOnMember1 of 300 move the local X of the connection point by -300.
			double direction = ((stub.Plate2Plate.Member1.PositionOnRefLine == 1.0) ? (-1.0) : 1.0);
			localPosition.X += direction * stub.Plate2Plate.PositionOnMember1;
			IPoint3D stubPosition = (stub.Plate2Plate.Member1 as ICompoundConnectionPart).LCS.TransformToGCS(localPosition);
			List<IList<IPoint3D>> chains = new List<IList<IPoint3D>>();
			List<IPoint3D> positionLine = new List<IPoint3D>
			{
				stub.Plate2Plate.Member1.ConnectionPoint,
				stubPosition
			};
			chains.Add(positionLine);
			DimLineVM dimLineVM = new DimLineVM(chains);
			// The frame uses the member's X axis as the measuring direction and its Z axis as the
			// second axis.
			dimLineVM.LCS = new Matrix44((stub.Plate2Plate.Member1 as ICompoundConnectionPart).LCS.AxisX, (stub.Plate2Plate.Member1 as ICompoundConnectionPart).LCS.AxisZ);
			dimLineVM.OppositeSide = true;
			dimLineVM.CollisionPoints = collisionPoints;
			target.AddDataElement(dimLineVM);
			cache.Add(dimLineVM);
			// This runs after the position dimension has been added, so the cache holds the stub's
			// own line before the end plate lines.
			DrawDimensionLinesForEndPlate(arg, target, stub.Plate2Plate, stub.OperationId, plates, model, cache);
		}
	}
}
