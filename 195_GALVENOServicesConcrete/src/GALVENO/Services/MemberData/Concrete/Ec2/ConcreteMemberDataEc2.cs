using System;
using System.Collections.Generic;
using GALVENO.Services.Concrete.Ec2;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// The concrete data of a member checked to EN 1992-1-1.
	/// </summary>
	[Serializable]
	public class ConcreteMemberDataEc2 : ConcreteMemberData, IConcreteMemberDataEc2
	{
		private readonly List<IBeamDataEc2> beamDataList = new List<IBeamDataEc2>();

		private readonly List<IColumnDataEc2> columnDataList = new List<IColumnDataEc2>();

		public IList<IColumnDataEc2> ColumnDataList
		{
			get { return columnDataList; }
		}

		public IList<IBeamDataEc2> BeamDataList
		{
			get { return beamDataList; }
		}

		protected override System.Collections.IList BeamItems
		{
			get { return beamDataList; }
		}

		protected override System.Collections.IList ColumnItems
		{
			get { return columnDataList; }
		}
	}
}
