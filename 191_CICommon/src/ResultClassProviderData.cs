using System.Linq;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;

namespace CI.Common
{
	/// <summary>
	/// Finds a structural model's result classes by the kind of results they serve, through the
	/// model's dictionary of result classes.
	/// </summary>
	public class ResultClassProviderData
	{
		public ResultClassProviderData(IStructuralModel structModel)
		{
			this.StructModel = structModel;
		}

		public IStructuralModel StructModel { get; }

		/// <summary>
		/// The model's dictionary of result classes: the first one it keeps, or a new one that the
		/// model keeps from now on.
		/// </summary>
		public IResultClassProviderDictionary GetResultClassProviderDictionary()
		{
			return this.StructModel.ContainerStorage.GetContainer<IResultClassProviderDictionary>().FirstOrDefault()
				?? this.StructModel.LoadingFactory.CreateResultClassProviderDictionary();
		}

		/// <summary>
		/// The class that serves the kind of results; null where the model has none for it.
		/// </summary>
		public IResultClass GetResultsClass(TypeResultsClass typeResultsClass)
		{
			this.GetResultClassProviderDictionary().DictResultClass.TryGetValue(typeResultsClass, out IResultClass resultClass);
			return resultClass;
		}
	}
}
