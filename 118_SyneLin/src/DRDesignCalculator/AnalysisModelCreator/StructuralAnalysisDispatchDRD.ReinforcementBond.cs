/*
 * Builds one bond element between a reinforcement node and a net node and attaches nodal forces
 * taken at two entries of a meshed line. It then derives a bond average and a section result from
 * a member part, numbers and registers the element, and adds it to the analysis model. A
 * BondContext holds the member part, the two end nodes and a scale. Its matching predicates and
 * force callbacks read these values while each end is processed.
 */
using AnalysisModel;
using GALVENO;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using IdeaMesher;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private ConcreteReinforcementBondElement CreateReinforcementBond(
			Node startNode,
			Node finalNode,
			Node nodeReinf,
			Node nodeNet,
			BondPlacementContext bondingElementBase,
			DirectionOfConcreting directionOfConcreting,
			MemberPart2D part,
			Dictionary<ISegment2D, MemberPart2D> dictSegToPoly,
			List<double> w,
			ITendon2D tendon2D,
			DRCalcCase drCalc,
			AnalysisFreeLoad analysisFreeLoad,
			IList<Tuple<Node, Vector3D>> meshedLines,
			double stressE,
			double stressD
			)
		{
			// The context's start node is set from finalNode and its end node from startNode, and
			// both tuple lookups below match against these fields.
			var context = new BondContext();
			context.memberPart = part;
			context.startNode = finalNode;
			context.endNode = startNode;

			var concreteReinforcementElement = SingletonHolder0185.Execute();
			InstanceHolder0306.Invoke(concreteReinforcementElement, InstanceHolder1016.Invoke(nodeReinf));
			SingletonHolder093.Invoke(concreteReinforcementElement, InstanceHolder1016.Invoke(nodeNet));

			// This takes the first concrete material diagram of the case that the context accepts
			// for its member part, and it is null when none matches.
			var ConcreteMaterial = ((IEnumerable)CaseDiagramSource.Invoke(drCalc)).OfType<IMaterialDiagramConcrete>().FirstOrDefault(context.IsMaterialOfMemberPart);

			var uz = meshedLines.FirstOrDefault(context.IsStartNodeOfTuple);

			// If no tuple matched, uz is null and IndexOf returns -1, and that -1 is what
			// ComputeNodalForces receives.
			var pocetNodu = meshedLines.IndexOf(uz);
			var BondingElementXagree = ComputeNodalForces(analysisFreeLoad, meshedLines, pocetNodu);
			// This end sums the forces with GetForceValue, while the second end uses
			// GetForceMagnitude.
			context.scale = BondingElementXagree.Sum(force => DelegateCache.ForceSelectors.GetForceValue(force));
			// Forces are scaled and attached only when the sum passes both checks, and the second
			// check uses a tolerance of 1e-9, so a zero-sum end adds no forces.
			if (!InstanceHolder0203.Execute(context.scale) && !SingletonHolder0675.Execute(context.scale, 1e-9))
			{
				BondingElementXagree.ForEach(context.ApplyScaledForce);
				foreach (var xAgree in BondingElementXagree)
				{
					InstanceHolder0165.Invoke(concreteReinforcementElement, InstanceHolder0709.Invoke(xAgree), SingletonHolder088.Invoke(xAgree));
				}
			}

			var uz2 = meshedLines.FirstOrDefault(context.IsEndNodeOfTuple);
			var pocetNodu2 = meshedLines.IndexOf(uz2);
			BondingElementXagree = ComputeNodalForces(analysisFreeLoad, meshedLines, pocetNodu2);
			context.scale = BondingElementXagree.Sum(force => DelegateCache.ForceSelectors.GetForceMagnitude(force));
			if (!InstanceHolder0203.Execute(context.scale) && !SingletonHolder0675.Execute(context.scale, 1e-9))
			{
				BondingElementXagree.ForEach(context.ApplyScaledForceAgain);
				foreach (var xAgree in BondingElementXagree)
				{
					MoorProvider.Invoke(concreteReinforcementElement, InstanceHolder0709.Invoke(xAgree), SingletonHolder088.Invoke(xAgree));
				}
			}

			// The bond node is computed from two values of nodeNet within the class Tolerance.
			var bondNode = BondNodeCalculator.Execute(StaticHolder011.Invoke(nodeNet), MeshBufferTag.Invoke(nodeNet), Tolerance);

			MemberPart2D averagePart;
			if (context.memberPart == null)
			{
				// Without a member part the first entry of dictSegToPoly is used, and First()
				// throws InvalidOperationException if the dictionary is empty.
				averagePart = dictSegToPoly.First().Value;
			}
			else
			{
				averagePart = context.memberPart;
			}

			var average = CalculateBondAverage(nodeNet, nodeReinf, bondNode, bondingElementBase, directionOfConcreting, averagePart, w, ConcreteMaterial);

			if (context.memberPart != null)
			{
				SingletonHolder1254.Invoke(concreteReinforcementElement, ComputeSectionResult(drCalc, context.memberPart, average, tendon2D, stressE, stressD));
			}
			else
			{
				SingletonHolder1254.Invoke(concreteReinforcementElement, ComputeSectionResult(drCalc, dictSegToPoly.First().Value, average, tendon2D, stressE, stressD));
			}

			// The id is taken and set before Register, which receives the element together with a
			// value read from it.
			StaticHolder055.Invoke(concreteReinforcementElement, bondCalculator.GetNextId());
			bondCalculator.Register(concreteReinforcementElement, SingletonHolder1063.Invoke(concreteReinforcementElement));
			Holder0013.Invoke(ProtectedHolder076.Invoke(analysisModel), concreteReinforcementElement);

			return concreteReinforcementElement;
		}
	}
}
