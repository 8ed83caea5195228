namespace GALVENO.PrestressUI
{
	internal sealed class DomainSettings
	{
		protected internal static readonly DomainSettings nameHandle;
	}
}
