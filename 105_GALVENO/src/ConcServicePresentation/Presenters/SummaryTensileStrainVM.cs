/*
 * Exposes one crack-width combination result as read-only properties for a tensile strain summary.
 * It wraps ResSLSCrackWidthOneCombiEC2, and each getter reads it on access, so values reflect its
 * current state. The combination type and the N, My and Mz forces from Fd are forwarded, followed
 * by the result value, its limit and the check values. A null wrapped result makes every getter
 * throw NullReferenceException.
 */
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class SummaryTensileStrainVM
	{
		
		#region Fields

		/// <summary>
		/// The wrapped result that all properties read; set by the constructor.
		/// </summary>
		private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

		#endregion Fields




		#region Constructor

		public SummaryTensileStrainVM(ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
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
		/// N, My and Mz are read from the result's Fd member on every access.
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
		/// The wrapped result's ResultValue and LimResultValue are exposed as non-nullable doubles,
		/// unlike the nullable stress range in SummaryReinforcementSigmaVM.
		/// </summary>
		public double ResultValue
		{
			get { return  resSLSCrackWidthOneCombiEC2.ResultValue; }
		}

		public double LimResultValue
		{
			get { return  resSLSCrackWidthOneCombiEC2.LimResultValue; }
		}

		/// <summary>
		/// The check values and Result pass through from the wrapped result.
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
