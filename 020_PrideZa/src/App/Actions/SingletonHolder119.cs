using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// A copy of the drawing setup to change, so the stored one keeps its values.
	/// </summary>
	internal static class SingletonHolder119
	{
		internal static DrawingSetup Invoke(DrawingSetup setup) => setup.GetShallowCopy();
	}
}
