namespace GALVENO.PrestressUI
{
	internal sealed class DomainResolver
	{
		internal static readonly DomainResolver nameHandle;
	}
}
