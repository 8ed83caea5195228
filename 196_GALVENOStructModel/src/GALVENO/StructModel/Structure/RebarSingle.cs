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

		/// <summary>
		/// Takes the name, diameter and material of a general bar, and the member that owns the
		/// element it is laid along.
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
			if (source.ParentElement?.Owner is IMember1D member)
			{
				this.RebarAllocationElement = member;
			}
		}
	}
}
