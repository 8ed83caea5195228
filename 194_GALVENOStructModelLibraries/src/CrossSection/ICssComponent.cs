using System;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// One component of a cross-section: a region of one material, cast in one phase.
	/// </summary>
	public interface ICssComponent : IModelItem, ICloneable
	{
		IRegion2D Geometry { get; set; }

		IMaterial Material { get; set; }

		/// <summary>The construction phase in which the component is added.</summary>
		int Phase { get; set; }

		/// <summary>The kind of the component's material: concrete, steel or other.</summary>
		MaterialAttribute Attribute { get; }

		void SetGeometry(IRegion2D geometry);
	}
}
