namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// What a long calculation tells of its progress: whether the progress is shown, its title and its message.
	/// </summary>
	public class ProgressChangeArgs
	{
		/// <summary>Initializes a new instance of the <see cref="ProgressChangeArgs"/> class.</summary>
		/// <param name="isRunning">Whether the calculation runs and its progress is shown.</param>
		/// <param name="title">The title of the progress.</param>
		/// <param name="message">The message of the progress.</param>
		public ProgressChangeArgs(bool isRunning, string title, string message)
		{
			this.IsRunning = isRunning;
			this.Title = title;
			this.Message = message;
		}

		/// <summary>Gets a value indicating whether the calculation runs and its progress is shown.</summary>
		public bool IsRunning { get; }

		/// <summary>Gets the title of the progress.</summary>
		public string Title { get; }

		/// <summary>Gets the message of the progress.</summary>
		public string Message { get; }
	}
}
