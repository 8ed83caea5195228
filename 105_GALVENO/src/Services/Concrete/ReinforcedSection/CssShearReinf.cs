using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The shear reinforcement of a section: its stirrups and looped bars (observable lists that their
	/// editors listen to) and the covers of its edges.
	/// </summary>
	public class CssShearReinf : ICssShearReinf
	{
		public IList<IOneStirrup> Stirrups { get; } = new ObservableList<IOneStirrup>();

		public IList<IOneStirrup> OneStirrups => this.Stirrups;

		public IList<IShearLoopedBars> LoopedBars { get; } = new ObservableList<IShearLoopedBars>();

		public ICssCovers Covers { get; } = new CssCovers();

		/// <summary>Gets the stirrup taken for torsion: the outermost (first) one.</summary>
		public IOneStirrup TorsionStirrup => this.Stirrups.FirstOrDefault();

		/// <summary>The centre line of a stirrup; open (its closing segment left out) unless closed is asked.</summary>
		public IPolyLine2D CreateStirrupShape(IOneStirrup stirrup, bool closed)
		{
			IPolyLine2D geometry = (stirrup as OneStirrup)?.Geometry;
			if (geometry == null)
			{
				return null;
			}

			IPolyLine2D shape = geometry.Clone();
			if (!closed && shape.IsClosed && shape.Segments.Count > 0)
			{
				shape.Segments.RemoveAt(shape.Segments.Count - 1);
			}

			return shape;
		}

		/// <summary>The centre line of the stirrup at the given index.</summary>
		public IPolyLine2D CreateStirrupShape(int index, bool closed)
		{
			return index >= 0 && index < this.Stirrups.Count ? this.CreateStirrupShape(this.Stirrups[index], closed) : null;
		}
	}
}
