using SyneLin.WsLibCssClient;

namespace CssModeler.PlugIn
{
  /// <summary>
  /// Interface of the Editor view model.
  /// </summary>
  public interface ICssEditorVM : ICBaseMaterialVM
  {
    /// <summary>
    /// Get the view's data core wrapper.
    /// </summary>
    ICssEditorWr Wrapper { get; }

    /// <summary>
    /// Raises the event notifying all the main views' scenes has to be regenerated. 
    /// Occurs throughout sections regeneration in order to simulate a simple change of the data.
    /// </summary>
    void RaiseMainSceneRegenerate();
  }
}
