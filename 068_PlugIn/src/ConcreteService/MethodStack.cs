using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Zero runs the action, and one installs.
	/// </summary>
	internal enum MethodStack : uint
	{
		Execute = 0U,
		Install = 1U
	}
}
