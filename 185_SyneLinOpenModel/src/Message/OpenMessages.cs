using System.Collections.Generic;

namespace SyneLin.OpenModel.Message
{
	/// <summary>
	/// The messages that a conversion gathers.
	/// </summary>
	public class OpenMessages
	{
		public List<OpenMessage> Messages { get; set; } = new List<OpenMessage>();

		public void Add(OpenMessage message)
		{
			Messages.Add(message);
		}

		public void AddOpenMessage(OpenMessage message) => Add(message);

		public void AddModelMessage(OpenMessage message) => Add(message);
	}
}
