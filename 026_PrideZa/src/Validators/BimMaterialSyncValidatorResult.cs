/*
 * Holds the outcome of a material sync check: Result is true only when ChangedMaterials exists and
 * is empty, and GetMessage builds text listing each changed material followed by the changed
 * items.
 */
using GALVENO.StructModel.Libraries.Material;
using ValroTra;
using PrideZa.Store.Validators;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Validators
{
	public class BimMaterialSyncValidatorResult : IBimEntitySyncValidatorResult
	{
		public bool Result
		{
			get
			{
				List<IMaterial> list = ChangedMaterials;
				// A null list gives false, just as a non-empty list does, so only an empty list
				// means nothing changed.
				if (list == null)
				{
					return false;
				}
				return list.Count == 0;
			}
		}

		public List<IMaterial> ChangedMaterials { get; set; }

		public List<string> ChangedItems { get; set; }

		public string GetMessage()
		{
			List<IMaterial> list = ChangedMaterials;
			bool num;
			if (list == null)
			{
				num = false;
			}
			else
			{
				num = list.Count > 0;
			}
			if (num)
			{
				return string.Concat(new string[6]
				{
					PcitureQueue.ToggleVector(),
					FileAttribute.ToggleVector(20639),
					string.Join(FileAttribute.ToggleVector(20644), from x in ChangedMaterials
						select AssistantConverter.ToggleVector(x)),
					FileAttribute.ToggleVector(20653),
					BitmapResolver.ToggleVector(),
					PageInvoker.ToggleVector()
				}) + FileAttribute.ToggleVector(20639) + string.Join(FileAttribute.ToggleVector(20644), ChangedItems) + FileAttribute.ToggleVector(20653);
			}
			// Reached when ChangedMaterials is null or empty, so ChangedItems is then never shown.
			return string.Empty;
		}
	}
}
