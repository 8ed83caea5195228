using System;

namespace Core
{
	/// <summary>
	/// A call in hiding of the signature check: the action's id is read from its text.
	/// </summary>
	internal static class Holder073
	{
		internal static void SetGuid(ref Guid target, string text)
		{
			target = new Guid(text);
		}
	}
}
