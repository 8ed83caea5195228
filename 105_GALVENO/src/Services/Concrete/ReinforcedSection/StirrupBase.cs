using System;
using System.Collections.Generic;
using System.Windows;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The base of a section's stirrups: a model item with its centre line, diameter, material and
	/// designed spacing; a change of the diameter is told to the stirrup's editors
	/// (EventChangeStirrupDiameter) and to the section.
	/// </summary>
	public abstract class StirrupBase : ElementBase, IStirrupBase
	{
		private double diameter;

		/// <summary>Raised with the stirrup when its diameter changes.</summary>
		public event Action<object> EventChangeStirrupDiameter;

		/// <summary>Gets or sets the section told about changes.</summary>
		public IReinforcedSectionObserver Observer { get; set; }

		public double Diameter
		{
			get => this.diameter;
			set
			{
				if (this.diameter == value)
				{
					return;
				}

				this.diameter = value;
				this.EventChangeStirrupDiameter?.Invoke(this);
				this.Observer?.Modify();
			}
		}

		public IMaterial Material { get; set; }

		IMatReinforcement IStirrupBase.Material
		{
			get => this.Material as IMatReinforcement;
			set => this.Material = value;
		}

		public double BaseDistance { get; set; }

		/// <summary>Gets or sets the centre line of the stirrup in the section's plane.</summary>
		public IPolyLine2D Geometry { get; set; }

		public IList<IInputVertexBase> InpVertexes { get; } = new List<IInputVertexBase>();

		/// <inheritdoc/>
		public void ChangeOutsideVertexPositon(double length, bool first)
		{
			var line = this.Geometry;
			if (line == null || line.IsClosed || line.Segments.Count == 0)
			{
				return;
			}

			if (first)
			{
				Point inner = line.Segments[0].EndPoint;
				line.StartPoint = inner + Along(inner, line.StartPoint, length);
			}
			else
			{
				int last = line.Segments.Count - 1;
				Point inner = last == 0 ? line.StartPoint : line.Segments[last - 1].EndPoint;
				line.Segments[last].EndPoint = inner + Along(inner, line.Segments[last].EndPoint, length);
			}

			this.Observer?.Modify();
		}

		/// <summary>The vector of the length from the inner point towards the outer one.</summary>
		internal static Vector Along(Point inner, Point outer, double length)
		{
			Vector v = outer - inner;
			if (v.Length < 1e-12)
			{
				return new Vector();
			}

			v.Normalize();
			return v * length;
		}
	}
}
