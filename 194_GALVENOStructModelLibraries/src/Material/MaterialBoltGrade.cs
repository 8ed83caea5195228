using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>A bolt grade of the material library.</summary>
	[Serializable]
	public class MaterialBoltGrade : Material, IMatBoltGrade
	{
		public string GradeName { get; set; }

		public double Fu { get; set; }
	}
}
