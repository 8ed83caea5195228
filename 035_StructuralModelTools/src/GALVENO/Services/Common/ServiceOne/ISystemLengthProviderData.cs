namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The settings by which the system lengths of members are worked out: lateral-torsional
	/// buckling lengths for the zz and yz directions, whether buckling is investigated at all,
	/// sway in either direction, and the greatest ratio of a buckling length to the member length.
	/// </summary>
	public interface ISystemLengthProviderData
	{
		bool UseLTBForZZandYZ { get; set; }

		bool SupressBucklingInvestigation { get; set; }

		bool SwayZZ { get; set; }

		bool SwayYY { get; set; }

		double MaxRatioBucklingLength { get; set; }
	}
}
