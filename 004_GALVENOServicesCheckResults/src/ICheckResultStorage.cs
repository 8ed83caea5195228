namespace GALVENO.Services.CheckResults
{
	using System;
	using System.Collections;
	using CI.DataModel;

	/// <summary>
	/// On-disk store of 1D member check results
	/// </summary>
	public interface ICheckResultStorage : IDisposable
	{
		ICheckResult1DKey GetResult1D(Type checkType, IModelItem element, IModelItem loading);

		ICheckResult1DKey GetResult1D(Guid checkType, IModelItem element, IModelItem loading);

		ICheckResults GetResultsByExample(ICheckResult1DKey example);

		void Add(ICheckResults results);

		void Add(ICheckResult1DKey result);

		void AddOrReplace(ICheckResult1DKey result);

		void Remove(ICheckResult1DKey result);

		void Remove(IEnumerable results);

		IEnumerable QueryWithElement(IModelItem element);

		IEnumerable QueryWithLoading(IModelItem loading);

		void Clear();

		void Commit();

		void Close();

		bool IsOpen();

		void CheckVersion();
	}
}
