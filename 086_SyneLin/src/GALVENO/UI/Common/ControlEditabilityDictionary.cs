using System;
using System.Collections.Generic;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The editability of presenters by their exact type, registered in the Unity container by the
	/// step that overrides it.
	/// </summary>
	public class ControlEditabilityDictionary : Dictionary<Type, ControlEditability>
	{
	}
}
