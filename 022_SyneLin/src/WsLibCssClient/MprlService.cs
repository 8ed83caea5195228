namespace SyneLin.WsLibCssClient
{
  using SyneLin.WsLibCssClient.Mprl;

  /// <summary>
  /// Hands out the client of the MPRL library that the navigator's dialogs read their tables from.
  /// </summary>
  public static class MprlService
  {
    /// <summary>A new client over the application's library storage; the caller disposes it.</summary>
    public static IDalMprl DalMprl()
    {
      return new Mprl.DalMprl();
    }
  }
}
