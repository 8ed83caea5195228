namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Sorts the template shapes of a reinforced section into their families.
	/// </summary>
	public static class ShapeTypeHelper
	{
		/// <summary>True for the composite beams (a beam with a slab on it: the CompositeBeam kinds), whose shape is two regions.</summary>
		public static bool IsCompositeShape(ShapeType shapeType)
		{
			return shapeType.ToString().StartsWith("CompositeBeam", System.StringComparison.Ordinal);
		}
	}
}
