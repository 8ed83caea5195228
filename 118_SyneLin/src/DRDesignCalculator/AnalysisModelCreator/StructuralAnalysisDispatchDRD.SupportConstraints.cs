/*
 * Turns the 2D model's supports into single-point constraints of the analysis model, and links
 * reinforcement nodes to host nodes through bush springs. The two entry methods walk
 * model2D.Joint.Supports and pass point and line supports to separate handlers.
 * AddSupportsIntoAnalyticalModel builds each constraint and numbers it from the shared
 * activeCaseIndex counter. Constraints for reinforcement ids of -1 or less go to
 * supportConstraints instead of the model.
 */
using System;
using System.Collections.Generic;
using AnalysisModel;
using SyneLin.DRDesign;
using CI.Geometry2D;
using CI.Geometry3D;
using System.Windows;
using GALVENO.StructModel.Structure;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private void AddSupportConstraints(IList<int> ReinforcementID, bool onlyNodesWithForces, bool second)
		{
			// Created fresh on each call and shared by every line support handled in this pass.
			var EAtt = new Dictionary<object, double>();
			var sup2ds = model2D.Joint.Supports;
			foreach (var support2d in sup2ds)
			{
				// Both type checks run in turn rather than as an else-if chain.
				if (support2d is PointSupport2D)
				{
					DispatchPointSupport(support2d, ReinforcementID, second, onlyNodesWithForces);
				}
				if (support2d is LineSupport2D)
				{
					ApplyLineSupportLoads(support2d, ReinforcementID, EAtt, onlyNodesWithForces, second);
				}
			}
		}
		private void AddSupportConstraintsWithCache(IList<int> ReinforcementID, bool onlyNodesWithForces, bool second)
		{
			var EAtt = new Dictionary<object, double>();
			var sup2ds = model2D.Joint.Supports;
			foreach (var support2d in sup2ds)
			{
				if (support2d is PointSupport2D)
				{
					DispatchPointSupport(support2d, ReinforcementID, second, onlyNodesWithForces);
				}
				if (support2d is LineSupport2D)
				{
					// This call is the only difference from AddSupportConstraints.
					DispatchLineSupport(support2d, ReinforcementID, EAtt, onlyNodesWithForces, second);
				}
			}
		}

		private void AddSupportsIntoAnalyticalModel(Support2D support2d, Node node, IList<int> ReinforcementID, int id, IList<SupportDirrection> directions = null)
		{
			// Adds one constraint per reinforcement id, so an empty list adds nothing.
			foreach (int r in ReinforcementID)
			{
				AddSupportsIntoAnalyticalModel(support2d, node, r, id, directions);
			}
		}
		private void AddSupportsIntoAnalyticalModel(Support2D support2d, Node node, int ReinforcementID, int id, IList<SupportDirrection> directions = null)
		{
			var disp = AbstractModelObject.CreateInstance<SinglePointConstraint>();
			disp.Initialize();
			disp.ReinforcementId = ReinforcementID;
			// The counter is incremented before use, so ids start one above its current value.
			disp.Id = ++activeCaseIndex;
			disp.NodeId = node.Id;
			int compID = -1;
			if(support2d.Id >0)
			{
				// Puts id above bit 20 and the support Id below it: support Id 5 with id 2 gives 5
				// + 2097152 = 2097157.
				compID = support2d.Id + (id << 20);
			}
			foreach (var direction in Enum.GetValues(typeof(SupportDirrection)))
			{
				var support = support2d;

				// Each component becomes 1 when the support does not hold that direction and 0
				// when it does.
				disp.SetComponent((int) direction, !support.IsSupported((SupportDirrection)direction) ? 1 : 0);
			}

			// Runs after the loop above, so every listed direction ends at 0 whatever the support
			// holds.
			if (directions != null)
			{
				foreach (var d in directions)
				{
					disp.SetComponent((int)d, 0);
				}
			}
			// Only non-negative reinforcement ids add the constraint to the model and its lookup
			// tables.
			if (ReinforcementID > -1)
			{
				analysisModel.SinglePointConstraints.Add(disp);
				if (compID > 0)
				{
					if(support2d is PointSupport2D)
					{
						IDictionary<int, ISinglePointConstraint> cim;
						if (!analysisModel.AllRebarsPointIntersections.TryGetValue(ReinforcementID, out cim))
						{
							cim = new Dictionary<int, ISinglePointConstraint>();
							analysisModel.AllRebarsPointIntersections[ReinforcementID] = cim;
						}
						// Point supports keep one constraint per key, and Dictionary.Add throws if
						// the same compID comes twice for one reinforcement.
						cim.Add(compID, disp);
					}
					else if(support2d is LineSupport2D)
					{
						IDictionary<int, IList<ISinglePointConstraint>> cim;
						if(!analysisModel.AllRebarsLineIntersections.TryGetValue(ReinforcementID,out cim))
						{
							cim = new Dictionary<int, IList<ISinglePointConstraint>>();
							analysisModel.AllRebarsLineIntersections[ReinforcementID] = cim;
						}
						IList<ISinglePointConstraint> lsc;
						if(! cim.TryGetValue(compID, out lsc))
						{
							lsc = new List<ISinglePointConstraint>();
							cim[compID] = lsc;
						}
						// Line supports can give several constraints under one key, so they are
						// gathered in a list.
						lsc.Add(disp);
					}
				}
			}
			else if (supportConstraints != null)
			{
				// Constraints for negative reinforcement ids are only recorded here and stay out
				// of analysisModel.
				supportConstraints.Add(new Tuple<Support2D, SinglePointConstraint>(support2d, disp));
			}

		}

		private Node CreateReinforcementNode(Node node, Vector eccentricityVec, IReinforcement2D reinforcement)
		{
			// Stiffness grows linearly with bar diameter: Ecm 30000 and Diameter 0.012 give 30000
			// × 0.012 × 10000 = 3.6e6.
			double EAn = reinforcement.Concrete.Ecm * reinforcement.Diameter * 10000d;
			double EAt = reinforcement.Concrete.Gcm * reinforcement.Diameter * 10000d;
			var pbushprop = AbstractModelObject.CreateInstance<PBush>();
			// Components 0 to 2 take the axial value EAn and components 3 to 5 take the
			// shear-based value EAt.
			pbushprop.SetComponent(0, EAn);
			pbushprop.SetComponent(1, EAn);
			pbushprop.SetComponent(2, EAn);
			pbushprop.SetComponent(3, EAt);
			pbushprop.SetComponent(4, EAt);
			pbushprop.SetComponent(5, EAt);
			pbushprop.Source = Tracer.GetSource();
			bool added = Tracer.Register(pbushprop, pbushprop.Id);
			analysisModel.PBushes.Add(pbushprop);
			Node newNode = AbstractModelObject.CreateInstance<Node>(node);
			// The new node is created from the given node but gets its own Id from nodeCounter.
			newNode.Id = ++nodeCounter;
			this.analysisModel.Nodes.Add(newNode);
			CBush newSBush = AbstractModelObject.CreateInstance<CBush>();
			newSBush.Property = pbushprop.Id;
			// The bush joins the original node (NodeA) to the new reinforcement node (NodeB).
			newSBush.NodeA = node.Id;
			newSBush.NodeB = newNode.Id;
			newSBush.OrientationX = 1;
			newSBush.OrientationY = 1;
			newSBush.OrientationZ = 0;
			newSBush.Source = bondCalculator.GetSource();
			bondCalculator.Register(newSBush, newSBush.Id);
			analysisModel.CBushes.Add(newSBush);
			// The bush axes come from the global z direction and the in-plane eccentricity vector.
			newSBush.CoordinateSystem = CreateCord(node, new Vector3D(0, 0, 1), new Vector3D(eccentricityVec.X, eccentricityVec.Y, 0));
			return newNode;
		}

	}
}
