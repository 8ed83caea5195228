/*
 * Enumerates the palette choices for colouring tensor results, with None as the default value.
 */
namespace GALVENO.UI.Presentation2D.Mesh.Misc
{
	public enum TenzorPallete
	{
		None,
		Colored,
		RedBlue,
		Check,
		CheckCrack,
		CrackValue,
		AreaOptimization,
		CheckDecompression,
		Rainbow,
		Failing
	}
}
