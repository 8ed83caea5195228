using System;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;

namespace App.Actions
{
	/// <summary>
	/// Records in the change log the difference that eval works out, where it finds one.
	/// </summary>
	internal static class ChangeLogRecorder
	{
		internal static void Invoke(ChangeLogger changeLogger, Func<ObjectDiff> eval) => changeLogger.EvaluateChange(eval);
	}
}
