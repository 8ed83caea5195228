/*
 * Plain holder for a password and a username with no checks on either value.
 */
using System.Diagnostics;
using System.Security.Authentication.ExtendedProtection;

namespace PlugIn.ConcreteService
{
  internal class DiskTable
  {
    #region Properties

    internal string Password { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    internal string Username { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    #endregion
  }
}
