using System;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="Condition"/> (declared in Conditions.cs with its field only), given to it as a
	/// static extension member: gives the type of a type handle.
	/// </summary>
	internal static class ConditionHolder
	{
		extension(Condition)
		{
			internal static Type UpdateDirectory(RuntimeTypeHandle handle)
			{
				return Type.GetTypeFromHandle(handle);
			}
		}
	}
}
