/*
 * Produces a table column header from a resource key stored in Title, resolving it first against
 * the project's main resources and then against the Explanations resource set, with the fallback
 * text capitalized.
 */
using ConModeler.Properties;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Reflection;
using System.Resources;

namespace ConModeler.Report.HtmlReport
{
	public class ColNameHead : IColumnHeader
	{
		#region Constructors

		public ColNameHead(string title, TableType tableType = TableType.MainTable)
		{
			this.Title = title;
			this.TableType = tableType;
		}

		#endregion

		#region Properties

		public string Title { get; set; }

		public TableType TableType { get; set; }

		#endregion

		#region Public Methods

		public string GetString(bool appendUnit = false /* not used */)
		{
			// A missing key yields null here, which the check below treats like an empty entry.
			string title = ConModeler.Properties.Resources.ResourceManager.GetString(Title);

			if (string.IsNullOrEmpty(title))
			{
				title = ConnReportHelper.CapitalizeFirstLetter(new ResourceManager("ConModeler.Report.HtmlReport.Resources.Explanations", Assembly.GetExecutingAssembly()).GetString(Title));
			}
			return title;
		}

		#endregion
	}
}
