using System;
using CI.DataModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: The type of the items that a container holds.</summary>
	internal static class PathManagerImageEventArgs
	{
		public static Type ToggleVector(IContainer container)
		{
			return container.GetContItemType();
		}
	}
}
