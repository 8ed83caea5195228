using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// The other names under which the analysis model's builders of several versions reach the same members.
	/// </summary>
	public static class AnalysisModelNames
	{
		extension(IRbe3 rbe3)
		{
			public int RefNode { get => rbe3.MasterNode; set => rbe3.MasterNode = value; }

			public int ReferenceNodeId { get => rbe3.MasterNode; set => rbe3.MasterNode = value; }

			public void SetNodeWithWeightFactor(int nodeId, double weight) => rbe3.AddSlaveNode(nodeId, weight);

			public void SetNodeMasterWeight(int nodeId, double weight) => rbe3.AddSlaveNode(nodeId, weight);

			public void AddSecondary(int nodeId, double weight) => rbe3.AddSlaveNode(nodeId, weight);

			public IList<int> GetSecondaries() => rbe3.SlaveNodes;

			public IList<int> UidOfItemsDependingOn() => rbe3.DependingUids;
		}

		extension(IPBush20 bush)
		{
			public void SetYoungModulus(double value) => bush.YoungModulus = value;

			public void SetShearModulus(double value) => bush.ShearModulus = value;

			public void SetTheoreticalThickness(double value) => bush.TheoreticalThickness = value;

			public void SetShearAreaReductionFactor(double value) => bush.ShearAreaReductionFactor = value;

			public void SetLinearPoissonsRatio(double value) => bush.LinearPoissonsRatio = value;

			public void SetPropertyId(int id) => bush.Id = id;

			public void SetID(int id) => bush.Id = id;

			public void SetAxialStiffness(double value) => bush.AxialStiffness = value;

			public void SetShearStiffness(double value) => bush.ShearStiffness = value;

			public void SetTorsionalConstant(double value) => bush.TorsionalConstant = value;

			public void SetCrossSectionMomentOfInertia(double value) => bush.CrossSectionMomentOfInertia = value;

			public void SetCrossRotationalAreaRatio(double value) => bush.CrossRotationalAreaRatio = value;

			public void SetAreaIntegrator(double value) => bush.AreaIntegrator = value;

			public void SetCouplingStiffness(double value) => bush.CouplingStiffness = value;

			public void SetMaxDisplacementRatio(double value) => bush.MaxDisplacementRatio = value;

			public void SetBoltSpacingForMaxDisplacement(double value) => bush.BoltSpacingForMaxDisplacement = value;

			public void SetBoltTensionTransportationDistribution(double value) => bush.BoltTensionTransportationDistribution = value;

			public void SetBoltTensionPrescribedStress(double value) => bush.BoltTensionPrescribedStress = value;

			public void SetElasticityForZeroDisplacementOrRotation(double value) => bush.ElasticityForZeroDisplacementOrRotation = value;

			public void SetForceAtDisplacementOrRotationZero(double value) => bush.ForceAtDisplacementOrRotationZero = value;

			public void SetMinMaxAreaIndex(int value) => bush.MinMaxAreaIndex = value;

			public void SetConnectionPropertyId(int value) => bush.ConnectionPropertyId = value;
		}

		extension(IPBush21 bush)
		{
			public void SetYoungModulus(double value) => bush.YoungModulus = value;

			public void SetShearModulus(double value) => bush.ShearModulus = value;

			public void SetTheoreticalThickness(double value) => bush.TheoreticalThickness = value;

			public void SetShearAreaReductionFactor(double value) => bush.ShearAreaReductionFactor = value;

			public void SetLinearPoissonsRatio(double value) => bush.LinearPoissonsRatio = value;
		}
	
		extension(IFemElement1D element)
		{
			public int BeginNode { get => element.BeginNodeId; set => element.BeginNodeId = value; }

			public int EndNode { get => element.EndNodeId; set => element.EndNodeId = value; }

			public int PhysicalType { get => element.PhysicalTypeId; set => element.PhysicalTypeId = value; }

			public int Number { get => element.Id; set => element.Id = value; }

			public void SetId(int id) => element.Id = id;

			public void SetPhysicalType(int id) => element.PhysicalTypeId = id;

			public void AddProperty(int id) => element.PhysicalTypeId = id;

			public void AddNegativePoint(int nodeId) => element.BeginNodeId = nodeId;

			public void AddPositivePoint(int nodeId) => element.EndNodeId = nodeId;
		}
	
		/// <summary>
		/// A 2D element's nodes by their place (the first to the fourth of NodeIds) under the pieces' names.
		/// </summary>
		extension(IFemElement2D element)
		{
			public bool IsQuad => element.NodeIds.Count == 4;

			public bool IsQuadrangle => element.NodeIds.Count == 4;

			public bool IsTriangle => element.NodeIds.Count == 3;

			public int NodeA => element.NodeIds[0];

			public int NodeB => element.NodeIds[1];

			public int NodeC => element.NodeIds[2];

			public int NodeD => element.NodeIds[3];

			public int NodeAId => element.NodeIds[0];

			public int NodeBId => element.NodeIds[1];

			public int NodeCId => element.NodeIds[2];

			public int NodeDId => element.NodeIds[3];

			public int Node1 => element.NodeIds[0];

			public int Node2 => element.NodeIds[1];

			public int Node3 => element.NodeIds[2];

			public int Node4 => element.NodeIds[3];

			public int N1 => element.NodeIds[0];

			public int N2 => element.NodeIds[1];

			public int N3 => element.NodeIds[2];

			public int N4 => element.NodeIds[3];

			public int P1 => element.NodeIds[0];

			public int P2 => element.NodeIds[1];

			public int P3 => element.NodeIds[2];

			public bool IsQuad4 => element.NodeIds.Count == 4;

			public int ID => element.Id;

			public int IdNode0 => element.NodeIds[0];

			public int IdNode1 => element.NodeIds[1];

			public int IdNode2 => element.NodeIds[2];

			public int IdNode3 => element.NodeIds[3];
		}

		/// <summary>051's ProjectService saves the results' analysis model so: it stores the model's changes.</summary>
		extension(IAnalysisModel analysisModel)
		{
			public void Save() => analysisModel.Commit();
		}
	}
}
