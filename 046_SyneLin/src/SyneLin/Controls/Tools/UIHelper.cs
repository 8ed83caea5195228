using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls.Tools
{
	/// <summary>
	/// Layout helpers of the program's panels.
	/// </summary>
	public static class UIHelper
	{
		/// <summary>
		/// Gives every child of the panel the width of the widest of them (as it measures with no
		/// limit), so that a column of options lines up.
		/// </summary>
		public static void SetFixedWidthForChildren(Panel panel)
		{
			double width = 0;
			foreach (UIElement child in panel.Children)
			{
				child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
				width = Math.Max(width, child.DesiredSize.Width);
			}

			foreach (UIElement child in panel.Children)
			{
				if (child is FrameworkElement element)
				{
					element.Width = width;
				}
			}
		}
	}
}
