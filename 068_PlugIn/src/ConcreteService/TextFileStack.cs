/*
 * Plain holder for two integers, Max and Available; nothing here keeps Available within Max or
 * either value non-negative.
 */
using System.Diagnostics;
using System.Security.Authentication.ExtendedProtection;

namespace PlugIn.ConcreteService
{
  internal class TextFileStack
  {

      #region Properties

    internal int Max { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }
    
    internal int Available { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    #endregion
  }
}
