using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.StructModel.Sync
{
	/// <inheritdoc cref="IMaterialContainerConversionTable"/>
	public class MaterialContainerConversionTable : IMaterialContainerConversionTable
	{
		private readonly Dictionary<int, IMaterial> materials = new Dictionary<int, IMaterial>();

		/// <inheritdoc/>
		public bool TryGetMaterial(int id, out IMaterial material)
		{
			return materials.TryGetValue(id, out material);
		}

		/// <inheritdoc/>
		public bool NewIdFromOld(int id, out IMaterial material)
		{
			return TryGetMaterial(id, out material);
		}

		/// <inheritdoc/>
		public bool TryGetSMMaterial(int id, out IMaterial material)
		{
			return TryGetMaterial(id, out material);
		}

		/// <inheritdoc/>
		public bool OldIdFromNew(IMaterial material, out int id)
		{
			foreach (KeyValuePair<int, IMaterial> pair in materials)
			{
				if (IsSame(pair.Value, material))
				{
					id = pair.Key;
					return true;
				}
			}
			id = 0;
			return false;
		}

		/// <inheritdoc/>
		public void Add(int id, IMaterial material)
		{
			materials[id] = material;
		}

		/// <inheritdoc/>
		public void Add(IMaterial material, int id)
		{
			Add(id, material);
		}

		/// <inheritdoc/>
		public void AddMaterial(IMaterial material, int id)
		{
			Add(id, material);
		}

		/// <inheritdoc/>
		public void AddMaterialPair(IMaterial material, int id)
		{
			Add(id, material);
		}

		/// <inheritdoc/>
		public void SetOldNewIds(int id, IMaterial material)
		{
			Add(id, material);
		}

		/// <inheritdoc/>
		public void SetNewOldIds(IMaterial material, int id)
		{
			Add(id, material);
		}

		/// <inheritdoc/>
		public void Remove(IMaterial material)
		{
			foreach (int id in materials.Where(p => IsSame(p.Value, material)).Select(p => p.Key).ToList())
			{
				materials.Remove(id);
			}
		}

		/// <inheritdoc/>
		public void RemoveNew(IMaterial material)
		{
			Remove(material);
		}

		/// <inheritdoc/>
		public void RemoveMaterialPair(IMaterial material)
		{
			Remove(material);
		}

		/// <inheritdoc/>
		public void RemoveCss(int id)
		{
			materials.Remove(id);
		}

		/// <inheritdoc/>
		public IList<int> GetCssKeys()
		{
			return materials.Keys.ToList();
		}

		/// <inheritdoc/>
		public IList<int> GetOldIds()
		{
			return GetCssKeys();
		}

		/// <inheritdoc/>
		public IList<int> GetModellerMaterialsList()
		{
			return GetCssKeys();
		}

		/// <summary>
		/// The same material, or a replacement that keeps its id.
		/// </summary>
		private static bool IsSame(IMaterial paired, IMaterial material)
		{
			return ReferenceEquals(paired, material) || (paired != null && material != null && paired.Id == material.Id);
		}
	}
}
