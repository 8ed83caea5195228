using System;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>The duct a post-tensioned tendon runs in.</summary>
	[Serializable]
	public class TendonDuct : ITendonDuct
	{
		/// <inheritdoc/>
		public double Diameter { get; set; }

		/// <inheritdoc/>
		public MaterialDuct Material { get; set; }
	}
}
