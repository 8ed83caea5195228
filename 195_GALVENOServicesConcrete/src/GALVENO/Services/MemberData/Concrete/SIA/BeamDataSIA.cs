using System;
using GALVENO.Services.Concrete.SIA;

namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The beam data of one span of a concrete member checked to the SIA code.
	/// </summary>
	[Serializable]
	public class BeamDataSIA : BeamDataBase, IBeamDataSIA
	{
	}
}
