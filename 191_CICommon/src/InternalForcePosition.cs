namespace CI.Common
{
	/// <summary>
	/// The internal forces at a position along a member.
	/// </summary>
	public class InternalForcePosition
	{
		/// <summary>Initializes a new instance of the <see cref="InternalForcePosition"/> class.</summary>
		public InternalForcePosition()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="InternalForcePosition"/> class.</summary>
		/// <param name="internalForce">The internal forces.</param>
		/// <param name="position">The position along the member.</param>
		public InternalForcePosition(InternalForce internalForce, double position)
		{
			this.InternalForce = internalForce;
			this.Position = position;
		}

		/// <summary>Gets or sets the position along the member.</summary>
		public double Position { get; set; }

		/// <summary>Gets or sets the internal forces at the position.</summary>
		public InternalForce InternalForce { get; set; }
	}
}
