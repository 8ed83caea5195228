using System;

namespace SyneLin.Connections
{
	/// <summary>
	/// Carries a main message and an inner message; only the two-string constructor sets them, so
	/// every other constructor leaves both properties null.
	/// </summary>
	public class ColdFormCssNotWeldableException : Exception
	{
		private readonly string mainMessage;

		private readonly string innerMessage;

		public string MainMessage => mainMessage;

		public string InnerMessage => innerMessage;

		public ColdFormCssNotWeldableException()
		{
		}

		public ColdFormCssNotWeldableException(string message)
			: base(message)
		{
		}

		public ColdFormCssNotWeldableException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public ColdFormCssNotWeldableException(string mainMessage, string innerMessage)
			: base(mainMessage)
		{
			// MainMessage equals the base Message here, while InnerMessage is kept apart and never
			// reaches the base exception.
			this.mainMessage = mainMessage;
			this.innerMessage = innerMessage;
		}

		/// <summary>The Guid of the item whose section can't be welded, which the builder's warning is raised under.</summary>
		public Guid ItemGuid { get; set; }
	}
}
