using System;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A component of a cross-section: a region of one material.
	/// </summary>
	[Serializable]
	public class CssComponent : ElementBase, ICssComponent
	{
		public CssComponent()
		{
		}

		public CssComponent(IRegion2D geometry, IMaterial material)
		{
			Geometry = geometry;
			Material = material;
		}

		public IRegion2D Geometry { get; set; }

		public IMaterial Material { get; set; }

		public int Phase { get; set; }

		public MaterialAttribute Attribute
		{
			get
			{
				if (Material is IMatConcrete)
				{
					return MaterialAttribute.Concrete;
				}

				return Material is IMatSteel ? MaterialAttribute.Steel : MaterialAttribute.Other;
			}
		}

		public void SetGeometry(IRegion2D geometry)
		{
			Geometry = geometry;
		}

		/// <summary>A copy with a copy of the region: a section's copy (an editor's) leaves the section's regions as they are.</summary>
		public override object Clone()
		{
			var copy = (CssComponent)base.Clone();
			copy.Geometry = Geometry?.Clone();
			return copy;
		}
	}
}
