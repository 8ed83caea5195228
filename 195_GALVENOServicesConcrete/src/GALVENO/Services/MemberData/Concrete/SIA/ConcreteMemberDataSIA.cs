using System;
using System.Collections.Generic;
using GALVENO.Services.Concrete.SIA;

namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The concrete data of a member checked to the SIA code.
	/// </summary>
	[Serializable]
	public class ConcreteMemberDataSIA : ConcreteMemberData, IConcreteMemberDataSIA
	{
		private readonly List<IBeamDataSIA> beamDataList = new List<IBeamDataSIA>();

		private readonly List<IColumnDataSIA> columnDataList = new List<IColumnDataSIA>();

		public IList<IColumnDataSIA> ColumnDataList
		{
			get { return columnDataList; }
		}

		public IList<IBeamDataSIA> BeamDataList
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
