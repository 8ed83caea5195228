using System.Windows;
using Telerik.Windows.Controls;

namespace SyneLin.Controls
{
	/// <summary>
	/// The look of the image buttons that a selection dialog lays out side by side (the operation
	/// picker, the new item wizard): a dictionary holding the style of its RadButtons, each of the
	/// given size with the given space around it.
	/// </summary>
	public static class ImageSelectionButtonStyle
	{
		public static ResourceDictionary GetRadButtonStyle(Size buttonSize, double space)
		{
			var style = new Style(typeof(RadButton));
			style.Setters.Add(new Setter(FrameworkElement.WidthProperty, buttonSize.Width));
			style.Setters.Add(new Setter(FrameworkElement.HeightProperty, buttonSize.Height));
			style.Setters.Add(new Setter(FrameworkElement.MarginProperty, new Thickness(space)));

			var dictionary = new ResourceDictionary();
			dictionary.Add(typeof(RadButton), style);
			return dictionary;
		}
	}
}
