using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;

namespace GALVENO.StructModel.Sync
{
	/// <summary>
	/// Pairs the ids of the materials of a modeller (the "old" ids, the keys of its material and
	/// cross-section data) with the materials of the structural model (the "new" side). An id has
	/// one material; a material is found by its own id, so a replacement that keeps the id stands
	/// for the material it replaces. The callers name the same operations in several ways.
	/// </summary>
	public interface IMaterialContainerConversionTable
	{
		/// <summary>Gets the material paired with the modeller's id.</summary>
		/// <returns>False when the id has no material.</returns>
		bool TryGetMaterial(int id, out IMaterial material);

		/// <inheritdoc cref="TryGetMaterial"/>
		bool NewIdFromOld(int id, out IMaterial material);

		/// <inheritdoc cref="TryGetMaterial"/>
		bool TryGetSMMaterial(int id, out IMaterial material);

		/// <summary>Gets the modeller's id paired with the material.</summary>
		/// <returns>False when the material is not paired.</returns>
		bool OldIdFromNew(IMaterial material, out int id);

		/// <summary>Pairs the modeller's id with the material, in place of the id's earlier material.</summary>
		void Add(int id, IMaterial material);

		/// <inheritdoc cref="Add(int, IMaterial)"/>
		void Add(IMaterial material, int id);

		/// <inheritdoc cref="Add(int, IMaterial)"/>
		void AddMaterial(IMaterial material, int id);

		/// <inheritdoc cref="Add(int, IMaterial)"/>
		void AddMaterialPair(IMaterial material, int id);

		/// <inheritdoc cref="Add(int, IMaterial)"/>
		void SetOldNewIds(int id, IMaterial material);

		/// <inheritdoc cref="Add(int, IMaterial)"/>
		void SetNewOldIds(IMaterial material, int id);

		/// <summary>Removes the pairs of the material.</summary>
		void Remove(IMaterial material);

		/// <inheritdoc cref="Remove(IMaterial)"/>
		void RemoveNew(IMaterial material);

		/// <inheritdoc cref="Remove(IMaterial)"/>
		void RemoveMaterialPair(IMaterial material);

		/// <summary>Removes the pair of the modeller's id.</summary>
		void RemoveCss(int id);

		/// <summary>Gets the modeller's ids that are paired, as a list of their own.</summary>
		IList<int> GetCssKeys();

		/// <inheritdoc cref="GetCssKeys"/>
		IList<int> GetOldIds();

		/// <inheritdoc cref="GetCssKeys"/>
		IList<int> GetModellerMaterialsList();
	}
}
