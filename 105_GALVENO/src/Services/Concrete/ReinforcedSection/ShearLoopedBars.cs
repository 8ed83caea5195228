using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A layer of looped bars (links) of a section's shear reinforcement: its bars lie one after
	/// another in the first direction; a change of the bars' diameter is told to the layer's
	/// editors (EventChangeBarShape) and to the section.
	/// </summary>
	public class ShearLoopedBars : IShearLoopedBars
	{
		private readonly List<IOneLoopedBar> bars = new List<IOneLoopedBar>();
		private double diameter;

		public ShearLoopedBars(IReinforcedSectionObserver observer)
		{
			this.Observer = observer;
		}

		/// <summary>Raised with the layer when its bars' shape (their diameter) changes.</summary>
		public event Action<object> EventChangeBarShape;

		/// <summary>Gets or sets the section told about changes.</summary>
		public IReinforcedSectionObserver Observer { get; set; }

		public int Id { get; set; }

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
				this.EventChangeBarShape?.Invoke(this);
				this.Observer?.Modify();
			}
		}

		public IMaterial Material { get; set; }

		public double InnerDiameterOfMandrel { get; set; }

		public double BarsDistanceFirstDir { get; set; }

		public double BarsDistanceSecondDir { get; set; }

		/// <summary>Gets the number of the layer's bars, which lie in the first direction.</summary>
		public double NumBarsFirstDir => this.bars.Count;

		public double UpperCover { get; set; }

		public double LowerCover { get; set; }

		public double EndEdgeLength { get; set; }

		public double FirstBarEdgeDist { get; set; }

		public TypeFirstBarEdgeDist TypeFirstBarEdgeDist { get; set; }

		public IList<IOneLoopedBar> Bars => this.bars;

		/// <summary>Tells the section that this layer is the one now selected.</summary>
		public void AddChangeActualSelectedLoopedBarEvent()
		{
			(this.Observer as ReinfSection)?.OnChangeActualSelected("LoopedBar", this.Id);
		}
	}
}
