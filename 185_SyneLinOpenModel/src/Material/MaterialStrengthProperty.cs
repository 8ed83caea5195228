using System.Collections.Generic;

namespace SyneLin.OpenModel.Material
{
	public class MaterialStrengthProperty
	{
		public List<MaterialStrength> List { get; set; } = new List<MaterialStrength>();
	}
}
