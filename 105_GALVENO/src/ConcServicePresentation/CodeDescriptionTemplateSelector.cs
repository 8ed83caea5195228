/*
 * Chooses the description template from the runtime type of the bound item. SIA and GFRP concrete
 * project-data view models get their own templates, and anything else, including null, falls back
 * to the EN template.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;

namespace GALVENO.ConcServicePresentation
{
	public class CodeDescriptionTemplateSelector : DataTemplateSelector
	{
		public CodeDescriptionTemplateSelector()
		{
		}

		public DataTemplate CodeENDescriptionTemplate { get; set; }

		public DataTemplate CodeSIADescriptionTemplate { get; set; }

		public DataTemplate CodeGFRPDescriptionTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The two subtype tests are made in order, so SIA wins if an item satisfies both.
			if (item is ProjectDataConcreteViewModel)
			{
				if (item is ProjectDataConcreteSIAViewModel)
				{
					return this.CodeSIADescriptionTemplate;
				}

				if (item is ProjectDataConcreteGFRPViewModel)
				{
					return this.CodeGFRPDescriptionTemplate;
				}
			}

			return this.CodeENDescriptionTemplate;
		}
	}
}
