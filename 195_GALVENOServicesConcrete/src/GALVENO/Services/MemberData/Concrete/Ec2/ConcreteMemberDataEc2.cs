using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Concrete.Ec2;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// The concrete data of a member checked to EN 1992-1-1.
	/// </summary>
	[Serializable]
	public class ConcreteMemberDataEc2 : ConcreteMemberData, IConcreteMemberDataEc2
	{
		private List<IBeamDataEc2> beamDataList = new List<IBeamDataEc2>();

		private List<IColumnDataEc2> columnDataList = new List<IColumnDataEc2>();

		public IList<IColumnDataEc2> ColumnDataList
		{
			get { return columnDataList; }
		}

		public IList<IBeamDataEc2> BeamDataList
		{
			get { return beamDataList; }
		}

		/// <summary>Gets or sets the exposure classes of the member (XC1 unless set).</summary>
		public IExposureClassesDataEc2 ExposureClassesData { get; set; } = new ExposureClassesDataEc2(Setup.Concrete.Ec2.ExposureClassEc2.XC1);

		/// <summary>Gets or sets whether the member is a major or a minor one.</summary>
		public MemberImportance MemberImportance { get; set; }

		/// <summary>Gets or sets whether the final creep coefficient is worked out by the code or given (<see cref="CreepCoeffInfinity"/>).</summary>
		public InputValue CreepCoeffInfinityValue { get; set; } = InputValue.Calculated;

		/// <summary>Gets or sets the final creep coefficient given by the user.</summary>
		public double CreepCoeffInfinity { get; set; }

		/// <summary>Gets or sets the traffic category of a road bridge (EN 1992-2 fatigue).</summary>
		public TrafficCategoriesEc2 TrafficCategories { get; set; }

		/// <summary>Gets or sets the kind of bridge the member belongs to (EN 1992-2 fatigue, annex NN).</summary>
		public TypeOfBridgeEc2 TypeOfBridge { get; set; }

		/// <summary>Gets or sets the tightness class of a liquid-retaining member (EN 1992-3, Table 7.105).</summary>
		public GALVENO.StructModel.Structure.TightnessClass ClassificationOfTightness { get; set; }

		/// <inheritdoc/>
		public double CoeffKxForWmax { get; set; } = 1.0;

		/// <inheritdoc/>
		public double LambdaCannexNN { get; set; } = 1.0;

		/// <inheritdoc/>
		public double LambdaSannexNN { get; set; } = 1.0;

		/// <inheritdoc/>
		public double DynamicFactor { get; set; } = 1.0;

		/// <inheritdoc/>
		public double RoadwayLambdaS { get; set; } = 1.0;

		/// <inheritdoc/>
		public double FiFatFactor { get; set; } = 1.0;

		/// <summary>A copy whose spans' beam and column data are copies too, so that an editor's changes to the copy's spans leave this one's as they are.</summary>
		public override object Clone()
		{
			var copy = (ConcreteMemberDataEc2)base.Clone();
			copy.beamDataList = this.beamDataList.Select(b => b is ICloneable c ? (IBeamDataEc2)c.Clone() : b).ToList();
			copy.columnDataList = this.columnDataList.Select(d => d is ICloneable c ? (IColumnDataEc2)c.Clone() : d).ToList();
			return copy;
		}

		protected override System.Collections.IList BeamItems
		{
			get { return beamDataList; }
		}

		protected override System.Collections.IList ColumnItems
		{
			get { return columnDataList; }
		}

		public IReductionRedistributionDataEc2 ReductionData { get; set; }
	}
}
