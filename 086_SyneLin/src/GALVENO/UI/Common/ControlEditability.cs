using System.Collections.Generic;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The editability that a step sets for one presenter type: the mode and the model properties
	/// (binding paths) that the selected modes apply to.
	/// </summary>
	public class ControlEditability
	{
		public IsEditable Editable { get; set; }

		public IEnumerable<string> BindedProperties { get; set; }
	}
}
