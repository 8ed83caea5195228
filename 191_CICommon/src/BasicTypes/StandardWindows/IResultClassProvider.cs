using System.Collections.Generic;
using System.Windows;
using CI.Common;
using GALVENO.StructModel.Loading;

namespace CI.BasicTypes.StandardWindows
{
	/// <summary>
	/// Keeps the result classes of a structural model by their type and lets the user pick and
	/// edit them.
	/// </summary>
	public interface IResultClassProvider
	{
		TypeConditionRC TypeConditionRC { get; }

		IResultClass GetResultsClass(TypeResultsClass tresultClass, bool createNew);

		void SetResultsClass(IResultClass actualResultClass, TypeResultsClass tresultClass);

		bool EditResultsClass(TypeResultsClass tresultClass, bool editable);

		void ManagerResultsClass(TypeResultsClass tresultClass, out IList<int> listEditRC, Window owner, IList<int> notEditableRC);
	}
}
