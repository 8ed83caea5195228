using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.DataModel;
using CI.Geometry3D;
using FrameModeler.DataProviderService.Data;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.WsBase.DataProvider;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// Keeps a frame and the structural model of its design project in step, both ways: each node
  /// of the frame is a connection point of the model (same id, at the node), each beam a member
  /// (same id) with one straight element between its nodes' points. What one side no longer holds
  /// is removed from the other.
  /// </summary>
  public class FrameModelSynchronizer : IModelSynchronizer<FrameData, FramePictureStatusData> {
    private const double Tolerance = 1e-6;

    public bool UpdateIdeaProject(IModelProvider<FrameData, FramePictureStatusData> wsModel, IIdeaProject ideaProject, out string message) {
      IStructuralModel model = ideaProject?.ServiceInputParam?.StructuralModel;
      FrameData frame = wsModel?.Data;
      if (model == null || frame == null) {
        message = "The project holds no structural model to update.";
        return false;
      }

      var problems = new StringBuilder();
      IContainer<IConnectionPoint> points = model.GetContainer<IConnectionPoint>();
      IContainer<IMember1D> members = model.GetContainer<IMember1D>();
      IContainer<IElement1D> elements = model.GetContainer<IElement1D>();

      foreach (NodeData node in frame.Node.Values) {
        IConnectionPoint point;
        if (!points.TryGetValue(node.Id, out point))
          point = model.StructureItemFactory.CreateConnectionPoint(node.Id);
        point.Name = node.Name;
        point.Node = new Point3D(node.X, node.Y, node.Z);
      }
      foreach (IConnectionPoint point in points.GetElements().Values.Where(p => !frame.Node.ContainsKey(p.Id)).ToList())
        points.Remove(point);

      var kept = new HashSet<int>();
      foreach (BeamData beam in frame.Beam.Values) {
        NodeData begin, end;
        if (!frame.Node.TryGetValue(beam.BeginNode, out begin) || !frame.Node.TryGetValue(beam.EndNode, out end)) {
          problems.AppendLine(string.Format("Beam {0} has no node at one of its ends and is left out.", beam.Name));
          continue;
        }
        IMember1D member;
        if (!members.TryGetValue(beam.Id, out member))
          member = model.StructureItemFactory.CreateMember1D(beam.Id);
        IElement1D element = member.Elements1D.FirstOrDefault();
        if (element == null) {
          element = model.StructureItemFactory.CreateElement1D();
          member.Elements1D.Add(element);
        }
        var segment = new LineSegment3D(new Point3D(begin.X, begin.Y, begin.Z), new Point3D(end.X, end.Y, end.Z));
        member.Name = beam.Name;
        element.Name = beam.Name;
        element.Segment = segment;
        member.Geometry = new PolyLine3D(new ISegment3D[] { segment });
        kept.Add(beam.Id);
      }
      foreach (IMember1D member in members.GetElements().Values.Where(m => !kept.Contains(m.Id)).ToList()) {
        foreach (IElement1D element in member.Elements1D)
          elements.Remove(element);
        members.Remove(member);
      }

      model.Commit();
      message = problems.ToString().TrimEnd();
      return message.Length == 0;
    }

    public bool UpdateWsModelData(IServiceInputParam serviceInputParam, IModelProvider<FrameData, FramePictureStatusData> wsModel) {
      IStructuralModel model = serviceInputParam?.StructuralModel;
      FrameData frame = wsModel?.Data;
      if (model == null || frame == null)
        return false;

      var nodes = new Dictionary<int, NodeData>();
      foreach (IConnectionPoint point in model.GetContainer<IConnectionPoint>().GetElements().Values.Where(p => p.Node != null)) {
        NodeData node;
        if (!frame.Node.TryGetValue(point.Id, out node))
          node = new NodeData { Id = point.Id };
        node.Name = point.Name;
        node.X = point.Node.X;
        node.Y = point.Node.Y;
        node.Z = point.Node.Z;
        nodes[node.Id] = node;
      }

      var beams = new Dictionary<int, BeamData>();
      foreach (IMember1D member in model.GetContainer<IMember1D>().GetElements().Values) {
        ILineSegment3D line = member.Elements1D.FirstOrDefault()?.LineSegment;
        if (line == null || member.Elements1D.Count != 1)
          continue;
        BeamData beam;
        if (!frame.Beam.TryGetValue(member.Id, out beam))
          beam = new BeamData { Id = member.Id };
        beam.Name = member.Name;
        beam.BeginNode = NodeAt(nodes, line.StartPoint).Id;
        beam.EndNode = NodeAt(nodes, line.EndPoint).Id;
        beams[beam.Id] = beam;
      }

      frame.Node.Clear();
      foreach (NodeData node in nodes.Values)
        frame.Node[node.Id] = node;
      frame.Beam.Clear();
      foreach (BeamData beam in beams.Values)
        frame.Beam[beam.Id] = beam;
      return true;
    }

    public bool CheckIdeaProject(IModelProvider<FrameData, FramePictureStatusData> wsModel, IIdeaProject ideaProject, out string message, out bool askContinue) {
      IStructuralModel model = ideaProject?.ServiceInputParam?.StructuralModel;
      FrameData frame = wsModel?.Data;
      askContinue = false;
      if (model == null || frame == null) {
        message = "The project holds no structural model.";
        return false;
      }

      var differences = new StringBuilder();
      IContainer<IMember1D> members = model.GetContainer<IMember1D>();
      foreach (BeamData beam in frame.Beam.Values) {
        NodeData begin, end;
        if (!frame.Node.TryGetValue(beam.BeginNode, out begin) || !frame.Node.TryGetValue(beam.EndNode, out end)) {
          message = string.Format("Beam {0} has no node at one of its ends.", beam.Name);
          return false;
        }
        IMember1D member;
        ILineSegment3D line = members.TryGetValue(beam.Id, out member) ? member.Elements1D.FirstOrDefault()?.LineSegment : null;
        if (line == null)
          differences.AppendLine(string.Format("Beam {0} is not in the project.", beam.Name));
        else if (Distance(line.StartPoint, begin) > Tolerance || Distance(line.EndPoint, end) > Tolerance)
          differences.AppendLine(string.Format("Beam {0} lies elsewhere in the project.", beam.Name));
      }
      foreach (IMember1D member in members.GetElements().Values.Where(m => !frame.Beam.ContainsKey(m.Id)))
        differences.AppendLine(string.Format("Member {0} of the project is not in the frame.", member.Name));

      message = differences.ToString().TrimEnd();
      askContinue = message.Length > 0;
      return message.Length == 0;
    }

    private static NodeData NodeAt(Dictionary<int, NodeData> nodes, IPoint3D point) {
      NodeData node = nodes.Values.FirstOrDefault(n => Distance(point, n) <= Tolerance);
      if (node == null) {
        node = new NodeData { Id = nodes.Count == 0 ? 1 : nodes.Keys.Max() + 1, X = point.X, Y = point.Y, Z = point.Z };
        nodes[node.Id] = node;
      }
      return node;
    }

    private static double Distance(IPoint3D point, NodeData node) {
      return Math.Sqrt(Math.Pow(point.X - node.X, 2) + Math.Pow(point.Y - node.Y, 2) + Math.Pow(point.Z - node.Z, 2));
    }
  }
}
