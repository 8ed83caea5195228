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
		private void DrawDimensionLinesForSplice(IConnectionDataRepository arg, IDataModel target, ISpliceParam splice, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache)
		{
			// Splices with no web plate draw nothing and leave the cache untouched.
			IPlate plate = plates.FirstOrDefault((IConnectionPart x) => x is IPlate && (x as IPlate).PartType == ConnectionPartType.Web) as IPlate;
			if (plate == null)
			{
				return;
			}
			IDataModel dataModel = target;
			List<IPoint3D> collisionPoints = new List<IPoint3D>();
			foreach (IConnectionPart plate2 in plates)
			{
				// Every plate in the sequence is cast to IPlate here, and a different part type
				// would throw. All plate outlines are collected so that labels avoid the drawn
				// parts.
				GeomOperation.ConvertPolylineToPointList(((IPlate)plate2).Geometry.Outline, collisionPoints);
			}
			// The grid must share the splice's exact Z axis. Without a match, or when the plate
			// has no grids, the bolt chains are skipped and only the plate-edge chains are drawn.
			IFastenerGrid iFastenerGrid = model.GetConnectorGridsConnectingThePlate(plate)?.FirstOrDefault((IFastenerGrid x) => x.LCS.AxisZ == splice.LCS.AxisZ);
			// This flag chooses between the offset-based layout (Offset1/Offset2 and anchoring
			// around a point) and the top-of-steel layout with bolt positions measured from the
			// plate begin.
			bool flag = splice.Fastening.UniqueType == UniqueType.NotSupported;
			List<IPoint3D> dimensionLine = new List<IPoint3D>();
			List<IPoint3D> dimensionLine2 = new List<IPoint3D>();
			List<IList<IPoint3D>> list = new List<IList<IPoint3D>>();
			List<IList<IPoint3D>> list2 = new List<IList<IPoint3D>>();
			// This return comes after the collision points are collected, so no dimensions are
			// drawn for a splice not connected to Member2.
			if (splice.ConnectedTo != ConnectedToType.Member2)
			{
				return;
			}
			// Outline[0] is taken to be the edge running along plate-local X. The dimension chain
			// depends on how that outline is ordered.
			IPoint3D iPoint3D = plate.OriginalGeometry.Outline[0].StartPoint;
			IPoint3D iPoint3D2 = plate.OriginalGeometry.Outline[0].EndPoint;
			// These local copies are changed in place further down, so their X values build on
			// each other if both branches run.
			IPoint3D iPoint3D3 = plate.LCS.TransformToLCS(iPoint3D);
			IPoint3D iPoint3D4 = plate.LCS.TransformToLCS(iPoint3D2);
			dimensionLine.Add(iPoint3D);
			dimensionLine.Add(iPoint3D2);
			if (flag || splice.ConnectionType == ConnectionType.BetweenBothSides)
			{
				// B1 is added to the start X and B2 subtracted from the end X in plate-local
				// coordinates, so the two ticks sit inward from each plate edge. With X from 0 to
				// 300, B1 = 40 and B2 = 50, the ticks land at 40 and 250.
				iPoint3D3.X += splice.B1;
				IPoint3D iPoint3D5 = plate.LCS.TransformToGCS(iPoint3D3);
				iPoint3D4.X -= splice.B2;
				IPoint3D iPoint3D6 = plate.LCS.TransformToGCS(iPoint3D4);
				dimensionLine.Add(iPoint3D5);
				dimensionLine.Add(iPoint3D6);
			}
			if (splice.ConnectionType == ConnectionType.Beam && iFastenerGrid != null)
			{
				IList<IPoint3D> list3;
				if (!flag)
				{
					list3 = GetDimensionLinePointsFromBegin(arg: false, iFastenerGrid.LCS, splice.Fastening).ToList();
					list3.Add(iPoint3D);
					double gap = splice.Gap;
					if (!gap.IsZero())
					{
						BoundingBox3D boundingBox = plate.GetBoundingBox();
						// Each end moves to the plate middle less half the gap. For a 400 long
						// plate with a 10 gap, the start moves by +195 and the end by -195,
						// leaving 10 between the ticks. Only the Length of the box is used here;
						// its position is not.
						iPoint3D3.X = iPoint3D3.X + boundingBox.Length * 0.5 - gap * 0.5;
						IPoint3D item = plate.LCS.TransformToGCS(iPoint3D3);
						iPoint3D4.X = iPoint3D4.X - boundingBox.Length * 0.5 + gap * 0.5;
						IPoint3D item2 = plate.LCS.TransformToGCS(iPoint3D4);
						dimensionLine.Add(item);
						dimensionLine.Add(item2);
					}
				}
				else
				{
					list3 = GetDimensionLinePointsForAnchoringAroundPoint(arg: false, iFastenerGrid.LCS, splice.Fastening);
				}
				// A single point cannot form a chain, so a list with fewer than two points is
				// dropped.
				if (list3.Count > 1)
				{
					list.Add(list3);
				}
			}
			list.Add(dimensionLine);
			DimLineVM dimLineVM = new DimLineVM(list);
			dimLineVM.LCS = plate.LCS;
			dimLineVM.OppositeSide = false;
			dimLineVM.CollisionPoints = collisionPoints;
			dataModel.AddDataElement(dimLineVM);
			cache.Add(dimLineVM);
			// Rotating a quarter turn about Z turns the second label frame so that it measures
			// along the plate's local Y.
			IMatrix44 matrix = new Matrix44(plate.LCS);
			matrix.Rotate(Math.PI / 2.0, matrix.AxisZ);
			// The last segment's start and the first segment's start give the plate height along
			// local Y.
			IPoint3D iPoint3D7 = plate.OriginalGeometry.Outline[plate.OriginalGeometry.Outline.Count - 1].StartPoint;
			IPoint3D iPoint3D8 = plate.OriginalGeometry.Outline[0].StartPoint;
			dimensionLine2.Add(iPoint3D7);
			dimensionLine2.Add(iPoint3D8);
			if (flag)
			{
				IPoint3D iPoint3D9 = plate.LCS.TransformToLCS(iPoint3D7);
				iPoint3D9.Y -= splice.Offset2;
				IPoint3D iPoint3D10 = plate.LCS.TransformToGCS(iPoint3D9);
				dimensionLine2.Add(iPoint3D10);
				IPoint3D iPoint3D11 = plate.LCS.TransformToLCS(iPoint3D8);
				iPoint3D11.Y += splice.Offset1;
				IPoint3D iPoint3D12 = plate.LCS.TransformToGCS(iPoint3D11);
				dimensionLine2.Add(iPoint3D12);
			}
			else
			{
				IPoint3D iPoint3D13 = plate.LCS.TransformToLCS(iPoint3D7);
				iPoint3D13.Y -= splice.TopOfSteelOffset;
				IPoint3D item3 = plate.LCS.TransformToGCS(iPoint3D13);
				dimensionLine2.Add(item3);
			}
			if (splice.ConnectionType == ConnectionType.Beam && iFastenerGrid != null)
			{
				IList<IPoint3D> list4;
				if (!flag)
				{
					// The point list from the helper is copied, so adding the plate corner does
					// not change the helper's result.
					list4 = GetDimensionLinePointsFromBegin(arg: true, iFastenerGrid.LCS, splice.Fastening).ToList();
					list4.Add(iPoint3D8);
				}
				else
				{
					list4 = GetDimensionLinePointsForAnchoringAroundPoint(arg: true, iFastenerGrid.LCS, splice.Fastening);
				}
				if (list4.Count > 1)
				{
					list2.Add(list4);
				}
			}
			list2.Add(dimensionLine2);
			DimLineVM dimLineVM2 = new DimLineVM(list2);
			// The relative position of 0.08 keeps the vertical chain apart from the horizontal
			// one.
			dimLineVM2.DimensionPosition = 0.08;
			dimLineVM2.LCS = matrix;
			dimLineVM2.OppositeSide = false;
			dimLineVM2.CollisionPoints = collisionPoints;
			dataModel.AddDataElement(dimLineVM2);
			cache.Add(dimLineVM2);
		}

		private void DrawDimensionLinesForEndPlateOnFlanges(IConnectionDataRepository arg, IDataModel target, IEndPlateOnFlangesParam ep, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
		{
			IConnectedBeam member = ep.Member1;
			IDataModel dataModel = target;
			List<IPoint3D> collisionPoints = new List<IPoint3D>();
			foreach (IConnectionPart plate in plates)
			{
				GeomOperation.ConvertPolylineToPointList(((IPlate)plate).Geometry.Outline, collisionPoints);
			}
			// The "as" cast gives null for a non-plate part, and reading PartType on it would
			// throw.
			IConnectionPart connectionPart = plates.FirstOrDefault((IConnectionPart x) => (x as IPlate).PartType == ConnectionPartType.EndPlateMiddle);
			if (connectionPart == null)
			{
				return;
			}
			IPlate plate2 = connectionPart as IPlate;
			List<IPoint3D> list = new List<IPoint3D>();
			// For these two sizing methods, the horizontal and vertical chains show the offsets
			// inward from each plate edge.
			if (ep.PlateSizeMethod == PlateSizeMethodTypes.FromBackOfColumn || ep.PlateSizeMethod == PlateSizeMethodTypes.FromCentreOfColumn)
			{
				IPoint3D iPoint3D = plate2.LCS.TransformToLCS(plate2.OriginalGeometry.Outline[0].StartPoint);
				iPoint3D.X += ep.OffsetLeft;
				IPoint3D item = plate2.LCS.TransformToGCS(iPoint3D);
				IPoint3D iPoint3D2 = plate2.LCS.TransformToLCS(plate2.OriginalGeometry.Outline[0].EndPoint);
				iPoint3D2.X -= ep.OffsetRight;
				IPoint3D item2 = plate2.LCS.TransformToGCS(iPoint3D2);
				list.Add(plate2.OriginalGeometry.Outline[0].StartPoint);
				list.Add(item);
				list.Add(item2);
				list.Add(plate2.OriginalGeometry.Outline[0].EndPoint);
				IList<IList<IPoint3D>> list2 = new List<IList<IPoint3D>>();
				IList<IPoint3D> dimensionLinePointsForAnchoring = GetDimensionLinePointsForAnchoring(arg: false, plate2, ep.PlateSizeMethod, ep.Fastening, member, checkWebShifted: true);
				if (ep.ConnectionType == ConnectionType.Beam && dimensionLinePointsForAnchoring.Count > 1)
				{
					list2.Add(dimensionLinePointsForAnchoring);
				}
				list2.Add(list);
				DimLineVM dimLineVM = new DimLineVM(list2);
				dimLineVM.LCS = plate2.LCS;
				dimLineVM.OppositeSide = false;
				dimLineVM.CollisionPoints = collisionPoints;
				dataModel.AddDataElement(dimLineVM);
				cache.Add(dimLineVM);
				IMatrix44 matrix = new Matrix44(plate2.LCS);
				matrix.Rotate(Math.PI / 2.0, matrix.AxisZ);
				IPoint3D iPoint3D3 = plate2.LCS.TransformToLCS(plate2.OriginalGeometry.Outline[plate2.OriginalGeometry.Outline.Count - 1].StartPoint);
				// The top offset is subtracted from the top corner and the bottom offset added to
				// the bottom corner, so the ticks fall between the two edges.
				iPoint3D3.Y -= ep.OffsetTop;
				IPoint3D item3 = plate2.LCS.TransformToGCS(iPoint3D3);
				IPoint3D iPoint3D4 = plate2.LCS.TransformToLCS(plate2.OriginalGeometry.Outline[0].StartPoint);
				iPoint3D4.Y += ep.OffsetBottom;
				IPoint3D item4 = plate2.LCS.TransformToGCS(iPoint3D4);
				IList<IPoint3D> list3 = new List<IPoint3D>();
				list3.Add(plate2.OriginalGeometry.Outline[plate2.OriginalGeometry.Outline.Count - 1].StartPoint);
				list3.Add(item3);
				list3.Add(item4);
				list3.Add(plate2.OriginalGeometry.Outline[0].StartPoint);
				IList<IList<IPoint3D>> list4 = new List<IList<IPoint3D>>();
				dimensionLinePointsForAnchoring = GetDimensionLinePointsForAnchoring(arg: true, plate2, ep.PlateSizeMethod, ep.Fastening, member, checkWebShifted: true);
				if (ep.ConnectionType == ConnectionType.Beam && dimensionLinePointsForAnchoring.Count > 1)
				{
					list4.Add(dimensionLinePointsForAnchoring);
				}
				list4.Add(list3);
				DimLineVM dimLineVM2 = new DimLineVM(list4);
				dimLineVM2.DimensionPosition = 0.08;
				dimLineVM2.LCS = matrix;
				dimLineVM2.OppositeSide = false;
				dimLineVM2.CollisionPoints = collisionPoints;
				dataModel.AddDataElement(dimLineVM2);
				cache.Add(dimLineVM2);
			}
			else
			{
				// In the other case, the bounding box's min and max corners give the overall size.
				// Only this plate's outline is used for collisions.
				List<IPoint3D> collisionPoints2 = new List<IPoint3D>();
				GeomOperation.ConvertPolylineToPointList(plate2.Geometry.Outline, collisionPoints2);
				// The box is built in plate-local coordinates so that it lines up with the plate
				// axes, not the global ones.
				BoundingBox3D boundingBox = new BoundingBox3D();
				foreach (ISegment3D segment in plate2.OriginalGeometry.Outline.Segments)
				{
					IPoint3D p = plate2.LCS.TransformToLCS(segment.StartPoint);
					IPoint3D p2 = plate2.LCS.TransformToLCS(segment.EndPoint);
					boundingBox.Inflate(p);
					boundingBox.Inflate(p2);
				}
				IList<IPoint3D> list5 = new List<IPoint3D>();
				list5.Add(plate2.LCS.TransformToGCS(boundingBox.MinimumValue));
				list5.Add(plate2.LCS.TransformToGCS(boundingBox.MaximumValue));
				IMatrix44 lCS = new Matrix44(plate2.LCS);
				IList<IList<IPoint3D>> list6 = new List<IList<IPoint3D>>();
				IList<IPoint3D> dimensionLinePointsForAnchoring = GetDimensionLinePointsForAnchoring(arg: false, plate2, ep.PlateSizeMethod, ep.Fastening, member, checkWebShifted: true);
				if (ep.ConnectionType == ConnectionType.Beam && dimensionLinePointsForAnchoring.Count > 1)
				{
					list6.Add(dimensionLinePointsForAnchoring);
				}
				list6.Add(list5);
				DimLineVM dimLineVM3 = new DimLineVM(list6);
				dimLineVM3.DimensionPosition = 0.08;
				dimLineVM3.LCS = lCS;
				dimLineVM3.OppositeSide = true;
				dimLineVM3.CollisionPoints = collisionPoints2;
				dataModel.AddDataElement(dimLineVM3);
				cache.Add(dimLineVM3);
				// Swapping the X and Y axes lets the same two corner points be measured along the
				// plate's local Y.
				IMatrix44 lCS2 = new Matrix44(plate2.LCS.AxisY, plate2.LCS.AxisX);
				IList<IList<IPoint3D>> list7 = new List<IList<IPoint3D>>();
				dimensionLinePointsForAnchoring = GetDimensionLinePointsForAnchoring(arg: true, plate2, ep.PlateSizeMethod, ep.Fastening, member, checkWebShifted: true);
				if (ep.ConnectionType == ConnectionType.Beam && dimensionLinePointsForAnchoring.Count > 1)
				{
					list7.Add(dimensionLinePointsForAnchoring);
				}
				// The same corner list is shared by both views and must not be changed after this
				// point.
				list7.Add(list5);
				DimLineVM dimLineVM4 = new DimLineVM(list7);
				dimLineVM4.DimensionPosition = 0.08;
				dimLineVM4.LCS = lCS2;
				dimLineVM4.OppositeSide = true;
				dimLineVM4.CollisionPoints = collisionPoints2;
				dataModel.AddDataElement(dimLineVM4);
				cache.Add(dimLineVM4);
			}
		}

		private void DrawDimensionLinesForStub(IConnectionDataRepository arg, IDataModel target, IBeamSegmentStubParam stub, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache)
		{
			List<IPoint3D> list = new List<IPoint3D>();
			// The foreach casts each item to IPlate, so any part of another type throws. Only
			// beam-stub outlines count as collisions.
			foreach (IPlate plate in plates)
			{
				if (plate.PartType == ConnectionPartType.BeamStub)
				{
					GeomOperation.ConvertPolylineToPointList(plate.Geometry.Outline, list);
				}
			}
			IPoint3D iPoint3D = (stub.Plate2Plate.Member1 as ICompoundConnectionPart).LCS.TransformToLCS(stub.Plate2Plate.Member1.ConnectionPoint);
			// When the member's connection point lies at the end of the reference line (1.0), the
			// stub position is measured back toward the start.
			double num = ((stub.Plate2Plate.Member1.PositionOnRefLine == 1.0) ? (-1.0) : 1.0);
			iPoint3D.X += num * stub.Plate2Plate.PositionOnMember1;
			IPoint3D item = (stub.Plate2Plate.Member1 as ICompoundConnectionPart).LCS.TransformToGCS(iPoint3D);
			List<IList<IPoint3D>> list2 = new List<IList<IPoint3D>>();
			List<IPoint3D> item2 = new List<IPoint3D>
			{
				stub.Plate2Plate.Member1.ConnectionPoint,
				item
			};
			list2.Add(item2);
			DimLineVM dimLineVM = new DimLineVM(list2);
			dimLineVM.LCS = new Matrix44((stub.Plate2Plate.Member1 as ICompoundConnectionPart).LCS.AxisX, (stub.Plate2Plate.Member1 as ICompoundConnectionPart).LCS.AxisZ);
			dimLineVM.OppositeSide = true;
			dimLineVM.CollisionPoints = list;
			target.AddDataElement(dimLineVM);
			cache.Add(dimLineVM);
			// The end-plate dimensions are added after the stub-position line, using the same
			// cache.
			DrawDimensionLinesForEndPlate(arg, target, stub.Plate2Plate, stub.OperationId, plates, model, cache);
		}
	}
}
