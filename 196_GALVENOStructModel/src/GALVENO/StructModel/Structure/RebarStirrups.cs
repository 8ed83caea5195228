using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Stirrups of a member: one stirrup's shape repeated along the element in runs.
	/// </summary>
	public class RebarStirrups : ElementBase, IRebarStirrups
	{
		/// <inheritdoc/>
		public double Diameter { get; set; }

		/// <inheritdoc/>
		public IMatReinforcement Material { get; set; }

		/// <inheritdoc/>
		public IMember1D RebarAllocationElement { get; set; }

		/// <inheritdoc/>
		public IRebarParentElementBase ParentElement { get; set; }

		/// <inheritdoc/>
		public IRebarShape Shape { get; set; }

		/// <inheritdoc/>
		public string Label { get; set; }

		/// <inheritdoc/>
		public IModelItem ConstructionStageOfCreation { get; set; }

		/// <inheritdoc/>
		public IModelItem ConstructionStageOfRemoving { get; set; }

		/// <inheritdoc/>
		public List<CI.Geometry3D.Vector3D> RebarStirrupsPositionsOnRamus { get; } = new List<CI.Geometry3D.Vector3D>();

		/// <inheritdoc/>
		public List<IRebarStirrupPattern> Patterns { get; } = new List<IRebarStirrupPattern>();

		/// <summary>Takes the name, diameter, material, element and shape of a general bar.</summary>
		public void CopyFrom(IRebarGeneral source)
		{
			if (source == null)
			{
				return;
			}

			this.Name = source.Name;
			this.Diameter = source.Diameter;
			this.Material = source.Material;
			this.ParentElement = source.ParentElement;
			this.Shape = source.Shape == null ? null : new RebarShape(source.Shape);
		}

		/// <summary>
		/// Places the stirrups on the member that owns the element they are laid along; stirrups laid
		/// along a plain polyline keep the member they had.
		/// </summary>
		public void UpdateGeometry()
		{
			if (this.ParentElement?.Owner is IMember1D member)
			{
				this.RebarAllocationElement = member;
			}
		}
	}
}
