namespace SyneLin.Templates
{
	/// <summary>
	/// A request that picks the templates (and the gallery's pictures, which are kept as templates)
	/// that a template manager or the gallery shows.
	/// </summary>
	public interface ITemplateRequest
	{
	}
}
