using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A layer of bars of one diameter and material spread by its input position.
	/// </summary>
	public class ReinfBarsGroupUniform : ReinfBarsGroupUniformBase, IReinfBarsGroupUniform
	{
		private double diameter;

		public ReinfBarsGroupUniform(IBarTypePos typeInputPosition, double diameter, IMaterial material, IReinforcedSectionObserver observer, int id)
			: base(typeInputPosition, observer)
		{
			this.diameter = diameter;
			this.Material = material;
			this.Id = id;
		}

		/// <summary>Gets the diameter of the layer's bars.</summary>
		public double Diameter => this.diameter;

		public IBarTypePos BarType => this.TypeInputPosition;

		/// <summary>Gets or sets the diameter of the layer's bars; a change is given to every bar, and they are laid out again.</summary>
		public double BarsDiameter
		{
			get => this.diameter;
			set
			{
				this.diameter = value;
				foreach (IReinfBarBase bar in this.Bars)
				{
					bar.Diameter = value;
				}

				this.UpdateBarsPosition();
			}
		}

		/// <summary>A new bar like the first, or of the layer's diameter and material where the layer has no bar yet.</summary>
		protected override IReinfBarBase CreateBarLikeFirst()
		{
			return base.CreateBarLikeFirst() ?? new ReinfBarInGroup(this.diameter, this.Material, this.Observer);
		}

		/// <summary>Gets or sets the material of the layer's bars (reinforcement, or prestressing steel for tendons).</summary>
		public IMaterial BarsMaterial
		{
			get => this.Material;
			set => this.Material = value;
		}

		/// <inheritdoc/>
		public bool SetBarDiameterMultiChange(double diameter)
		{
			if (this.diameter == diameter)
			{
				return false;
			}

			ReinfBarsGroupExtensions.SetIdenticalDiameter(this.Observer as IReinforcedSection, diameter);
			this.BarsDiameter = diameter;
			return true;
		}

		/// <summary>The layer's cover changed: its bars are laid out again.</summary>
		public void AddChangeLayerCoverDataEvent()
		{
			this.UpdateBarsPosition();
		}
	}
}
