/*
 * Exposes one crack-width combination result from ResSLSCrackWidthOneCombiEC2 as read-only
 * properties for a reinforcement stress summary. Each getter reads the wrapped result at the
 * moment it is called, so values follow that object's current state. The combination type, forces,
 * prestress force, steel area, stress range, limits and check result are all forwarded. N, My and
 * Mz come from its Fd member. If the wrapped result is null, every getter throws
 * NullReferenceException.
 */
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class SummaryReinforcementSigmaVM
	{
		
		#region Fields

		/// <summary>
		/// The wrapped result that every property reads; assigned once in the constructor.
		/// </summary>
		private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

		#endregion Fields




		#region Constructor

		public SummaryReinforcementSigmaVM(ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
		{
			this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
		}

		#endregion Constructor

		#region Properties

		public CombinationType CombiType
		{
			get { return resSLSCrackWidthOneCombiEC2.CombiType;}
		}

		/// <summary>
		/// N, My and Mz are the components of the result's Fd member, read on every access.
		/// </summary>
		public double N
		{
			get { return resSLSCrackWidthOneCombiEC2.Fd.N; }
		}

		public double My
		{
			get { return resSLSCrackWidthOneCombiEC2.Fd.My; }
		}

		public double Mz
		{
			get { return resSLSCrackWidthOneCombiEC2.Fd.Mz; }
		}		

		/// <summary>
		/// Only the N component of the result's Fp member is exposed; its moments are not.
		/// </summary>
		public double Fp
		{
			get { return  resSLSCrackWidthOneCombiEC2.Fp.N; }
		}

		public double As
		{
			get { return  resSLSCrackWidthOneCombiEC2.As; }
		}

		/// <summary>
		/// The stress range and its limit stay nullable; a null value is passed on as is, with no
		/// default.
		/// </summary>
		public double? DeltaSigma
		{
			get { return  resSLSCrackWidthOneCombiEC2.DeltaSigma; }
		}

		public double? LimDeltaSigma
		{
			get { return  resSLSCrackWidthOneCombiEC2.LimDeltaSigma; }
		}

		/// <summary>
		/// The check values and Result are forwarded unchanged from the wrapped result.
		/// </summary>
		public double CheckValue
		{
			get { return  resSLSCrackWidthOneCombiEC2.CheckValue; }
		}

		public double LimitCheckValue
		{
			get { return  resSLSCrackWidthOneCombiEC2.LimitCheckValue; }
		}

		public CheckResult Result
		{
			get { return  resSLSCrackWidthOneCombiEC2.Result; }
		}
		#endregion Properties
	}
}
