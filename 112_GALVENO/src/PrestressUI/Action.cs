using System;

namespace GALVENO.PrestressUI
{
	internal sealed class Action
	{
		internal static readonly Action nameHandle;
	}
}
