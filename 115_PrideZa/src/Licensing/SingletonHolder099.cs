using PrideZa.Diagnostics;

namespace Licensing
{
	/// <summary>
	/// Sets a diagnostics tag that holds for all that is logged from now on.
	/// </summary>
	internal static class SingletonHolder099
	{
		internal static void Invoke(string key, string value)
		{
			IdeaDiagnostics.SetGlobalScopeTag(key, value);
		}
	}
}
