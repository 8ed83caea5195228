namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	/// <summary>
	/// The checks of an anchor cast into concrete, one method each; the anchorage decorators pick
	/// the ones that apply. A check given resistanceOnly works out the resistance and leaves the
	/// utilisation alone.
	/// </summary>
	public interface IAnchorCommonChecks
	{
		/// <summary>Steel failure of the anchor in tension.</summary>
		void BoltTensionResistanceCheck(bool resistanceOnly);

		/// <summary>Steel failure of the anchor in shear without lever arm.</summary>
		void BoltShearResistanceCheck(bool resistanceOnly);

		/// <summary>Steel failure in shear with lever arm (a mortar joint under the base plate).</summary>
		void LeverArmShearCheck();

		/// <summary>The bearing area of the anchor's head or washer, which pull-out and blow-out use.</summary>
		void WasherAreaCalculation();

		/// <summary>Concrete cone failure in tension.</summary>
		void ConeBreakoutTensionCheck();

		/// <summary>Pull-out of the anchor's head.</summary>
		void PullOutCheck();

		/// <summary>Concrete blow-out near an edge.</summary>
		void BlowOutCheck();

		/// <summary>Concrete edge failure in shear.</summary>
		void ShearBreakOutCheck();

		/// <summary>Concrete pry-out failure in shear.</summary>
		void PryOutCheck();

		/// <summary>Bearing of the base plate at the anchor's hole.</summary>
		void BearingCheck();

		/// <summary>Tension and shear interaction over all failure modes together.</summary>
		void InteractionTensionShearCheck();

		/// <summary>Tension and shear interaction of steel failure.</summary>
		void InteractionTensionShearSteelCheck();

		/// <summary>Tension and shear interaction of the concrete failure modes.</summary>
		void InteractionTensionShearConcreteCheck();
	}
}
