using System;
using GALVENO.Services.Concrete.Ec2;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// The column data of one span of a concrete member checked to EN 1992-1-1.
	/// </summary>
	[Serializable]
	public class ColumnDataEc2 : ColumnData, IColumnDataEc2
	{
		private EffectConsideredType effectConsidered = EffectConsideredType.AccordingToEC;
		private bool geometricImperfectionsULS = true;
		private bool geometricImperfectionsSLS;
		private bool bracedY;
		private bool bracedZ;
		private bool calculation2ndOrderEffect = true;
		private SecondOrderEffectMethodEc2 secondOrderEffectMethod = SecondOrderEffectMethodEc2.NominalStiffness;
		private ValueTypec0 valueTypeOfc0Y = ValueTypec0.ConstantDistributionMoment;
		private ValueTypec0 valueTypeOfc0Z = ValueTypec0.ConstantDistributionMoment;
		private ValueTypec valueTypeOfcY = ValueTypec.SinusoidalCurvatureDistribution;
		private ValueTypec valueTypeOfcZ = ValueTypec.SinusoidalCurvatureDistribution;

		public EffectConsideredType EffectConsidered
		{
			get { return effectConsidered; }
			set { effectConsidered = value; NotifyPropertyChanged(nameof(EffectConsidered)); }
		}

		public bool GeometricImperfectionsULS
		{
			get { return geometricImperfectionsULS; }
			set { geometricImperfectionsULS = value; NotifyPropertyChanged(nameof(GeometricImperfectionsULS)); }
		}

		public bool GeometricImperfectionsSLS
		{
			get { return geometricImperfectionsSLS; }
			set { geometricImperfectionsSLS = value; NotifyPropertyChanged(nameof(GeometricImperfectionsSLS)); }
		}

		/// <summary>Gets or sets whether the column is braced in y.</summary>
		public bool BracedY
		{
			get { return bracedY; }
			set { bracedY = value; NotifyPropertyChanged(nameof(BracedY)); }
		}

		/// <summary>Gets or sets whether the column is braced in z.</summary>
		public bool BracedZ
		{
			get { return bracedZ; }
			set { bracedZ = value; NotifyPropertyChanged(nameof(BracedZ)); }
		}

		/// <summary>Gets or sets whether second order effects are calculated.</summary>
		public bool Calculation2ndOrderEffect
		{
			get { return calculation2ndOrderEffect; }
			set { calculation2ndOrderEffect = value; NotifyPropertyChanged(nameof(Calculation2ndOrderEffect)); }
		}

		/// <summary>Gets or sets the method of the second order effects.</summary>
		public SecondOrderEffectMethodEc2 SecondOrderEffectMethod
		{
			get { return secondOrderEffectMethod; }
			set { secondOrderEffectMethod = value; NotifyPropertyChanged(nameof(SecondOrderEffectMethod)); }
		}

		/// <summary>Gets or sets how c0 is given about y.</summary>
		public ValueTypec0 ValueTypeOfc0Y
		{
			get { return valueTypeOfc0Y; }
			set { valueTypeOfc0Y = value; NotifyPropertyChanged(nameof(ValueTypeOfc0Y)); }
		}

		/// <summary>Gets or sets how c0 is given about z.</summary>
		public ValueTypec0 ValueTypeOfc0Z
		{
			get { return valueTypeOfc0Z; }
			set { valueTypeOfc0Z = value; NotifyPropertyChanged(nameof(ValueTypeOfc0Z)); }
		}

		/// <summary>Gets or sets how c is given about y.</summary>
		public ValueTypec ValueTypeOfcY
		{
			get { return valueTypeOfcY; }
			set { valueTypeOfcY = value; NotifyPropertyChanged(nameof(ValueTypeOfcY)); }
		}

		/// <summary>Gets or sets how c is given about z.</summary>
		public ValueTypec ValueTypeOfcZ
		{
			get { return valueTypeOfcZ; }
			set { valueTypeOfcZ = value; NotifyPropertyChanged(nameof(ValueTypeOfcZ)); }
		}

		private InputValue imperfectionsInput;

		/// <summary>Gets or sets how the imperfections of the column are input (the basic page or the user's values).</summary>
		public InputValue ImperfectionsInput
		{
			get { return imperfectionsInput; }
			set { imperfectionsInput = value; NotifyPropertyChanged(nameof(ImperfectionsInput)); }
		}
	}
}
