using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// Reads the FE results of a solver run and gives them item by item: the sections of an item,
	/// their positions and their values for a combination.
	/// </summary>
	public interface IFemResultsProvider
	{
		/// <summary>
		/// The settings the results are read with: their kind and the global result settings.
		/// </summary>
		IResultsSettings ResultsSettings { get; set; }

		/// <summary>
		/// Reads the results that the settings ask for.
		/// </summary>
		void ReadResults(IResultsSettings resultsSettings);

		/// <summary>
		/// Drops the results read before, so that a new read starts empty.
		/// </summary>
		void ClearTemporaryResultsInProvider();

		IResultsStorage GetResultsStorage(TypeResults typeResults);

		int GetNumSection(IModelItem item);

		/// <summary>
		/// Gives the position of a section of the item through dx.
		/// </summary>
		void GetDx(TypeResults typeResults, IModelItem item, FEMIdent section, ref IIdentSection dx);

		/// <summary>
		/// Gives the FE identification of the item's section with the given index.
		/// </summary>
		void GetFEMIdent(IModelItem item, int section, ref FEMIdent femIdent);

		/// <summary>
		/// Gives through values the results of the combination in a section of the item, or at the
		/// position dx where the section has no index; values is null where there are none.
		/// </summary>
		void GetResultsVal(TypeResults typeResults, IModelItem item, FEMIdent section, double dx, ref CombiDescription combi, ref float[] values);

		/// <summary>
		/// The combinations whose results the result class takes in.
		/// </summary>
		IList<CombiDescription> GetListCombi(IResultClass resultClass);

		/// <summary>
		/// The displacements of the nodes by node id for the combination.
		/// </summary>
		IDictionary<int, IPoint3D> NodesDxyz(CombiDescription combi);
	}
}
