/*
 * Plain holder for a password, a username, an IP and a port, with no validation; the IP is kept as
 * text and the port as an int.
 */
using System.Diagnostics;
using System.Security.Authentication.ExtendedProtection;

namespace PlugIn.ConcreteService
{
  internal class DialogStream
  {

    #region Properties

    internal string Password { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    internal string Username { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    internal string IP { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }
    
    internal int Port { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    #endregion
  }
}
