using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using FrameModeler.DataProviderService.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// The data service's import of an open model (its XML, an OpenModel or an OpenModelContainer)
  /// into frame data: points become nodes (supported where a point support stands), straight 1D
  /// elements become beams between their end points with their cross-sections, and the load
  /// groups, load cases and combinations are taken over. A plane frame (all but frame3D) must lie
  /// in one YZ plane; curved elements are left out and listed as nonconformities.
  /// </summary>
  public class Convertor_IOM_FrameData : IConvertor_IOM_FrameData {
    private const double Tolerance = 1e-6;

    public IOMtoFrameDataResult IOMtoFrameData(byte[] data, StringParam subApp) {
      OpenModel model;
      try {
        model = Read(data);
      }
      catch (Exception e) when (e is InvalidOperationException || e is XmlException) {
        return new IOMtoFrameDataResult { Message = e.Message };
      }

      TypeSubApp app;
      switch (subApp?.Value) {
        case "frame": app = TypeSubApp.Frame; break;
        case "frame3D": app = TypeSubApp.Frame3D; break;
        case "beam": app = TypeSubApp.Beam; break;
        case "column":
        case "pilo": app = TypeSubApp.Column; break;
        case "bridge": app = TypeSubApp.Bridge; break;
        default: return new IOMtoFrameDataResult { Message = "Unknown frame modeler program: " + subApp?.Value };
      }

      var frame = new FrameData { SubApp = app };
      frame.ProjectData.Name = model.ProjectData?.Name;
      frame.ProjectData.CountryCode = CI.Common.CountryCodeExtensions.GetCodeType(model.OriginSettings?.CountryCode ?? CountryCode.ECEN);
      frame.ProjectData.MaterialType = model.MatConcrete.Any() ? MaterialType.Concrete : MaterialType.Steel;
      frame.ProjectData.LoadPlaneType = app == TypeSubApp.Frame3D ? LoadPlaneType.LoadPlane3D : LoadPlaneType.YZ;

      foreach (var point in model.Point3D)
        frame.Node[point.Id] = new NodeData { Id = point.Id, Name = point.Name, X = point.X, Y = point.Y, Z = point.Z };
      foreach (var support in model.PointSupportNode) {
        NodeData node;
        if (support.Node != null && frame.Node.TryGetValue(support.Node.Id, out node))
          node.Support = true;
      }
      if (frame.LoadPlaneType == LoadPlaneType.YZ && frame.Node.Values.Any(n => Math.Abs(n.X - frame.Node.Values.First().X) > Tolerance))
        return new IOMtoFrameDataResult { Message = "The model does not lie in one YZ plane; import it as a 3D frame." };

      foreach (var css in model.CrossSection)
        frame.CrossSection[css.Id] = new CrossSectionData { Id = css.Id, Name = css.Name, CssType = frame.ProjectData.MaterialType };

      foreach (var element in model.Element1D) {
        var segment = model.GetItem(element.Segment) as LineSegment3D;
        if (segment == null || segment.StartPoint == null || segment.EndPoint == null) {
          AddNonconformity(frame, string.Format("Element {0} is not a straight member and is left out.", element.Name));
          continue;
        }
        frame.Beam[element.Id] = new BeamData {
          Id = element.Id,
          Name = element.Name,
          BeginNode = segment.StartPoint.Id,
          EndNode = segment.EndPoint.Id,
          CrossSection = element.CrossSectionBegin?.Id ?? 0
        };
      }
      if (frame.Beam.Count == 0)
        return new IOMtoFrameDataResult { Message = "The model holds no straight member." };

      foreach (var group in model.LoadGroup)
        frame.LoadGroup[group.Id] = new LoadGroupData { Id = group.Id, Name = group.Name, Permanent = group.GroupType == SyneLin.OpenModel.Loading.LoadGroupType.Permanent };
      foreach (var loadCase in model.LoadCase)
        frame.LoadCase[loadCase.Id] = new LoadCaseData { Id = loadCase.Id, Name = loadCase.Name, LoadGroup = loadCase.LoadGroup?.Id ?? 0 };
      foreach (var combi in model.CombiInput) {
        var combination = new CombinationData { Id = combi.Id, Name = combi.Name };
        AddCombinationItems(model, combi, 1.0, combination);
        frame.Combination[combi.Id] = combination;
      }
      return new IOMtoFrameDataResult { Result = frame };
    }

    /// <summary>
    /// The combination's load cases with their factors (times the given factor); a combination
    /// that it holds gives its own load cases, its factors times the item's.
    /// </summary>
    private static void AddCombinationItems(OpenModel model, SyneLin.OpenModel.Loading.CombiInput combi, double factor, CombinationData combination) {
      foreach (var item in combi.Items) {
        double sum;
        if (item.LoadCase != null) {
          combination.Items.TryGetValue(item.LoadCase.Id, out sum);
          combination.Items[item.LoadCase.Id] = sum + factor * item.Coeff;
        }
        else if (model.GetItem(item.Combination) is SyneLin.OpenModel.Loading.CombiInput inner)
          AddCombinationItems(model, inner, factor * item.Coeff, combination);
      }
    }

    private static OpenModel Read(byte[] data) {
      using (var reader = XmlReader.Create(new MemoryStream(data))) {
        reader.MoveToContent();
        if (reader.LocalName == nameof(OpenModelContainer))
          return ((OpenModelContainer)new XmlSerializer(typeof(OpenModelContainer)).Deserialize(reader)).OpenModel;
        return (OpenModel)new XmlSerializer(typeof(OpenModel)).Deserialize(reader);
      }
    }

    private static void AddNonconformity(FrameData frame, string message) {
      int id = frame.ImportNonconformity.Count + 1;
      frame.ImportNonconformity[id] = new ImportNonconformity { Id = id, Message = message };
    }
  }
}
