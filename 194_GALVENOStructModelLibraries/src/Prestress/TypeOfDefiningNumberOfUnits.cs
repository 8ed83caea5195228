namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>How the number of prestressing units of a stressing bed is given.</summary>
	public enum TypeOfDefiningNumberOfUnits
	{
		None,
		Custom,
		UserDefinition
	}
}
