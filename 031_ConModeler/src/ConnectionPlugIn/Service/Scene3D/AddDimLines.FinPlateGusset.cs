/*
 * Builds the 3D-scene dimension lines for fin-plate and gusset connections. Each method finds its
 * plate among the connection parts and gathers chains of global points. Those points come from the
 * plate outline, the configured gaps and offsets, and the bolt or anchor layout helpers of
 * PositionPartHelper. The chains are wrapped in DimLineVM objects. Every DimLineVM created is
 * added first to the target data model and then to the caller's cache list. The plate outline is
 * sampled into collision points that each line receives. The fastener grid is chosen by matching
 * the operation id of the connection parameters.
 */
using ConModeler.ConnectionPlugIn.Service.Presenter;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using ConModeler.DataProviderService.ConFactory;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using static ConModeler.ConnectionPlugIn.Service.Scene3D.PositionPartHelper;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    using ConnectionPlugIn = global::ConModeler.ConnectionPlugIn;
    /// <summary>
    /// Task for adding dimension lines
    /// </summary>
    internal partial class AddDimLines : ISceneBuilderTask<ConnectionPlugIn.IConnectionDataRepository,ConSceneBuilderSetup>
    {
		/// <summary>
		/// Adds two dimension lines for the first fin plate in plates: one through its last outline
		/// segment and the gap, and one through its first outline segment and the top and bottom
		/// offsets. Nothing is added when no fin plate exists, or when a bolted connection has no
		/// grid with the fin's operation id.
		/// </summary>
		private void DrawDimensionLinesFinPlate(IConnectionDataRepository arg, CI.DataModel.IDataModel target, IFinPlateParam fin, IEnumerable<IConnectionPart> plates,  IConnectionModel model, List<IModelItem> cache)
		{
			IConnectionPart beamPlatePart = plates.FirstOrDefault(x => x is IPlate cp && cp.PartType == ConnectionPartType.FinPlate);
			if (beamPlatePart == null)
				return;

			IPlate beamPlate;
			beamPlate = beamPlatePart as IPlate;
			if (beamPlate != null)
			{
				var fg = model.GetConnectorGridsConnectingThePlate(beamPlate);
				// fg may be null, in which case connector is null too.
				IFastenerGrid connector = fg?.FirstOrDefault(anr => anr.OperationId == fin.OperationId);
				// After this check connector is non-null in every bolted branch below, where its
				// LCS is read; a welded fin may go on with a null connector.
				if (fin.ConnectionType == ConnectionType.Bolted && connector == null)
					return;	
				bool isSingleFastening = fin.Fastening.UniqueType == UniqueType.Single;

				// calculate value for plate collision - to avoid collision plate with bolt heads/anchor plates
				IList<IPoint3D> listCollisionPoints = new List<IPoint3D>();
				// Collision points come from the current Geometry outline, while the dimension
				// points below use OriginalGeometry.
				beamPlate.Geometry.Outline.ConvertPolylineToPointList(listCollisionPoints, false, 15d);


				IPoint3D startVert;
				IPoint3D endVert;

				// Defines points couple at the both connecting beams
				bool positionLeft = fin.Member1.PositionOnRefLine.IsEqual(1);
				// When Member1 sits at position 1 on its reference line, the last outline segment
				// is read from end to start, so startVert and endVert swap; the gap point is
				// always derived from endVert.
				if (positionLeft)
				{
					startVert = new Point3D(beamPlate.OriginalGeometry.Outline[beamPlate.OriginalGeometry.Outline.Count - 1].EndPoint);
					endVert = new Point3D(beamPlate.OriginalGeometry.Outline[beamPlate.OriginalGeometry.Outline.Count - 1].StartPoint);
				}
				else
				{
					startVert = new Point3D(beamPlate.OriginalGeometry.Outline[beamPlate.OriginalGeometry.Outline.Count - 1].StartPoint);
					endVert = new Point3D(beamPlate.OriginalGeometry.Outline[beamPlate.OriginalGeometry.Outline.Count - 1].EndPoint);
				}

				// The gap is applied along plate-local X: endVert at local X = 100 with Gap = 10
				// gives 90 when positionLeft and 110 otherwise.
				IPoint3D startVertLocal = beamPlate.LCS.TransformToLCS(endVert);
				startVertLocal.X = positionLeft ? startVertLocal.X - fin.Gap : startVertLocal.X + fin.Gap;
				IPoint3D startVertGlobal = beamPlate.LCS.TransformToGCS(startVertLocal);

				// Chain startVert, gap point, endVert; it is added as the last chain, so a welded
				// fin still gets one chain.
				IList<IPoint3D> gcsPoints = new List<IPoint3D>();
				gcsPoints.Add(startVert);
				gcsPoints.Add(startVertGlobal);
				gcsPoints.Add(endVert);
				IList<IList<IPoint3D>> pointsBeamOppositeSide = new List<IList<IPoint3D>>();

				if (fin.ConnectionType == ConnectionType.Bolted)
				{
					IList<IPoint3D> dimPointsBeamOppositeSide;
					// For a single fastening the bolt points start from the connector's frame and
					// are closed by the gap point and startVert; otherwise the layout helper works
					// in the plate's own frame.
					if (isSingleFastening)
					{
						dimPointsBeamOppositeSide = GetDimensionLinePointsFromBegin(false, connector.LCS, fin.Fastening).ToList();
						dimPointsBeamOppositeSide.Add(startVertGlobal);
						dimPointsBeamOppositeSide.Add(startVert);
					}
					else
					{
						dimPointsBeamOppositeSide = GetDimensionLinePointsForAnchoringAroundPoint(false, beamPlate.LCS, fin.Fastening);
					}
					// A chain needs at least two points to measure anything, so shorter results
					// are dropped.
					if (dimPointsBeamOppositeSide.Count > 1)
						pointsBeamOppositeSide.Add(dimPointsBeamOppositeSide);
				}

				pointsBeamOppositeSide.Add(gcsPoints);

				// create dim lines on beam opposite side
				DimLineVM dimlineBeamOppositeSide = new DimLineVM(pointsBeamOppositeSide);
				dimlineBeamOppositeSide.LCS = beamPlate.LCS;
				dimlineBeamOppositeSide.OppositeSide = false;
				dimlineBeamOppositeSide.CollisionPoints = listCollisionPoints
					;
				target.AddDataElement(dimlineBeamOppositeSide);
				cache.Add(dimlineBeamOppositeSide);

				// Plate height
				Matrix44 matrixPlateHeight = new Matrix44(beamPlate.LCS);
				// The height is dimensioned in the plate frame turned by HalfPI about its own Z
				// axis.
				matrixPlateHeight.Rotate(GeneralConstants.HalfPI, matrixPlateHeight.AxisZ);

				IPoint3D topAttachmentPoint = beamPlate.OriginalGeometry.Outline[0].StartPoint;
				IPoint3D bottomAttachmentPoint = beamPlate.OriginalGeometry.Outline[0].EndPoint;

				// OffsetTop moves the top point down and OffsetBottom moves the bottom point up in
				// local Y: a top point at Y = 150 with OffsetTop = 40 gives 110.
				IPoint3D topAttachmentPointLocal = beamPlate.LCS.TransformToLCS(topAttachmentPoint);
				topAttachmentPointLocal.Y -= fin.OffsetTop;
				IPoint3D topAttachmentPointGlobal = beamPlate.LCS.TransformToGCS(topAttachmentPointLocal);

				IPoint3D bottomAttachmentPointLocal = beamPlate.LCS.TransformToLCS(bottomAttachmentPoint);
				bottomAttachmentPointLocal.Y += fin.OffsetBottom;
				IPoint3D bottomAttachmentPointGlobal = beamPlate.LCS.TransformToGCS(bottomAttachmentPointLocal);

				// Base chain is offset top, top, bottom; the offset bottom point is appended only
				// when the fastening is not single, bolted or not.
				IList<IPoint3D> gcsPointsPlateHeight = new List<IPoint3D>();
				gcsPointsPlateHeight.Add(topAttachmentPointGlobal);
				gcsPointsPlateHeight.Add(topAttachmentPoint);
				gcsPointsPlateHeight.Add(bottomAttachmentPoint);


				IList<IList<IPoint3D>> pointsPlateHeight = new List<IList<IPoint3D>>();
				if (fin.ConnectionType == ConnectionType.Bolted)
				{
					IList<IPoint3D> dimPointsPlate;
					if (isSingleFastening)
					{
						// With a single fastening the bolt chain ends at the unshifted bottom
						// point instead.
						dimPointsPlate = GetDimensionLinePointsFromBegin(true, connector.LCS, fin.Fastening).ToList();
						dimPointsPlate.Add(bottomAttachmentPoint);
					}
					else
					{
						dimPointsPlate = GetDimensionLinePointsForAnchoringAroundPoint(true, beamPlate.LCS, fin.Fastening).ToList();
						gcsPointsPlateHeight.Add(bottomAttachmentPointGlobal);
					}

					if (dimPointsPlate.Count > 1)
						pointsPlateHeight.Add(dimPointsPlate);
				}
				else if(!isSingleFastening)
				{
					gcsPointsPlateHeight.Add(bottomAttachmentPointGlobal);
				}

				pointsPlateHeight.Add(gcsPointsPlateHeight);

				DimLineVM dimlinePlateHeight = new DimLineVM(pointsPlateHeight);
				// Every line in this file except the first fin line sets DimensionPosition to
				// 0.08.
				dimlinePlateHeight.DimensionPosition = 0.08;
				dimlinePlateHeight.LCS = matrixPlateHeight;
				dimlinePlateHeight.OppositeSide = false;
				dimlinePlateHeight.CollisionPoints = listCollisionPoints;
				target.AddDataElement(dimlinePlateHeight);
				cache.Add(dimlinePlateHeight);

			}
		}

		/// <summary>
		/// Dimensions the first gusset plate in plates (width, position eccentricity, height), then
		/// the anchor plate of the connected member with its anchor layout. Either part is skipped
		/// when its plate is not found, and the anchor part also stops when no grid matches the
		/// gusset's operation id.
		/// </summary>
		private void DrawDimensionLinesGusset(IConnectionDataRepository arg, CI.DataModel.IDataModel target, IGussetParam guss, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache)
		{
			IConnectedBeam beam = guss.ConnectedMember;
			// find beam plate (p1)
			IPlate beamPlate = null;
			// Only parts in plates that are an IPlate are tested for the gusset plate type.
			IConnectionPart beamPlatePart = plates.FirstOrDefault(x => x is IPlate cp && cp.PartType == ConnectionPartType.GussetPlate);
			if (beamPlatePart != null)
			{
				beamPlate = beamPlatePart as IPlate;
				if (beamPlate != null)
				{
					// calculate value for plate collision - to avoid collision plate with bolt heads/anchor plates
					IList<IPoint3D> listCollisionPoints = new List<IPoint3D>();
					beamPlate.Geometry.Outline.ConvertPolylineToPointList(listCollisionPoints, false, 15d);

					// The box is built in plate-local coordinates, so its corners span the outline
					// along the plate's own axes before being mapped back to global.
					BoundingBox3D bounding = new BoundingBox3D();
					foreach (var seg in beamPlate.OriginalGeometry.Outline.Segments)
					{
						IPoint3D ptStart = beamPlate.LCS.TransformToLCS(seg.StartPoint);
						IPoint3D ptEnd = beamPlate.LCS.TransformToLCS(seg.EndPoint);
						bounding.Inflate(ptStart);
						bounding.Inflate(ptEnd);
					}

					IList<IPoint3D> gcsPointsPlateWidth = new List<IPoint3D>();
					gcsPointsPlateWidth.Add(beamPlate.LCS.TransformToGCS(bounding.MinimumValue));
					gcsPointsPlateWidth.Add(beamPlate.LCS.TransformToGCS(bounding.MaximumValue));

					// Eccentricity chain from mid-width to the shifted position along local X:
					// PlateWidth = 200 and PlatePositionX = 30 give X = 100 and X = 70, a span of
					// 30.
					IList<IPoint3D> lcsPointsPlateEccentricity = new List<IPoint3D>();
					lcsPointsPlateEccentricity.Add(beamPlate.LCS.TransformToGCS(new Point3D(guss.PlateWidth * 0.5, 0, 0)));
					lcsPointsPlateEccentricity.Add(beamPlate.LCS.TransformToGCS(new Point3D(guss.PlateWidth * 0.5 - guss.PlatePositionX, 0, 0)));

					// Plate width line
					Matrix44 matrixForDim = new Matrix44(beamPlate.LCS);
					IList<IList<IPoint3D>> pointsPlateWidth = new List<IList<IPoint3D>>();
					pointsPlateWidth.Add(lcsPointsPlateEccentricity);
					pointsPlateWidth.Add(gcsPointsPlateWidth);
					DimLineVM dimlinePlateWidth = new DimLineVM(pointsPlateWidth);
					dimlinePlateWidth.DimensionPosition = 0.08;
					dimlinePlateWidth.LCS = matrixForDim;
					dimlinePlateWidth.OppositeSide = true;
					dimlinePlateWidth.CollisionPoints = listCollisionPoints;
					target.AddDataElement(dimlinePlateWidth);
					cache.Add(dimlinePlateWidth);


					// Plate height

					Matrix44 matrix90 = new Matrix44(beamPlate.LCS.AxisY, beamPlate.LCS.AxisX);

					// The height line reuses the same two bounding corners; only its frame
					// differs, built from the plate's Y axis followed by its X axis.
					IList<IList<IPoint3D>> pointsPlateHeight = new List<IList<IPoint3D>>();
					pointsPlateHeight.Add(gcsPointsPlateWidth);
					DimLineVM dimlinePlateHeight = new DimLineVM(pointsPlateHeight);
					dimlinePlateHeight.DimensionPosition = 0.08;
					dimlinePlateHeight.LCS = matrix90;
					dimlinePlateHeight.OppositeSide = true;
					dimlinePlateHeight.CollisionPoints = listCollisionPoints;
					target.AddDataElement(dimlinePlateHeight);
					cache.Add(dimlinePlateHeight);

				}
			}

			// find anchor plate
			beamPlate = beam.Plates.Values.FirstOrDefault(x => x.PartType == ConnectionPartType.AnchorPlate);
			// beamPlate now holds the anchor plate, found on the connected member rather than in
			// plates, whether or not a gusset plate was found.
			if (beamPlate != null)
			{
				IFastenerGrid anchor = null;
				// Takes the first grid whose OperationId matches the gusset's; a null connectors
				// leaves anchor null.
				var connectors = model.GetConnectorGridsConnectingThePlate(beamPlate);
				if (connectors != null)
					foreach (var conItem in connectors)
					{
						if (conItem.OperationId == guss.OperationId)
						{
							anchor = conItem;
							break;
						}
					}

				// Without a matching grid nothing about the anchor plate is drawn; since this is
				// the last block, the return ends the method.
				if (anchor == null)
					return;
				// calculate value for plate collision - to avoid collision plate with bolt heads/anchor plates
				IList<IPoint3D> listCollisionPoints = new List<IPoint3D>();
				beamPlate.Geometry.Outline.ConvertPolylineToPointList(listCollisionPoints, false, 15d);

				BoundingBox3D bounding = new BoundingBox3D();
				foreach (var seg in beamPlate.OriginalGeometry.Outline.Segments)
				{
					IPoint3D ptStart = beamPlate.LCS.TransformToLCS(seg.StartPoint);
					IPoint3D ptEnd = beamPlate.LCS.TransformToLCS(seg.EndPoint);
					bounding.Inflate(ptStart);
					bounding.Inflate(ptEnd);
				}

				Matrix44 matrixForAnchorsWidth = new Matrix44(beamPlate.LCS);
				IList<IList<IPoint3D>> pointsAnchorsWidth = new List<IList<IPoint3D>>();
				if (guss.ConnectionType == ConnectionType.Bolted && anchor != null)
				{
					// The anchor layout is measured in the anchor grid's frame, not the plate's.
					IList<IPoint3D> dimPointsPlateBottom = GetDimensionLinePointsForAnchoringAroundPoint(false, anchor.LCS, guss.Fastening);
					if (dimPointsPlateBottom.Count > 1)
						pointsAnchorsWidth.Add(dimPointsPlateBottom);
				}

				// The line is added even when no chain was collected, as for a connection that is
				// not bolted, so its chain list can be empty.
				DimLineVM dimlineAnchorsWidth = new DimLineVM(pointsAnchorsWidth);
				dimlineAnchorsWidth.DimensionPosition = 0.08;
				dimlineAnchorsWidth.LCS = matrixForAnchorsWidth;
				dimlineAnchorsWidth.OppositeSide = true;
				dimlineAnchorsWidth.CollisionPoints = listCollisionPoints;
				target.AddDataElement(dimlineAnchorsWidth);
				cache.Add(dimlineAnchorsWidth);

				// Anchors height
				Matrix44 matrixForAnchorHeight = new Matrix44(beamPlate.LCS.AxisY, beamPlate.LCS.AxisX);

				IList<IList<IPoint3D>> pointsAnchorsHeight = new List<IList<IPoint3D>>();
				if (guss.ConnectionType == ConnectionType.Bolted && anchor != null)
				{
					// Same as the width chain but with the height flag set; the line uses the
					// swapped-axis frame and OppositeSide false.
					IList<IPoint3D> dimPointsPlateBottom = GetDimensionLinePointsForAnchoringAroundPoint(true, anchor.LCS, guss.Fastening);
					if (dimPointsPlateBottom.Count > 1)
						pointsAnchorsHeight.Add(dimPointsPlateBottom);
				}

				DimLineVM dimlineAnchorsHeight = new DimLineVM(pointsAnchorsHeight);
				dimlineAnchorsHeight.DimensionPosition = 0.08;
				dimlineAnchorsHeight.LCS = matrixForAnchorHeight;
				dimlineAnchorsHeight.OppositeSide = false;
				dimlineAnchorsHeight.CollisionPoints = listCollisionPoints;
				target.AddDataElement(dimlineAnchorsHeight);
				cache.Add(dimlineAnchorsHeight);
			}
		}

    }
}
