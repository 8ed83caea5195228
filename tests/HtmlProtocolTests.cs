using System;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using Xunit;

namespace Tests
{
	// The report's columns and chapters are WPF types (IValueConverter, HorizontalAlignment,
	// FrameworkElement); where PresentationFramework does not load (Mono) these tests are skipped.
	public sealed class WpfFactAttribute : FactAttribute
	{
		public WpfFactAttribute()
		{
			if (Type.GetType("System.Windows.Data.IValueConverter, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") == null)
			{
				Skip = "PresentationFramework (WPF) does not load here";
			}
		}
	}

	public class HtmlProtocolTests
	{
		private class Section
		{
			public string Name { get; set; }
			public double Stress { get; set; }
			public Section Next { get; set; }
		}

		// Writes a stress in MPa with the unit asked for by the parameter, as a unit converter does.
		private class MegaPascal : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return ((double)value / 1e6).ToString("0.0", culture) + parameter;
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}

		// The columns of a report table as the parts write them: a converted value with its
		// explanation, a dotted path with NaN as a hyphen, and a symbol listed only under the table.
		[WpfFact]
		public void TableWritesConvertedCellsHyphenForNaNAndExplanations()
		{
			var rows = new[]
			{
				new Section { Name = "S1", Stress = 12.5e6, Next = new Section { Stress = double.NaN } },
				new Section { Name = "S2", Stress = 3e6, Next = new Section { Stress = 4e6 } },
			};
			var columns = new[]
			{
				new TableColumnDefinition("Name", "Name", null) { HorizontalAlignment = HorizontalAlignment.Left },
				new TableColumnDefinition("Stress", ProtocolHelpersCs.WriteSubscriptValue("σ", "c"), new MegaPascal(), "Stress in concrete", true) { ConverterParameter = " MPa" },
				new TableColumnDefinition("Next.Stress", "σ".WriteSubscriptValue("n"), null, "Not listed", false) { ConvertValueNaN2Hyphen = true },
				new TableColumnDefinition("", "f".WriteSubscriptValue("ck"), null, "Characteristic strength", true) { OnlyForExplanations = true },
			};

			string html = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(rows, columns) { UseAlternatingRowBackground = true }, CultureInfo.InvariantCulture).ToHtmlString();

			int first = html.IndexOf("S1", StringComparison.Ordinal);
			Assert.True(first > 0 && first < html.IndexOf("S2", StringComparison.Ordinal));
			Assert.Contains("<td style=\"text-align: center\">12.5 MPa</td><td style=\"text-align: center\">-</td>", html);
			Assert.Contains("<tr class=\"alternate\"><td style=\"text-align: left\">S2</td><td style=\"text-align: center\">3.0 MPa</td><td style=\"text-align: center\">4000000</td>", html);
			Assert.DoesNotContain("f<sub>ck</sub></th>", html);
			Assert.DoesNotContain("Not listed", html);
			int explanations = html.IndexOf("<table class=\"explanation\">", StringComparison.Ordinal);
			Assert.True(explanations > html.IndexOf("</tbody>", StringComparison.Ordinal));
			Assert.Contains("<td>σ<sub>c</sub></td><td>Stress in concrete</td>", html.Substring(explanations));
			Assert.Contains("<td>f<sub>ck</sub></td><td>Characteristic strength</td>", html.Substring(explanations));
		}

		// A chapter writes its header and then its blocks in the order they were added.
		[WpfFact]
		public void ChapterWritesHeaderTableAndTextInOrder()
		{
			string html = null;
			Exception error = null;
			var thread = new Thread(() =>
			{
				try
				{
					var chapter = new HtmlProtocolChapter { ChapterId = "ExLoads", ChapterLevel = 2 };
					chapter.AddChapterDestription("Loads", 1);
					chapter.AddTable(new SimpleTable(new[] { new Section { Name = "LC1" } }, new[] { new TableColumnDefinition("Name", "Load case") }), "Load cases");
					chapter.AddText("<p>All load cases are permanent.</p>", null, false);
					var sb = new StringBuilder();
					chapter.AddChapterToStringBuilder(sb);
					html = sb.ToString();
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			Assert.Null(error);

			int header = html.IndexOf("<h2 id=\"ExLoads\">Loads</h2>", StringComparison.Ordinal);
			int title = html.IndexOf("<h3>Load cases</h3>", StringComparison.Ordinal);
			int cell = html.IndexOf(">LC1</td>", StringComparison.Ordinal);
			int text = html.IndexOf("<p>All load cases are permanent.</p>", StringComparison.Ordinal);
			Assert.True(header >= 0 && header < title && title < cell && cell < text);
		}
	}
}
