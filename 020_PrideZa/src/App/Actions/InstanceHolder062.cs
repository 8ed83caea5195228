using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The rendering mode of the drawing setup.
	/// </summary>
	internal static class InstanceHolder062
	{
		internal static RenderingMode Invoke(DrawingSetup setup) => setup.RenderingMode;
	}
}
