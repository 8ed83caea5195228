using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The result classes of a model by the kind of results each serves; one class may serve
	/// several kinds.
	/// </summary>
	public interface IResultClassProviderDictionary : IModelItem
	{
		IDictionary<TypeResultsClass, IResultClass> DictResultClass { get; }
	}
}
