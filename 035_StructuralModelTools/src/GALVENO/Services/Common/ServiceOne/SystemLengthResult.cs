using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The buckling system of a position, as <see cref="SystemLengthProvider"/> works it out.
	/// </summary>
	public class SystemLengthResult : ISystemLengthResult
	{
		public double Start { get; set; }

		public double End { get; set; }

		public IMember1D StartMember { get; set; }

		public IMember1D EndMember { get; set; }

		public List<CTurnedMember1D> TurnedMembers { get; set; }

		IEnumerable<CTurnedMember1D> ISystemLengthResult.TurnedMembers => this.TurnedMembers;

		/// <summary>Gets or sets the distance of the position from the system's start.</summary>
		public double BeginDistanceOnSystemLength { get; set; }

		/// <summary>Gets or sets the distance of the position from the system's end.</summary>
		public double EndDistanceOnSystemLength { get; set; }

		/// <summary>Gets or sets the start along the design member.</summary>
		public double AbsoluteStart { get; set; }

		/// <summary>Gets or sets the end along the design member.</summary>
		public double AbsoluteEnd { get; set; }

		public TypeOfInputBuckling TypeOfInputBuckling { get; set; }

		public TypeOfInputBuckling KindOfInPut2 { get; set; }

		public double Kcr { get; set; }

		public double Kcr_y { get; set; }

		public double Kcr_z { get; set; }

		public double Kcr_w { get; set; }

		/// <summary>Gets or sets whether the values were given for the system, not worked out.</summary>
		public bool IsExplicitBucklingUsed { get; set; }

		public ConsoleDefinition ConnectNodeType { get; set; }
	}
}
