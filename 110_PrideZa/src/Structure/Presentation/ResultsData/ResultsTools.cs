using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;
using PrideZa.Structure.Results;

namespace PrideZa.Structure.Presentation.ResultsData
{
	/// <summary>
	/// What the NLA results tables' builders (<see cref="ConcreteNLAResultsDataBuilder"/>,
	/// <see cref="ReinforcementNLAResultsDataBuilder"/>) read about a row: the member an element
	/// belongs to, the governing bar of a section and whether a utilization passes.
	/// </summary>
	public static class ResultsTools
	{
		/// <summary>
		/// A utilization passes up to 1, within 1E-4.
		/// </summary>
		private const double StatusTolerance = 1E-4;

		/// <summary>
		/// The name of the design member whose geometry members hold the element
		/// <paramref name="elementId"/> (the key of <see cref="ConcreteResults.ElementResults"/>);
		/// null when none does.
		/// </summary>
		public static string GetMemberName(IList<IDesignMemberInSubStructure> realMembers, int elementId)
		{
			if (realMembers == null)
			{
				return null;
			}

			foreach (var realMember in realMembers)
			{
				var designMember = realMember?.DesignMember;
				if (designMember?.Members == null)
				{
					continue;
				}

				foreach (var member in designMember.Members.OfType<IMember1D>())
				{
					if (member.GetElements().Any(element => element != null && element.Id == elementId))
					{
						return designMember.Name;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The bar of the section with the largest check stress (a bar without one reads 0); the
		/// first of equal ones; null when the section has no bars.
		/// </summary>
		public static ResultValue GetBarWithMaxCheckStress(CssResult result)
		{
			ResultValue governing = null;
			float max = 0;
			foreach (var bar in result.BarValues.OrderBy(b => b.Key).Select(b => b.Value))
			{
				if (bar == null)
				{
					continue;
				}

				bar.Values.TryGetValue(CheckValueType.CheckStress, out float checkStress);
				if (governing == null || checkStress > max)
				{
					governing = bar;
					max = checkStress;
				}
			}

			return governing;
		}

		/// <summary>
		/// True when the utilization is at most 1 (within 1E-4): 1.00005 passes, 1.001 fails.
		/// </summary>
		public static bool GetCheckResultStatus(double checkStress)
		{
			return checkStress <= 1 + StatusTolerance;
		}
	}
}
