using CI.SceneDrw2D;
using CssModeler.Data;
using SyneLin.Common;

using System;

namespace CssModeler.PlugIn
{
  /// <summary>
  /// Interface of the access to the SDK models.
  /// </summary>
  public interface ICssEditorDAL
  {
    /// <summary>
    /// Drawing results arrive through the callback instead of a return value, so callers must not
    /// assume the scene is ready when the method returns.
    /// </summary>
    void MainScene2D(CssPresenterSetup drawingSetup, Action<Scene2D> callback);
    void SectionScene2D(CssDataContract data, int sectionID, SectionPresenterSetup setup, Action<Scene2D> callback);
    /// <summary>
    /// The callback receives two scenes at once.
    /// </summary>
    void DrawResultsIntoScene2D(CssDataContract data, int selectedDesignDataID, CssPresenterSetup setup, Action<Scene2D, Scene2D> callback);
    void NotifyCrossSectionChanged(int cssId);
    /// <summary>
    /// The row ID is delivered asynchronously through the callback.
    /// </summary>
    void GetLastExtremeMatrixRowID(Action<int> callback);

    /// <summary>
    /// Get the actual data structure of the editor's data set.
    /// </summary>
    CssDataContract Data { get; }

    /// <summary>
    /// Get the access to the SDK models.
    /// </summary>
    IWsPipe WsPipe { get; }
  }
}
