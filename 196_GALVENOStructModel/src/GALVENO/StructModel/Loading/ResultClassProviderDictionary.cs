using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The result classes of a model by the kind of results each serves.
	/// </summary>
	public class ResultClassProviderDictionary : ElementBase, IResultClassProviderDictionary
	{
		public IDictionary<TypeResultsClass, IResultClass> DictResultClass { get; } = new Dictionary<TypeResultsClass, IResultClass>();
	}
}
