namespace SyneLin.OpenModel.Message
{
	public class Message : OpenMessage
	{
		public Message() { }
		public Message(MessageNumber number, OpenObject openObject, string description, string text) : base(number, openObject, description, text, null) { }
	}
}
