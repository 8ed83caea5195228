/*
 * Builds weld operations for bent plates and finds which plate edges a weld point touches.
 * AddWeldsOfFoldedPlate walks RelationWeldFoldedPlates two entries at a time. It turns each pair
 * into a general weld command on the connection and advances the shared OperationId counter.
 * GetConnectedPlates collects WeldedEdgeDescriptor entries for a plate or for a beam's plates by
 * projecting the point onto each plate plane through IsPointOnPltEdge, and FindEdge then picks one
 * edge among several candidates by orientation. A separate results class passes analysis results
 * into each connection of a data contract.
 */
using GALVENO;
using CI.Geometry3D;
using GALVENO.Services.Common;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using SyneLin.BimToConnections.Service;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.OpenModelLink
{
	internal partial class IdeaConProjFactory : IDisposable
	{
		/// <summary>
		/// Implements the service callback with empty bodies, so exception, progress and header
		/// messages are all discarded.
		/// </summary>
		internal class WsServiceCallbackImpl : IWsServiceCallback
		{
			void IWsServiceCallback.ExceptionMessage(string function, string message)
			{

			}

			void IWsServiceCallback.ProgressMessage(double percent, string message)
			{

			}

			void IWsServiceCallback.ProgressMessage(double percent, string message, string iteration)
			{

			}

			void IWsServiceCallback.ProgressHeader(string header)
			{

			}
		};

		private enum WeldInRegion
		{
			AllEndsInLenFit,
			AllEndsInLenNotFit,
			AllEndsInLenNotFitWeldOnSide,
			AllEndsInLenNotFitWeldOnMiddle,
			OneOfEndsInLenFit,
			OneOfEndsInLenNotFit,
			Outside,
			MidInLenFit,
			MidInLenNotFit,
			OneOfEndsAndMidInLenFit,
			OneOfEndsAndMidInLenNotFit
		}

		#region AddWeldsOfFoldedPlate
		/// <summary>
		/// Each consecutive pair (i, i+1) of RelationWeldFoldedPlates yields one weld: entry i
		/// gives the welded edge, the weld size (its Thickness) and the edge part, and entry i+1
		/// gives the surface edge and surface part. With an odd count the last entry has no partner
		/// and is skipped, so five entries give two welds. The returned value is the next free
		/// OperationId, not the number of welds added.
		/// </summary>
		private int AddWeldsOfFoldedPlate(ConnData connectionData, IConnectionEditorContextProvider contextProvider)
		{
			IConnectionEditorContext context = contextProvider.ActualContext;

			int nWeldCounter = 1;

			for (int i = 0; i < RelationWeldFoldedPlates.Count; i += 2)  //for each bent we have 2 welds 
			{
				
				//weld creating
				LibCommandItem<GeneralWeldData> weldLib = new GeneralWeldLibCmd(contextProvider);
				GeneralWeldData weldData = new GeneralWeldData();
							
				WeldData weldParam = new WeldData(){Size = RelationWeldFoldedPlates[i].Thickness, WeldType = (WeldTypeCode)4};

				weldData.WeldPlacement = (GeneralWeldPlacement)1;
				weldData.Weld = weldParam;
				weldData.WeldedEdgeInx = RelationWeldFoldedPlates[i].EdgeInx;
				if (i + 1 != RelationWeldFoldedPlates.Count)
				{
					weldData.SurfaceEdgeInx = RelationWeldFoldedPlates[i + 1].EdgeInx;
					weldData.WeldedPlateEdgePath = string.Format("PartByOperationId({0})", RelationWeldFoldedPlates[i].OperationId);
					weldData.WeldedPlateSurfacePath = string.Format("PartByOperationId({0})", RelationWeldFoldedPlates[i + 1].OperationId);

					// The library item starts from defaults, and FromCM fills it from weldData in
					// the current editor context before it becomes the command's Data.
					LibItemData libItemData = weldLib.GetDefaultLibData();
					weldLib.FromCM(libItemData,weldData,context);
					
					// Create an OpCommandData copy and update it based on the LibItemData and ConnData
					OpCommandData commandData = OpCommandData.Default;
					commandData.Data = libItemData;
					commandData.CommandId = ConnectionCmdTypes.GeneralWeldCommandGuid;
					commandData.Id = OperationId;
					commandData.Name = "Weld BentPlate " + nWeldCounter.ToString();

					// Each command is keyed by the current OperationId, which is then incremented
					// so the next weld gets a new key.
					connectionData.OpCommands.Add(OperationId, commandData);

					OperationId++;
					// nWeldCounter advances only when a weld is actually added, so names run "Weld
					// BentPlate 1", "2" and so on without gaps.
					nWeldCounter++;
				}

			}
			return OperationId;
		}
		#endregion

		/// <summary>
		/// Finds edge index of end of the fold-line in the plate to be welded
		/// </summary>
		private static int FindEdge(WeldedEdgeDescriptor surfacePlt, WeldedEdgeDescriptor item)
		{
			// Both branches return one above an outline index, so the default is the edge after
			// EdgeInx.
			int retVal = item.EdgeInx + 1; // default value if no candidate found

			// decide which one by orientation
			if (item.EdgeInxCandidates != null && item.EdgeInxCandidates.Count != 1 && surfacePlt != null)
			{
				Vector3D surfacZVect = surfacePlt.Plate.LCS.AxisZ.ToMediaVector();
				foreach (int inx in item.EdgeInxCandidates)
				{
					if (item.Plate != null)
					{
						Vector3D curveVector = item.Plate.Geometry.Outline[inx].GetDirection();
						// For unit vectors, a cross product of length 1 means the edge direction
						// is perpendicular to the surface plate's Z axis, so the edge lies
						// parallel to that plate's plane. If several candidates pass, the last one
						// wins.
						if (Math.Abs(Vector3D.CrossProduct(surfacZVect, curveVector).Length).IsEqual(1, 0.000001))
							retVal = inx + 1;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Describes a plate by its own Id and its beam's operation id, with EdgeInx -1 marking
		/// that no edge is chosen yet.
		/// </summary>
		private static WeldedEdgeDescriptor GetPltSurfaceDescriptor(IConnectedBeam beam, IPlate p)
		{
			return new WeldedEdgeDescriptor()
			{
				Plate = p,
				EdgeInx = -1,
				PlateId = p.Id,
				BeamId = beam.OperationId
			};
		}


		/// <summary>
		/// One side of a weld: the plate or beam surface, its chosen and candidate edges, and the
		/// ids used to build the script path that addresses it.
		/// </summary>
		internal class WeldedEdgeDescriptor
		{
			internal IPlate Plate
			{
				get;
				set;
			}

			internal int EdgeInx
			{
				get;
				set;
			}

			/// <summary>
			/// Get possible candidates to EdgeInx. The list is requested when the correct EdgeInx can determine the orientation.
			/// </summary>
			internal List<int> EdgeInxCandidates
			{
				get;
				set;
			}

			internal int BeamId
			{
				get;
				set;
			}

			internal int PlateId
			{
				get;
				set;
			}

			internal bool IsDefinedBySurface
			{
				get; set;
			}

			/// <summary>
			/// With a beam id, the plate is addressed through its beam and needs a positive
			/// PlateId, so the uncoiled-beam descriptor with PlateId -1 yields null. Without a beam
			/// id, the part is addressed by the plate's OperationId, or by PlateId when Plate is
			/// null.
			/// </summary>
			internal string GetPlateScript()
			{
				if (BeamId > 0)
				{
					if (PlateId > 0)
						return string.Format("BeamByOperationId({0}).GetPlate({1})", BeamId, PlateId);

					else
						return null;
				}
				else
				{
					if (this.Plate != null)
						return String.Format("PartByOperationId({0})", Plate.OperationId);
					else
						return String.Format("PartByOperationId({0})", PlateId);
				}
			}

			internal string GetBeamScript()
			{
				if (BeamId > 0)
					return string.Format("BeamByOperationId({0})", BeamId);
				else
					return null;
			}
		}

		/// <summary>
		/// Appends to foundPlates and returns true when the list is non-empty afterwards, which
		/// also holds if it already had entries before the call.
		/// </summary>
		private bool GetConnectedPlates(IConnectionModel connectionModel, System.Windows.Media.Media3D.Point3D weldPoint, int objId, AsObjectType objType, bool isClosedWeld, List<WeldedEdgeDescriptor> foundPlates)
		{
			if (objType == AsObjectType.Plate)
			{
				IPlate plt = connectionModel.PartByOperationId(objId) as IPlate;
				if (IsPointOnPltEdge(plt, weldPoint, isClosedWeld, out List<int> listInx))
				{
					foundPlates.Add(new WeldedEdgeDescriptor()
					{
						Plate = plt,
						PlateId = (int)ConnectionModelTools.GetIdentifier((uint)plt.OperationId, 1u), // new identification can be by id, for now identification by operation id
						EdgeInx = listInx[0],
						EdgeInxCandidates = listInx
					});
				}
			}
			else
			{
				IConnectedBeam beam = connectionModel.BeamByOperationId(objId);
				// The discard runs only the Parameters getter and keeps no value.
				_ = beam.Parameters;

				// An uncoiled beam is treated as one surface. Its plates are tested as closed, so
				// no thickness check applies, and the first hit adds a single descriptor with no
				// plate and EdgeInx -1 that keeps only the candidate edges.
				if (beam.IsUncoiled)
				{
					foreach (IPlate curPlate in beam.Plates.Values)
					{
						if (IsPointOnPltEdge(curPlate, weldPoint, true, out List<int> listInx))
						{
							foundPlates.Add(new WeldedEdgeDescriptor()
							{
								Plate = null,
								BeamId = beam.OperationId,
								PlateId = -1,
								IsDefinedBySurface = true,
								EdgeInx = -1,
								EdgeInxCandidates = listInx
							});
							break;
						}
					}
				}
				else
				{
					foreach (IPlate curPlate in beam.Plates.Values)
					{
						// Plates with bit 2048 of PartType set are skipped.
						if (((int)curPlate.PartType & 2048) == 0)
						{
							bool isOnPlateEdge = IsPointOnPltEdge(curPlate, weldPoint, isClosedWeld, out List<int> listInx);
							if(isOnPlateEdge)
							{
								foundPlates.Add(new WeldedEdgeDescriptor()
								{
									Plate = curPlate,
									BeamId = beam.OperationId,
									PlateId = curPlate.Id,
									IsDefinedBySurface = false,
									EdgeInx = listInx[0],
									EdgeInxCandidates = listInx
								});
								// An open weld stops at the first matching plate, while a closed
								// weld collects each plate of the beam whose edge contains the
								// point.
								if (!isClosedWeld & isOnPlateEdge)
									break;
							}
							
						}
					}
				}
			}

			return foundPlates.Count > 0;
		}

		/// <summary>
		/// Test if the weld has only end points on plate edge
		/// </summary>
		private bool IsPointOnPltEdge(IPlate plt, System.Windows.Media.Media3D.Point3D pt, bool isClosed, out int foundSegInx)
		{
			// The result stays -1 when the plate has no outline, the point lies too far off the
			// plate, or no segment matches.
			foundSegInx = -1;
			if (plt.Geometry == null || plt.Geometry.Outline == null || plt.Geometry.Outline.Count < 1)
				return false;

			CI.Geometry3D.Point3D currit = new CI.Geometry3D.Point3D(ref pt);
			IPoint3D transCurvePt = plt.LCS.TransformToLCS(currit);
			// For an open weld, a point farther from the plate plane than the plate thickness, on
			// either side, is rejected. With thickness 10 a local Z of 12 fails and 8 passes. The
			// 1e-10 margin absorbs rounding at exactly the thickness, and closed welds skip this
			// check.
			if (!isClosed && Math.Abs(transCurvePt.Z) > plt.Thickness + 1e-10)
				return false;
			// Zeroing local Z projects the point onto the plate plane before converting it back to
			// global coordinates, where the outline segments are searched.
			transCurvePt.Z = 0;
			transCurvePt = plt.LCS.TransformToGCS(transCurvePt);

			int inx = GeomOperation.GetSegmentInxByPoint(plt.Geometry.Outline, transCurvePt, OnLineTolerance, 0.001);
			if (inx > -1)
			{
				foundSegInx = inx;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Test if the weld has only end points on plate edge
		/// </summary>
		private bool IsPointOnPltEdge(IPlate plt, System.Windows.Media.Media3D.Point3D pt, bool isClosed, out List<int> foundSegInxList)
		{
			// The out list is never null: it stays empty on every false return and holds every
			// matching segment index on success.
			foundSegInxList = new List<int>();
			if (plt.Geometry == null || plt.Geometry.Outline == null || plt.Geometry.Outline.Count < 1)
				return false;

			CI.Geometry3D.Point3D currit = new CI.Geometry3D.Point3D(ref pt);
			IPoint3D transCurvePt = plt.LCS.TransformToLCS(currit);
			if (!isClosed && Math.Abs(transCurvePt.Z) > plt.Thickness + 1e-10)
				return false;
			transCurvePt.Z = 0;
			transCurvePt = plt.LCS.TransformToGCS(transCurvePt);

			List<int> inx = GeomOperation.GetSegmentsListInxByPoint(plt.Geometry.Outline, transCurvePt, OnLineTolerance, 0.001);
			// A null or empty result from the segment search counts as no match.
			if (inx != null && inx.Count() > 0)
			{
				foundSegInxList = inx;
				return true;
			}
			return false;
		}
	}



	internal class IdeaConProjFactoryResults : IDisposable
	{
		internal IdeaConProjFactoryResults()
		{

		}

		internal void FillDataContract(ConDataContract conDataContract, IServiceInputParam serviceInputParam, IConnectionModel model, IConnectionTopology topo, ConnectionDescriptor descData = null)
		{
			// The ConnectionTopologyFactory is constructed but not kept, so only its constructor
			// runs.
			new ConnectionTopologyFactory();
			ConProjFactory projFact = new ConProjFactory(serviceInputParam, null);

			IdeaConImportSettings import = new IdeaConImportSettings()
			{
				ExportAllLinearCombination = true
			};

			foreach (KeyValuePair<int, ConnData> conData in conDataContract.Connections)
			{
				// Every connection gets results through the same ConProjFactory, with no segment
				// commands and with the beam id map only when a descriptor is given.
				projFact.AddResults(conData.Value, topo, (List<CreateSegmentCommandData>)null , import, descData?.BeamIdMap);
			}
		}

		public void Dispose()
		{
			// Dispose releases nothing and only suppresses finalization.
			GC.SuppressFinalize(this);
		}
	}


	public class RelationFoldedPlate
	{
		public double PlateID { get; set; }
		public Point StartPoint { get; set; }
		public Point EndPoint { get; set; }

		public Vector3D AxisZ { get; set; }

		public Matrix44 PltMatrix { get; set; }

		public bool Processed { get; set; }

		/// <summary>
		/// Index of the lign in the plate edge - points sequence
		/// </summary>
		public int EdgeInx { get; set; }

		/// <summary>
		/// max Point of the possible ellipse arc to the plate
		/// </summary>
		public CI.Geometry3D.Point3D ArcMax { get; set; }

		/// <summary>
		/// min Point of the possible ellipse arc to the plate 
		/// </summary>
		public CI.Geometry3D.Point3D ArcMin { get;set; }
	}

	/// <summary>
	/// One entry of the pairs read by AddWeldsOfFoldedPlate: Thickness becomes the weld size when
	/// the entry is first in its pair, OperationId names the part in the script path, and EdgeInx
	/// selects the edge.
	/// </summary>
	public class RelationWeldFoldedPlate
	{
		public double Thickness { get; set; }
		public int OperationId { get; set; }

		/// <summary>
		/// Index of the lign in the plate edge points 
		/// </summary>
		public int EdgeInx { get; set; }

		public double PlateID { get; set; }
	}
}
