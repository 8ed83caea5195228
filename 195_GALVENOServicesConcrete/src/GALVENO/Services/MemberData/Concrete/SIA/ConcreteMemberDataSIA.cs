using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Concrete.SIA;

namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The concrete data of a member checked to the SIA code.
	/// </summary>
	[Serializable]
	public class ConcreteMemberDataSIA : ConcreteMemberData, IConcreteMemberDataSIA
	{
		private List<IBeamDataSIA> beamDataList = new List<IBeamDataSIA>();

		private List<IColumnDataSIA> columnDataList = new List<IColumnDataSIA>();

		public IList<IColumnDataSIA> ColumnDataList
		{
			get { return columnDataList; }
		}

		public IList<IBeamDataSIA> BeamDataList
		{
			get { return beamDataList; }
		}

		/// <summary>Gets or sets the exposure classes of the member (XC1 unless set).</summary>
		public IExposureClassesDataSIA ExposureClassesData { get; set; } = new ExposureClassesDataSIA(Setup.Concrete.SIA.ExposureClassSIA.XC1);

		/// <summary>Gets the exposure classes of the member (the name its editor binds to).</summary>
		public IExposureClassesDataSIA ExposureClasses => this.ExposureClassesData;

		/// <summary>Gets or sets whether the member is a primary (major) or a secondary (minor) one.</summary>
		public MemberImportance MemberImportance { get; set; }

		/// <summary>Gets or sets whether the final creep coefficient is worked out by the code or given (<see cref="CreepCoeffInfinity"/>).</summary>
		public InputValue CreepCoeffInfinityValue { get; set; } = InputValue.Calculated;

		/// <summary>Gets or sets the final creep coefficient given by the user.</summary>
		public double CreepCoeffInfinity { get; set; }

		/// <summary>Gets or sets the requirements on the crack widths.</summary>
		public CrackRequirements CrackRequirements { get; set; }

		/// <summary>A copy whose spans' beam and column data are copies too, so that an editor's changes to the copy's spans leave this one's as they are.</summary>
		public override object Clone()
		{
			var copy = (ConcreteMemberDataSIA)base.Clone();
			copy.beamDataList = this.beamDataList.Select(b => b is ICloneable c ? (IBeamDataSIA)c.Clone() : b).ToList();
			copy.columnDataList = this.columnDataList.Select(d => d is ICloneable c ? (IColumnDataSIA)c.Clone() : d).ToList();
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

		public IReductionRedistributionDataSIA ReductionData { get; set; }
	}
}
