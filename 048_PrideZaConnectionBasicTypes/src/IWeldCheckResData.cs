namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Result of a weld check, as the code checkers fill it and the connection groups it.
  /// </summary>
  public interface IWeldCheckResData
  {
    /// <summary>
    /// Length of the weld; a closed weld's length covers its whole contour.
    /// </summary>
    double Length { get; set; }
    bool IsClosedWeld { get; set; }
    bool Detailing { get; set; }
  }
}
