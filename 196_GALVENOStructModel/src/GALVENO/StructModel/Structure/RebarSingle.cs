using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A single longitudinal bar placed in the cross-section of a member.
	/// </summary>
	public class RebarSingle : ElementBase, IRebarSingle
	{
		/// <inheritdoc/>
		public double Diameter { get; set; }

		/// <inheritdoc/>
		public IMatReinforcement Material { get; set; }

		/// <inheritdoc/>
		public Vector3D Position { get; set; }

		/// <inheritdoc/>
		public double Rotation { get; set; }

		/// <inheritdoc/>
		public IDesignMember DesignMember { get; set; }

		/// <inheritdoc/>
		public IMember1D RebarAllocationElement { get; set; }

		/// <summary>Gets or sets the bar's label; null where it has none.</summary>
		public string Label { get; set; }

		/// <summary>Gets or sets the area of the bar's section.</summary>
		public double Area { get; set; }

		/// <summary>Gets or sets the bar's shape along its element.</summary>
		public IRebarShape Shape { get; set; }

		/// <summary>Gets or sets the construction stage that places the bar; null where it is there from the start.</summary>
		public IModelItem ConstructionStageOfCreation { get; set; }

		/// <summary>Gets or sets the construction stage that takes the bar away; null where it stays.</summary>
		public IModelItem ConstructionStageOfRemoving { get; set; }

		/// <summary>
		/// Takes the name, diameter, material and shape of a general bar, and the member that owns
		/// the element it is laid along.
		/// </summary>
		public void CopyFrom(IRebarGeneral source)
		{
			if (source == null)
			{
				return;
			}

			this.Name = source.Name;
			this.Diameter = source.Diameter;
			this.Material = source.Material;
			this.Shape = source.Shape;
			if (source.ParentElement?.Owner is IMember1D member)
			{
				this.RebarAllocationElement = member;
			}
		}
	}
}
