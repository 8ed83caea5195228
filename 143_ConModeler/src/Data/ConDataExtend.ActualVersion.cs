namespace ConModeler.Data
{
	public static partial class ConDataExtend
	{
		/// <summary>
		/// Vždy upravit současnou verzi pokud je ona, či je v nejbližším čase připravena k vydání
		/// </summary>
		public const int ActualVersion = 28;
	}
}
