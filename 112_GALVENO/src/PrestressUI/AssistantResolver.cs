namespace GALVENO.PrestressUI
{
  /// <summary>
  /// A login pair held as plain strings. There is no validation, and either value is null until
  /// set.
  /// </summary>
  internal class AssistantResolver
  {
    string lastContainer;
    string fontList;
    internal string Password
    {
      [System.Diagnostics.DebuggerStepThrough]
      [System.Diagnostics.DebuggerNonUserCode]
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
    internal string Username
    {
      [System.Diagnostics.DebuggerStepThrough, System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return fontList;
      }
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      set
      {
        fontList = value;
      }
    }
  }
}
