using System;

namespace CI.DataModel
{
	/// <summary>
	/// Tells whether the items of a visibility change are shown.
	/// </summary>
	public class DataModelEventArgs : EventArgs
	{
		/// <summary>Initializes a new instance of the <see cref="DataModelEventArgs"/> class.</summary>
		public DataModelEventArgs(bool visible)
		{
			this.Visible = visible;
		}

		/// <summary>Gets whether the items are shown.</summary>
		public bool Visible { get; }
	}
}
