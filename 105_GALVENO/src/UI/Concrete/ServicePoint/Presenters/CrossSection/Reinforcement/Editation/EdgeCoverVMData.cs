/*
 * Wraps one edge cover of a cross-section for binding. A new value is written to the model and
 * then read back, so the displayed value is whatever the model stored. The model's change event
 * routes back into the same setter.
 */
using static GALVENO.Extension;
using GALVENO.Services.Concrete.ReinforcedSection;
using System;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public class EdgeCoverVMData : CI.Common.NotifyPropertyChangedImpl
	{
		private ICssEdgeCover edgeCover;

		private double cover;

		public int IdCss { get; private set; }

		public int IndexEdge { get; private set; }

		public EdgeCoverType Type { get; private set; }

		public double Cover
		{
			get
			{
				return cover;
			}
			set
			{
				// The 1e-10 tolerance stops the echo from the model's change event from writing
				// and notifying again, which ends the loop after one round.
				if (!cover.IsEqual(value, 1e-10))
				{
					edgeCover.Cover = value;
					cover = edgeCover.Cover;
					OnPropertyChanged("Cover");
				}
			}
		}

		public EdgeCoverVMData(ICssEdgeCover edgeCover)
		{
			Initialize(edgeCover);
		}

		private void Initialize(ICssEdgeCover edgeCover)
		{
			this.edgeCover = edgeCover;
			IdCss = edgeCover.IdCss;
			IndexEdge = edgeCover.IndexEdge;
			Type = edgeCover.Type;
			// The field starts at 0. If the model's cover is also 0, the setter skips, and the
			// field is already correct.
			Cover = edgeCover.Cover;
			(edgeCover as CssEdgeCover).EventChangeCover += EdgeCoverVMData_EventChangeCover;
		}

		private void EdgeCoverVMData_EventChangeCover(object sender)
		{
			Cover = (sender as ICssEdgeCover).Cover;
		}
	}
}
