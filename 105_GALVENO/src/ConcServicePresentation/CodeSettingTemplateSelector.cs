/*
 * Picks the data template for a project's code settings. SIA and GFRP concrete view models each
 * get their own template, and every other item, null included, gets the EN template. The three
 * templates are plain settable properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation
{
	using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;

	public class CodeSettingTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item,
		  DependencyObject container)
		{
			if (item != null && item is ProjectDataConcreteViewModel)
			{
				if (item is ProjectDataConcreteSIAViewModel)
					return this.CodeSIASettingTemplate;
				else if (item is ProjectDataConcreteGFRPViewModel)
					return this.CodeGFRPSettingTemplate;
			}

			// Also reached for a ProjectDataConcreteViewModel that is neither the SIA nor the GFRP
			// subtype.
			return this.CodeENSettingTemplate;
		}

		public DataTemplate CodeENSettingTemplate { get; set; }
		public DataTemplate CodeSIASettingTemplate { get; set; }
		public DataTemplate CodeGFRPSettingTemplate { get; set; }
	}
}
