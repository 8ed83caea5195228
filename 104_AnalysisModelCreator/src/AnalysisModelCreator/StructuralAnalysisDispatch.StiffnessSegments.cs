/*
 * Builds the parts of the analysis model that follow from constant-stiffness zones along 1D
 * members, and hands loading on to another step. One method maps each zone's CurveParam, scaled by
 * the member's largest, onto the member curve's segments and records each hit as a bound position
 * under a given id. Another walks each member's elements and splits each segment into beam FEM
 * elements between consecutive segment nodes. Each beam takes the stiffness zone that covers its
 * midpoint, along with section offsets, local axes and releases. FEM element ids come from a
 * counter held by the class across calls, and the load step only gathers containers from the
 * structural model before delegating.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Services.Concrete.ServiceOne;
using System.Collections.Generic;
using System.Linq;
namespace AnalysisModelCreator
{
  public partial class StructuralAnalysisDispatch
  {
    /// <summary>
    /// Each zone's CurveParam is divided by the largest on its member, so the last zone lands at
    /// 1.0; zones at 2, 5 and 10 give 0.2, 0.5 and 1.0. Each value that falls on a segment is
    /// stored under id with a null extra argument.
    /// </summary>
    private void CreateStiffnessSegments(IContainerStorage structuralModel, IDictionary<IMember1D, IConstantStiffnessZones> stiffnessZones, int id, IDictionary<ISegment3D, IList<BindedPointPosition>> bindedPositions)
    {
      // These are declared once outside both loops, so each Evaluate call starts from the values
      // the previous call left, including across members.
      double segmentPosition = 0.0;
      int segmentIndex = 0;
      using (IEnumerator<KeyValuePair<IMember1D, IConstantStiffnessZones>> zonesEnumerator = stiffnessZones.GetEnumerator())
      {
        while (zonesEnumerator.MoveNext())
        {
          KeyValuePair<IMember1D, IConstantStiffnessZones> memberZones = zonesEnumerator.Current;
          // Members without zones are skipped, which also keeps Last() below from throwing on an
          // empty sequence.
          if (memberZones.Value.Any())
          {
            IConstantStiffnessZones constantStiffnessZones = memberZones.Value;
            // Sorting and taking Last yields the largest CurveParam; the zones themselves are
            // still visited in their own enumeration order.
            double maxCurveParam = constantStiffnessZones.OrderBy((IConstantStiffnessZone x) => x.CurveParam).Last().CurveParam;
            using (IEnumerator<IConstantStiffnessZone> zoneEnumerator = constantStiffnessZones.GetEnumerator())
            {
              while (zoneEnumerator.MoveNext())
              {
                IConstantStiffnessZone zone = zoneEnumerator.Current;
                double param = zone.CurveParam / maxCurveParam;
                // Evaluate fills segmentPosition and segmentIndex through ref and returns the segment containing the
                // parameter, or null when none does; segmentPosition is then passed on as the position on that
                // segment.
                ISegment3D segment = memberZones.Key.Curve.Evaluate(param, ref segmentPosition, ref segmentIndex);
                // A parameter that finds no segment adds nothing.
                if (segment != null)
                {
                  AddBindedPosition(id, segment, segmentPosition, null, bindedPositions);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// For each element that has a segment, builds beam FEM elements between consecutive nodes of
    /// that segment. The result is recorded under the element's Id in ElementsByOriginId, as an
    /// empty list when no beam is built.
    /// </summary>
    private void CreateFemElements(AnalysisModelK2 analysisModel, IDictionary<IMember1D, IConstantStiffnessZones> stiffnessZones, IEnumerable<IInitialImperfectionOfPoint> imperfections)
    {
      // An empty Elements1D collection restarts numbering at 1; otherwise numbering continues from
      // the stored originElemen1DId.
      if (analysisModel.Elements1D.Count == 0)
      {
        originElemen1DId = 1;
      }
      this.lastElemen1DId = originElemen1DId;
      // CreateSegmentNodes fills this list on a cache miss; on a hit the list is replaced by the
      // cached one.
      IList<IPoint3D> segmentNodes = new List<IPoint3D>();
      using (IEnumerator<KeyValuePair<IMember1D, IConstantStiffnessZones>> zonesEnumerator = stiffnessZones.GetEnumerator())
      {
        while (zonesEnumerator.MoveNext())
        {
          IMember1D member = zonesEnumerator.Current.Key;
          // Ascending order lets FirstOrDefault below return the nearest zone at or beyond an
          // element's midpoint.
          IOrderedEnumerable<IConstantStiffnessZone> orderedZones = zonesEnumerator.Current.Value.OrderBy((IConstantStiffnessZone xx) => xx.CurveParam);
          // The total curve length turns GetFactorLength's fraction into a distance that can be
          // compared with CurveParam.
          double curveLength = member.Curve.GetLength();
          using (IEnumerator<IElement1D> elementEnumerator = member.Elements.GetEnumerator())
          {
            while (elementEnumerator.MoveNext())
            {
              IElement1D element = elementEnumerator.Current;
              IElement1D element1D = element;
              if (element1D.Segment != null)
              {
                IList<IFemElement1D> femElements = new List<IFemElement1D>();
                if (analysisModel.SegmentNodes.ContainsKey(element1D.Segment))
                {
                  segmentNodes = analysisModel.SegmentNodes[element1D.Segment];
                }
                else
                {
                  CreateSegmentNodes(element1D.Segment, analysisModel, segmentNodes, imperfections);
                }
                for (int i = 0; i < segmentNodes.Count - 1; i++)
                {
                  IFemElement1D femElement1D = FemElement1D.Create(FemElement1DType.Beam);
                  IPoint3D beginPoint = segmentNodes[i];
                  IPoint3D endPoint = segmentNodes[i + 1];
                  // Consecutive nodes with the same Id produce no element, and the FemElement1D
                  // created above is dropped.
                  if ((beginPoint as IModelItem).Id != (endPoint as IModelItem).Id)
                  {
                    double beginPosition = 0.0;
                    double endPosition = 0.0;
                    // Both ends must resolve to relative positions on this segment within the
                    // given tolerances; if either fails, the pair is skipped.
                    bool beginOnSegment = element1D.Segment.TryGetRelativePosition(beginPoint, ref beginPosition, 1E-05, 0.0001, false);
                    bool endOnSegment = element1D.Segment.TryGetRelativePosition(endPoint, ref endPosition, 1E-05, 0.0001, false);
                    if (beginOnSegment && endOnSegment)
                    {
                      femElement1D.BeginNode = (beginPoint as IModelItem).Id;
                      femElement1D.EndNode = (endPoint as IModelItem).Id;
                      bool separateBeginNode = NeedsSeparateBeginNode(femElement1D.BeginNode, element, member);
                      bool separateEndNode = NeedsSeparateEndNode(femElement1D.EndNode, element, member);
                      // When the begin node must not be shared, a node at the same point is added
                      // to analysisModel.Nodes and the beam is attached to it.
                      // ConnectSeparatedNode then ties that new node to the original node id; the
                      // end node below is handled the same way.
                      if (separateBeginNode)
                      {
                        IList<IPoint3D> beginNodes = new List<IPoint3D>();
                        CreateNode(new Point3D(beginPoint), analysisModel.Nodes, beginNodes, imperfections);
                        Node beginNode = beginNodes[0] as Node;
                        femElement1D.BeginNode = beginNode.Id;
                        ConnectSeparatedNode((beginPoint as IModelItem).Id, femElement1D.BeginNode, analysisModel);
                      }
                      if (separateEndNode)
                      {
                        IList<IPoint3D> endNodes = new List<IPoint3D>();
                        CreateNode(new Point3D(endPoint), analysisModel.Nodes, endNodes, imperfections);
                        Node endNode = endNodes[0] as Node;
                        femElement1D.EndNode = endNode.Id;
                        ConnectSeparatedNode((endPoint as IModelItem).Id, femElement1D.EndNode, analysisModel);
                      }
                      // For example, positions 0.2 and 0.6 give 0.4. If GetFactorLength returns
                      // 0.3 there on a curve 10 long, midLength is 3, and with zones at 4 and 10
                      // the zone at 4 is chosen.
                      double midPosition = (beginPosition + endPosition) * 0.5;
                      double lengthFactor = 0.0;
                      member.Curve.GetFactorLength(element1D.Segment, midPosition, ref lengthFactor);
                      double midLength = lengthFactor * curveLength;
                      IConstantStiffnessZone constantStiffnessZone = orderedZones.FirstOrDefault((IConstantStiffnessZone x) => x.CurveParam >= midLength);
                      // A midpoint beyond the last zone's CurveParam matches no zone, so no beam
                      // is added and the id counter does not advance.
                      if (constantStiffnessZone != null)
                      {
                        GetStiffnessProperties(constantStiffnessZone.Stiffness, out double EA, out double EJZ, out double EJY, analysisModel.StructuralModel);
                        PhysicalType1D physicalType1D = (PhysicalType1D)CreatePhysicalType1D(constantStiffnessZone.Stiffness.Area, constantStiffnessZone.Stiffness.TorsionConstant, EA, EJZ, 1);
                        physicalType1D.Label = constantStiffnessZone.Stiffness.Label;
                        physicalType1D.StructuralId = constantStiffnessZone.Stiffness.Id;
                        femElement1D.PhysicalType = AddPhysicalType(physicalType1D, analysisModel);
                        SetRelativePositions(beginPosition, endPosition, element1D, femElement1D);
                        IMatrix44 rotationMatrix = GetLocalCoordinateSystem(element1D, segmentNodes[i], segmentNodes[i + 1]);
                        SetLocalCoordinateSystem(rotationMatrix, femElement1D, segmentNodes[i], segmentNodes[i + 1]);
                        // The stiffness offsets are given along local y and z; they are turned
                        // into a global vector and added to whatever offsets both ends already
                        // carry, shifting the whole beam.
                        Vector3D offset = rotationMatrix.TransformToGlobal(new Vector3D(0.0, constantStiffnessZone.Stiffness.OffsetY, constantStiffnessZone.Stiffness.OffsetZ));
                        femElement1D.BeginOffsetX += offset.X;
                        femElement1D.EndOffsetX += offset.X;
                        femElement1D.BeginOffsetY += offset.Y;
                        femElement1D.EndOffsetY += offset.Y;
                        femElement1D.BeginOffsetZ += offset.Z;
                        femElement1D.EndOffsetZ += offset.Z;
                        // The reference vector is the local z axis of the rotation matrix.
                        femElement1D.RefVectorX = rotationMatrix.AxisZ.X;
                        femElement1D.RefVectorY = rotationMatrix.AxisZ.Y;
                        femElement1D.RefVectorZ = rotationMatrix.AxisZ.Z;
                        SetReleases(femElement1D, rotationMatrix, element.Releases, analysisModel.StructuralModel);
                        // The id is taken only once the beam is complete and added, so ids stay
                        // consecutive across all members and segments.
                        femElement1D.Id = lastElemen1DId;
                        analysisModel.Elements.Add(femElement1D);
                        // The beam's segment is a straight line between its two nodes, whatever
                        // the shape of the source segment.
                        femElement1D.Segment = new LineSegment3D(beginPoint, endPoint);
                        femElements.Add(femElement1D);
                        lastElemen1DId++;
                      }
                    }
                  }
                }
                int idForItem = element1D.Id;
                analysisModel.ElementsByOriginId.Add(idForItem, femElements);
                // A new list is taken so the next segment starts empty; the list that came from or
                // went into SegmentNodes is kept.
                segmentNodes = new List<IPoint3D>();
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Collects load cases, 2D elements and 1D members from the structural model and passes them,
    /// with both models, to ApplyLoad.
    /// </summary>
    protected void AddLoad(AnalysisModelK2 analysisModel, IContainerStorage structuralModel)
    {
      IContainer<ILoadCase> loadCases = structuralModel.GetContainer<ILoadCase>();
      IContainer<IElement2D> elements2D = structuralModel.GetContainer<IElement2D>();
      IContainer<IMember1D> members1D = structuralModel.GetContainer<IMember1D>();
      this.ApplyLoad(analysisModel, structuralModel, loadCases, elements2D, members1D);
    }
  }
}
