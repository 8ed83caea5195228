using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the enumerator over a container's points.</summary>
	internal static class OptionsSite
	{
		internal static IEnumerator<IPoint3D> UpdateDirectory(IContainer<IPoint3D> container)
		{
			return container.GetEnumerator();
		}
	}
}
