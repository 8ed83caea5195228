/*
 * Picks one of three data templates from the runtime type of the bound item. SIA and GFRP concrete
 * project-data view models get their own templates, and every other item gets the EN template.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;

namespace GALVENO.ConcServicePresentation
{
	public class CodeDefaultsTemplateSelector : DataTemplateSelector
	{
		public CodeDefaultsTemplateSelector()
		{
		}
		public DataTemplate CodeENDefaultsTemplate { get; set; }

		public DataTemplate CodeSIADefaultsTemplate { get; set; }

		public DataTemplate CodeGFRPDefaultsTemplate { get; set; }
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The SIA test runs before the GFRP test, so an item matching both gets the SIA
			// template.
			if (item is ProjectDataConcreteViewModel)
			{
				if (item is ProjectDataConcreteSIAViewModel)
				{
					return this.CodeSIADefaultsTemplate;
				}

				if (item is ProjectDataConcreteGFRPViewModel)
				{
					return this.CodeGFRPDefaultsTemplate;
				}
			}

			// Null and items of any other type reach this line, because the is test is false for
			// null.
			return this.CodeENDefaultsTemplate;
		}
	}
}
