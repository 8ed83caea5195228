using System;
using System.Security.Cryptography;
using System.Security.Principal;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Prompt option bits, combined with OR. Each is a distinct power of two.
	/// </summary>
	[Flags]
	internal enum ReferenceLoader
	{
		CREDUIWIN_GENERIC = 1,
		CREDUIWIN_CHECKBOX = 2,
		CREDUIWIN_AUTHPACKAGE_ONLY = 16,
		CREDUIWIN_IN_CRED_ONLY = 32,
		CREDUIWIN_ENUMERATE_ADMINS = 256,
		CREDUIWIN_ENUMERATE_CURRENT_USER = 512,
		CREDUIWIN_SECURE_PROMPT = 4096,
		/// <summary>
		/// This is the highest bit shown, equal to 0x10000000.
		/// </summary>
		CREDUIWIN_PACK_32_WOW = 268435456
	}
}
