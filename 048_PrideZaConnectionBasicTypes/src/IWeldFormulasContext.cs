namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// What the weld formulas of a report read besides the check values.
  /// </summary>
  public interface IWeldFormulasContext
  {
    DetailingErrorsInfo DetailingErrorsInfo { get; set; }
  }
}
