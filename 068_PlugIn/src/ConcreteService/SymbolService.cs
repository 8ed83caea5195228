using System;
namespace PlugIn.ConcreteService
{
  /// <summary>
  /// A Flags enum, so values combine bitwise. For example, GENERIC | CHECKBOX gives 3.
  /// </summary>
  [Flags]
  internal enum SymbolService
  {
    CREDUIWIN_GENERIC = 1,
    CREDUIWIN_CHECKBOX = 2,
    CREDUIWIN_AUTHPACKAGE_ONLY = 16,
    CREDUIWIN_IN_CRED_ONLY = 32,
    CREDUIWIN_ENUMERATE_ADMINS = 256,
    CREDUIWIN_ENUMERATE_CURRENT_USER = 512,
    CREDUIWIN_SECURE_PROMPT = 4096,
    /// <summary>
    /// The highest bit defined here, 0x10000000. It still fits in a signed int.
    /// </summary>
    CREDUIWIN_PACK_32_WOW = 268435456
  }
}
