using System.Windows;
using System.Windows.Controls;

namespace PrideZa.SMember.Wizard
{
	/// <summary>
	/// Allows to select appropriate parameter controls based on its type
	/// </summary>
	public class ParametersTemplateSelector : DataTemplateSelector
	{
		/// <inheritdoc />
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Beam parameters get Template1, frame parameters get FrameTemplate, and any other
			// item falls back to the default selection.
			if (item is Geometry.BeamGeometryParametersVM)
			{
				return Template1;
			}
			else if (item is Geometry.FrameGeometryParametersVM)
			{
				return FrameTemplate;
			}
			return base.SelectTemplate(item, container);

		}

		/// <summary>
		/// Set from XAML. If it is left unset, beam parameters get a null template.
		/// </summary>
		public DataTemplate Template1 { get; set; }
		public DataTemplate FrameTemplate { get; set; }
	}
}
