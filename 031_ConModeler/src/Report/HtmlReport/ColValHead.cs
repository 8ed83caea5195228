/*
 * Builds the HTML for a report column header made of a symbol with an optional subscript and
 * superscript, an optional bracketed unit, and a separate explanation text looked up from
 * resources. GetString chooses one of four layouts by which of Subscript and Superscript are null.
 * GetExplanationString resolves Explanation the same way a named header is resolved and may append
 * a code reference.
 */
using ConModeler.Properties;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Linq;
using PrideZa.ConnectionBasicTypes;

namespace ConModeler.Report.HtmlReport
{
	public class ColValHead : IColumnHeader
	{
		#region Constructors

		/// <summary>
		/// The sign argument is stored as Unit, and resourceManager and codeReference are only used
		/// together, as the suffix of the explanation.
		/// </summary>
		public ColValHead(string symbol, string subscript, string sign, string explanation, ExplanationTableItem explanationTableItem, TableType tableType = TableType.MainTable, string superscript = null,
			ResourceManager resourceManager = null, string codeReference = null)
		{
			Symbol = symbol;
			Subscript = subscript;
			Superscript = superscript;
			Unit = sign;
			Explanation = explanation;
			this.explanationTableItem = explanationTableItem;
			this.TableType = tableType;
			this.resManCodeRef = resourceManager;
			this.codeReference = codeReference;
		}

		#endregion

		#region Public Properties

		public string Symbol { get; set; }
		public string Subscript { get; set; }
		public string Superscript { get; set; }
		public string Unit { get; set; }
		public string Explanation { get; set; }
		public ExplanationTableItem explanationTableItem { get; set; }
		public TableType TableType { get; set; }

		private ResourceManager resManCodeRef { get; set; }

		private string codeReference { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// For example, Symbol "L" with Subscript and Superscript both null and Unit "mm" gives L
		/// followed by &lt;div class="unit"&gt;[mm]&lt;/div&gt;; with appendUnit false only the
		/// symbol part is returned.
		/// </summary>
		public string GetString(bool appendUnit = true)
		{
			StringBuilder strBuilder = new StringBuilder();

			// subscript==null, superscript==null
			if (Subscript == null && Superscript == null)
			{
				// vklada tam symbol
				strBuilder.Append(Symbol ?? "");
			}
			// subscript==null
			else if (Subscript == null)
			{
				strBuilder.Append(String.Format("{0}", ProtocolHelpersCs.WriteSuperscriptValue(Symbol ?? "", Superscript)));
			}
			// superscript==null
			else if (Superscript == null)
			{
				// vklada symbol, podtrzeni a subscript
				strBuilder.Append(String.Format("{0}", ProtocolHelpersCs.WriteSubscriptValue(Symbol, Subscript)));
			
			} // symbol, superscript
			else
			{
				// CSS parameters to prevent overlaping of superscript with the symbol character with top and italic style
				string positionStyle = "position: relative; left: -3px;";

				// vklada symbol, podtrzeni, subscript, nadtrzeni, superscript
				strBuilder.Append(String.Format("{0}", ProtocolHelpersCs.WriteSuperscriptValue(ProtocolHelpersCs.WriteSubscriptValue(Symbol, Subscript).ToString(), Superscript, positionStyle)));
			}
		
			if (appendUnit)
			{
				strBuilder.AppendFormat("<div class=\"unit\">[{0}]</div>", Unit);		
			}

			return strBuilder.ToString();
		}

		/// <summary>
		/// Looks Explanation up in the main resources, falls back to the Explanations resource set
		/// with the first letter capitalized, and appends " - " and the code reference text only
		/// when both the reference key and its resource manager were given.
		/// </summary>
		public string GetExplanationString()
		{
			string title = ConModeler.Properties.Resources.ResourceManager.GetString(Explanation);

			if (string.IsNullOrEmpty(title))
			{
				title = ConnReportHelper.CapitalizeFirstLetter(new ResourceManager("ConModeler.Report.HtmlReport.Resources.Explanations", Assembly.GetExecutingAssembly()).GetString(Explanation));
			}

			if (codeReference != null && resManCodeRef != null )
			{
				title += " - " + resManCodeRef.GetString(codeReference);
			}

			return title;
		}

		#endregion
	}
}
