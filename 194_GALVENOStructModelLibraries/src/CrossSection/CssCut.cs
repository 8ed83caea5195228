using System;
using System.Windows;
using GALVENO.Concrete.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A cut through a cross-section (<see cref="ICssCut"/>). The section's <see cref="CssCuts"/> names
	/// it and tells, through the section, when it is selected.
	/// </summary>
	[Serializable]
	public class CssCut : ICssCut
	{
		private Vector direction;

		public CssCut(Point point, DirectionType directionType, Vector direction, IntegrationSide side)
		{
			this.Point = point;
			this.DirectionType = directionType;
			this.direction = direction;
			this.Side = side;
		}

		public string Name { get; internal set; }

		public Point Point { get; set; }

		public DirectionType DirectionType { get; set; }

		public Vector Direction
		{
			get
			{
				switch (this.DirectionType)
				{
					case DirectionType.Vertical:
						return new Vector(0, 1);
					case DirectionType.Horizontal:
						return new Vector(1, 0);
					default:
						return this.direction;
				}
			}

			set
			{
				this.direction = value;
			}
		}

		public IntegrationSide Side { get; set; }

		/// <summary>Gets the cuts the cut belongs to; null before it is added to a section.</summary>
		internal CssCuts Owner { get; set; }

		public void AddChangeActualSelectedCutEvent()
		{
			this.Owner?.ActualSelectedCutEvent(this);
		}

		/// <summary>A copy that belongs to no section yet.</summary>
		public object Clone()
		{
			var copy = (CssCut)this.MemberwiseClone();
			copy.Owner = null;
			return copy;
		}
	}
}
