using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;

namespace App.Actions
{
	/// <summary>
	/// Adds the difference to the change log.
	/// </summary>
	internal static class SingletonHolder020
	{
		internal static void Invoke(ChangeLogger changeLogger, ObjectDiff difference) => changeLogger.Add(difference);
	}
}
