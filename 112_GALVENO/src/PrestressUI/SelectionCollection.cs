namespace GALVENO.PrestressUI
{
  /// <summary>
  /// Server connection settings with a login. No setter validates its value: IP is free text and
  /// Port takes any int, including zero or negative. The defaults are null strings and port 0.
  /// </summary>
  internal class SelectionCollection
  {
    string lastContainer;
    string fontList;
    string namesList;
    int mv;
    
    internal string Password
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
    internal string Username
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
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
    internal string IP
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return namesList;
      }
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      set
      {
        namesList = value;
      }
    }
    internal int Port
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return mv;
      }
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      set
      {
        mv = value;
      }
    }
  }
}
