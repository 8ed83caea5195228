using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ConditionLayoutDirectorySerializer"/> (declared in Conditions.cs with its field only), given to it as a
	/// static extension member: counts the items of a list.
	/// </summary>
	internal static class ConditionLayoutDirectorySerializerHolder
	{
		extension(ConditionLayoutDirectorySerializer)
		{
			internal static int UpdateDirectory<T>(ICollection<T> items)
			{
				return items.Count;
			}
		}
	}
}
