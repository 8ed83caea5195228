using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>The drape points of a pretensioned strand group.</summary>
	public interface ITendonSourceGeometryPretensionedDrapes
	{
		/// <summary>Gets the drape points.</summary>
		IEnumerable<ITendonSourceGeometryPretensionedDrape> Drapes { get; }

		/// <summary>Adds a drape point; tells whether it was added.</summary>
		bool Add(ITendonSourceGeometryPretensionedDrape drape);

		/// <summary>Removes a drape point.</summary>
		bool Remove(ITendonSourceGeometryPretensionedDrape drape);
	}
}
