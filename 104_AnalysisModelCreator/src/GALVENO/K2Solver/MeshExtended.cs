/*
 * Extends the mesh by mapping each 2D finite element to one stress-strain diagram, registered
 * first and fetched later by the same element.
 */
using AnalysisModel;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;

namespace GALVENO.K2Solver
{
	public class MeshExtended : Mesh , IMeshExtended, IMesh
	{

		private IDictionary<IFemElement2D, IStressStrainDiagram> dictionaryStressStrainDiagram = new Dictionary<IFemElement2D, IStressStrainDiagram>();

		public MeshExtended()
		{
		}

		public void AddStresStrainDiagram(IFemElement2D femElement2D, IStressStrainDiagram stressStrainDiagram, double temperature)
		{

			// Dictionary.Add throws if a diagram was already added for the same element.
			dictionaryStressStrainDiagram.Add(femElement2D, stressStrainDiagram);
		}
		public IStressStrainDiagram GetStressStrainDiagram(IFemElement2D femElement2D)
		{
			IStressStrainDiagram ssd;
			// Elements with no registered diagram yield null.
			if (dictionaryStressStrainDiagram.TryGetValue(femElement2D, out ssd))
				return ssd;
			else
				return null;
		}
	}
}
