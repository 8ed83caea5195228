using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The internal forces the user gave for members of a model, by member, kept until the
	/// model's results change (<see cref="Clear"/>).
	/// </summary>
	public class UserDefinedInternalForcesProvider
	{
		private readonly HashSet<IModelItem> elements = new HashSet<IModelItem>();

		/// <summary>Gets whether any member has user-defined forces.</summary>
		public bool HasValues => elements.Count > 0;

		/// <summary>Whether the member has user-defined forces.</summary>
		public bool HasElement(IModelItem element)
		{
			return element != null && elements.Contains(element);
		}

		/// <summary>Forgets the forces, as the results they were given with are gone.</summary>
		public void Clear()
		{
			elements.Clear();
		}
	}
}
