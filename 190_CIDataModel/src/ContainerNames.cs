using System.Collections.Generic;

namespace CI.DataModel
{
	/// <summary>
	/// The other names under which the callers read a container's items.
	/// </summary>
	public static class ContainerNames
	{
		extension<T>(IContainer<T> container)
		{
			/// <summary>The container's items.</summary>
			public IEnumerable<T> GetValues() => container.GetElements().Values;
		}
	}
}
