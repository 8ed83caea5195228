using System;
using GALVENO.Services.Common.ServiceOne;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A part of a system length between two of its nodes, on one member.
	/// </summary>
	[Serializable]
	public class SystemLengthPart : CI.DataModel.ElementBase, ISystemLengthPart
	{
		/// <inheritdoc/>
		public IMember1D Member { get; set; }

		/// <inheritdoc/>
		public double BeginPosOnBeam { get; set; }

		/// <inheritdoc/>
		public double EndPosOnBeam { get; set; }

		/// <inheritdoc/>
		public double MidlePosition => 0.5 * (this.BeginPosOnBeam + this.EndPosOnBeam);

		/// <inheritdoc/>
		public INodeOnSystemLength BeginNode { get; set; }

		/// <inheritdoc/>
		public INodeOnSystemLength EndNode { get; set; }

		/// <inheritdoc/>
		public bool IsValidYY { get; set; }

		/// <inheritdoc/>
		public bool IsValidZZ { get; set; }

		/// <inheritdoc/>
		public IBucklingCoefficients Coefficients { get; } = new BucklingCoefficients();
	}
}
