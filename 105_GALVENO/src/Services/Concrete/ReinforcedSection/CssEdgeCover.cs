namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The cover of one edge of a component's outline (IdOpening -1) or of one of its openings.
	/// </summary>
	public class CssEdgeCover : ICssEdgeCover
	{
		public CssEdgeCover(IReinforcedSectionObserver observer, int idCss, int indexEdge, double cover, EdgeCoverType type)
			: this(observer, idCss, -1, indexEdge, cover, type)
		{
		}

		public CssEdgeCover(IReinforcedSectionObserver observer, int idCss, int idOpening, int indexEdge, double cover, EdgeCoverType type)
		{
			this.Observer = observer;
			this.IdCss = idCss;
			this.IdOpening = idOpening;
			this.IndexEdge = indexEdge;
			this.Cover = cover;
			this.Type = type;
		}

		/// <summary>Gets or sets the section told about changes.</summary>
		public IReinforcedSectionObserver Observer { get; set; }

		public int IdCss { get; set; }

		public int IdOpening { get; set; }

		public int IndexEdge { get; set; }

		public int IdEdge => this.IndexEdge;

		public EdgeCoverType Type { get; set; }

		private double cover;

		/// <summary>Gets or sets the cover; a change is told to those listening to EventChangeCover.</summary>
		public double Cover
		{
			get => this.cover;
			set
			{
				this.cover = value;
				this.EventChangeCover?.Invoke(this);
			}
		}

		/// <summary>Raised with this cover when its value is set.</summary>
		public event System.Action<object> EventChangeCover;
	}
}
