using System;

namespace SyneLin.WsLibCssService.Mat
{
	/// <summary>
	/// Makes the material library item of a project's material: the item of the id given, or of the
	/// material's own kind and code when the id is empty.
	/// </summary>
	public static class MaterialItemFactory
	{
		public static IMaterialItem Create(MaterialMprlData data, Guid itemId)
		{
			return new MaterialItem(data, itemId == Guid.Empty ? IdItemFromData(data) : itemId);
		}

		/// <summary>
		/// The id of the library item of the material's kind and code (<see cref="MaterialItem_GUID"/>);
		/// empty for a kind that has no item.
		/// </summary>
		public static Guid IdItemFromData(MaterialMprlData data)
		{
			if (data == null)
			{
				return Guid.Empty;
			}

			if (data.Type == MaterialType.Timber)
			{
				return MaterialItem_GUID.Timber;
			}

			int kind = data.Type == MaterialType.Steel ? 0 : data.Type == MaterialType.Concrete ? 1 : data.Type == MaterialType.BoltGrade ? 2 : -1;
			if (kind < 0)
			{
				return Guid.Empty;
			}

			Guid[] ids;
			switch (data.CountryCode.GetFamily())
			{
				case CodeFamily.AISC:
					ids = new[] { MaterialItem_GUID.SteelASTM, MaterialItem_GUID.ConcreteACI, MaterialItem_GUID.BoltGradeASTM };
					break;
				case CodeFamily.CAN:
					ids = new[] { MaterialItem_GUID.SteelCAN, MaterialItem_GUID.ConcreteCAN, MaterialItem_GUID.BoltGradeCAN };
					break;
				case CodeFamily.AUS:
					ids = new[] { MaterialItem_GUID.SteelAUS, MaterialItem_GUID.ConcreteAUS, MaterialItem_GUID.BoltGradeAUS };
					break;
				case CodeFamily.SNIP:
					ids = new[] { MaterialItem_GUID.SteelRUS, MaterialItem_GUID.ConcreteRUS, MaterialItem_GUID.BoltGradeRUS };
					break;
				case CodeFamily.CHN:
					ids = new[] { MaterialItem_GUID.SteelCHN, MaterialItem_GUID.ConcreteCHN, MaterialItem_GUID.BoltGradeCHN };
					break;
				case CodeFamily.IND:
					ids = new[] { MaterialItem_GUID.SteelIND, MaterialItem_GUID.ConcreteIND, MaterialItem_GUID.BoltGradeIND };
					break;
				case CodeFamily.HK:
					ids = new[] { MaterialItem_GUID.SteelHKG, MaterialItem_GUID.ConcreteHKG, MaterialItem_GUID.BoltGradeHKG };
					break;
				default:
					ids = new[] { MaterialItem_GUID.SteelECEN, MaterialItem_GUID.ConcreteECEN, MaterialItem_GUID.BoltGradeECEN };
					break;
			}

			return ids[kind];
		}
	}
}
