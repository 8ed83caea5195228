using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.StructuralElements;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A member of the structure along a polyline, made of 1D elements, carrying the data of the
	/// services (steel member data, LTB restraints, ...) as attributes.
	/// </summary>
	[Serializable]
	public class Member1D : ElementWithAttributes, IMember1D
	{
		private IPolyLine3D geometry;

		/// <inheritdoc/>
		public IPolyLine3D Geometry
		{
			get
			{
				return this.geometry;
			}

			set
			{
				this.geometry = value;
				this.NotifyPropertyChanged(nameof(this.Geometry));
			}
		}

		/// <inheritdoc/>
		public IPolyLine3D GeometryLine => this.Geometry;

		/// <inheritdoc/>
		public Member1DType Type { get; set; }

		/// <inheritdoc/>
		public Member1DType Member1DType => this.Type;

		/// <summary>The kind as the open model's member type, which stands at the same value; the open model's conversion copies it by this name.</summary>
		public SyneLin.OpenModel.Model.Member1DType OpenModelType { get => (SyneLin.OpenModel.Model.Member1DType)this.Type; set => this.Type = (Member1DType)value; }

		/// <inheritdoc/>
		public IList<IElement1D> Elements1D { get; } = new List<IElement1D>();

		/// <inheritdoc/>
		public IList<IElement1D> Elements => this.Elements1D;

		/// <inheritdoc/>
		public IEnumerable<IElement1D> GetElements()
		{
			return this.Elements1D;
		}

		/// <inheritdoc/>
		public IMatrix44 GetLcsOnPosition(double relativePosition)
		{
			return GeomOperation.GetLCSMatrix(this.Geometry, relativePosition);
		}
	}
}
