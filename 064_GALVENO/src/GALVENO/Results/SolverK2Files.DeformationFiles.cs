/*
 * Opens, reads and closes the solver result files for nodal deformations, reactions, shell strains
 * and stability runs, and turns their records into per-node or per-element values. Each Open
 * method first fills an index (deformationSeeker, fileSeeker15 or nodeIndexMap) from a companion
 * file and then opens the data file in a pooled block reader. The read methods use those indexes
 * to find record offsets. The matching Close method must follow to close the readers and clear the
 * indexes. Dispose frees the reader objects themselves.
 */
using AnalysisModel;
using AnalysisModel.Results;
using GALVENO.Results;
using Service.RequestProcessor.AnalysisModel;
using Service.RequestProcessor.Results;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GALVENO.Results
{
    public partial class SolverK2Files : IDisposable
    {
        /// <summary>
        /// For Displacements and Reactions, positions the matching file at the node's record
        /// through SeekRecord and returns 0. For eigenvector types, returns the node's position
        /// from nodeIndexMap, or 0 when the node is absent, so 0 can mean either index 0 or not
        /// found. Buckling and every other type return 0 without reading anything.
        /// </summary>
        private int ReadValueForType(int idNode, TypeResults typeResults, long seek, int ord)
        {
            switch (typeResults)
            {
                case TypeResults.Displacements:
                    SeekRecord(DisplacementFile, idNode, seek, ord);
                    return 0;
                case TypeResults.Reactions:
                    SeekRecord(ReactionFile, idNode, seek, ord);
                    return 0;
                case TypeResults.EigenVectors:
                case TypeResults.EigenVectorsSolid:
                    if (nodeIndexMap.ContainsKey(idNode))
                    {
                        return nodeIndexMap[idNode];
                    }
                    return 0;
                case TypeResults.Buckling:
                    break;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Displacements look up elem1DSeekTable and Reactions look up secondarySeekers1D, and both
        /// return 0 for an unknown node. Eigenvector and deformation types use nodeIndexMap and
        /// return -1 when the node is missing, so callers can tell absence from index 0. Buckling
        /// and any other type return 0.
        /// </summary>
        private int GetSeekValue(int idNode, TypeResults typeResults)
        {
            switch (typeResults)
            {
                case TypeResults.Displacements:
                    if (elem1DSeekTable.ContainsKey(idNode))
                    {
                        FileSeekFemElem1D fileSeekFemElem = elem1DSeekTable[idNode];

                        return fileSeekFemElem.Seek;
                    }
                    return 0;
                case TypeResults.Reactions:
                    if (secondarySeekers1D.ContainsKey(idNode))
                    {
                        FileSeekFemElem1D fileSeekFemElem = secondarySeekers1D[idNode];

                        return fileSeekFemElem.Seek;
                    }
                    return 0;
                case TypeResults.EigenVectors:
                case TypeResults.EigenVectorsSolid:
                    if (nodeIndexMap.ContainsKey(idNode))
                    {
                        return nodeIndexMap[idNode];
                    }
                    return -1;
                case TypeResults.Deformations:
                case TypeResults.DeformationsDynamic:
                    if (nodeIndexMap.ContainsKey(idNode))
                    {
                        return nodeIndexMap[idNode];
                    }
                    return -1;
                case TypeResults.Buckling:
                    break;
                default:
                    break;
            }
            return 0;
        }

        private void ValidateFileNames(string fileName,
                                        string savePath,
                                        string saveNameEpsTemg,
                                        string saveNameEpsStatic,
                                        string saveNameEpsDinamics,
                                        string extensionTemp)
        { }

        /// <summary>
        /// Frees the reader objects through the managed path, then suppresses finalization because
        /// nothing remains for a finalizer to do.
        /// </summary>
        public void Dispose()
        {
            ReleaseFiles(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The isDisposed flag makes repeated calls do nothing. Each released field is set to null,
        /// so the Close methods, which test for null, skip it afterwards.
        /// </summary>
        private void ReleaseFiles(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    if (filer01 != null)
                    {
                        filer01.Dispose();
                        filer01 = null;
                    }

                    if (filer02 != null)
                    {
                        filer02.Dispose();
                        filer02 = null;
                    }

                    if (filer03 != null)
                    {
                        filer03.Dispose();
                        filer03 = null;
                    }

                    if (filer04 != null)
                    {
                        filer04.Dispose();
                        filer04 = null;
                    }

                    if (filer15 != null)
                    {
                        filer15.Dispose();
                        filer15 = null;
                    }

                    if (filer55 != null)
                    {
                        filer55.Dispose();
                        filer55 = null;
                    }

                    if (files99 != null)
                    {
                        files99.Dispose();
                        files99 = null;
                    }

                    if (filer99 != null)
                    {
                        filer99.Dispose();
                        filer99 = null;
                    }

                    if (forces2DMappedFile != null)
                    {
                        forces2DMappedFile.Dispose();
                        forces2DMappedFile = null;
                    }
                }

                // Note disposing has been done.
                isDisposed = true;
            }
        }

        /// <summary>
        /// On a hit, allocates a new six-float array and reads six values from filer09 starting at
        /// the stored offset. On a miss, contactForces is left untouched and the result is false.
        /// </summary>
        internal bool TryGetStress(int idNode, ref float[] contactForces)
        {
            int seek = 0;
            if (stressIndex.TryGetValue(idNode, out seek))
            {
                contactForces = new float[6];
                int count = filer09.Read(contactForces, seek, 6);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scans the Gauss-point records and keeps the first eight values of the record with the
        /// largest combined value built from Values[1], Values[2] and Values[7]. Returns true when
        /// there was at least one record, even if none was selected.
        /// </summary>
        internal bool GetPeakDeformation(IFemElement2D oFEMElement, ref float[] stress)
        {
            double numAux = 0;
            double sigmaXX = 0;
            double sigmaXY = 0;
            double sigmaYY = 0;
            double sigmaHQP = 0;

            stress = new float[8];
            for (int i = 0; i < 8; i++)
            {
                stress[i] = 0;
            }

            IList<DeformationRecord> resElementStress = GetGaussStress(oFEMElement);

            foreach (DeformationRecord res in resElementStress)
            {
                sigmaXX = res.Values[1];
                sigmaXY = res.Values[2];
                sigmaYY = res.Values[7];

                // Example: Values[1]=3, Values[2]=1, Values[7]=1 gives sqrt(9 + 3*(1+1)) =
                // sqrt(15) ≈ 3.87.
                sigmaHQP = Math.Sqrt(Math.Pow(sigmaXX, 2) + 3 * (sigmaXY * sigmaXY + sigmaYY * sigmaYY));

                // The comparison is strict and numAux starts at 0, so on a tie the first record
                // wins. If every combined value is 0, stress stays all zeros.
                if (numAux < sigmaHQP)
                {
                    numAux = sigmaHQP;

                    for (int i = 0; i < 8; i++)
                    {
                        stress[i] = res.Values[i];
                    }
                }
            }
            return resElementStress.Any();
        }

        /// <summary>
        /// Keeps the pair Values[0] and Values[1] from the record whose Values[1] is largest.
        /// Because the comparison starts from 0, records whose Values[1] are all zero or negative
        /// leave {0, 0}, yet the method still returns true if any record exists.
        /// </summary>
        internal bool GetMaxDisplacement(IFemElement2D oFEMElement, ref float[] stress)
        {
            stress = new float[2];
            stress[0] = 0;
            stress[1] = 0;

            IList<DeformationRecord> res = GetGaussDeformations(oFEMElement);

            foreach (DeformationRecord result in res)
            {
                if (stress[1] < result.Values[1])
                {
                    stress[0] = result.Values[0];
                    stress[1] = result.Values[1];
                }
            }
            return res.Any();
        }

        /// <summary>
        /// Open results file and read the name of its results
        /// </summary>
        /// <param name="analysisModel"></param>
        public void OpenDeformationFiles(IAnalysisModel analysisModel)
        {
            // Passes a count of 1 to InitializeSeek, the same call GetNodeDeformations makes with
            // its numLc argument.
            InitializeSeek(1);

            string saveNameRes = Path.Combine(analysisModel.PathResults, Constants.DEFORMATION_FILES);
            string saveNameZer = Path.Combine(analysisModel.PathResults, Constants.ZERO_STRUCTURE_FILES);

            // The index must be filled from the zero-structure file before any record is read.
            // CloseDeformationFiles clears it again.
            ReadFilesZeros(saveNameZer, deformationSeeker);

            filer01 = FloatBlockFile.FromPoolOrNew();

            bool ok = filer01.OpenReader(saveNameRes, false);
        }

        /// <summary>
        /// CLOSE RESULTS FILE AND DELETE ITS RESULTS
        /// </summary>
        public void CloseDeformationFiles()
        {
            // Only closes the reader. The object stays in filer01 until Dispose, so a later Open
            // call assigns a fresh one.
            if (filer01 != null)
            {
                filer01.CloseReader();
            }

            // Clearing the index keeps offsets from one results folder from being used against the
            // next file opened.
            if (deformationSeeker != null)
            {
                deformationSeeker.Clear();
            }
        }

        /// <summary>
        /// Does the same as OpenDeformationFiles, then also opens the result-data file in files99.
        /// GetNumLC is called only after that reader is open, and its value is stored in
        /// loadedVersion.
        /// </summary>
        public void OpenDeformationFilesStability(IAnalysisModel analysisModel)
        {
            InitializeSeek(1);

            string saveNameRes = Path.Combine(analysisModel.PathResults, Constants.DEFORMATION_FILES);
            string saveNameZer = Path.Combine(analysisModel.PathResults, Constants.ZERO_STRUCTURE_FILES);

            string nameFemData = Path.Combine(analysisModel.PathResults, Constants.RESULT_DATA_FILE);

            ReadFilesZeros(saveNameZer, deformationSeeker);
            filer01 = FloatBlockFile.FromPoolOrNew();

            bool ok = filer01.OpenReader(saveNameRes, false);

            files99 = Int64BlockReader.FromPoolOrNew();
            files99.OpenReader(nameFemData);

            loadedVersion = GetNumLC();
        }

        /// <summary>
        /// Rebuilds epsNulaShs from scratch. For each element id found in fileSeeker15, it averages
        /// that element's per-node records of eight floats. Ids missing from the index are skipped
        /// without notice.
        /// </summary>
        public void GetEps(IList<EpsNulaSh> epsNulaShs, IList<int> elemList)
        {
            epsNulaShs.Clear();

            foreach (int idElementId in elemList)
            {
                if (fileSeeker15.TryGetValue(idElementId, out FileSeekFemElem2D sk))
                {
                    // The stored offset is cast to int before the per-node offsets are added to
                    // it.
                    int seek = (int)sk.Seek;

                    float[] eps = new float[8];
                    for (int i = 0; i < sk.NumNode; i++)
                    {
                        float[] epsAux = new float[8];

                        // Each node record is eight 4-byte floats, so node i starts i*32 past the
                        // element offset. Example: seek 1000 and i = 2 give 1064.
                        int countAux = filer15.Read(epsAux, seek + (i * 4 * 8), 8);

                        for (int k = 0; k < 8; k++)
                        {
                            eps[k] += epsAux[k];
                        }
                    }

                    for (int i = 0; i < 8; i++)
                    {
                        // Divides the sums by the node count. If NumNode is 0, the loop never runs
                        // and every value becomes 0/0, which is NaN in float arithmetic.
                        eps[i] = (float)(eps[i] / sk.NumNode);
                    }

                    // The eight averaged values map in order to three membrane strains, three
                    // curvatures and two transverse shear strains.
                    EpsNulaSh epsNula = new EpsNulaSh();
                    epsNula.Id = idElementId;
                    epsNula.EpsNulaXX = eps[0];
                    epsNula.EpsNulaYY = eps[1];
                    epsNula.EpsNulaXY = eps[2];
                    epsNula.KappaXX = eps[3];
                    epsNula.KappaYY = eps[4];
                    epsNula.KappaXY = eps[5];
                    epsNula.gammaZX = eps[6];
                    epsNula.gammaZY = eps[7];
                    epsNulaShs.Add(epsNula);
                }
            }
        }

        /// <summary>
        /// The index comes from the XEPS file, but the values are read from the additional-time
        /// shell strain file. The two must therefore describe the same layout. files99 and
        /// loadedVersion are then set up as in the stability case.
        /// </summary>
        public void OpenEps(IAnalysisModel analysisModel)
        {
            InitializeSeek(1);

            string saveNameEpsParcial = Path.Combine(analysisModel.PathResults, Constants.ADDITIONAL_TIME_FILE_EPS_SHELL);
            string saveNameEpsFinal = Path.Combine(analysisModel.PathResults, Constants.XEPS);
            string nameFemData = Path.Combine(analysisModel.PathResults, Constants.RESULT_DATA_FILE);

            ReadDiccionarioEpsFics(saveNameEpsFinal, fileSeeker15);
            filer15 = FloatBlockFile.FromPoolOrNew();

            bool ok = filer15.OpenReader(saveNameEpsParcial, false);

            files99 = Int64BlockReader.FromPoolOrNew();
            bool ok1 = files99.OpenReader(nameFemData);
            loadedVersion = GetNumLC();
        }

        /// <summary>
        /// Closes the strain reader, clears its index and closes both result-data readers if
        /// present. The objects stay allocated until Dispose.
        /// </summary>
        public void CloseEps()
        {
            if (filer15 != null)
            {
                filer15.CloseReader();
            }

            if (fileSeeker15 != null)
            {
                fileSeeker15.Clear();
            }
            if (files99 != null)
            {
                files99.CloseReader();
            }

            if (filer99 != null)
            {
                filer99.CloseReader();
            }
        }

        /// <summary>
        /// Mirrors OpenDeformationFilesStability. It closes filer01, clears deformationSeeker and
        /// closes both result-data readers when they exist.
        /// </summary>
        public void CloseDeformationFilesStability()
        {
            if (filer01 != null)
            {
                filer01.CloseReader();
            }

            if (deformationSeeker != null)
            {
                deformationSeeker.Clear();
            }

            if (files99 != null)
            {
                files99.CloseReader();
            }

            if (filer99 != null)
            {
                filer99.CloseReader();
            }
        }

        /// <summary>
        /// GETS THE DEFORMATIONS OF A NODE FOR THE OPEN RESULTS FILE AND FOR A CASUISTICS
        /// </summary>
        /// <param name="idNode"></param>
        /// <param name="nodeDeformation"></param>
        public void GetNodeDeformation(int idNode, ref float[] nodeDeformation)
        {
            InitializeSeek(1);

            // Uses a seek count of 1, so only the first load case's record is returned.
            DeformationRecord value = GetSeekNodeDef(idNode);
            nodeDeformation = value.Values;
        }

        /// <summary>
        /// GETS THE DEFORMATIONS OF A NODE FOR THE OPEN RESULTS FILE AND FOR A CASUISTICS
        /// </summary>
        /// <param name="idNode"></param>
        /// <param name="numLc"></param>
        /// <param name="nodeDeformations"></param>
        public void GetNodeDeformations(int idNode, int numLc, ref IList<float[]> nodeDeformations)
        {
            // The record holds six values per load case back to back. The loop count comes from
            // GetLoadCaseCount, not from numLc. Example: load case 2 reads Values[12] to
            // Values[17]. New arrays are appended to the caller's list, which is not cleared
            // first.
            InitializeSeek(numLc);

            DeformationRecord record = GetSeekNodeDef(idNode);

            for (int i = 0; i < GetLoadCaseCount(); i++)
            {
                int offset = i * 6;
                float[] nodeDeformation = new float[6];
                nodeDeformation[0] = record.Values[offset];
                nodeDeformation[1] = record.Values[offset + 1];
                nodeDeformation[2] = record.Values[offset + 2];
                nodeDeformation[3] = record.Values[offset + 3];
                nodeDeformation[4] = record.Values[offset + 4];
                nodeDeformation[5] = record.Values[offset + 5];

                nodeDeformations.Add(nodeDeformation);
            }
        }
        public void OpenReactionFiles(IAnalysisModel analysisModel)
        {
            InitializeSeek(1);

            string saveNameRes = Path.Combine(analysisModel.PathResults, Constants.RESULT_REACTION_FILES);
            string saveNameZer = Path.Combine(analysisModel.PathResults, Constants.ZERO_REACTION_FILES);

            // nodeIndexMap is the same index GetSeekValue and ReadValueForType use for eigenvector
            // and deformation lookups. Filling it here, and clearing it in CloseReactionFiles,
            // affects those lookups as well.
            ReadFilesZerosIndex(saveNameZer, nodeIndexMap);

            filer02 = FloatBlockFile.FromPoolOrNew();

            _ = filer02.OpenReader(saveNameRes, false);
        }

        public void CloseReactionFiles()
        {
            if (filer02 != null)
            {
                filer02.CloseReader();
            }

            // Clearing the map empties every lookup that relies on nodeIndexMap, not only reaction
            // lookups.
            if (nodeIndexMap != null)
            {
                nodeIndexMap.Clear();
            }
        }
    }
}
