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

		/// <summary>Gets or sets the system's start (<see cref="Start"/>).</summary>
		public double Position
		{
			get => this.Start;
			set => this.Start = value;
		}

		/// <summary>Gets or sets the system's end (<see cref="End"/>).</summary>
		public double Position2
		{
			get => this.End;
			set => this.End = value;
		}

		/// <summary>Gets or sets the member the system starts on (<see cref="StartMember"/>).</summary>
		public IMember1D BeginMember
		{
			get => this.StartMember;
			set => this.StartMember = value;
		}

		/// <summary>Gets or sets the members of the system (<see cref="TurnedMembers"/>).</summary>
		public List<CTurnedMember1D> TurnBeams
		{
			get => this.TurnedMembers;
			set => this.TurnedMembers = value;
		}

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
