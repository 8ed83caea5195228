namespace GALVENO.PrestressUI
{
	internal sealed class ActivatorOptions
	{
		protected internal static readonly ActivatorOptions nameHandle;
	}
}
