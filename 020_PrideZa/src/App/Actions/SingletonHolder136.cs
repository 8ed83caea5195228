using System;
using PrideZa.SMemberStore.Tools;

namespace App.Actions
{
	/// <summary>
	/// The difference of one property of an object of the type given.
	/// </summary>
	internal static class SingletonHolder136
	{
		internal static ObjectDiff Call(int id, Type objectType, string propertyName) => new ObjectDiff(id, objectType, propertyName);
	}
}
