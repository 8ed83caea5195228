using System.Text;

namespace PrideZa.ReportTools
{
	/// <summary>
	/// Gathers the formula blocks of one check result, in the order they are added, into the HTML
	/// the report shows under the result.
	/// </summary>
	public class TexGenerator
	{
		private readonly StringBuilder content = new StringBuilder();

		/// <summary>
		/// Adds a block of formulas with their explanations; an empty block adds nothing.
		/// </summary>
		public void AddCalculationDescription(string description)
		{
			if (!string.IsNullOrEmpty(description))
			{
				content.Append(description);
			}
		}

		/// <summary>
		/// Gets the blocks added so far as one piece of HTML.
		/// </summary>
		public string GetHtmlContent()
		{
			return content.ToString();
		}
	}
}
