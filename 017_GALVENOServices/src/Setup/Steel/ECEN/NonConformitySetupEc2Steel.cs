/*
 * Registers a fixed list of non-conformity issue objects with the inherited NonConformitySetup as
 * soon as an instance is built. The constructor calls Init, which creates one new instance of each
 * issue type and hands it to AddNonConformityIssue in the order written. This class stores nothing
 * of its own, so any later lookup or use of the registered issues goes through the base class.
 */
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.NonConformityECSteel;

namespace GALVENO.Services.Setup.Steel.ECEN
{
	public class NonConformitySetupEc2Steel : NonConformitySetup
	{

		/// <summary>
		/// Running Init here means every instance already holds all registrations before any caller
		/// can reach it.
		/// </summary>
		public NonConformitySetupEc2Steel ()
		{
			Init ();
		}

		/// <summary>
		/// Each call builds fresh issue objects, so a second call on the same instance passes a
		/// second set of new objects to AddNonConformityIssue; how duplicates are handled is up to
		/// the base class.
		/// </summary>
		protected void Init ()
		{
			// Instances are created inline and owned by the setup from here on; no other reference
			// to them is kept in this class.
			this.AddNonConformityIssue (new ApplicationInternalError ());
			this.AddNonConformityIssue (new NonConformityIssueSteelShearBuckling ());
			this.AddNonConformityIssue (new NonConformityIssueSteelClass4 ());
			this.AddNonConformityIssue (new NonConformityCompress ());
			this.AddNonConformityIssue (new NonConformityFlex ());
			this.AddNonConformityIssue (new NonConformityInteractionStability ());
			this.AddNonConformityIssue (new NonConformityIssue62914Y ());
			this.AddNonConformityIssue (new NonConformityIssue62914Z ());
			this.AddNonConformityIssue (new NonConformityIssue633B3BigDiffLT ());
			this.AddNonConformityIssue (new NonConformityIssue633B3BigDiffY ());
			this.AddNonConformityIssue (new NonConformityIssue633B3BigDiffZ ());
			this.AddNonConformityIssue (new NonConformityIssue633UnsymmetricalCss ());
			this.AddNonConformityIssue (new NonConformityIssueBigShearY ());
			this.AddNonConformityIssue (new NonConformityIssueBigShearZ ());
			this.AddNonConformityIssue (new NonConformityIssueMcrIncorectInputParam ());
			this.AddNonConformityIssue (new NonConformityIssueNoFlexBckY ());
			this.AddNonConformityIssue (new NonConformityIssueNoFlexBckZ ());
			this.AddNonConformityIssue (new NonConformityIssueNoTFBck ());
			this.AddNonConformityIssue (new NonConformityIssueNoLTB ());
			this.AddNonConformityIssue (new NonConformityIssueNoWarping ());
			this.AddNonConformityIssue (new NonConformityIssueSmallShearY ());
			this.AddNonConformityIssue (new NonConformityIssueSmallShearZ ());
			this.AddNonConformityIssue (new NonConformityLTB ());
			this.AddNonConformityIssue (new NonConformityMVN ());
			this.AddNonConformityIssue (new NonConformityMx ());
			this.AddNonConformityIssue (new NonConformityMy ());
			this.AddNonConformityIssue (new NonConformityMz ());
			this.AddNonConformityIssue (new NonConformityTension ());
			this.AddNonConformityIssue (new NonConformityVy ());
			this.AddNonConformityIssue (new NonConformityVz ());
			this.AddNonConformityIssue (new NonConformityMcrSetByUser ());
			this.AddNonConformityIssue (new NonConformityIssue634MzIgnored ());
			this.AddNonConformityIssue (new NonConformityIssue634Failed ());
			this.AddNonConformityIssue (new NonConformityIssue634BigDiff ());
			this.AddNonConformityIssue (new NonConformityIssueGcssNoShearBck ());
			this.AddNonConformityIssue (new NonConformityUseAlwaysEq62 ());
			this.AddNonConformityIssue (new NonConformityIssueCantileverMcrFailed ());
			this.AddNonConformityIssue (new NonConformityIssueNoFibre ());
			this.AddNonConformityIssue (new NCCriticalTemperatureIssue ());

			// The three interaction coefficient issues are registered last, after the critical
			// temperature issue, and use the same add call as every other entry.
			this.AddNonConformityIssue (new NCInteractCoeffKyIssue ());
			this.AddNonConformityIssue (new NCInteractCoeffKzIssue ());
			this.AddNonConformityIssue (new NCInteractCoeffKltIssue ());
		}
	}
}
