using SyneLin.Common;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;

namespace CssModeler.PlugIn
{
  /// <summary>
  /// Interface of the Editor view model wrapper.
  /// </summary>
  public interface ICssEditorWr
  {
    /// <summary>
    /// Get the project data wrapper.
    /// </summary>
    ProjectDataWr ProjectData { get; }

    /// <summary>
    /// Collection of material wrappers.
    /// </summary>
    DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials { get; }

    /// <summary>
    /// Collection of cross-sections wrappers.
    /// </summary>
    DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSections { get; }

    /// <summary>
    /// Collection of matrix result wrappers.
    /// </summary>
    DiWrapperDictionary<Data.MatrixData, MatrixDataWr> Matrixes { get; }

    /// <summary>
    /// Collection of design data wrappers.
    /// </summary>
    DiWrapperDictionary<Data.DesignData, DesignDataWr> DesignData { get; }

    /// <summary>
    /// The material type that is used throughout the model.
    /// </summary>
    MaterialType MaterialType { get; }
  }
}
