using System;

namespace App.Actions
{
	/// <summary>
	/// Releases the results object (an analysis model, a check result storage, the RCS results).
	/// </summary>
	internal static class SingletonHolder332
	{
		internal static void Invoke(IDisposable item) => item.Dispose();
	}
}
