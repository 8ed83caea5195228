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

		public IList<IBeamDataSIA> BeamDataList
		{
			get { return beamDataList; }
		}

		protected override System.Collections.IList BeamItems
		{
			get { return beamDataList; }
		}
	}
}
