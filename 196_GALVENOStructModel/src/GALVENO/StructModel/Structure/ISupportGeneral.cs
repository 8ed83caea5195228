using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A support or restraint of the structure.
	/// </summary>
	public interface ISupportGeneral : IModelItem
	{
		/// <summary>Gets or sets how the support holds the translation along x.</summary>
		SupportTypeInDirrection SupportTypeX { get; set; }

		/// <summary>Gets or sets how the support holds the translation along y.</summary>
		SupportTypeInDirrection SupportTypeY { get; set; }

		/// <summary>Gets or sets how the support holds the translation along z.</summary>
		SupportTypeInDirrection SupportTypeZ { get; set; }

		/// <summary>Gets or sets how the support holds the rotation about x.</summary>
		SupportTypeInDirrection SupportTypeRX { get; set; }

		/// <summary>Gets or sets how the support holds the rotation about y.</summary>
		SupportTypeInDirrection SupportTypeRY { get; set; }

		/// <summary>Gets or sets how the support holds the rotation about z.</summary>
		SupportTypeInDirrection SupportTypeRZ { get; set; }
	}
}
