using Unity;

namespace GALVENO.ConcServicePresentation.Protocol
{
  public class ResultCheckPresenter
  {
    /// <summary>
    /// Unity container - for translation etc.
    /// </summary>
    IUnityContainer container;

    /// <summary>
    /// The container is held for later use; nothing in this class reads it yet.
    /// </summary>
    public ResultCheckPresenter( IUnityContainer container )
    {
      this.container = container;
    }
  }
}
