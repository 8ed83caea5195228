using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The other names under which the analysis model's builders reach the structure's members.
	/// </summary>
	public static class StructureNames
	{
		extension(IElement2D element)
		{
			public double GetThickness() => element.Thickness;
		}

		extension(IModelItem item)
		{
			/// <summary>The item's id in its container.</summary>
			public int GetLocalId() => item.Id;

			/// <summary>The item's number (its id).</summary>
			public int Number => item.Id;
		}
	}
}
