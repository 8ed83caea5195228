namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Selector for changing layout of the ProjectInfo panel.
	/// </summary>
	public class ProjectDataInfoTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectDataInfoTemplateSelector" /> class.
		/// </summary>
		public ProjectDataInfoTemplateSelector()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets the template of the EN page content.
		/// </summary>
		public DataTemplate CodeENProjectDataInfoTemplate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the template of the SIA page content.
		/// </summary>
		public DataTemplate CodeSIAProjectDataInfoTemplate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the template of the GFRP page content.
		/// </summary>
		public DataTemplate CodeGFRPProjectDataInfoTemplate
		{
			get;
			set;
		}

		/// <summary>Selecting a template for the UI.</summary>
		/// <param name="item">ProjectDataInfoViewModel.</param>
		/// <param name="container">Container.</param>
		/// <returns>Template for the UI.</returns>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Non-matching items and null fall through to the EN template, so EN is the default
			// layout for every other code.
			if (item != null && item is ProjectDataInfoViewModel)
			{
				// Only SIA and GFRP get their own layout; every other country code uses EN.
				if ((item as ProjectDataInfoViewModel).CountryCode == GALVENO.CountryCode.SIA)
				{
					return this.CodeSIAProjectDataInfoTemplate;
				}
				else if ((item as ProjectDataInfoViewModel).CountryCode == GALVENO.CountryCode.GFRP)
				{
					return this.CodeGFRPProjectDataInfoTemplate;
				}
			}

			return this.CodeENProjectDataInfoTemplate;
		}
	}
}
