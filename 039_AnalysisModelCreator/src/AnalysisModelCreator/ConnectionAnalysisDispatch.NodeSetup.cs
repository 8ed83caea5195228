/*
 * Turns a connection calculation case's internal forces at member edges into nodal forces and
 * moments on a new solver load case, and sorts beam-end nodes into support lists.
 * CalculateConnectionForces takes each member's local-to-global matrix from BuildNodeTransforms
 * and its section node from the K2 model's ModelIdNodes. It rotates the force and moment vectors
 * into global axes and scales them by scGamma. The id setup methods set nodeIdCounter, and
 * lastPropertyId, to one past the model's last ids. RegisterBeamEndNodes fills the node lists this
 * partial class shares: fixedEndNodes, connectedNodes, beamsByNode, hingeNodes, rollerNodes and
 * guidedNodes.
 */
using AnalysisModel;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
  public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
  {
    /// <summary>
    /// Add nodal forces and moments of the calculation case as a new load case
    /// </summary>
    /// <param name="structuralModel"></param>
    /// <param name="calcCase"></param>
    /// <param name="scGamma"></param>
    private void CalculateConnectionForces(IAnalysisModel structuralModel, IConnectionCalcCase calcCase, double scGamma)
    {
      var cmodel = calcCase.ConnectionModel;
      var connectedChildren = BuildNodeTransforms(cmodel);
      var solver = new SolverLoadCase();
      solver.LoadCaseTypeId = 1;

      // The load case is registered first so that every force and moment created below can point
      // at solver.Id.
      structuralModel.LoadCases.Add(solver);
      foreach (var intf in calcCase.InternalForcesAtEdge)
      {
        if (intf == null)
          continue;

        var member = intf;
        // For fatigue cases the edge forces are converted to characteristic values, but only when
        // the member is a connected beam; otherwise the raw values are used.
        if (calcCase.LoadType == CalcCaseLoadType.FatigueLoadCase)
        {
          if (cmodel.ConnectedBeams.TryGetValue(intf.MemberId, out IConnectedBeam fatigueMember))
          {
            member = ConvertInternalForcesToCharac(intf, fatigueMember, meshSetup.Meshing);
          }
        }

        // Node = SectionPoint
        if (!(structuralModel as AnalysisModelK2).ModelIdNodes.TryGetValue(member.MemberId, out IDictionary<int, Node> sectionNodes))
          continue;

        // If the section id has no node but the member has exactly one node, that node is used; in
        // every other failed case fenicsNode stays null and the member is skipped.
        if (!sectionNodes.TryGetValue(member.SectionId, out Node fenicsNode) && sectionNodes.Count == 1)
        {
          fenicsNode = sectionNodes.FirstOrDefault().Value;
        }

        if (fenicsNode == null)
          continue;

        // A member is processed only when it has both a transform and a connected-beam entry.
        if (!connectedChildren.TryGetValue(member.MemberId, out IMatrix44 m4))
          continue;

        if (!cmodel.ConnectedBeams.TryGetValue(member.MemberId, out IConnectedBeam connMember))
          continue;

        // The lever arm for the shear moments defaults to the member location percentage, switches
        // to Section1's percentage, and becomes zero for Section0 so that shear adds no moment
        // there.
        var value = connMember.LocationInStructuralMembersPercentage;
        if (connMember.ForcesInSections == ForcesIn.Section1)
          value = connMember.Section1LocationPercentage;
        else if (connMember.ForcesInSections == ForcesIn.Section0)
        {
          value = 0;
        }

        // Forces are emitted only when at least one of N, Qy or Qz differs from zero by more than
        // 1e-10.
        if (!member.N.IsEqualTo(0.0, 1e-10) || !member.Qy.IsEqualTo(0.0, 1e-10) || !member.Qz.IsEqualTo(0.0, 1e-10))
        {
          Vector3D forceInNode = new Vector3D(member.N, member.Qy, member.Qz);
          Vector3D globalForce = (m4 as Matrix44) * forceInNode;

          var characteristicValueN = new ForceInNode();
          characteristicValueN.Fx = globalForce.X;
          characteristicValueN.Fy = globalForce.Y;
          characteristicValueN.Fz = globalForce.Z;

          characteristicValueN.Fx = characteristicValueN.Fx * scGamma;
          characteristicValueN.Fy = characteristicValueN.Fy * scGamma;
          characteristicValueN.Fz = characteristicValueN.Fz * scGamma;

          characteristicValueN.LoadCaseId = solver.Id;
          characteristicValueN.NodeId = fenicsNode.Id;

          solver.ForcesInNode.Add(characteristicValueN);
        }

        // The sign flips when RelativePosition is zero. Example: Qz = 10, Qy = 4, value = 0.5 and
        // RelativePosition 0 give shearMomentY = 10·0.5·(−1) = −5 and shearMomentZ =
        // 4·0.5·(−1)·(−1) = 2.
        double moltipiler = connMember.RelativePosition.IsEqualTo(0.0, 1e-10) ? -1 : 1;
        double shearMomentY = member.Qz * value * moltipiler;
        double shearMomentZ = member.Qy * value * moltipiler * -1.0;
        double momentX = member.Mx;
        double momentY = member.My + shearMomentY;
        double momentZ = member.Mz + shearMomentZ;

        // As with forces, a moment is emitted only if some component is non-zero after adding the
        // shear contributions.
        if (!momentX.IsEqualTo(0.0, 1e-10) || !momentY.IsEqualTo(0.0, 1e-10) || !momentZ.IsEqualTo(0.0, 1e-10))
        {
          Vector3D momentInNode = new Vector3D(momentX, momentY, momentZ);
          Vector3D globalMoment = (m4 as Matrix44) * momentInNode;

          var characteristicValue = new MomentInNode();
          characteristicValue.Mx = globalMoment.X;
          characteristicValue.My = globalMoment.Y;
          characteristicValue.Mz = globalMoment.Z;

          characteristicValue.Mx = characteristicValue.Mx * scGamma;
          characteristicValue.My = characteristicValue.My * scGamma;
          characteristicValue.Mz = characteristicValue.Mz * scGamma;

          characteristicValue.LoadCaseId = solver.Id;
          characteristicValue.NodeId = fenicsNode.Id;

          solver.MomentsInNode.Add(characteristicValue);
        }
      }
    }

    /// <summary>
    /// Keys are MemberModelId; Dictionary.Add throws if two connected beams share one.
    /// </summary>
    private IDictionary<int, IMatrix44> BuildNodeTransforms(IConnectionModel ects)
    {
      IDictionary<int, IMatrix44> dic = new Dictionary<int, IMatrix44>();

      foreach (var item in ects.ConnectedBeams)
      {
        dic.Add(item.Value.MemberModelId, item.Value.LocalGlobal);
      }

      return dic;
    }

    /// <summary>
    /// Resets only the node counter, unlike AssignNodeAndPropertyIds, which also advances
    /// lastPropertyId.
    /// </summary>
    public void SetNodesId(AnalysisModel.IAnalysisModel analysisModel)
    {
      nodeIdCounter = ToNodeId(analysisModel.GetLastNodeId());
      nodeIdCounter++;
    }

    private void AssignNodeAndPropertyIds(IAnalysisModel structuralModel)
    {
      nodeIdCounter = ToNodeId(structuralModel.GetLastNodeId());
      nodeIdCounter++;
      lastPropertyId = GetLastPropertyId(structuralModel);
      lastPropertyId++;
    }

    private void InitializeConnectionModel(IAnalysisModel analysisModel, IConnectionModel ects)
    {
      AddCharacteristicConditionValues(analysisModel, ects);
    }

    /// <summary>
    /// Sorts the node of a member end into the lists of supported nodes
    /// </summary>
    private void RegisterBeamEndNodes(IConnectedBeam connectedBeam, SupportedEdge supportedEdge, Node node, IAnalysisModel structuralModel, bool isFixedEnd)
    {
      // A Connected end on a fixed end goes to fixedEndNodes. Otherwise it goes to connectedNodes,
      // and beamsByNode is filled only when the node is newly added, which keeps the two in step.
      if (supportedEdge.Support == BeamSegmentEndFlags.Connected)
      {
        if (isFixedEnd)
        {
          if (!fixedEndNodes.Contains(node))
          {
            fixedEndNodes.Add(node);
          }
        }
        else if (!connectedNodes.Contains(node))
        {
          connectedNodes.Add(node);
          beamsByNode.Add(node, connectedBeam);
        }
      }
      else if (supportedEdge.Support != BeamSegmentEndFlags.None)
      {
        bool isFixed = (supportedEdge.Support & BeamSegmentEndFlags.Fixed) == BeamSegmentEndFlags.Fixed;
        bool hasMoment = (supportedEdge.Support & BeamSegmentEndFlags.Moment) == BeamSegmentEndFlags.Moment;
        bool hasShear = (supportedEdge.Support & BeamSegmentEndFlags.Shear) == BeamSegmentEndFlags.Shear;
        bool hasNormal = (supportedEdge.Support & BeamSegmentEndFlags.Normal) == BeamSegmentEndFlags.Normal;

        // Supported ends are moved to the model position from the beam's LocalGlobal matrix before
        // they are classified.
        node.Position = TransformToModelPosition(structuralModel, connectedBeam.LocalGlobal);

        if (isFixed)
        {
          if (!fixedEndNodes.Contains(node))
          {
            fixedEndNodes.Add(node);
          }
        }
        else
        {
          // Hinge means shear and normal, roller means normal only, and guided means shear only,
          // all without moment. A non-fixed end with moment, or with no matching flags, lands in
          // no list.
          if (!hasMoment && hasShear && hasNormal)
          {
            if (!hingeNodes.Contains(node))
            {
              hingeNodes.Add(node);
            }
          }

          if (!hasMoment && !hasShear && hasNormal)
          {
            if (!rollerNodes.Contains(node))
            {
              rollerNodes.Add(node);
            }
          }

          if (!hasMoment && hasShear && !hasNormal && !guidedNodes.Contains(node))
          {
            guidedNodes.Add(node);
          }
        }
      }
    }
  }
}
