/*
 * Helpers that give WPF elements and data-grid column headers tooltips that wrap, either through a
 * header DataTemplate parsed from XAML or through a TextBlock attached directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GALVENO.BrileRex;

public static class ControlUtil
{
	public static DataTemplate TooltipTemplate(string tooltip)
	{
		// Escape turns quotes, ampersands and angle brackets into entities so the tooltip text
		// cannot break the XAML attribute it is placed in.
		return (DataTemplate)XamlReader.Parse("<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">\r\n" +
												"<TextBlock Text=\"{Binding}\" FontWeight=\"Bold\">\r\n" +
												"<ToolTipService.ToolTip>\r\n" +
												"<TextBlock TextWrapping=\"Wrap\" Width=\"Auto\" MaxWidth=\"320\" Text=\"" + System.Security.SecurityElement.Escape(tooltip) + "\"/>\r\n" +
												"</ToolTipService.ToolTip>\r\n" +
												"</TextBlock> \r\n" +
												"</DataTemplate>");
	}
	public static void UpdateToolTip(DataGridColumn column, string toolTip)
	{
		// Null or empty text leaves the current header template unchanged.
		if (!string.IsNullOrEmpty(toolTip)) column.HeaderTemplate = TooltipTemplate(toolTip);
	}
	public static void SetToolTipWrapping(DependencyObject element, string text, double width = 320)
	{
		var tooltip = new TextBlock
		{
			TextWrapping = TextWrapping.Wrap,
			MaxWidth = width,
			Text = text
		};
		ToolTipService.SetToolTip(element, tooltip);
	}
}
