using System.Collections.Generic;

namespace SyneLin.MprlModel.Material
{
	/// <summary>
	/// A library material's strengths by thickness, in rows of growing thickness.
	/// </summary>
	public class MaterialStrengthProperty
	{
		public List<MaterialStrength> List { get; set; } = new List<MaterialStrength>();
	}
}
