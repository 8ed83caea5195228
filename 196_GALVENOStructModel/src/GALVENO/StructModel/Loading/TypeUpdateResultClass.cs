namespace GALVENO.StructModel.Loading
{
	/// <summary>How a result class follows the model's combinations: chosen by default, rebuilt automatically from the combinations, or changed by the user.</summary>
	public enum TypeUpdateResultClass
	{
		SelectDefault,
		Automatic,
		Changed
	}
}
