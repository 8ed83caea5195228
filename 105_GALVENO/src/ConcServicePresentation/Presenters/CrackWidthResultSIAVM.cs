/*
 * Wraps one combination's crack-width result so a table can bind its columns by property name.
 * Each property reads through to the wrapped result at the time it is read, and
 * CrackedCrossSection is the only one that builds a display value.
 */
using CI.Common.InternalForceCommon;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class CrackWidthResultSIAVM
	{
		private ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA;

		public CrackWidthResultSIAVM(ResourceDictionary resources, ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA)
		{
			this.resSLSCrackWidthOneCombiSIA = resSLSCrackWidthOneCombiSIA;
		}

		public GALVENO.Analysis.CombinationType CombiType
		{
			get { return resSLSCrackWidthOneCombiSIA.CombiType; }
		}

		/// <summary>
		/// N, My and Mz are read from the result's Fd force set, so the table shows the forces of
		/// that combination directly, without a nested binding path.
		/// </summary>
		public double N
		{
			get { return resSLSCrackWidthOneCombiSIA.Fd.N; }
		}

		public double My
		{
			get { return resSLSCrackWidthOneCombiSIA.Fd.My; }
		}

		public double Mz
		{
			get { return resSLSCrackWidthOneCombiSIA.Fd.Mz; }
		}

		public double Sigmas_max
		{
			get { return resSLSCrackWidthOneCombiSIA.Sigmas_max; }
		}

		public double LimitStress
		{
			get { return resSLSCrackWidthOneCombiSIA.LimitStress; }
		}

		public double CheckValue
		{
			get { return resSLSCrackWidthOneCombiSIA.CheckValue; }
		}

		public double LimitCheckValue
		{
			get { return resSLSCrackWidthOneCombiSIA.LimitCheckValue; }
		}

		/// <summary>
		/// A new converter is created on each read and called as a multi-value converter with Aim
		/// first and CrackedCrossSection second. Target type, parameter and culture are null, and a
		/// non-string converter result becomes null through the as cast.
		/// </summary>
		public string CrackedCrossSection
		{
			get { return new CheckTypeCrackWidthConvertorSIA().Convert(new object[] { resSLSCrackWidthOneCombiSIA.Aim, resSLSCrackWidthOneCombiSIA.CrackedCrossSection}, null, null, null) as string; }
		}

		public CheckResult Result
		{
			get { return resSLSCrackWidthOneCombiSIA.Result; }
		}
	}
}
