namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	/// <summary>
	/// The checks of a stand-off anchor: the part of the anchor in the gap under the base plate is
	/// a short column clamped in the concrete and held by the plate. A check given resistanceOnly
	/// works out the resistance and leaves the utilisation alone.
	/// </summary>
	public interface IStandOffAnchorCommonChecks
	{
		void StandOffTensileCapacityCheck(bool resistanceOnly);

		void StandOffCompressionCapacity(bool resistanceOnly);

		void StandOffShearCapacityCheck();

		void StandOffBendingCapacityCheck();

		/// <summary>Linear interaction of axial force, shear and bending in the anchor's steel.</summary>
		void StandOffSteelInteractionCheck();

		/// <summary>Interaction of the concrete failure modes of a stand-off anchor in tension.</summary>
		void StandOffConcreteInteractionCheck();
	}
}
