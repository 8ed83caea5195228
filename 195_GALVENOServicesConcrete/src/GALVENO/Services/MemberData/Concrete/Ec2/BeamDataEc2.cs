using System;
using GALVENO.Services.Concrete.Ec2;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// The beam data of one span of a concrete member checked to EN 1992-1-1.
	/// </summary>
	[Serializable]
	public class BeamDataEc2 : BeamDataBase, IBeamDataEc2
	{
	}
}
