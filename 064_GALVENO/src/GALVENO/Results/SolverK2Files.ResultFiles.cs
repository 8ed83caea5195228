/*
 * Reads solver result files that come in pairs: an index file that fills a seek table, and a data
 * file of floats opened as a block reader or loaded as an array. Each result kind has an Open
 * method that fills its seek table and opens its data reader, and a Close method that closes the
 * reader and clears the table. The readers, the seek tables and the load-case count numLCS are
 * fields shared with the rest of the class, so a kind must be opened before it is read. The
 * remaining methods add up support reactions, decode 1D internal forces per section, and reduce
 * foundation and criteria results to maxima or sums.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.ResultsStorage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Results
{
    public partial class SolverK2Files : IDisposable
	{
		public float[] ReactionResultant(IAnalysisModel analysisModel)
		{
			var rrr = new float[6];

			// The coordinate systems are collected here but not used in the summation below.
			var cords = AnalysisModelManager.GetLocalCoordinateSystems(analysisModel);
			var cords2inx = cords.ToDictionary(c => c.Id, c => c);

			// Each constraint's six values are read from filer02 at the offset mapped from its id,
			// then added component by component into the 3 force and 3 moment totals, with moments
			// summed as read.
			foreach (var spc in analysisModel.SinglePointConstraints)
			{
				nodeIndexMap.TryGetValue(spc.Id, out var inx);

				var v = new float[6];
				var ss = filer02.Read(v, inx, 6);

				var F = new Vector3D(v[0], v[1], v[2]);
				var M = new Vector3D(v[3], v[4], v[5]);

				rrr[0] += (float)F.X;
				rrr[1] += (float)F.Y;
				rrr[2] += (float)F.Z;

				rrr[3] += (float)M.X;
				rrr[4] += (float)M.Y;
				rrr[5] += (float)M.Z;
			}


			return rrr;
		}

		public void OpenInternalForcesFiles(IAnalysisModel analysisModel)
		{
			numLCS = 1;
			var tstress04file = analysisModel.ResultsPath + CIIC.get(237);
			var f04file = analysisModel.ResultsPath + CIIC.get(228);
			// Read04Index fills elem1DSeekTable and its return value replaces the default of 1, so
			// numLCS here comes from the index file.
			numLCS = (int)Read04Index(f04file, elem1DSeekTable);
			filer04 = new FloatBlockFile();
			var howto = filer04.Open(tstress04file, false);

		}

		public void CloseInternalForcesFiles()
		{
			if (filer04 != null)
				filer04.Close();
			elem1DSeekTable?.Clear();
		}

		/// <summary>
		/// Needs OpenInternalForcesFiles first, because it relies on filer04, elem1DSeekTable and
		/// numLCS.
		/// </summary>
		public void ReadInternalForcesForElement1D(IFemElement1D elem, int lcInx,
			out IList<Tuple<float, float[]>> results)
		{
			results = new List<Tuple<float, float[]>>();

			elem1DSeekTable.TryGetValue(elem.Id, out var file04index);
			// Each section record is one location float followed by 6 values per load case, so a
			// record is 1 + numLCS*6 floats long.
			var data = new float[(1 + numLCS * 6) * file04index.NumSection];
			var rr04 = filer04.Read(data, file04index.Seek, (1 + numLCS * 6) * file04index.NumSection);


			for (var i = 0; i < file04index.NumSection; i++)
			{
				var indexStart = (1 + numLCS * 6) * i;
				// For example, with numLCS 2 a record is 13 floats; section 1 starts at 13, and
				// lcInx 1 gives localInx 13 + 1 + 6 = 20, so floats 20 to 25 are taken.
				var localInx = indexStart + 1 + lcInx * 6;

				var data2 = new float[6]
				{
					data[localInx], data[localInx + 1], data[localInx + 2], data[localInx + 3], data[localInx + 4],
					data[localInx + 5]
				};

				var sectionLocation = data[indexStart - 0];
				results.Add(Tuple.Create(sectionLocation, data2));
			}
		}

		public void OpenCriteriaFiles(IAnalysisModel analysisModel)
		{
			numLCS = 1;
			var f2090file = analysisModel.ResultsPath + CIIC.get(619);
			var f2097file = analysisModel.ResultsPath + CIIC.get(628);

			ReadCriteriaIndex(f2097file, criteriaSeekTable);

			filer20 = new FloatBlockFile();
			filer20.Open(f2090file, false);
		}

		public void OpenLocalDeformationFiles(IAnalysisModel analysisModel)
		{
			numLCS = 1;
			var f2200file = analysisModel.ResultsPath + CIIC.get(637);
			var f2207file = analysisModel.ResultsPath + CIIC.get(646);

			ReadLocalDeformationIndex(f2207file, localDeformationSeekTable);

			filer22 = new FloatBlockFile();
			var rr2200 = filer22.Open(f2200file, false);
		}

		public void OpenContactStressFiles(IAnalysisModel analysisModel)
		{
			numLCS = 1;
			var f2060file = analysisModel.ResultsPath + CIIC.get(673);
			var f2067file = analysisModel.ResultsPath + CIIC.get(682);

			ReadContactStressIndex(f2067file, contactStressSeekTable);

			filer16 = new FloatBlockFile();
			var rr2060 = filer16.Open(f2060file, false);
		}

		/// <summary>
		/// Opens the same files as OpenCriteriaFiles, but uses the load-case count passed in
		/// instead of fixing numLCS to 1.
		/// </summary>
		public void OpenCriteriaFilesTotal(IAnalysisModel analysisModel, int numLCS)
		{
			this.numLCS = numLCS;
			var f2090file = analysisModel.ResultsPath + CIIC.get(619);
			var f2097file = analysisModel.ResultsPath + CIIC.get(628);

			ReadCriteriaIndex(f2097file, criteriaSeekTable);

			filer20 = new FloatBlockFile();
			var rr2090 = filer20.Open(f2090file, false);
		}

		public void OpenStress2DFiles(IAnalysisModel analysisModel)
		{
			var f0202file = analysisModel.ResultsPath + CIIC.get(391);
			var f0206file = analysisModel.ResultsPath + CIIC.get(382);

			ReadIndexForPlates(f0206file, stress2DSeekTable);
			filer06 = new FloatBlockFile();
			var rr0202 = filer06.Open(f0202file, false);
		}

		public void CloseStress2DFiles()
		{
			if (filer06 != null)
				filer06.Close();
			stress2DSeekTable?.Clear();
		}

		public void OpenForces2DFiles(IAnalysisModel analysisModel)
		{
			var f0802file = analysisModel.ResultsPath + CIIC.get(373);
			var f0806file = analysisModel.ResultsPath + CIIC.get(364);

			ReadIndexForPlates(f0806file, forces2DSeekTable);
			// These values are loaded into the forces2DValues array rather than a block reader,
			// which is why CloseForces2DFiles releases forces2DMappedFile instead of closing a
			// filer.
			LoadFloatArray(f0802file, ref forces2DValues);
		}

		public void CloseForces2DFiles()
		{
			// The values are dropped only when the mapped file is set.
			if (forces2DMappedFile != null)
			{
				forces2DMappedFile.Dispose();
				forces2DMappedFile = null;
				forces2DValues = null;
			}
		}

		public void OpenFondationStressFiles(IAnalysisModel analysisModel)
		{
			numLCS = 1;
			var f1000file = analysisModel.ResultsPath + CIIC.get(655);
			var f1007file = analysisModel.ResultsPath + CIIC.get(664);

			// Foundation results use the same index reader as criteria, but fill
			// foundationSeekTable.
			ReadCriteriaIndex(f1007file, foundationSeekTable);

			filer10 = new FloatBlockFile();
			var rr1000 = filer10.Open(f1000file, false);
		}

		public void CloseCriteriaFiles()
		{
			if (filer20 != null)
				filer20.Close();
			criteriaSeekTable?.Clear();
		}

		public void CloseLocalDeformationFiles()
		{
			if (filer22 != null)
				filer22.Close();
			localDeformationSeekTable?.Clear();
		}

		public void CloseFondationStressFiles()
		{
			if (filer10 != null)
				filer10.Close();
			foundationSeekTable?.Clear();
		}

		public void CloseContactStressFiles()
		{
			if (filer16 != null)
				filer16.Close();
			contactStressSeekTable?.Clear();
		}

		public void GetMaxFoundationStressValues(IAnalysisModel analysisModel, int structId, out float maxStress)
		{
			// The maximum starts at 0, so with no records or only negative first values the result
			// stays 0.
			maxStress = 0;
			var stresses = new List<DeformationRecord>();
			ReadStresses(analysisModel, structId, stresses);

			foreach (var vm in stresses)
			{
				if (maxStress < vm.threeValues[0])
				{
					maxStress = vm.threeValues[0];
				}
			}
		}

		public double GetSummaForceFoundation(IAnalysisModel analysisModel, IList<int> structIds, int crtId)
		{
			// Only records whose ratio is strictly above 10 count; ratio 12 with force 3 adds 36,
			// while ratio 10 adds nothing.
			var crit1 = 10;
			var ratio = 0f;
			var force = 0f;
			var allFoundationForce = 0d;

			// When crtId names a criterion, only that one is summed and structIds is ignored.
			if (analysisModel.Criteria.TryGetValue(crtId, out var crt))
			{
				var stresses = new List<DeformationRecord>();
				ReadStresses(analysisModel, crt, stresses);

				foreach (var vm in stresses)
				{
					ratio = vm.threeValues[0];
					force = vm.threeValues[1];
					if (ratio > crit1)
					{
						allFoundationForce += ratio * force;
					}
				}

				return allFoundationForce;
			}



			foreach (var structId in structIds)
			{
				if (analysisModel.StructuralGroups.TryGetValue(structId, out var critIds) == false)
				{
					continue;
				}

				// Duplicate criterion ids in a group are removed, so no criterion is counted twice
				// within the group.
				var someCrit = critIds.Distinct().ToList();

				foreach (var critId in someCrit)
				{
					var stresses = new List<DeformationRecord>();
					ReadStresses(analysisModel, critId, stresses);

					foreach (var vm in stresses)
					{
						ratio = vm.threeValues[0];
						force = vm.threeValues[1];
						if (ratio > crit1)
						{
							allFoundationForce += ratio * force;
						}
					}
				}
			}

			return allFoundationForce;
		}

		public void GetMaxCriteriaValuesLastLCS(IAnalysisModel analysisModel, int numLcs, out double maxPlateEps,
			out double maxWeldEps)
		{
			maxPlateEps = 0;
			maxWeldEps = 0;
			// The last load case has index numLcs - 1, and the offset handed to PlateResult is
			// twice that, so numLcs 3 gives 4.
			var lastLCS = numLcs - 1;

			foreach (var pair in analysisModel.AllStructuralElementByCriteria())
			{
				// Criteria groups that are also weld groups are skipped here, so maxPlateEps
				// covers only the non-weld groups; welds feed maxWeldEps in the next loop.
				if (!analysisModel.WeldElementsByCriteria().ContainsKey(pair.Key))
				{
					var elems = pair.Value;
					for (var ind = 0; ind < elems.Count; ind++)
					{
						var plateEl = elems[ind];

						var plastRes = ReadCriteriaValuesForElement(plateEl);
						var value = PlateResult(plastRes, lastLCS * 2);
						if (maxPlateEps < value) maxPlateEps = value;
					}
				}
			}

			foreach (var pair in analysisModel.WeldElementsByCriteria())
			{
				var elems = pair.Value;
				for (var ind = 0; ind < elems.Count; ind++)
				{
					var plateEl = elems[ind];

					var plastRes = ReadCriteriaValuesForElement(plateEl);
					var value = PlateResult(plastRes, lastLCS * 2);
					if (maxWeldEps < value) maxWeldEps = value;
				}
			}
		}
	}
}
