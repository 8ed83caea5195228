using AnalysisModel;
using CI.Common;
using CI.Geometry3D;
using GALVENO.Results;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignCalculator.Managers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using SyneLin.DRDesignCalculator.Properties;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Result summary for DR-DESIGN Calculator
	/// </summary>
	public class DRDResultTopoNonlinearOptimization : DRDResult
	{

		private int mNumIndexes = 0;

		/// <summary>
		/// Gets the number of densities in calculation steps
		/// </summary>
		public int NumberOfDensities
		{
			get
			{
				// A count of 0 stands for "not read yet", so a result with no steps rereads the
				// files each time this is accessed.
				if (mNumIndexes == 0)
				{
					if (AnalysisModel != null)
						ReadDensityFromFile();
				}
				return mNumIndexes;
			}
		}

		private IList<CalcCaseDensity> _calcCaseDensities = null;

		/// <summary>
		/// Gets the load cases densities.
		/// </summary>
		public IEnumerable<CalcCaseDensity> LoadCasesDensity
		{
			get
			{
				// The check is on the count rather than on the list, because the constructor
				// already creates an empty list that is never null.
				if (mNumIndexes == 0)
				{
					if (AnalysisModel != null)
						ReadDensityFromFile();
				}
				return _calcCaseDensities;
			}
		}

		/// <summary>
		/// The list starts out empty so LoadCasesDensity is never null, even when the files cannot
		/// be read.
		/// </summary>
		public DRDResultTopoNonlinearOptimization(DRDResultProvider resultProvider, IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
			:base(resultProvider, analysisModel, nonconformities)
		{
			_calcCaseDensities = new List<CalcCaseDensity>();
		}

		public override string GetResultDir()
		{
			// The result directory is the parent of the path held in ExtendedData, not
			// ResultsDirectory, which is where the density files are read from.
			DirectoryInfo dirInfo = Directory.GetParent(this.AnalysisModel.ExtendedData);
			return dirInfo.FullName;
		}

		private ResultWholeElement2DReader VolumeReader
		{
			get
			{
				// A new reader is requested on every access, so a caller that needs it more than
				// once should keep it in a local variable.
				return GetResultWholeElement2DReader(ResultWholeElement2DReader.ResultType.ReinforcementVolume);
			}
		}

		private ResultElement2DReader StressReader2DReader
		{
			get
			{
				return GetResultElement2DReader(ResultElement2DReader.ResultType.ReinforcementStresses);
			}
		}

		#region density
		/// <summary>
		/// Gets the densities of specific load case.
		/// </summary>
		/// <param name="calcCaseId">The calc case identifier.</param>
		/// <returns></returns>
		public IList<float> GetCalcCaseDensities(int calcCaseId)
		{
			// Only the densities are returned, sorted in ascending order, so the position in this
			// list does not match the result index; use GetCalcCaseDensityIndexes when the index
			// is needed.
			return LoadCasesDensity.Where(p => p.CalcCaseId == calcCaseId).Select(p => p.Density).OrderBy(p => p).ToList();
		}

		/// <summary>
		/// Gets the densities and their indexes of specific load case.
		/// </summary>
		/// <param name="calcCaseId">The calc case identifier.</param>
		/// <returns>Sorted list by densities</returns>
		public IList<Tuple<float, int>> GetCalcCaseDensityIndexes(int calcCaseId)
		{
			// Each pair is (density, result index), sorted by density in ascending order; a calc
			// case that is not present gives an empty list.
			return LoadCasesDensity.ToList().Where(p => p.CalcCaseId == calcCaseId).Select(p => Tuple.Create(p.Density, p.Index)).OrderBy(p => p.Item1).ToList();
		}
		#endregion

		#region stress
		/// <summary>
		/// Gets the stresses of the specific structural element(member part) in specific index.
		/// </summary>
		/// <param name="part">Structural element.</param>
		/// <param name="index">The specific index</param>
		/// <returns>
		/// List of ResultElement2D items
		/// </returns>
		public IEnumerable<ResultElement2D> GetStresses2D(SyneLin.DRDesign.MemberPart2D part, int index)
		{
			return base.GetStresses2D(part, index);
		}

		/// <summary>
		/// Gets the stresses of the specific structural elements(FEM) in specific index. 
		/// </summary>
		/// <param name="elements">Enumerable of structural elements - elements of Analysis Model</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// Enumerable of Stresses
		/// </returns>
		public IEnumerable<ResultElement2D> GetStresses2D(IEnumerable<IAnalysisElemBase> elements, int index)
		{
			return base.GetStresses2D(elements, index);
		}

		/// <summary>
		/// Gets the strains of the specific structural element(member part) in specific index.
		/// </summary>
		/// <param name="part">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultElement2D items
		/// </returns>
		public IEnumerable<ResultElement2D> GetStrains2D(SyneLin.DRDesign.MemberPart2D part, int index)
		{
			return base.GetStrains2D(part, index);
		}

		/// <summary>
		/// Gets the strains of the specific structural elements(FEM) in specific index.
		/// </summary>
		/// <param name="elements">Enumerable of structural elements - elements of Analysis Model</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// Enumerable of ResultElement2D items
		/// </returns>
		public IEnumerable<ResultElement2D> GetStrains2D(IEnumerable<IAnalysisElemBase> elements, int index)
		{
			return base.GetStrains2D(elements, index);
		}

		/// <summary>
		/// Gets the internal forces of the specific structural element(member part) in specific index.
		/// </summary>
		/// <param name="part">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultElement2D items
		/// </returns>
		public IEnumerable<ResultElement2D> GetInternalForces2D(SyneLin.DRDesign.MemberPart2D part, int index)
		{
			return base.GetInternalForces2D(part, index);
		}

		/// <summary>
		/// Gets the internal forces of the specific 1D element(reinforcement) in specific index.
		/// </summary>
		/// <param name="reinforcement">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultElement1D items
		/// </returns>
		public IEnumerable<ResultElement1D> GetInternalForces1D(IReinforcement2D reinforcement, int index)
		{
			return base.GetInternalForces1D(reinforcement, index);
		}

		/// <summary>
		/// Gets the internal forces of the specific 1D element(tendon) in specific index.
		/// </summary>
		/// <param name="tendon">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultElement1D items
		/// </returns>
		public IEnumerable<ResultElement1D> GetInternalForces1D(ITendon2D tendon, int index)
		{
			return base.GetInternalForces1D(tendon, index);
		}

		/// <summary>
		/// Gets the strains of the specific 1D element(reinforcement) in specific index.
		/// </summary>
		/// <param name="reinforcement">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultElement1D items
		/// </returns>
		public IEnumerable<ResultElement1D> GetStrains1D(IReinforcement2D reinforcement, int index)
		{
			return base.GetStrains1D(reinforcement, index);
		}

		/// <summary>
		/// Gets the strains of the specific 1D element(tendon) in specific index.
		/// </summary>
		/// <param name="tendon">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultElement1D items
		/// </returns>
		public IEnumerable<ResultElement1D> GetStrains1D(ITendon2D tendon, int index)
		{
			return base.GetStrains1D(tendon, index);
		}

		/// <summary>
		/// Gets the stresses of the specific 1D element(reinforcement) in specific index.
		/// </summary>
		/// <param name="reinforcement">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultElement1D items
		/// </returns>
		public IEnumerable<ResultElement1D> GetStresses1D(IReinforcement2D reinforcement, int index)
		{
			return base.GetStresses1D(reinforcement, index);
		}

		/// <summary>
		/// Gets the stresses of the specific 1D element(tendon) in specific index.
		/// </summary>
		/// <param name="tendon">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultElement1D items
		/// </returns>
		public IEnumerable<ResultElement1D> GetStresses1D(ITendon2D tendon, int index)
		{
			return base.GetStresses1D(tendon, index);
		}

		/// <summary>
		/// Gets the deformations of the specific structural element(member part) in specific index.
		/// </summary>
		/// <param name="part">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultNode items
		/// </returns>
		public IEnumerable<ResultNode> GetDeformationNodes(SyneLin.DRDesign.MemberPart2D part, int index)
		{
			return base.GetDeformationNodes(part, index);
		}

		/// <summary>
		/// Gets the deformation of specific AM Nodes in specific index.
		/// </summary>
		/// <param name="index">Index to access the results</param>
		/// <returns>
		/// List of ResultNode items
		/// </returns>
		public IEnumerable<ResultNode> GetDeformationNodes(IEnumerable<IPoint3D> nodes, int index)
		{
			return base.GetDeformationNodes(nodes, index);
		}

		/// <summary>
		/// Gets the deformations of the specific AM nodes in specific index.
		/// </summary>
		/// <param name="nodeIds">The node identifiers.</param>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		public IEnumerable<ResultNode> GetDeformationNodes(IEnumerable<int> nodeIds, int index)
		{
			return base.GetDeformationNodes(nodeIds, index);
		}

		/// <summary>
		/// Gets the deformations of the specific structural element(member part) in specific index.
		/// </summary>
		/// <param name="part">Structural element.</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// List of ResultNode items
		/// </returns>
		public IEnumerable<ResultNode> GetDeformationPoints(SyneLin.DRDesign.MemberPart2D part, int index)
		{
			return base.GetDeformationPoints(part, index);
		}

		/// <summary>
		/// Gets the deformation of specific IVertex in specific index.
		/// </summary>
		/// <param name="index">Index to access the results</param>
		/// <returns>
		/// List of ResultNode items
		/// </returns>
		public IEnumerable<ResultNode> GetDeformationPoints(IEnumerable<IVertex> points, int index)
		{
			return base.GetDeformationPoints(points, index);
		}

		/// <summary>
		/// Gets the support reaction for specific support.
		/// </summary>
		/// <param name="support">If not specified (or null), the support is identified from the specified index and all its reactions are evaluated. If specified, the index is ignored.</param>
		/// <param name="index">specific index</param>
		/// <param name="supportIndex">Index of supprt.</param>
		/// <returns>
		/// List of ResultNode items
		/// </returns>
		public IEnumerable<ResultNode> GetSupportReaction(SyneLin.DRDesign.Support2D support, int supportIndex, int index)
		{
			return base.GetSupportReaction(support, supportIndex, index);
		}

		/// <summary>
		/// Gets the support reaction for specific location and the supports.
		/// </summary>
		/// <param name="supports">The supports.</param>
		/// <param name="point">location</param>
		/// <param name="index">specific index</param>
		/// <returns>
		/// Support reaction at specific point for a list of supports
		/// </returns>
		public InternalForce GetSupportReactionResult(IEnumerable<SyneLin.DRDesign.Support2D> supports, Point point, int index)
		{
			return base.GetSupportReactionResult(supports, point, index);
		}

		/// <summary>
		/// Gets the stresses of the specific element and reinforcement in specific index.
		/// </summary>
		/// <param name="part">Structural element.</param>
		/// <param name="index">specific index.</param>
		/// <returns>List of ResultElement2D items</returns>
		public IEnumerable<ResultElement2D> GetReinforcementStresses2D(SyneLin.DRDesign.MemberPart2D part, int index)
		{
			return GetReinforcementStresses2D(part, StressReader2DReader, index);
		}

		/// <summary>
		/// Gets the stresses of the specific elements(fem) and reinforcement in specific index.
		/// </summary>
		/// <param name="elements">Structural element.</param>
		/// <param name="index">specific index.</param>
		/// <returns>List of ResultElement2D items</returns>
		public IEnumerable<ResultElement2D> GetReinforcementStresses2D(IEnumerable<IFemElement2D> elements, int index)
		{
			var resultStresses = new List<ResultElement2D>();
			foreach (var element in elements)
			{
				// Each FEM element is resolved to its geometry and queried on its own, so elements
				// that share one geometry give duplicate results.
				var part = element.Geometry2D;
				var result = GetReinforcementStresses2D(part, StressReader2DReader, index);
				// Parts with no reinforcement stress results add nothing, so the result has no
				// placeholder for them.
				if (result != null)
					resultStresses.AddRange(result);
			}
			return resultStresses;
		}

		/// <summary>
		/// Gets the reinforcement volumes of the specific elements(fem) in specific index.
		/// </summary>
		/// <param name="elements">Structural elements.</param>
		/// <param name="index">specific index.</param>
		/// <returns>List of ResultWholeElement2D items</returns>
		public IEnumerable<ResultWholeElement2D> GetReinforcementVolumeElement2D(IEnumerable<IFemElement2D> elements, int index)
		{
			var volumeReader = VolumeReader;

			// Any element whose reader has no entry for the index is skipped, so the returned list
			// may be shorter than elements.
			if (this.AnalysisModel == null || VolumeReader == null)
				return null;

			IList<ResultWholeElement2D> resultVolume = new List<ResultWholeElement2D>();
			foreach (var element in elements)
			{
				// Only the first entry that matches the index is taken for each element; any
				// further entries with the same index are ignored.
				var result = volumeReader.GetElementResults(element).FirstOrDefault(p => p.Index == index);
				if (result != null)
				{
					resultVolume.Add(result);
				}
			}
			return resultVolume;
		}

		/// <summary>
		/// Gets the number of reinforcement volume directions.
		/// </summary>
		/// <returns>
		/// Number of reinforcement ratio directions, 0 if not available
		/// </returns>
		public int GetReinforcementVolumeDirections()
		{
			// Returns 0 when there is no analysis model or no nonlinear topology data.
			return AnalysisModel?.ToposNl?.NumberOfReinforcementRatioDirections ?? 0;
		}

		/// <summary>
		/// Gets the reinforcement volumes of the specific member part in specific index.
		/// </summary>
		/// <param name="part">Structural element.</param>
		/// <param name="index">specific index.</param>
		/// <returns>ResultWholeElement2D items</returns>
		public IEnumerable<ResultWholeElement2D> GetReinforcementVolumeElement2D(SyneLin.DRDesign.MemberPart2D part, int index)
		{
			// A member part with no FEM elements registered in the analysis model gives null
			// rather than an empty list.
			if (this.AnalysisModel.Elements2D.TryGetValue(part.Geometry2D, out IList<IFemElement2D> elements) == false)
				return null;

			return GetReinforcementVolumeElement2D(elements, index);
		}
		#endregion

		private void ReadDensityFromFile()
		{
			if (this.AnalysisModel == null)
				return;

			string resultDir = this.AnalysisModel.ResultsDirectory;

			string indexPath = Path.Combine(resultDir, Resources.TopologyIndicesFile);
			string densitiesPath = Path.Combine(resultDir, Resources.TopologyDensityFile);
			// If either file is absent, mNumIndexes stays 0 and the list stays empty, so every
			// later access to the properties tries the read again.
			if (File.Exists(indexPath) == false || File.Exists(densitiesPath) == false)
				return;

			Int64BlockReader reader = new Int64BlockReader();
			reader.Open(indexPath);
			long[] param = new long[1];
			reader.Read(param, 0, 1);
			// The first value in the index file is the block count; it sets how many densities are
			// read and is what NumberOfDensities and GetNumIndexes report.
			mNumIndexes = (int)param[0];
			int paramCount = 2; //parameters per one block
			// Each block holds two values and the count is read again at position 0, so for 3
			// blocks the buffer is 3 * 2 + 1 = 7 longs.
			long[] data = new long[(mNumIndexes * paramCount) + 1]; // +1 for number of blocks

			reader.Read(data, 0, (mNumIndexes * paramCount) + 1);
			List<int> indexes = new List<int>();
			for (int i = 0; i < mNumIndexes; i++)
			{
				// Only the first value of each block is kept as the calc case id, so for 3 blocks
				// the ids come from positions 1, 3 and 5 of the buffer.
				indexes.Add((int)data[1 + (paramCount * i)]); // 0th position is number of blocks
			}
			reader.Close();

			FloatBlockFile blockFile = new FloatBlockFile();
			blockFile.Open(densitiesPath, false);
			int paramCount2 = 1; //parameters per one FloatBlock
			float[] blockFloatData = new float[mNumIndexes * paramCount2];
			int numParams2 = blockFile.Read(blockFloatData, 0, mNumIndexes); //read block data

			_calcCaseDensities = new List<CalcCaseDensity>();
			for (int i = 0; i < blockFloatData.Length; i++)
			{
				// The densities file is read in the same order as the index file, so density i
				// belongs to calc case indexes[i], and i becomes the result index used by the
				// query methods.
				_calcCaseDensities.Add(new CalcCaseDensity(blockFloatData[i], indexes[i], i));
			}

			blockFile.Close();
		}

		protected override int GetNumIndexes()
		{
			return mNumIndexes;
		}
	}
}
