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
	}
}
