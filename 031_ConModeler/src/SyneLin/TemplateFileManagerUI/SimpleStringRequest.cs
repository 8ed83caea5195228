using SyneLin.Templates;

namespace SyneLin.TemplateFileManagerUI
{
	/// <summary>
	/// A request given as a query of key words, such as "Connection AND {id}"; an empty query picks
	/// every template.
	/// </summary>
	public class SimpleStringRequest : ITemplateRequest
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleStringRequest"/> class.
		/// </summary>
		/// <param name="request">The query; null is taken as empty.</param>
		public SimpleStringRequest(string request)
		{
			Request = request ?? string.Empty;
		}

		/// <summary>
		/// Gets the query.
		/// </summary>
		public string Request { get; private set; }

		/// <inheritdoc/>
		public override string ToString()
		{
			return Request;
		}
	}
}
