using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ConditionInfo
	{
		internal static readonly ConditionInfo uriHandle;
	}
}
