namespace SyneLin.WsLibCssClient.Mprl
{
  /// <summary>
  /// Builds the filter text by which the MPRL client lists tables: its terms joined by '|'
  /// ("ECEN|Steel"), as <see cref="DalMprl"/> reads it.
  /// </summary>
  public static class DalMprlFilterName
  {
    public static string StringOpt(params string[] terms)
    {
      return string.Join("|", terms);
    }
  }
}
