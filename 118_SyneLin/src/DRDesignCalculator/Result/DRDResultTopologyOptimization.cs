using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using GALVENO.Results;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignCalculator.Properties;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Result of the (linear) topology optimization: one result step per calculation case and
	/// density, read from the solver's topology index and density files in the model's result
	/// directory, as <see cref="DRDResultTopoNonlinearOptimization"/> reads its own.
	/// </summary>
	public class DRDResultTopologyOptimization : DRDResult
	{
		private int numIndexes;

		private IList<CalcCaseDensity> calcCaseDensities;

		public DRDResultTopologyOptimization(DRDResultProvider resultProvider, IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
			: base(resultProvider, analysisModel, nonconformities)
		{
			calcCaseDensities = new List<CalcCaseDensity>();
		}

		/// <summary>
		/// Gets the number of result steps (densities); the files are read on first use.
		/// </summary>
		public int NumberOfDensities
		{
			get
			{
				EnsureDensities();
				return numIndexes;
			}
		}

		/// <summary>
		/// Gets the result steps: density, calculation case and index in the result files.
		/// </summary>
		public IEnumerable<CalcCaseDensity> LoadCasesDensity
		{
			get
			{
				EnsureDensities();
				return calcCaseDensities;
			}
		}

		public override string GetResultDir()
		{
			return this.AnalysisModel.ResultsPath;
		}

		/// <summary>
		/// Densities of a calculation case, in ascending order.
		/// </summary>
		public IList<float> GetCalcCaseDensities(int calcCaseId)
		{
			return LoadCasesDensity.Where(p => p.CalcCaseId == calcCaseId).Select(p => p.Density).OrderBy(p => p).ToList();
		}

		/// <summary>
		/// Pairs (density, result index) of a calculation case, in ascending order of density.
		/// </summary>
		public IList<Tuple<float, int>> GetCalcCaseDensityIndexes(int calcCaseId)
		{
			return LoadCasesDensity.Where(p => p.CalcCaseId == calcCaseId).Select(p => Tuple.Create(p.Density, p.Index)).OrderBy(p => p.Item1).ToList();
		}

		/// <summary>
		/// Densities in the nodes of a member part for a result index.
		/// </summary>
		public IEnumerable<ResultNode> GetDensityNodes(MemberPart2D part, int index)
		{
			return GetResultNode(ResultNodeReader.ResultType.Density, part, index);
		}

		protected override int GetNumIndexes()
		{
			return numIndexes;
		}

		private void EnsureDensities()
		{
			// A count of 0 means "not read yet": a result with no steps reads the files again.
			if (numIndexes == 0 && AnalysisModel != null)
			{
				ReadDensityFromFile();
			}
		}

		private void ReadDensityFromFile()
		{
			string resultDir = this.AnalysisModel.ResultsPath;
			string indexPath = Path.Combine(resultDir, Resources.TopologyIndicesFile);
			string densitiesPath = Path.Combine(resultDir, Resources.TopologyDensityFile);
			if (File.Exists(indexPath) == false || File.Exists(densitiesPath) == false)
			{
				return;
			}

			// The index file: the number of blocks, then two values per block, the first of which
			// is the calculation case id.
			Int64BlockReader reader = new Int64BlockReader();
			reader.Open(indexPath);
			long[] count = new long[1];
			reader.Read(count, 0, 1);
			int blocks = (int)count[0];
			const int paramCount = 2;
			long[] data = new long[(blocks * paramCount) + 1];
			reader.Read(data, 0, (blocks * paramCount) + 1);
			reader.Close();

			// The density file: one density per block, in the index file's order.
			FloatBlockFile blockFile = new FloatBlockFile();
			blockFile.Open(densitiesPath, false);
			float[] densities = new float[blocks];
			blockFile.Read(densities, 0, blocks);
			blockFile.Close();

			var list = new List<CalcCaseDensity>();
			for (int i = 0; i < blocks; i++)
			{
				list.Add(new CalcCaseDensity(densities[i], (int)data[1 + (paramCount * i)], i));
			}

			calcCaseDensities = list;
			numIndexes = blocks;
		}
	}
}
