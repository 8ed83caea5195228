using System;

namespace App.Actions
{
	/// <summary>
	/// The type of the object, as a change log records it.
	/// </summary>
	internal static class InstanceHolder099
	{
		internal static Type Invoke(object item) => item.GetType();
	}
}
