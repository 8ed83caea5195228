/*
 * Rebuilds the scene items for the connection's parts and for the plates of build-up or weld
 * beams. Items recorded in the cache by the previous run are first removed from the target, so
 * afterwards the cache holds exactly what this run added. Each valid part is added as itself, or
 * wrapped in a BoltedPlateVM when a fastener grid on it has a fastener with SizeFactor above 1.
 * Each plate part also gets a leader-line label giving its thickness, width and height. A second
 * pass walks the plates of build-up or weld beams, and the draw setup's task, command id and view
 * type decide which of them are added.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel.Strategy.PointStrategy;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.ConnectionPresenter.Connection;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Presentation.Scene3D;
using System.Threading;
using System.Windows;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using SyneLin.Connections;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	#region Connection Draw

	/// <summary>
	/// draws all the plates
	/// </summary>
	internal class AddParts : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		#region constructors

		/// <summary>
		/// the constructor
		/// </summary>
		public AddParts()
		{

		}

		#endregion

		#region Public methods

		/// <summary>
		/// executes the build task
		/// </summary>
		/// <param name="source">the source repositiory for the task</param>
		/// <param name="setup">the setup for the build task</param>
		/// <param name="target">the target data model</param>
		/// <param name="cache">the data model item cache</param>
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target,
			List<IModelItem> cache)
		{
			// Removing the cached items before rebuilding stops repeated runs from leaving
			// duplicate elements in the target.
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			IConnectionModel model = source.ConnectionOperations.ConnectionModel;
			foreach (KeyValuePair<int, IConnectionPart> part in model.Parts)
			{
                // A part that is not valid for analysis is skipped completely, so it gets no scene
                // element and no label.
                if (!part.Value.IsValidForAnalysis)
                {
                    continue;
                }
				// The element defaults to the part itself, and the "as" cast yields null when the
				// part is not an IModelItem.
				IModelItem dataElement = part.Value as IModelItem;
				if (part.Value is IPlate plate) // If a plate
				{
					IEnumerable<IFastenerGrid> grids = source.ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(part.Value as IPlate);
					if (grids != null) // And is mass plate
					{
						// The wrapper is used only if some fastener in some grid has SizeFactor
						// above 1; otherwise the plate itself is kept.
						if (grids.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1))) // And has weid
						{
							dataElement = new BoltedPlateVM(plate, grids.ToList());
						}
					}
					IUnitConverter thickConv = new ThicknessUnitConverter();
					IUnitConverter builtUpBeamConvert = new PLConverter();
					// The thickness text is formatted with the current UI culture, and so are the
					// width and height below.
					string thick = thickConv.Convert(plate.Thickness, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString(); // Thickness to string
					IPoint3D minPoint = new Point3D();
					IPoint3D maxPoint = new Point3D();
					// The outline is copied and moved into the plate's local system, so the
					// bounding box and the 2D region lie in the plate plane.
					PolyLine3D polyline3D = new PolyLine3D(plate.Geometry.Outline);
					GeomOperation.TransformToLCS(plate.LCS, polyline3D);
					Region2D region2D = new Region2D(GeomOperation.ConvertTo2D(polyline3D));
					GeomOperation.GetBoundingPoints(polyline3D, ref minPoint, ref maxPoint);
					string width = builtUpBeamConvert.Convert(Math.Abs(maxPoint.X - minPoint.X), typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString();
					string height = builtUpBeamConvert.Convert(Math.Abs(maxPoint.Y - minPoint.Y), typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString();
					// The label point sits a third of the way in from max X and min Y: with min
					// (0,0) and max (300,150) it is (200,50), lifted by a quarter of the
					// thickness.
					IPoint3D origin = new Point3D((maxPoint.X * 2 + minPoint.X) / 3, (minPoint.Y * 2 + maxPoint.Y) / 3, plate.Thickness/4);
					Point intPoint = new Point(origin.X, origin.Y);
					// If that point falls outside the outline, as on a notched plate, the mirrored
					// third point is used instead: (100,100) for the same box. This second point
					// is not tested.
					if (!PointInsideRegion2D.IsInside(region2D, ref intPoint))
					{
						origin = new Point3D((maxPoint.X + minPoint.X * 2) / 3, (minPoint.Y + maxPoint.Y * 2) / 3, plate.Thickness / 4);
					}
					// The point is taken back to global coordinates so that the label and its
					// quadrant refer to the scene.
					origin = plate.LCS.TransformToGCS(origin);
					LeaderLineVM Annotation = new LeaderLineVM
					{
						Text = "P" + thick + "/" + width + " - " + height,
						Origin = origin,
						TypeStrategy = PointStrategyTypes.XYZ,
						Quadrant = PresenterOperations.GetQuadrant(origin)
					};
					// The label is added before the plate element, and both go into the cache so
					// the next run removes them.
					target.AddDataElement(Annotation);
					cache.Add(Annotation);
				}
				target.AddDataElement(dataElement);
				cache.Add(dataElement);
			}

			// This pass covers only beams that carry the build-up bit or the Weld flag, whose
			// plates come from Beams and not from Parts.
			foreach (IPlate plate in model.Beams.Values.Where(beam => (beam.OperationId & SyneLin.Connections.Model.ConnectionPart.BUILD_UP_PLATES_BIT) > 0 || (beam.BeamType & BeamType.Weld) == BeamType.Weld)
				.SelectMany(beam => beam.Plates.Values))
			{
                if (!plate.IsValidForAnalysis)
                {
                    continue;
                }
                IModelItem dataElement = plate as IModelItem;
				if (plate != null)
				{
					IEnumerable<IFastenerGrid> grids = source.ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);
					if (grids != null) // And is mass plate
					{
						if (grids.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1))) // And has weid
						{
							dataElement = new BoltedPlateVM(plate, grids.ToList());
						}
					}
					IConnectedBeam beamAssembly = plate.Assembly as IConnectedBeam;
					// Under the BeamByPoints task, plates of weld beams are filtered by the active
					// operation command. Under other tasks, plates whose assembly is a weld beam
					// are left out.
					if (setup.DrawSetup.ActualTaskID == TaskIdent.BeamByPoints)
					{
						if (setup.DrawSetup.ActualIdOfOPCommand > 0 && beamAssembly != null && beamAssembly.BeamType == BeamType.Weld)
						{
							IConnectionPart part;
							// The command id is looked up in Parameters first and then in Beams,
							// so it has to exist in one of the two.
							bool partBool = model.Parameters.ContainsKey(setup.DrawSetup.ActualIdOfOPCommand);
							part = partBool ? model.Parameters[setup.DrawSetup.ActualIdOfOPCommand] as IConnectionPart
								: model.Beams[setup.DrawSetup.ActualIdOfOPCommand] as IConnectionPart;
							// The command counts as a plate cut when its part is any of the three
							// cut parameter kinds.
							bool isPlateCut = (part as ICutBeamParam) != null || (part as ICutBeamByBeamParam) != null || (part as ICutPlateParam) != null;
							TaskIdent viewType = setup.DrawSetup.ActualViewType;
							// This is the OperationId of the beam found by the command id combined
							// with the build-up bit, or null when there is none. Convert.ToInt64
							// then turns that null into 0.
							long? lastOPID = model.BeamByOperationId(setup.DrawSetup.ActualIdOfOPCommand
								| ConnectionPart.BUILD_UP_PLATES_BIT)?.OperationId;
							long operationId = beamAssembly.OperationId;
							// Only the OPERATION_ID bits are kept, so the two ids are compared
							// without their flag bits.
							long? operationIDInPlates = operationId & SyneLin.Connections.Model.ConnectionPart.OPERATION_ID;
							long? lastOPIDinPlates = (Convert.ToInt64(lastOPID)) & SyneLin.Connections.Model.ConnectionPart.OPERATION_ID;
							// The plate is shown only for a cut command or for its own beam's
							// operation, and only when its operation comes earlier than the
							// command's.
							if (((isPlateCut && viewType == TaskIdent.BeamByPoints) || (lastOPID == beamAssembly.OperationId && viewType == TaskIdent.BeamByPoints)) && operationIDInPlates < lastOPIDinPlates)
							{
								target.AddDataElement(dataElement);
								cache.Add(dataElement);
							}
						}
						else
						{
							target.AddDataElement(dataElement);
							cache.Add(dataElement);
						}
					}
					else
					{
						if (beamAssembly == null || beamAssembly.BeamType != BeamType.Weld)
						{
							target.AddDataElement(dataElement);
							cache.Add(dataElement);
						}
					}
				}
			}
		}
		#endregion
	}
	#endregion
}
