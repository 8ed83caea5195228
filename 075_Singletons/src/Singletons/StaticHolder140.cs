namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the material prices' setup of a new project.</summary>
	internal static class StaticHolder140
	{
		internal static GALVENO.Services.Common.IMaterialPriceSetup Invoke()
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
