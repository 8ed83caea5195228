using System;
using System.Collections.Generic;

namespace SyneLin.IdeaProject
{
	/// <summary>
	/// The factories that a project makes its model items with, by their type and name (020's
	/// ConnectionReducer2 asks for the project's default material factory). A project holds the
	/// factories it is made with; no file of the suite has a material factory class
	/// (IMaterialFactory has no implementing type), so a project holds none and is asked in vain.
	/// </summary>
	public class FactoriesContainer
	{
		private readonly Dictionary<(Type, string), object> factories = new Dictionary<(Type, string), object>();

		public object GetFactory(Type type, string name)
		{
			return factories.TryGetValue((type, name), out object factory) ? factory : null;
		}
	}
}
