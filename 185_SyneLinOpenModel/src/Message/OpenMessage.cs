using System.Xml.Serialization;

namespace SyneLin.OpenModel.Message
{
	/// <summary>
	/// One message of a conversion or check: its number, the objects it is about and its text.
	/// </summary>
	public class OpenMessage : OpenObject
	{
		public OpenMessage()
		{
		}

		public OpenMessage(MessageNumber number, OpenObject openObject1, string description, string text, OpenObject openObject2)
		{
			Number = number;
			OpenObject1 = openObject1;
			Description = description;
			Text = text;
			OpenObject2 = openObject2;
		}

		public MessageNumber Number { get; set; }

		public OpenObject OpenObject1 { get; set; }

		public OpenObject OpenObject2 { get; set; }

		public string Description { get; set; }

		public string Text { get; set; }

		/// <summary>The finding this message was made for; null where it stands alone.</summary>
		public OpenMessage InnerMessage { get; set; }

		[XmlIgnore]
		public MessageNumber MessageBase1 => Number;

		[XmlIgnore]
		public OpenObject Object => OpenObject1;

		public static OpenMessage Create(MessageNumber number, OpenObject openObject, string description, string text, OpenObject openObject2 = null)
		{
			return new OpenMessage(number, openObject, description, text, openObject2);
		}

		/// <summary>
		/// A message about one property of an object: the property's name as the description.
		/// </summary>
		public static OpenMessage CreateMessage(MessageNumber number, OpenObject openObject, string propertyName, string text)
		{
			return new OpenMessage(number, openObject, propertyName, text, null);
		}

		public static OpenMessage CreateError(MessageNumber number, OpenObject openObject = null, string description = null)
		{
			return new OpenMessage(number, openObject, description, description, null);
		}

		public MessageNumber GetMessageNumber()
		{
			return Number;
		}
	}
}
