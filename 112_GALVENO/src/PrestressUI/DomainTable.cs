namespace GALVENO.PrestressUI
{
	internal sealed class DomainTable
	{
		protected internal static readonly DomainTable nameHandle;
	}
}
