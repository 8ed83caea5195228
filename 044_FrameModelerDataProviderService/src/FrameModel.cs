using System;
using System.IO;
using CI.SceneDrw2D;
using FrameModeler.DataProviderService.Data;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using SyneLin.Common;
using SyneLin.WsBase.DataProvider;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// The frame modeler's model in its data provider service: the project's frame data and the
  /// structural model of the design project the service keeps it beside. The frame's analysis
  /// model (FrameModeler.GlobalSolution), its drawing and its RCS stream are in no file: the model
  /// runs no analysis and answers as the solver does when no results come back.
  /// </summary>
  public class FrameModel : IModelProvider<FrameData, FramePictureStatusData> {
    private readonly Func<IServiceInputParam> myServiceInputParam;

    public FrameModel(Func<IServiceInputParam> serviceInputParam) {
      myServiceInputParam = serviceInputParam;
    }

    public FrameData Data { get; set; }

    /// <summary>The design project's input (null: the service keeps no project).</summary>
    public IServiceInputParam ServiceInputParam => myServiceInputParam();

    /// <summary>The structural model of the design project, as the modeler publishes it.</summary>
    public IStructuralModel StructModel => ServiceInputParam?.StructuralModel;

    public bool IsCalculate { get; set; }

    public void CreateNewProject(string param, FrameData data) {
      Data = data ?? new FrameData();
      IsCalculate = Data.Calculated;
    }

    public string GetModelTypeName() {
      return nameof(FrameData);
    }

    /// <summary>Takes the modeler's changed data; its results are no longer valid.</summary>
    public bool UpdateModelerData(FrameData data, IWsServiceCallback callback, out string message) {
      message = null;
      Data = data;
      Data.Calculated = IsCalculate = false;
      return true;
    }

    public bool GoCalculate(IWsServiceCallback callback, out string message) {
      message = null;
      IsCalculate = false;
      return false;
    }

    public MemoryStream CreateStream(string id, byte[] data) {
      return null;
    }

    public Tuple<Scene2D, Scene2D> Draw(FrameData data, FramePictureStatusData drawingSetup) {
      return Tuple.Create<Scene2D, Scene2D>(null, null);
    }

    public void Dispose() {
      Data = null;
    }
  }
}
