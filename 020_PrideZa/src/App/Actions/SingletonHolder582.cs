using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// Sets the rendering mode of the drawing setup.
	/// </summary>
	internal static class SingletonHolder582
	{
		internal static void Invoke(DrawingSetup setup, RenderingMode renderingMode) => setup.RenderingMode = renderingMode;
	}
}
