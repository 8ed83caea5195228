namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Makes the materials of a design code by their names in the code's material library tables;
	/// a name that the code's tables of that kind do not hold gives null.
	/// </summary>
	public interface IMaterialFactory
	{
		/// <summary>The structural steel of the name.</summary>
		IMaterial CreateMatSteel(string name);

		/// <summary>The weld metal of the name.</summary>
		IMaterial CreateMatWelding(string name);

		/// <summary>The concrete of the name.</summary>
		IMaterial CreateMatConcrete(string name);

		/// <summary>The bolt grade of the name.</summary>
		IMaterial CreateMatBoltGrade(string name);

		/// <summary>A timber material of no library entry, to be named by the caller.</summary>
		IMaterial CreateMatTimber();
	}
}
