namespace PrideZa.SMember
{
	/// <summary>
	/// The member app's dialog titles. The resource file that holds their text is not in the
	/// tree: as any missing string table, each gives its key as text.
	/// </summary>
	internal static class StringResources
	{
		public static string Concrete_Calculation_Type => nameof(Concrete_Calculation_Type);

		public static string Result_Calculations_Settings => nameof(Result_Calculations_Settings);
	}
}
