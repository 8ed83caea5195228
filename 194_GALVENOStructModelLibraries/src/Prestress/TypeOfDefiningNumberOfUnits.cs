namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>How the number of prestressing units of a stressing bed is given.</summary>
	public enum TypeOfDefiningNumberOfUnits
	{
		None,
		/// <summary>Given by the user; UserDefinition, UserDefined, DefiningByInput and ByUser are the versions' names of it.</summary>
		Custom,
		UserDefinition = Custom,
		/// <summary>The number of units follows the strand groups (083's stressing bed chapters' converter).</summary>
		ByGroup = 3,
		/// <summary>One unit a strand.</summary>
		ByStrand = 4,
		/// <summary>Given by the user (the chapters' converter's name for it).</summary>
		UserDefined = Custom,
		DefiningByInput = Custom,
		ByUser = Custom,
	}
}
