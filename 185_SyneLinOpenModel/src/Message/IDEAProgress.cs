using System;

namespace SyneLin.OpenModel.Message
{
	/// <summary>
	/// Hands each progress report of a long conversion to the handler that the caller gives.
	/// </summary>
	public class IDEAProgress : IProgress<IDEAProgressReport>
	{
		private readonly Action<IDEAProgressReport> handler;

		public IDEAProgress(Action<IDEAProgressReport> handler)
		{
			this.handler = handler;
		}

		public void Report(IDEAProgressReport value)
		{
			handler?.Invoke(value);
		}
	}
}
