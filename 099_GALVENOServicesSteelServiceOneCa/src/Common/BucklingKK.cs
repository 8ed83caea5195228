using System.Collections.Generic;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Steel.ServiceOne.Calculations.Common
{
	/// <summary>
	/// One buckling field of a system: the members it runs over, the member and position of its
	/// start and of its end, and its buckling factors, length and critical moment.
	/// </summary>
	public class BucklingKK
	{
		/// <summary>Gets or sets the field's number in its list (from 1).</summary>
		public int Id { get; set; }

		public double kk { get; set; }

		public double kkw { get; set; }

		/// <summary>Gets or sets the buckling length.</summary>
		public double Lkk { get; set; }

		/// <summary>Gets or sets the elastic critical moment.</summary>
		public double Mcr { get; set; }

		/// <summary>Gets or sets the position of the field's start on its start member.</summary>
		public double StartPosForkk { get; set; }

		/// <summary>Gets or sets the position of the field's end on its end member.</summary>
		public double EndPosForkk { get; set; }

		public IMember1D StartBeamForkk { get; set; }

		public IMember1D EndBeamForkk { get; set; }

		public double PositionOnSystem { get; set; }

		/// <summary>Gets or sets the members of the field, in order along it.</summary>
		public List<CTurnedMember1D> BeamsInkk { get; set; } = new List<CTurnedMember1D>();
	}
}
