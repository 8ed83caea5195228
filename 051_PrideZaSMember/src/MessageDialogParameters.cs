using Prism.Services.Dialogs;

namespace PrideZa.SMember
{
	/// <summary>
	/// A message for the user and the title it is shown under (the member module's messages: a
	/// project that could not be opened, a design code the licence does not allow).
	/// </summary>
	public class MessageDialogParameters : DialogParameters
	{
		public MessageDialogParameters(string message, string title)
		{
			Add(nameof(Message), message);
			Add(nameof(Title), title);
		}

		public string Message => GetValue<string>(nameof(Message));

		public string Title => GetValue<string>(nameof(Title));
	}
}
