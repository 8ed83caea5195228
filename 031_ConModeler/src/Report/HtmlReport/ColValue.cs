/*
 * Holds the settings of one report column value: the property name, the converter, a zero flag and
 * an HTML attribute string whose value is chosen from the first two.
 */
using System.Resources;
using System.Windows.Data;

namespace ConModeler.Report.HtmlReport
{
	public class ColValue : IColumnValue
	{
		#region Constructors

		public ColValue(string propertyName, IValueConverter vc, bool canBeZero = false, string style = "class=\"right\" ")
		{
			PropertyName = propertyName;
			ValueConverter = vc;
			CanBeZero = canBeZero;
			Style = style;

			InitializeStyle();
		}

		#endregion

		#region Public Properties

		public IValueConverter ValueConverter { get; set; }

		public string PropertyName { get; set; }

		public string Style { get; set; }

		public bool CanBeZero { get; set; }

		#endregion

		#region Private Methods

		private void InitializeStyle()
		{
			// Special-character converters and the three status or detailing properties get no
			// attribute; every other column, for example Length, gets class="right".
			if(ValueConverter is SpecialCharactersConverter || PropertyName == "Detailing" || PropertyName == "CheckStatus" || PropertyName == "LimitCheckStatus")
			{
				Style = string.Empty;
			}
			else
			{
				Style = "class=\"right\" ";
			}
		}

		#endregion
	}
}
