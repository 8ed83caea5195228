using System.Collections;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ConditionStream"/> (declared in Conditions.cs with its field only), given to it as a
	/// static extension member: moves an enumeration on to its next item.
	/// </summary>
	internal static class ConditionStreamHolder
	{
		extension(ConditionStream)
		{
			internal static bool UpdateDirectory(IEnumerator enumerator)
			{
				return enumerator.MoveNext();
			}
		}
	}
}
