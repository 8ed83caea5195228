namespace GALVENO.PrestressUI
{
  /// <summary>
  /// Two counts, Max and Available. Nothing ties them together, so Available may exceed Max or be
  /// negative.
  /// </summary>
  internal class ConditionEventArgs
  {
    int lastContainer;
    int fontList;
    internal int Max
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return lastContainer;
      }
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      set
      {
        lastContainer = value;
      }
    }
    internal int Available
    {
      [System.Diagnostics.DebuggerStepThrough]
      [System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return fontList;
      }
      [System.Diagnostics.DebuggerStepThrough, System.Diagnostics.DebuggerNonUserCode]
      set
      {
        fontList = value;
      }
    }
  }
}
