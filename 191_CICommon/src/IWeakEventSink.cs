using System.Windows;

namespace CI.Common
{
	/// <summary>
	/// A listener that the model's weak event managers hold only weakly (a geometry or grid
	/// handler listening to the items it edits).
	/// </summary>
	public interface IWeakEventSink : IWeakEventListener
	{
	}
}
