using System.ComponentModel;

namespace CI.Common
{
	/// <summary>
	/// A property change of an inner object that its owner passes on to its own listeners: the
	/// name of the changed property, with the object that changed and its own arguments.
	/// </summary>
	public class ForwardedPropertyChangedEventArgs : PropertyChangedEventArgs
	{
		/// <param name="propertyName">The name of the changed property.</param>
		/// <param name="originalSender">The object whose property changed.</param>
		/// <param name="originalArgs">The arguments the object raised.</param>
		public ForwardedPropertyChangedEventArgs(string propertyName, object originalSender, PropertyChangedEventArgs originalArgs)
			: base(propertyName)
		{
			this.OriginalSender = originalSender;
			this.OriginalArgs = originalArgs;
		}

		/// <summary>Gets the object whose property changed.</summary>
		public object OriginalSender { get; }

		/// <summary>Gets the arguments the object raised.</summary>
		public PropertyChangedEventArgs OriginalArgs { get; }
	}
}
