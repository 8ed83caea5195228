namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// A report command: the name of the public parameterless method of the report's html view that
	/// runs it.
	/// </summary>
	public class ReportPayload
	{
		public ReportPayload(string command)
		{
			Command = command;
		}

		/// <summary>The name of the html view's method (051's report view reads it under this name).</summary>
		public string Command { get; }

		/// <summary>The same name, as 169's report view reads it.</summary>
		public string MethodName => Command;

		/// <summary>The same name, as 026's report view reads it.</summary>
		public string HtmlContent => Command;
	}
}
