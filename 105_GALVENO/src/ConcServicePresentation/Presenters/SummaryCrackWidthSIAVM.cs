/*
 * Supplies the base text and subscript for the summary table's stress headers. Only the first
 * stress column depends on isStaged; the limit-stress header parts are fixed.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
	public class SummaryCrackWidthSIAVM
	{
		private bool isStaged;

		public SummaryCrackWidthSIAVM(bool isStaged)
		{
			this.isStaged = isStaged;
		}

		/// <summary>
		/// Paired with ColumnHeaderTextSecondPart to form the maximum-stress header.
		/// </summary>
		public string ColumnHeaderTextFirstPart
		{
			get
			{
				if (isStaged)
				{
					return "Δσ";
				}
				else
				{
					return "σ";
				}
			}
		}

		public string ColumnHeaderTextSecondPart
		{
			get
			{
				if (isStaged)
				{
					return "p";
				}
				else
				{
					return "s";
				}
			}
		}

		public string ColumnHeaderTextThirdPart => "σ";

		public string ColumnHeaderTextFourthPart => "s,adm";
	}
}
