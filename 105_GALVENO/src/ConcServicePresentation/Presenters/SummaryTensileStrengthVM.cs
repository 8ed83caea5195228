/*
 * Exposes one crack-width combination result as read-only properties for a tensile strength
 * summary. It has the same members as SummaryTensileStrainVM. Each getter reads the wrapped
 * ResSLSCrackWidthOneCombiEC2 on access, so values follow its current state. The combination type,
 * the Fd forces N, My and Mz, the result value and its limit, and the check values and result are
 * forwarded. Every getter throws NullReferenceException if the wrapped result is null.
 */
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class SummaryTensileStrengthVM
	{
		
		#region Fields

		/// <summary>
		/// The wrapped result read by every property; assigned in the constructor.
		/// </summary>
		private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

		#endregion Fields




		#region Constructor

		public SummaryTensileStrengthVM(ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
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
		/// The three force components come from the result's Fd member, read on each access.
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
		/// The result value and its limit are forwarded as plain doubles.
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
