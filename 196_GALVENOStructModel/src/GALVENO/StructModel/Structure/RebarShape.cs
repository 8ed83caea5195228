using CI.Geometry3D;
using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The shape of a bar: its axis with the bends and the hooks at its ends.
	/// </summary>
	public class RebarShape : IRebarShape
	{
		/// <summary>Initializes a new instance of the <see cref="RebarShape"/> class, empty.</summary>
		public RebarShape()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="RebarShape"/> class with the axis and hooks of another shape.</summary>
		public RebarShape(IRebarShape source)
		{
			this.CopyFrom(source);
		}

		/// <inheritdoc/>
		public IRebarPolyLine3D Geometry { get; set; }

		/// <inheritdoc/>
		public IRebarHookBase StartHook { get; set; }

		/// <inheritdoc/>
		public IRebarHookBase EndHook { get; set; }

		/// <inheritdoc/>
		public IRebarPolyLine3D PolyLine => this.Geometry;

		/// <summary>Gets the points of the axis: its start and the end of each segment.</summary>
		public IList<IRebarPoint3D> RebarPointsPrimary
		{
			get
			{
				List<IRebarPoint3D> points = new List<IRebarPoint3D>();
				if (this.Geometry == null)
				{
					return points;
				}

				if (this.Geometry.StartPointR != null)
				{
					points.Add(this.Geometry.StartPointR);
				}

				for (int i = 0; i < this.Geometry.NumberOfRebarSegment3DBase; i++)
				{
					IRebarPoint3D end = this.Geometry.GetRebarSegment3DBase(i)?.EndPointR;
					if (end != null)
					{
						points.Add(end);
					}
				}

				return points;
			}
		}

		/// <summary>Gets the first point of the axis where the shape has a start hook, or null.</summary>
		public IRebarPoint3D HookPoint1
		{
			get
			{
				IList<IRebarPoint3D> points = this.RebarPointsPrimary;
				return this.StartHook != null && points.Count > 0 ? points[0] : null;
			}
		}

		/// <summary>Gets the last point of the axis where the shape has an end hook, or null.</summary>
		public IRebarPoint3D HookPoint2
		{
			get
			{
				IList<IRebarPoint3D> points = this.RebarPointsPrimary;
				return this.EndHook != null && points.Count > 0 ? points[points.Count - 1] : null;
			}
		}

		/// <inheritdoc/>
		public IPolyLine3D GetAxis() => this.Geometry?.GetIPolyLine3D();

		/// <inheritdoc/>
		public IRebarPolyLine3D GetRebarPolyLine3D() => this.Geometry;

		/// <inheritdoc/>
		public void CopyFrom(IRebarShape source)
		{
			if (source == null)
			{
				return;
			}

			this.Geometry = source.Geometry;
			this.StartHook = source.StartHook;
			this.EndHook = source.EndHook;
		}
	}
}
