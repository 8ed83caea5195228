using System.Collections.Generic;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Bars spread evenly on the line between two points of the section (a component's vertex, a
	/// stirrup's vertex ...), the first and the last bar on the points.
	/// </summary>
	public class BarTypePosLayerInLine : IBarTypePos
	{
		public BarTypePosLayerInLine(ReinfSectPointBase begPoint, ReinfSectPointBase endPoint)
		{
			this.BegPoint = begPoint;
			this.EndPoint = endPoint;
		}

		public ReinfSectPointBase BegPoint { get; set; }

		public ReinfSectPointBase EndPoint { get; set; }

		/// <summary>Gets or sets the section the points are tied to (set by the bars' group).</summary>
		public IReinforcedSection Section
		{
			get => this.BegPoint?.Section ?? this.EndPoint?.Section;
			set
			{
				if (this.BegPoint != null)
				{
					this.BegPoint.Section = value;
				}

				if (this.EndPoint != null)
				{
					this.EndPoint.Section = value;
				}
			}
		}

		/// <inheritdoc/>
		public IList<Point> GetBarPositions(int count)
		{
			return new BarTypePosLayerBetween2Points(this.BegPoint.OutPoint, this.EndPoint.OutPoint).GetBarPositions(count);
		}
	}
}
