namespace SyneLin.Grcs
{
  using System;

  using CI.SceneDrw2D;

  using SyneLin.Common.PlugIn;
  using SyneLin.WsBase;
  using SyneLin.WsLibCssService.Grcs;
  using SyneLin.WsLibCssService;
  using Grcs.Member;
  using SyneLin.WsLibCssClient;
  using WsCommon.DataContract;

  /// <summary>
  /// GrcsEditorVM interface
  /// </summary>
  public interface IGrcsEditorVM : ICBaseMaterialVM
  {
    /// <summary>
    /// Сoncrete cover wrapper
    /// </summary>
    IWrController<GrcsDataContract> Wrapper { get; }

    /// <summary>
    /// SetupWrapper
    /// </summary>
    GrcsDrawingSetupWr SetupWrapper { get; }

    /// <summary>
    /// Recorder
    /// </summary>
    IWrDataRecorder Recorder { get; }

    /// <summary>
    /// All Edges Cover
    /// </summary>
    DiViewModelList<GrcsCssEdgeCoverVM> AllEdgesCover { get; }

    /// <summary>
    /// Base Edges Cover
    /// </summary>
    DiViewModelList<GrcsCssEdgeCoverVM> BaseEdgesCover { get; }

    /// <summary>
    /// Stirrups
    /// </summary>
    DiViewModelList<GrcsStirrupVM> Stirrups { get; }

    /// <summary>
    /// Looped bars
    /// </summary>
    DiViewModelList<GrcsLoopedBarsVM> LoopedBars { get; }

    /// <summary>
    /// Reinforcement Layers
    /// </summary>
    DiViewModelList<GrcsLongReinfLayerVM> ReinfLayers { get; }

    /// <summary>
    /// Reinforcement Bars
    /// </summary>
    DiViewModelList<GrcsReinfBarVM> ReinfBars { get; }

    /// <summary>
    /// CssVertexes
    /// </summary>
    DiViewModelList<GrcsCssVertexVM> CssVertexes { get; }

    /// <summary>
    /// CssCompEdges
    /// </summary>
    DiViewModelList<GrcsCssVertexVM> CssCompEdges { get; }

    /// <summary>
    /// Pure Css Comp Edges as arc
    /// </summary>
    DiViewModelList<GrcsCssVertexVM> PureCssCompEdges { get; }

    /// <summary>
    /// StirrupVertexes
    /// </summary>
    DiViewModelList<GrcsStirrupVertexVM> StirrupVertexes { get; }

    /// <summary>
    /// TendonBarLayers
    /// </summary>
    DiViewModelList<GrcsTendonBarLayerVM> TendonLayers { get; }

    /// <summary>
    /// TendonDuctLayers
    /// </summary>
    DiViewModelList<GrcsTendonDuctLayerVM> DuctLayers { get; }

    /// <summary>
    /// ProjectDataWr
    /// </summary>
    GrcsProjectDataWr ProjectDataWr { get; }

    /// <summary>
    /// SlabOnTrapezoidalSheetCss
    /// </summary>
    bool SlabOnTrapezoidalSheetCss { get; }

    /// <summary>
    /// TendonMaterialArea
    /// </summary>
    double TendonMaterialArea(int matId);
        
    /// <summary>
    /// TendonMaterialDiameter
    /// </summary>
    double TendonMaterialDiameter(int matId);

    /// <summary>
    /// AlterTendonDiameter
    /// </summary>
    double AlterTendonDiameter(int tendonId);
  }

  /// <summary>
  /// MemberGrcsEditorVM interface
  /// </summary>
  public interface IMemberGrcsEditorVM : ICBaseMaterialVM
  {
    /// <summary>
    /// Сoncrete cover wrapper
    /// </summary>
    IWrController<GrcsDataContract> Wrapper { get; }

    /// <summary>
    /// SetupWrapper
    /// </summary>
    GrcsDrawingSetupWr SetupWrapper { get; }

    /// <summary>
    /// Recorder
    /// </summary>
    IWrDataRecorder Recorder { get; }

    /// <summary>
    /// Css
    /// </summary>
    DiViewModelList<MemberCrossSectionVM> Css { get; }

    /// <summary>
    /// All Edges Cover
    /// </summary>
    DiViewModelList<MemberGrcsCssEdgeCoverVM> AllEdgesCover { get; }

    /// <summary>
    /// Base Edges Cover
    /// </summary>
    DiViewModelList<MemberGrcsCssEdgeCoverVM> BaseEdgesCover { get; }

    /// <summary>
    /// Stirrups
    /// </summary>
    DiViewModelList<MemberGrcsStirrupVM> Stirrups { get; }

    /// <summary>
    /// Looped bars
    /// </summary>
    DiViewModelList<MemberGrcsLoopedBarsVM> LoopedBars { get; }

    /// <summary>
    /// Reinforcement Layers
    /// </summary>
    DiViewModelList<MemberGrcsLongReinfLayerVM> ReinfLayers { get; }

    /// <summary>
    /// Reinforcement Bars
    /// </summary>
    DiViewModelList<MemberGrcsReinfBarVM> ReinfBars { get; }

    /// <summary>
    /// CssVertexes
    /// </summary>
    DiViewModelList<MemberGrcsCssVertexVM> CssVertexes { get; }

    /// <summary>
    /// CssCompEdges
    /// </summary>
    DiViewModelList<MemberGrcsCssVertexVM> CssCompEdges { get; }

    /// <summary>
    /// Pure Css Comp Edges as arc
    /// </summary>
    DiViewModelList<MemberGrcsCssVertexVM> PureCssCompEdges { get; }

    /// <summary>
    /// StirrupVertexes
    /// </summary>
    DiViewModelList<MemberGrcsStirrupVertexVM> StirrupVertexes { get; }

    /// <summary>
    /// ProjectDataWr
    /// </summary>
    GrcsProjectDataWr ProjectDataWr { get; }

    /// <summary>
    /// SlabOnTrapezoidalSheetCss
    /// </summary>
    bool SlabOnTrapezoidalSheetCss { get; }

    /// <summary>
    /// TendonMaterialArea
    /// </summary>
    double TendonMaterialArea(int matId);

    /// <summary>
    /// TendonMaterialDiameter
    /// </summary>
    double TendonMaterialDiameter(int matId);

    /// <summary>
    /// AlterTendonDiameter
    /// </summary>
    double AlterTendonDiameter(int tendonId);

    /// <summary>
    /// AddStirrupVertex
    /// </summary>
    void AddStirrupVertex(GrcsStirrupVertexWr pattern);

    /// <summary>
    /// DeleteStirrupVertex
    /// </summary>
    void DeleteStirrupVertex(GrcsStirrupVertexWr pattern);

    /// <summary>
    /// ChangeMaterialFromDlg
    /// </summary>
    int ChangeMaterialFromDlg(MaterialMprlData newMaterial);

    /// <summary>
    /// OnDelete
    /// </summary>
    void OnDelete(object item);

    /// <summary>
    /// OnCopy
    /// </summary>
    void OnCopy(object item);
  }

  /// <summary>
  /// Interface for task reinforcement.
  /// </summary>
  public interface ITaskReinforcement
  {
    /// <summary>
    /// Action command.
    /// </summary>
    Prism.Commands.DelegateCommand<string> ActionCommand { get; }

    /// <summary>
    /// ChangeMaterialFromDlg
    /// </summary>
    int ChangeMaterialFromDlg(MaterialMprlData newMaterial);
  }
}
