using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A group of bars placed by its input position: whenever bars are added or taken away the
	/// centres of all of them are laid out again.
	/// </summary>
	public abstract class ReinfBarsGroupBase : IReinfBarsGroupBase
	{
		private readonly ObservableCollection<IReinfBarBase> bars = new ObservableCollection<IReinfBarBase>();
		private IMaterial material;

		protected ReinfBarsGroupBase(IBarTypePos typeInputPosition, IReinforcedSectionObserver observer)
		{
			this.TypeInputPosition = typeInputPosition;
			this.Observer = observer;
			this.bars.CollectionChanged += (s, e) => this.UpdateBarsPosition();
		}

		public int Id { get; set; }

		/// <summary>Gets or sets how the bars are placed.</summary>
		public IBarTypePos TypeInputPosition { get; set; }

		/// <summary>Gets or sets the section told about changes.</summary>
		public IReinforcedSectionObserver Observer { get; set; }

		public IList<IReinfBarBase> Bars => this.bars;

		/// <summary>
		/// Gets or sets the number of bars; more bars are added like the first one (its diameter and
		/// material), fewer are taken from the end, and the row is laid out again.
		/// </summary>
		public int NumberOfBars
		{
			get => this.bars.Count;
			set
			{
				IReinfBarBase bar;
				while (this.bars.Count < value && (bar = this.CreateBarLikeFirst()) != null)
				{
					this.bars.Add(bar);
				}

				while (this.bars.Count > System.Math.Max(value, 0))
				{
					this.bars.RemoveAt(this.bars.Count - 1);
				}
			}
		}

		/// <summary>A new bar like the group's first (its diameter and material); null where the group has none.</summary>
		protected virtual IReinfBarBase CreateBarLikeFirst()
		{
			var first = this.bars.FirstOrDefault();
			return first == null ? null : new ReinfBarInGroup(first.Diameter, first.Material, this.Observer);
		}

		public IMaterial Material
		{
			get => this.material ?? this.bars.Select(b => b.Material).FirstOrDefault();
			set
			{
				this.material = value;
				foreach (IReinfBarBase bar in this.bars)
				{
					bar.Material = value;
				}
			}
		}

		public double GetAllBarsLayerArea()
		{
			return this.bars.Sum(b => b.As);
		}

		/// <summary>Tells the section that this layer is the one now selected.</summary>
		public void AddChangeActualSelectedLayerEvent()
		{
			(this.Observer as ReinfSection)?.OnChangeActualSelected("Layer", this.Id);
		}

		/// <summary>The input position has changed: the bars are laid out again and the section is told.</summary>
		public void AddChangeInpPosDataEvent()
		{
			this.UpdateBarsPosition();
		}

		/// <summary>Places the bars' centres by the input position.</summary>
		public void UpdateBarsPosition()
		{
			this.PlaceBars(this.Observer as IReinforcedSection);
		}

		/// <summary>
		/// Places the bars' centres by the input position in the given section (the section a creator
		/// or an editor works on, which may be a copy of the one the group tells its changes to).
		/// Every caller passes false as the option, whose meaning no caller shows; no detailing rule
		/// is checked here, so the setup is not read and no non-conformity is added.
		/// </summary>
		public bool UpdateBarsPositions(IReinforcedSection reinfSection, bool option, ICalculationSetup setup, INonConformityInSection nonConformity)
		{
			return this.PlaceBars(reinfSection) && this.bars.Count > 0;
		}

		private bool PlaceBars(IReinforcedSection section)
		{
			// A bar keeps its id; a new one takes the next id free among the bars of the section's
			// layers of its kind (the longitudinal ones, unless the group is a tendon or duct layer),
			// so that the ids are unique there, as LongReinf.FindBarByID looks bars up.
			IEnumerable<IReinfBarsGroupBase> groups = section == null ? new IReinfBarsGroupBase[0] : new[] { section.TendonLayers, section.TendonDuctLayers }.FirstOrDefault(l => l.Contains(this)) ?? section.LongReinf.Groups;
			int lastId = groups.SelectMany(g => g.Bars).Concat(this.bars).Select(b => b.Id).DefaultIfEmpty(0).Max();
			foreach (IReinfBarBase bar in this.bars.Where(b => b.Id <= 0))
			{
				bar.Id = ++lastId;
			}

			if (this.TypeInputPosition == null)
			{
				return false;
			}

			if (this.TypeInputPosition is BarTypePosLayerOnCssEdge onEdge)
			{
				onEdge.Section = section;
				onEdge.BarDiameter = this.bars.Select(b => b.Diameter).FirstOrDefault();
			}

			if (this.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCoverBase onEdgeInclCover)
			{
				onEdgeInclCover.Section = section;
				onEdgeInclCover.BarDiameter = this.bars.Select(b => b.Diameter).FirstOrDefault();
			}

			if (this.TypeInputPosition is BarTypePosLayerOnCssArcEdge onArcEdge)
			{
				onArcEdge.Section = section;
				onArcEdge.BarDiameter = this.bars.Select(b => b.Diameter).FirstOrDefault();
			}

			if (this.TypeInputPosition is BarTypePosLayerInLine inLine)
			{
				inLine.Section = section;
			}

			if (this.TypeInputPosition is BarTypePosSingleFromCssVert fromVertex)
			{
				fromVertex.Section = section;
			}

			var points = this.TypeInputPosition.GetBarPositions(this.bars.Count);
			for (int i = 0; i < this.bars.Count; i++)
			{
				this.bars[i].CentrePoint = points[i];
			}

			this.Observer?.Modify();
			return true;
		}

		public bool IsReinfBarLayer()
		{
			return (this.Observer as IReinforcedSection)?.LongitudinalReinforcementLayers.Groups.Contains(this) == true;
		}

		public bool IsTendonLayer()
		{
			return (this.Observer as IReinforcedSection)?.TendonLayers.Contains(this) == true;
		}

		public bool IsTendonDuctLayer()
		{
			return (this.Observer as IReinforcedSection)?.TendonDuctLayers.Contains(this) == true;
		}
	}
}
