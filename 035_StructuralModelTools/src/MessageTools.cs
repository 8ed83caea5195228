using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;

namespace StructuralModelTools
{
	/// <summary>
	/// The open model checks' messages.
	/// </summary>
	public static class MessageTools
	{
		/// <summary>A message about one property of an object: the property's name and the text.</summary>
		public static OpenMessage Create(MessageNumber number, OpenObject openObject, string propertyName, string text)
		{
			return OpenMessage.CreateMessage(number, openObject, propertyName, text);
		}

		/// <summary>A message about two objects that carries the finding it was made for.</summary>
		public static OpenMessage Create(MessageNumber number, OpenObject openObject1, OpenObject openObject2, string description, OpenMessage innerMessage)
		{
			OpenMessage message = new OpenMessage(number, openObject1, description, string.Empty, openObject2);
			message.InnerMessage = innerMessage;
			return message;
		}
	}
}
