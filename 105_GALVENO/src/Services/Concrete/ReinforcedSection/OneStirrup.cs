using System;
using CI.Geometry2D;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A stirrup of a section: its centre line, diameter, spacing along the member and material.
	/// </summary>
	public class OneStirrup : StirrupBase, IOneStirrup
	{
		private bool torsionCheck;

		/// <summary>Raised with the stirrup when whether it is taken in the torsion check changes.</summary>
		public event Action<object> EventChangeTorsionCheck;

		public double Distance { get; set; }

		/// <summary>Gets or sets whether the stirrup is closed: its centre line ends where it starts (the report's stirrup table reads it by this name). Opening drops the closing segment, closing adds it back.</summary>
		public bool IsClosed
		{
			get => this.Geometry != null && this.Geometry.IsClosed;
			set
			{
				if (this.Geometry == null || value == this.IsClosed)
				{
					return;
				}

				if (value)
				{
					this.Geometry.Close();
				}
				else if (this.Geometry.Segments.Count > 0)
				{
					this.Geometry.Segments.RemoveAt(this.Geometry.Segments.Count - 1);
				}

				this.Observer?.Modify();
			}
		}

		public bool ShearCheck { get; set; }

		public bool TorsionCheck
		{
			get => this.torsionCheck;
			set
			{
				if (this.torsionCheck == value)
				{
					return;
				}

				this.torsionCheck = value;
				this.EventChangeTorsionCheck?.Invoke(this);
			}
		}

		public bool JointCheck { get; set; }

		public bool Detailing { get; set; }

		public double InnerDiameterOfMandrel { get; set; }

		/// <summary>Gets or sets whether the stirrup was laid around longitudinal bars (its creator sets it).</summary>
		public bool DependedOnLongBars { get; set; }

		/// <inheritdoc/>
		public void SetStirrupEdgeLength(double length)
		{
			this.ChangeOutsideVertexPositon(length, true);
			this.ChangeOutsideVertexPositon(length, false);
		}

		/// <inheritdoc/>
		public double? GetStirrupEdgeLength()
		{
			if (this.Geometry == null || this.IsClosed || this.Geometry.Segments.Count < 2)
			{
				return null;
			}

			return (this.Geometry.Segments[0].EndPoint - this.Geometry.StartPoint).Length;
		}

		/// <inheritdoc/>
		public void AddChangeActualSelectedStirrupEvent()
		{
			(this.Observer as ReinfSection)?.OnChangeActualSelected("Stirrup", this.Id);
		}

		/// <inheritdoc/>
		public bool RoundStirrupByDiameterOfMandrel()
		{
			return this.InnerDiameterOfMandrel > 0;
		}

		/// <inheritdoc/>
		public bool StirrupDependedOnLongBars()
		{
			return this.DependedOnLongBars;
		}
	}
}
