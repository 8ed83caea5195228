using CI.DataModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Copies a container's items into another container.</summary>
	internal static class NetworkConverterImageEventArgs
	{
		public static void ToggleVector(IContainer target, IContainer source)
		{
			target.Copy(source);
		}
	}
}
