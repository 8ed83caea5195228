using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SyneLin.MprlService.ConversionTable
{
	public class MprlNameConversionTable : IMprlNameConversionTable
	{
		private List<MprlCTRow> rows;

		public MprlNameConversionTable()
		{
			this.rows = new List<MprlCTRow>();
		}

		public List<MprlCTRow> Rows { get { return rows; } }


		/// <summary>
		/// Tries to convert the element name to multiple alternative names.
		/// </summary>
		/// <param name="elementName">The element name to convert.</param>
		/// <param name="alternativeNames">The output of converted names; null if the method
		/// returns false.</param>
		/// <returns>If any conversion was found, method returns true; otherwise returns false.</returns>
		public bool TryConvertName(string elementName, out string[] alternativeNames)
		{
			alternativeNames = null;
			if (elementName == null)
				return false;

			List<string> alterNames = new List<string>();
			// Rows are tried in order, and every matching RegExp row adds names. A matching Static
			// row adds its mask and stops the scan, keeping names gathered by earlier rows.
			foreach (MprlCTRow row in this.rows)
			{
				if (row.ExprType == ExpressionType.RegExp)
				{
					Regex rx = new Regex(row.Expression, RegexOptions.Compiled | RegexOptions.CultureInvariant);
					if (rx.IsMatch(elementName))
					{
						// Mask is a Regex replacement pattern, and the result is split on ';' into
						// several names. For example, Expression "^S(\d+)$" with Mask "S$1; S$1JR"
						// turns "S235" into "S235" and "S235JR".
						string transformed = rx.Replace(elementName, row.Mask);
						string[] parts = transformed.Split(';');
						foreach (var part in parts)
						{
							alterNames.Add(part.Trim());
						} // over mask parts
					}
				}
				else if (row.ExprType == ExpressionType.Static)
				{
					// Static rows need an exact, case-sensitive match.
					if (elementName == row.Expression)
					{
						alterNames.Add(row.Mask);
						break;
					}
				}
			} // over rows

			if (alterNames.Any())
			{
				alternativeNames = alterNames.ToArray();
				return true;
			}
			return false;
		}
	}
}
