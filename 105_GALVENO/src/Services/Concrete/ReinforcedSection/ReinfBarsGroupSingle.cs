namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A group of one bar at its input position.
	/// </summary>
	public class ReinfBarsGroupSingle : ReinfBarsGroupBase
	{
		public ReinfBarsGroupSingle(IBarTypePos typeInputPosition, IReinforcedSectionObserver observer)
			: base(typeInputPosition, observer)
		{
		}

		/// <summary>Puts the bar at the point (y, z), given by its coordinates from now on.</summary>
		public void SetBarPosition(double y, double z)
		{
			if (this.TypeInputPosition is BarTypePosSingleYZ single)
			{
				single.Position = new System.Windows.Point(y, z);
			}
			else
			{
				this.TypeInputPosition = new BarTypePosSingleYZ(y, z);
			}

			this.UpdateBarsPosition();
		}
	}
}
