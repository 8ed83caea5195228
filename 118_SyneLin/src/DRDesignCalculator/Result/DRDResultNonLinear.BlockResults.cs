/*
 * Loads the per-increment results of a non-linear run from two block files, pairing one float
 * coefficient per increment with a sub-case type decoded from an integer code. It also builds
 * per-element diagram polygons for reinforcement and tendons on demand. LoadBlockResults fills
 * incrementCount and incrementCoefficients, and GetNumIndexes and MapIndex read that count.
 * Reinforcement and tendons follow parallel paths: a Process method finds the parent 1D elements,
 * a Get...Points method walks the analysis model from element to material diagram, and the result
 * goes into a cache keyed by the reinforcement or tendon, so later requests skip the work. The
 * public tendon accessors all read the tendon cache, and only the ones taking a tendon fill it
 * first.
 */
namespace SyneLin.DRDesignCalculator.Result
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using AnalysisModel;
	using CI.Geometry2D;
	using GALVENO.Results;
	using AM = AnalysisModel;
	using SyneLin.DRDesign;

	/// <summary>
	/// Class to hold results of non-linear calculations
	/// </summary>
	public partial class DRDResultNonLinear : DRDResult, IDRDResultNonLinear
	{
		/// <summary>
		/// Clamps an index into the range -1 to incrementCount - 1; with 5 increments, 7 maps to 4
		/// and -3 maps to -1, and with no increments every index maps to -1.
		/// </summary>
		private int MapIndex(int index)
		{
			return Math.Max(-1, Math.Min(index, GetNumIndexes() - 1));
		}

		private void LoadBlockResults()
		{
			if (_dat == null)
				return;

			var pathIndexes = PathUtils.Combine(_dat.Location, DRDesignSimulationInputData.PATH_RES_INCR_IDX);
			var pathSemEf = PathUtils.Combine(_dat.Location, DRDesignSimulationInputData.PATH_RES_INCR_UD);

			// Both the index file and the float file must exist; if either is missing, or _dat is
			// null, nothing is loaded and incrementCount and incrementCoefficients keep their
			// current values.
			if (!Int64BlockReader.Exist(pathIndexes) || !FloatBlockFile.Exist(pathSemEf))
				return;

			//reading indexes
			Int64BlockReader blockReader = new Int64BlockReader();
			blockReader.Open(pathIndexes);

			long[] tmpLong = new long[1];
			int read = blockReader.Read(tmpLong, 0, 1);
			// The first long in the index file is the increment count, which sizes every later
			// read.
			incrementCount = (int)tmpLong[0];

			int numPerIncr = 2;
			// Each increment takes two longs, plus one extra value at the end of the buffer.
			long[] lastIncr = new long[incrementCount * numPerIncr + 1];

			blockReader.Read(lastIncr, 0, incrementCount * numPerIncr + 1);

			List<int> indexIter = new List<int>();
			for (int i = 0; i < incrementCount; i++)
			{
				// Only the second long of each pair is kept as the sub-case code, so for increment
				// 2 the code is lastIncr[5].
				indexIter.Add((int)lastIncr[1 + numPerIncr * i]);
			}

			blockReader.Close();

			FloatBlockFile fileDiagramEffort = new FloatBlockFile();
			fileDiagramEffort.Open(pathSemEf, false);

			int readFloats = 1;
			// The float file holds one coefficient per increment, in the same order as the codes.
			float[] valuesFloats = new float[incrementCount * readFloats];

			int readDist = fileDiagramEffort.Read(valuesFloats, 0, incrementCount);

			incrementCoefficients = new List<IncrementCoefficient>();

			for (int i = 0; i < valuesFloats.Length; i++)
			{
				// Coefficient i is paired with code i; a code outside 1 to 3 makes ToSubCaseType
				// throw out of this method, leaving incrementCoefficients partly filled.
				incrementCoefficients.Add(new IncrementCoefficient(valuesFloats[i], ToSubCaseType(indexIter[i])));
			}

			fileDiagramEffort.Close();
		}

		/// <summary>
		/// Codes 1 to 3 are the only accepted values; any other code throws, so the index file may
		/// contain only these.
		/// </summary>
		static SubCaseType ToSubCaseType(int exceedsType)
		{
			switch (exceedsType)
			{
				case 1:
					return SubCaseType.Exceeds_Serviceability_ULS;
				case 2:
					return SubCaseType.Normal;
				case 3:
					return SubCaseType.Exceeds_Serviceability;
				default:
					throw new ArgumentOutOfRangeException("Not valid type of iteration");
			}
		}

		/// <summary>
		/// Builds and caches the diagram polygons of one reinforcement, creating the cache on first
		/// use; a null _dat, an already cached reinforcement or one without parent elements adds
		/// nothing.
		/// </summary>
		private void ProcessReinforcement(SyneLin.DRDesign.IReinforcement2D reinf)
		{
			if (_dat == null)
				return;

			if (diagramCache == null)
				diagramCache = new IncrementCache();

			if (diagramCache.HasReinforcement(reinf))
				return;

			IList<AnalysisModel.IFemElement1D> parents;
			if (!TryGetElementParents(_dat.AnalysisModel, reinf, out parents))
				return;

			foreach (AnalysisModel.IFemElement1D el in parents)
			{
				IList<Point> reinfDist = GetReinforcementPoints(el, out int diagramId);
				// Elements whose model lookup fails give null and are skipped, so a reinforcement
				// can end up with polygons for only some of its parents.
				if (reinfDist != null)
					diagramCache.AddPolygon(reinf, el, reinfDist, diagramId);
			}
		}

		/// <summary>
		/// Same flow as ProcessReinforcement, but for tendons, storing into lazyValueCache, which
		/// the public tendon accessors read.
		/// </summary>
		private void ProcessTendon(SyneLin.DRDesign.ITendon2D tend)
		{
			if (_dat == null)
				return;

			if (lazyValueCache == null)
				lazyValueCache = new LazyValueCache();

			if (lazyValueCache.IsCached(tend))
				return;

			IList<AnalysisModel.IFemElement1D> parents;

			if (!TryGetElementParents(_dat.AnalysisModel, tend, out parents))
				return;

			foreach (AnalysisModel.IFemElement1D el in parents)
			{
				IList<Point> reinfDist = GetTendonPoints(el, out int diagramId);
				if (reinfDist != null)
					lazyValueCache.AddPolygon(tend, el, reinfDist, diagramId);
			}
		}

		/// <summary>
		/// Follows the element through the model: it needs a shell entry (when TryGetPhysicalType
		/// succeeds) or a thin-section entry, then a non-linearity with its material id, then the
		/// diagram named by IdMatDiag1; any missing link, or a model that is not AnalysisModelK2,
		/// returns null with diagramId left at 0.
		/// </summary>
		private IList<Point> GetReinforcementPoints(AnalysisModel.IFemElement1D el, out int diagramId)
		{
			diagramId = 0;
			double minUltimateStress = 0;

			if (AMUtils.TryGetPhysicalType(_dat.AnalysisModel, el, out AnalysisModel.IMaterialDiagram diagram))
			{
				// is 3D
				AnalysisModel.Pshell pShell = (_dat.AnalysisModel as AnalysisModelK2)?.PShells.FirstOrDefault(x => x.BeamH == el.Id);
				// A shell is matched to the element through its BeamH, not its own Id.
				if (pShell == null)
					return null;

				AnalysisModel.IMaterialAnisotropic materialAnisotropic = _dat.AnalysisModel.MaterialsAnisotropic.FirstOrDefault(x => x.Id == pShell.Mat);
				if (materialAnisotropic == null)
					return null;

				minUltimateStress = materialAnisotropic.Fcd;
			}
			else
			{
				AnalysisModel.PhysicalType1DGeneral pThin = (_dat.AnalysisModel as AnalysisModelK2)?.PThins.FirstOrDefault(x => x.Id == el.Id);
				if (pThin == null)
					return null;

				minUltimateStress = pThin.Fcd;
			}

			AnalysisModel.IMaterialNonlinearity nonLinMat = _dat.AnalysisModel.MaterialNonlinearities.FirstOrDefault(x => x.Id == el.Mat);
			if (nonLinMat == null)
				return null;

			AnalysisModel.IMaterialDiagram matDiagram = _dat.AnalysisModel.MaterialDiagrams.FirstOrDefault(x => x.Id == nonLinMat.IdMatDiag1);
			if (matDiagram == null)
				return null;


			// The diagram's N becomes diagramId, which the Process methods store in the cache with
			// the points.
			diagramId = matDiagram.N;
			return AMUtils.ReconstructReinforcementDistances(matDiagram);
		}

		/// <summary>
		/// Reports the increment count read by LoadBlockResults, which also bounds MapIndex.
		/// </summary>
		protected override int GetNumIndexes()
		{
			return incrementCount;
		}

		#region IDRENonLinearResult Members


		/// <summary>
		/// Gets the tendon diagram related to a given canterline in its direction.
		/// </summary>
		/// <param name="tendon">Given tendon.</param>
		/// <returns>Pairs of tendon diagram id and convex polygon in N-PHI plane (x-axis N, y-axis PHI).</returns>
		public IDictionary<int, IPolygon2D> GetTendonDiagram(ITendon2D tendon)
		{
			// Fills the cache for this tendon first; the cache is still null only when _dat is
			// null and no earlier call created it, and then an empty dictionary is returned.
			ProcessTendon(tendon);
			if (lazyValueCache == null)
				return new Dictionary<int, IPolygon2D>();

			return lazyValueCache.GetPolygonsForReinforcement(tendon);
		}

		/// <summary>
		/// Same lookup chain as GetReinforcementPoints, applied to a tendon's parent elements.
		/// </summary>
		private IList<Point> GetTendonPoints(IFemElement1D el, out int diagramId)
		{
			diagramId = 0;
			double minUltimateStress = 0;

			if (AMUtils.TryGetPhysicalType(_dat.AnalysisModel, el, out IMaterialDiagram diagram))
			{
				// is 3D
				Pshell pShell = (_dat.AnalysisModel as AnalysisModelK2)?.PShells.FirstOrDefault(x => x.BeamH == el.Id);
				if (pShell == null)
					return null;

				IMaterialAnisotropic materialAnisotropic = _dat.AnalysisModel.MaterialsAnisotropic.FirstOrDefault(x => x.Id == pShell.Mat);
				if (materialAnisotropic == null)
					return null;

				minUltimateStress = materialAnisotropic.Fcd;
			}
			else
			{
				PhysicalType1DGeneral pThin = (_dat.AnalysisModel as AnalysisModelK2)?.PThins.FirstOrDefault(x => x.Id == el.Id);
				if (pThin == null)
					return null;

				minUltimateStress = pThin.Fcd;
			}

			IMaterialNonlinearity nonLinMat = _dat.AnalysisModel.MaterialNonlinearities.FirstOrDefault(x => x.Id == el.Mat);
			if (nonLinMat == null)
				return null;

			IMaterialDiagram matDiagram = _dat.AnalysisModel.MaterialDiagrams.FirstOrDefault(x => x.Id == nonLinMat.IdMatDiag1);
			if (matDiagram == null)
				return null;

			diagramId = matDiagram.N;
			return AMUtils.ReconstructReinforcementDistances(matDiagram);
		}

		/// <summary>
		/// Gets the tendon diagram index related to a given canterline in its direction.
		/// </summary>
		/// <param name="tendon">Given tendon.</param>
		/// <returns>Pairs of tendon knot index and id of tendon diagram in 2d force space.</returns>
		public IDictionary<int, int> GetTendonDiagramId(ITendon2D tendon)
		{
			// Fills the cache for this tendon before reading its diagram ids keyed by knot index.
			ProcessTendon(tendon);
			return lazyValueCache.GetPolygonIndicesForReinforcement(tendon);
		}

		/// <summary>
		/// Gets the tendon diagram related to a given tendon diagram id.
		/// </summary>
		/// <param name="id">Given tendon diagram id.</param>
		/// <returns>Convex polygon in N-PHI plane (x-axis N, y-axis PHI), or null if no diagrams are cached.</returns>
		public IPolygon2D GetTendonDiagram(int id)
		{
			// Reads only diagrams already cached by the tendon-taking methods and loads nothing
			// itself, so before any such call it returns null.
			if (lazyValueCache != null)
				return lazyValueCache.GetPolygonByIndex(id);

			return null;
		}
		#endregion
	}
}
