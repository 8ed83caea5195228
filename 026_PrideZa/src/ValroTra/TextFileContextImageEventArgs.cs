using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: The id of a type, under which the store keeps its container.</summary>
	internal static class TextFileContextImageEventArgs
	{
		public static Guid ToggleVector(Type type)
		{
			return CI.DataModel.ContainerStorage.GetContainerId(type);
		}
	}
}
