/*
 * Rebuilds the target model's connection points from the connections of an OpenModel. Update reads
 * the point and connection-point containers from both the source and target providers and throws
 * InvalidOperationException if any of them is missing. It then clears the target connection
 * points. For each OpenModel connection that matches a source connection point, it creates a
 * target point with the same id, places it at the target point of that id, and attaches one
 * connected member for each beam found in the target members.
 */
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.SteelStructure;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using System.Linq;
using GALVENO.Analysis.DataConnector;
using System;
using GALVENO.CommonServices;
using CI.ProjectData;

namespace StructuralModelTools
{
	
	public class ConnectionPointUpdateIdea
	{
		/// <summary>
		/// Warnings for connection beams that are missing from the target structure are written to
		/// this logger.
		/// </summary>
		private readonly IIdeaLogger ideaLogger = LoggerFactory.GetIdeaLogger("UpdateModel-SIM", LoggerCreationOptions.Ignore);

		public ConnectionPointUpdateIdea()
		{
		}

		public void Update(IServiceInputParam iFrom, IServiceInputParam iTo, OpenModel oM_W)
		{
			if (!iFrom.GetSMIDataProvider().TryGetContainer(out GALVENO.DataModel.IContainer<CI.Geometry3D.IPoint3D> fromPoints))
			{
				throw new InvalidOperationException("Cannot get points from SM");
			}
			if (!iTo.GetSMIDataProvider().TryGetContainer(out GALVENO.DataModel.IContainer<CI.Geometry3D.IPoint3D> toPoints))
			{
				throw new InvalidOperationException("Cannot get points from SM");
			}
			var strucPoints = iTo.GetSMIDataProvider().GetContainer<CI.Geometry3D.IPointOnLine>();

			if (!iFrom.GetSMIDataProvider().TryGetContainer(out CI.DataModel.IContainer<GALVENO.StructModel.Structure.IConnectionPoint> fromConnectionPointsContainer))
			{
				throw new InvalidOperationException("Cannot get connection point from SM");
			}

			if (!iTo.GetSMIDataProvider().TryGetContainer(out CI.DataModel.IContainer<GALVENO.StructModel.Structure.IConnectionPoint> toConnectionPointsContainer))
			{
				throw new InvalidOperationException("Cannot get connection point from SM");
			}

			CI.DataModel.IContainer<GALVENO.StructModel.Structure.IMember1D> toMembers = iTo.GetSMIDataProvider().GetContainer<GALVENO.StructModel.Structure.IMember1D>();
			// Clearing first means that connections which fail the match below do not survive in
			// the target. Updating is switched off before the new points are added.
			toConnectionPointsContainer.Clear();
			toConnectionPointsContainer.SetUpdating(false);

			foreach (var conIOM in oM_W.GetConnections())
			{
				var cpFrom = fromConnectionPointsContainer.Values.Where(c => c.Id == conIOM.Id).FirstOrDefault();
				// A connection is copied only when the source has a point with the same id and the
				// same number of connected members. For example, a source point with 3 members and
				// a connection with 4 is skipped.
				if (cpFrom != null && cpFrom.GetConnectedMembers().Count() == conIOM.GetConnectedMembers().Count())
				{
					var cp = iTo.GetSMIFactory().CreateConnectionPoint(conIOM.Id);
					// If no target point has the connection's point id, FirstOrDefault yields a
					// default pair, and its Value is passed to SetPoint.
					var pointTo = toPoints.Where(p => p.Key == conIOM.GetPoint().Id).FirstOrDefault();
					cp.SetPoint(pointTo.Value);

					foreach (var cm in conIOM.GetConnectedMembers())
					{
						toMembers.TryGetValue(cm.GetStructuralMember().Id, out GALVENO.StructModel.Structure.IMember1D conStrucM);

						if (conStrucM == null)
						{
							ideaLogger.Warn("Beam from the connection is not found on the stucture", null);
							continue;
						}

						// The flag is set only when this member is the connection's bearing
						// member; every other member stays not end-connected.
						bool isEndConnected = false;
						if (conIOM.GetBearingMember() != null)
						{
							if (conIOM.GetBearingMember().Id == cm.GetStructuralMember().Id)
							{
								isEndConnected = true;
							}
						}

						var fMembers = cp.GetConnectedMembers();
						var cmSm = new ConnectedMember(cp);
						cmSm.SetMember(conStrucM);
						cmSm.SetIsContinuous(cm.IsContinuous);
						cmSm.SetMemberConnectedAtEnd(isEndConnected);
						fMembers.Add(cmSm);
					}

					// Runs once for each created point, after its connected-member list has been
					// filled.
					cp.Update();
				}
			}
		}
	}
}
