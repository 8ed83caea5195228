namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether a dialog ended with OK.</summary>
	internal static class IconSentinel
	{
		internal static bool Invoke(ref bool? dialogResult)
		{
			return dialogResult.GetValueOrDefault();
		}

		internal static bool Call(ref bool? dialogResult)
		{
			return dialogResult.GetValueOrDefault();
		}
	}
}
