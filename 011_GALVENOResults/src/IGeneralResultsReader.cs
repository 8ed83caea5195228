using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// Reads the results that a solver left in its results location: they go into a results storage, or are
	/// given as node displacements, reactions, weld values and load factors.
	/// </summary>
	public interface IGeneralResultsReader
	{
		IResultsSettings ResultSettings { get; set; }

		/// <summary>
		/// Ends the reading: the files read are let go.
		/// </summary>
		void OnClose();

		void ReadResults(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation);

		/// <summary>
		/// Makes the results of the source model the start of the target model's results.
		/// </summary>
		bool AttachResults(IAnalysisModel analysisModelSource, IResultsLocation resultsLocationSource, IAnalysisModel analysisModelTarget, IResultsLocation resultsLocationTarget, IStructuralModel structuralModel, TypeResults typeResults);

		IDictionary<int, IPoint3D> NodesDxyz(IStructuralModel structuralModel, IAnalysisModel analysisModel, CombiDescription combiDescription, IResultsLocation resultsLocation);

		/// <summary>
		/// The displacements of the nodes for the first load case, or for the mode shape shapeInx of a spectral
		/// analysis; null when there are no results.
		/// </summary>
		IDictionary<int, IPoint3D> NodesDxyzConnection(IAnalysisModel analysisModel, IResultsLocation resultsLocation, int shapeInx);

		IDictionary<int, float[]> PointReactions(IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation);

		void GetWeldValueGCS(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces);

		void GetWeldValueStressElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses);

		void GetWeldValueCriteriaElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses);

		void GetBaseShearForces(IAnalysisModel analysisModel, int shearPlateId, ref float[] baseShearForces);

		double GetLoadFactor(IAnalysisModel analysisModel);

		IList<double> GetLoadFactors(IAnalysisModel analysisModel);
	}
}
