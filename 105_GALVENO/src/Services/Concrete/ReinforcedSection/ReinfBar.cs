using System;
using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One longitudinal bar: its centre, diameter and material; a change is told to the section it
	/// belongs to.
	/// </summary>
	public class ReinfBar : IReinfBarBase
	{
		private Point centrePoint;
		private double diameter;

		public ReinfBar(double diameter, IMaterial material, IReinforcedSectionObserver observer)
		{
			this.diameter = diameter;
			this.Material = material;
			this.Observer = observer;
		}

		public int Id { get; set; }

		/// <summary>Gets or sets the section told about changes.</summary>
		public IReinforcedSectionObserver Observer { get; set; }

		public Point CentrePoint
		{
			get => this.centrePoint;
			set { this.centrePoint = value; this.Observer?.Modify(); }
		}

		public double Diameter
		{
			get => this.diameter;
			set { this.diameter = value; this.Observer?.Modify(); }
		}

		public void SetBarDiameter(double diameter)
		{
			this.Diameter = diameter;
		}

		public double GetBarDiameter()
		{
			return this.Diameter;
		}

		public double As => System.Math.PI * this.diameter * this.diameter / 4.0;

		public double AreaCoeff { get; set; } = 1.0;

		public IMaterial Material { get; set; }

		public bool BentUpBar { get; set; }

		public double BentUpDistance { get; set; }

		public double BarInclXZ { get; set; }

		public double BarInclYZ { get; set; }

		public FatigueTypeOfReinforcement ReinforcementType { get; set; }

		public int MandrelDiameter { get; set; }

		/// <inheritdoc/>
		public bool SetBarDiameterMultiChange(double diameter)
		{
			if (this.diameter == diameter)
			{
				return false;
			}

			ReinfBarsGroupExtensions.SetIdenticalDiameter(this.Observer as IReinforcedSection, diameter);
			this.Diameter = diameter;
			return true;
		}
	}
}
