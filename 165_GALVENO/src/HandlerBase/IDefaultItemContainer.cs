using System;

namespace GALVENO.HandlerBase
{
	/// <summary>
	/// The last item of each type that the user set up, which the next new item of that type starts from.
	/// </summary>
	public interface IDefaultItemContainer
	{
		bool IsDefaultItemAvailable(Type type);

		object GetDefaultItem(Type type);

		void UpdateDefaultItem(Type type, object item);
	}
}
