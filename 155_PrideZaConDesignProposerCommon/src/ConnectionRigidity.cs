using System;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Flags: strong and weak axis values combine, e.g. StrongAxisRigid | WeakAxisPin = 33.
	/// </summary>
	[Flags]
	public enum ConnectionRigidity
	{
		NotSpecified = 0,

		/// <summary>
		/// Allows to transfer the shear force
		/// </summary>
		StrongAxisRigid = 1,
		StrongAxisSemiRigid = 2,
		/// <summary>
		/// Transfers only the shear force
		/// </summary>
		StrongAxisPin = 4,
		WeakAxisRigid = 8,
		WeakAxisSemiRigid = 16,
		WeakAxisPin = 32,

		/// <summary>
		/// Allows only to transfer the bending moment;the shear force must be zero
		/// </summary>
		RigidConnectionBending = StrongAxisRigid | WeakAxisRigid,
		/// <summary>
		/// Each combined value sets both axes to the same stiffness, e.g. 2 | 16 = 18.
		/// </summary>
		SemiRigidConnectionBending = StrongAxisSemiRigid | WeakAxisSemiRigid,
		PinConnectionBending = StrongAxisPin | WeakAxisPin,
	}
}
