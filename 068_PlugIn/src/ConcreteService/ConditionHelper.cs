using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ConditionHelper
	{
		internal static readonly ConditionHelper uriHandle;
	}
}
