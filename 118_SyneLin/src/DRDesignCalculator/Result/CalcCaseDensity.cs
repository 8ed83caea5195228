/*
 * Holds one density value with a calculation case identifier and an index, all set once in the
 * constructor and then exposed read-only.
 */
using System;

namespace SyneLin.DRDesignCalculator.Result
{
	public class CalcCaseDensity
	{
		private readonly float _density;

		private readonly int _calcCaseId;

		private readonly int _index;

		public CalcCaseDensity(float density, int calcCaseId, int index)
		{
			_density = density;
			_calcCaseId = calcCaseId;
			_index = index;
		}
		/// <summary>
		/// Gets the density.
		/// </summary>
		public float Density => _density;

		public int CalcCaseId => _calcCaseId;

		public int Index => _index;
	}
}
