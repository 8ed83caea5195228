namespace SyneLin.WsLibCssClient
{
  using SyneLin.WsLibCssService;

  /// <summary>
  /// Default materials
  /// </summary>
  public interface IDefaultMaterial
  {
    /// <summary>
    /// Steel
    /// </summary>
    MaterialMprlData Steel { get; }

    /// <summary>
    /// Concrete
    /// </summary>
    MaterialMprlData Concrete { get; }

    /// <summary>
    /// BoltGrade
    /// </summary>
    MaterialMprlData BoltGrade { get; }
  }
}
