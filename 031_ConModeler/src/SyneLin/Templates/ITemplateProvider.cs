namespace SyneLin.Templates
{
	/// <summary>
	/// The template manager that the program resolves by name from its optional template assembly
	/// (SyneLin.TemplateFileManagerUI); without that assembly there is none and no template is offered.
	/// </summary>
	public interface ITemplateProvider
	{
		/// <summary>
		/// Lets the user pick a template among those the filter selects and gives back its file's
		/// path, or null when none is picked.
		/// </summary>
		string GetTemplateSync(string templateRequestFilter);
	}
}
