/*
 * Reads solver result files for 2D finite elements and nodes: seek-index files that map an id to a
 * byte offset, and flat value buffers that those offsets point into. Index files share one layout:
 * a header of one or two 64-bit longs whose first value is the entry count, then fixed-size
 * entries of two or three longs. The Read*Seeks* and map readers fill dictionaries such as
 * forces2DSeekTable and deformationSeeker. ReadInternalForces2D and ReadDeformationNodes then use
 * those offsets to pull float blocks for every load case. Two methods rewrite an index file,
 * keeping each key and zeroing its other values.
 */
using AnalysisModel;
using CI.DataModel;
using CI.DataModel.ResultsStorage;
using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALVENO.Utilities;

namespace GALVENO.Results
{
    public partial class SolverK2Files : IDisposable
    {
        /// <summary>
        /// Appends one two-value record per element listed for the load case in the RemoveAll map,
        /// walking the list from its end, so records come out in reverse list order. If the load
        /// case has no entry, loadResults is left unchanged. Each value is the mean of one
        /// component of that element's BuildTrussResults records.
        /// </summary>
        private void AverageElementForces(AnalysisModel.IAnalysisModel analModel, int idLoadCase, IList<DeformationRecord> loadResults)
        {
            IList<IFemElement2D> elements;
            if (analModel.PerspectiveLoading2D().RemoveAll.TryGetValue(idLoadCase, out elements))
                for (int i = elements.Count - 1; i >= 0; i--)
                {
                    IFemElement2D femElement2D = elements[i];
                    IList<DeformationRecord> vecShelf = this.BuildTrussResults(femElement2D);
                    float s11n = this.AverageComponent(vecShelf, 0);
                    float s22n = this.AverageComponent(vecShelf, 1);

                    // The record has two slots, and both are filled. It is keyed by the
                    // element id.
                    DeformationRecord stateLoadCase = new DeformationRecord(2);
                    stateLoadCase.Values[0] = s11n;
                    stateLoadCase.Values[1] = s22n;
                    stateLoadCase.DefIdInLoadCase = femElement2D.Id;
                    loadResults.Add(stateLoadCase);
                }
        }

        /// <summary>
        /// Averages Values[iaxis] over the records whose Values array is not empty, skipping empty
        /// ones so they do not lower the mean. For example, values 2, 4 and one empty record give
        /// (2+4)/2 = 3. If the list is empty or every record is empty, this is 0/0 in float, which
        /// yields NaN.
        /// </summary>
        private float AverageComponent(IList<DeformationRecord> ccvec, int iaxis)
        {
            float valor = 0;
            float numpoints = 0;
            foreach (var v in ccvec)
            {
                if (v.Values.Length > 0)
                {
                    valor = valor + v.Values[iaxis];
                    numpoints++;
                }
            }
            valor = valor / numpoints;
            return valor;
        }

        /// <summary>
        /// Returns a default Result2DVector when the node index is past the number of nodes read,
        /// which includes elements with no seek entry, since those give an empty result.
        /// </summary>
        public Result2DVector ReadInternalForces2DForLoadCase(int idAnalysisFemElement2D, int indexLoadCase,
            int indexNodeInElement)
        {
            Result2DVector vec = new Result2DVector();
            FemElement2DResult a = this.ReadInternalForces2D(idAnalysisFemElement2D);
            if (indexNodeInElement < a.Count)
                vec = a[indexNodeInElement][indexLoadCase];
            return vec;
        }

        /// <summary>
        /// The seek is a byte offset into forces2DValues, a float array, so dividing by 4 turns it
        /// into an array index. Data is laid out node by node, and each node holds
        /// NumberOfLoadCases blocks of eight floats back to back. For example, Seek 64 gives index
        /// 16. Node 0 then reads 16–23 for load case 0 and 24–31 for load case 1, and node 1 starts
        /// right after its last load case. An id missing from forces2DSeekTable returns an empty
        /// result.
        /// </summary>
        public FemElement2DResult ReadInternalForces2D(int idAnalysisFemElement2D)
        {
            FemElement2DResult res = new FemElement2DResult();
            FileSeekFemElem2D fileSeek = new FileSeekFemElem2D();
            if (this.forces2DSeekTable.TryGetValue(idAnalysisFemElement2D, out fileSeek))
            {
                int c_pos = (int)fileSeek.Seek;
                int c_byte = (int)c_pos / (4);
                float[] block8 = new float[8];
                res.Empties(fileSeek.NumNode);
                for (int numnode = 0; numnode < fileSeek.NumNode; numnode++)
                {
                    IList<Result2DVector> results = res[numnode];
                    if (results != null)
                    {
                        Result2DVector idState = new Result2DVector();
                        for (int i = 0; i < NumberOfLoadCases; i++)
                        {
                            // c_byte keeps counting across load cases and nodes, so no offset is
                            // recomputed per node.
                            for (int k = 0; k < 8; k++,c_byte++)
                                block8[k] = this.forces2DValues[c_byte];
                            idState.Set(block8[0], block8[1], block8[2], block8[3], block8[4], block8[5], block8[6], block8[7]);
                            results.Add(idState);
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// The header holds two longs, and only the first, the entry count, is used. Each entry is
        /// 16 bytes: a key long and a value long, both cast to int. When a key repeats, the first
        /// value is kept.
        /// </summary>
        void ReadIntMap(string solverPath, IDictionary<int, int> dic)
        {
            var reader = new Int64BlockReader();
            reader.OpenFile(solverPath);
            int seek = 0;
            long[] vectorLong2_64 = new long[2];
            int blk = reader.ReadBlock(vectorLong2_64, seek, 2);
            int nentriesId_seek = (int)vectorLong2_64[0];
            int nentriesId_load = (int)vectorLong2_64[1];
            seek += 8;
            seek += 8;
            for (int i = 0; i < nentriesId_seek; i++)
            {
                blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                int keyid = (int)vectorLong2_64[0];
                int value = (int)vectorLong2_64[1];
                if (!dic.ContainsKey(keyid))
                {
                    dic.Add(keyid, value);
                }

                seek += 8;
                seek += 8;
            }
            reader.CloseFile();
        }

        /// <summary>
        /// The header is 16 bytes and the entry count is its first long. Each entry is 24 bytes:
        /// element id, node count and byte seek into the forces buffer. Nothing is read if the file
        /// cannot be opened. With a Dictionary, a repeated id throws on Add.
        /// </summary>
        void ReadFemElement2DSeeks(string solverPath, IDictionary<int, FileSeekFemElem2D> dic)
        {
            var reader = new Int64BlockReader();
            if (reader.OpenFile(solverPath))
            {
                int seek = 0;
                long[] vectorLong2_64 = new long[2];
                long[] vectorLong3_64 = new long[3];
                int blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                int nentries = (int)vectorLong2_64[0];
                seek += 8;
                seek += 8;
                for (int i = 0; i < nentries; i++)
                {
                    blk = reader.ReadBlock(vectorLong3_64, seek, 3);
                    int keyid = (int)vectorLong3_64[0];
                    FileSeekFemElem2D value2d;
                    value2d.NumNode = (int)vectorLong3_64[1]; // len(results[iel][0])
                    value2d.Seek = vectorLong3_64[2];
                    
                    seek += 8;
                    seek += 8;
                    seek += 8;
                    dic.Add(keyid, value2d);
                }
                reader.CloseFile();
            }
        }

        /// <summary>
        /// Same 16-byte header and 24-byte entries as ReadFemElement2DSeeks. A single three-long
        /// buffer serves both the two-long header read and the entries.
        /// </summary>
        void ReadFemElement2DSeeksBlock(string solverPath, IDictionary<int, FileSeekFemElem2D> dic)
        {
            var reader = new Int64BlockReader();
            if (reader.OpenFile(solverPath))
            {
                int seek = 0;
                long[] vectorLong2_64 = new long[3];
                int blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                int nentries = (int)vectorLong2_64[0];
                seek += 8;
                seek += 8;
                for (int i = 0; i < nentries; i++)
                {
                    blk = reader.ReadBlock(vectorLong2_64, seek, 3);
                    int keyid = (int)vectorLong2_64[0];
                    FileSeekFemElem2D value2d;
                    value2d.NumNode = (int)vectorLong2_64[1]; // len(results[iel][0])
                    value2d.Seek = vectorLong2_64[2];

                    seek += 8;
                    seek += 8;
                    seek += 8;
                    dic.Add(keyid, value2d);
                }
                reader.CloseFile();
            }
        }

        /// <summary>
        /// Entries are 16 bytes, holding an id and a seek with no node count, so every entry is
        /// stored with NumNode set to 1.
        /// </summary>
        void ReadFemElement2DSeeksSingleNode(string solverPath, IDictionary<int, FileSeekFemElem2D> dic)
        {
            var reader = new Int64BlockReader();
            if (reader.OpenFile(solverPath))
            {
                int seek = 0;
                long[] vectorLong2_64 = new long[2];
                int blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                int nentries = (int)vectorLong2_64[0];
                seek += 8;
                seek += 8;
                for (int i = 0; i < nentries; i++)
                {
                    blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                    int keyid = (int)vectorLong2_64[0];
                    FileSeekFemElem2D value2d;
                    value2d.NumNode = 1;
                    value2d.Seek = vectorLong2_64[1];
                    
                    seek += 8;
                    seek += 8;
                    dic.Add(keyid, value2d);
                }
                reader.CloseFile();
            }
        }

        /// <summary>
        /// The header is a single 8-byte count. A first section of 16-byte entries gives each
        /// stage's id and seek. A second section follows, with one block per stage in the same
        /// order as the first section. Each block is a 16-byte header (member count, stage id)
        /// followed by that many 24-byte member entries.
        /// </summary>
        void ReadStagesEcc(string solverPath, IDictionary<int, FileSeekStagesEcc> dic)
        {
            var reader = new Int64BlockReader();
            bool op = reader.OpenFile(solverPath);

            long[] vectorLong2_64 = new long[3];
            int seek = 0;
            int blk = reader.ReadBlock(vectorLong2_64, seek, 1);
            int nentries = (int)vectorLong2_64[0];
            seek += 8;
            IList<int> idsstage = new List<int>();
            for (int i = 0; i < nentries; i++)
            {
                blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                seek += 8;
                seek += 8;
                FileSeekStagesEcc res;
                res.IdStage = (int)vectorLong2_64[0];
                res.Seek = vectorLong2_64[1];
                // The struct is copied into the dictionary, but the copy shares this dictionary
                // reference. The member entries added later through dic[...] therefore land in the
                // stored stage.
                res.SeekMember = new Dictionary<int, FileSeekFemElem1D>();
                dic.Add(res.IdStage, res);
                idsstage.Add(res.IdStage);
            }

            for (int i = 0; i < nentries; i++)
            { // posa els seek_member de cada member
                int d = reader.ReadBlock(vectorLong2_64, seek, 2);
                seek += 8;
                seek += 8;
                // Stages are matched by position via idsstage. The stage id read in this block
                // header is not used for the lookup, so the second section must follow the first
                // section's order.
                FileSeekStagesEcc idstagele = dic[idsstage[i]];
                int nn = (int)vectorLong2_64[0];
                int idstage = (int)vectorLong2_64[1];
                
                for (int j = 0; j < nn; j++)
                {
                    var dd = reader.ReadBlock(vectorLong2_64, seek, 3);
                    FileSeekFemElem1D keyseek;
                    int memId = (int)vectorLong2_64[0];
                    keyseek.NumSection = (int)vectorLong2_64[1];
                    // The member seek is narrowed from long to int here.
                    keyseek.Seek = (int)vectorLong2_64[2];
                    seek += 8;
                    seek += 8;
                    seek += 8;
                    idstagele.SeekMember.Add(memId, keyseek);
                }
            }

            reader.CloseFile();
        }

        /// <summary>
        /// Same layout as ReadFemElement2DSeeks: a 16-byte header and 24-byte entries of id, node
        /// count and seek. The OpenFile result is not checked before reading.
        /// </summary>
        void ReadFemElement2DSeeksWithNodes(string solverPath, IDictionary<int, FileSeekFemElem2D> dic)
        {
            var reader = new Int64BlockReader();
            bool op = reader.OpenFile(solverPath);

            int seek = 0;
            long[] vectorLong3_64 = new long[3];
            reader.ReadBlock(vectorLong3_64, seek, 2);
            int nentries = (int)vectorLong3_64[0];
            seek += 8;
            seek += 8;
            for (int i = 0; i < nentries; i++)
            {
                int blk = reader.ReadBlock(vectorLong3_64, seek, 3);
                int keyid = (int)vectorLong3_64[0];
                FileSeekFemElem2D value2d;
                value2d.NumNode = (int)vectorLong3_64[1]; // len(results[iel][0])
                value2d.Seek = vectorLong3_64[2];
                seek += 8;
                seek += 8;
                seek += 8;
                dic.Add(keyid, value2d);
            }
            reader.CloseFile();
        }

        /// <summary>
        /// Copies the header of the map file into solverPath, then writes each 24-byte entry back
        /// at the same offset. Each entry keeps its id, with its node count and seek set to 0.
        /// Nothing happens if the map file does not exist.
        /// </summary>
        void ReadStageLoadsBlock(string solverPath, string solverPathDebugMap2d)
        {
            if (!File.Exists(solverPathDebugMap2d))
                return;

            var reader = new Int64BlockReader();
            bool ap = reader.OpenFile(solverPathDebugMap2d);
            var filer = new Int64BlockFile();
            bool op2 = filer.OpenFile(solverPath, true);

            int seek = 0;
            long[] vectorLong2_64 = new long[3];
            int blk = reader.ReadBlock(vectorLong2_64, seek, 2);
            int nentries = (int)vectorLong2_64[0];
            bool wr = filer.WriteBlock(vectorLong2_64, seek, 2);
            seek += 8;
            seek += 8;
            for (int i = 0; i < nentries; i++)
            {
                blk = reader.ReadBlock(vectorLong2_64, seek, 3);
                int keyid = (int)vectorLong2_64[0];
                vectorLong2_64[1] = 0;
                vectorLong2_64[2] = 0;
                wr = filer.WriteBlock(vectorLong2_64, seek, 3);
                seek += 8;
                seek += 8;
                seek += 8;
            }
            reader.CloseFile();
            filer.CloseFile();
        }

        /// <summary>
        /// Combines one node's per-load-case deformations. Starting from a zero vector, each
        /// coefficient's load case is passed with its coefficient to AddPlus. Indices past the
        /// number of cases read are skipped, so an unknown node yields the zero vector.
        /// </summary>
        public DeformationVector ReadDeformationNodesLc(int idAnalysisNode, IList<LoadCaseCoefficient> lccoeffs)
        {
            IList<DeformationVector> a = ReadDeformationNodes(idAnalysisNode);
            DeformationVector vec = new DeformationVector();
            vec.Set(0, 0, 0, 0, 0, 0);

            foreach (var v in lccoeffs)
            {
                if (v.IndexLoadCase < a.Count)
                {
                    vec.AddPlus(a[v.IndexLoadCase], v.Coefficient);
                }
            }
            return vec;
        }

        /// <summary>
        /// Each load case holds six floats (24 bytes) stored back to back from the node's seek in
        /// filer01. Seek 48 with two load cases reads bytes 48–71, then 72–95. A node missing from
        /// deformationSeeker gives an empty list.
        /// </summary>
        public IList<DeformationVector> ReadDeformationNodes(int idAnalysisNode)
        {
            FileSeekFemElem2D fileSeek = new FileSeekFemElem2D();
            IList<DeformationVector> res = new List<DeformationVector>();
            if (this.deformationSeeker.TryGetValue(idAnalysisNode, out fileSeek))
            {
                int c_pos = (int)fileSeek.Seek;
                for (int i = 0; i < this.NumberOfLoadCases; i++)
                {
                  float[] valor = new float[6];
                  int blk = this.filer01.ReadBlock(valor, c_pos, 6);
                  DeformationVector idState = new DeformationVector();
                  idState.Set(valor[0], valor[1], valor[2], valor[3], valor[4], valor[5]);
                  res.Add(idState);
                  c_pos += 24;
                }
            }
            return res;
        }

        /// <summary>
        /// Entries are 16 bytes of id and seek with no node count, so NumNode is stored as 0.
        /// </summary>
        void ReadElement2DSeekIndex(string solverPath, IDictionary<int, FileSeekFemElem2D> dic)
        {
            var reader = new Int64BlockReader();
            bool op = reader.OpenFile(solverPath);
            int seek = 0;
            long[] vectorLong2_64 = new long[2];
            int blk = reader.ReadBlock(vectorLong2_64, seek, 2);
            int nentries = (int)vectorLong2_64[0];
            seek += 8;
            seek += 8;
            for (int i = 0; i < nentries; i++)
            {
                blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                FileSeekFemElem2D value2d;
                int keyid = (int)vectorLong2_64[0];
                seek += 8;
                value2d.Seek = vectorLong2_64[1];
                seek += 8;
                value2d.NumNode = 0;
                dic.Add(keyid, value2d);
            }
            reader.CloseFile();
        }

        /// <summary>
        /// The 16-byte header is copied into solverPath. For each 16-byte entry, only the first
        /// long, the id, is written back at the entry's offset. Nothing happens if the map file
        /// does not exist.
        /// </summary>
        void WriteStageLoadsBlock(string solverPath, string solverPathDebugMap2d)
        {
            if (!File.Exists(solverPathDebugMap2d))
                return;

            var reader = new Int64BlockReader();
            bool ap = reader.OpenFile(solverPathDebugMap2d);
            var filer = new Int64BlockFile();
            bool op2 = filer.OpenFile(solverPath, true);

            long[] vectorLong2_64 = new long[2];
            int seek = 0;
            int blk = reader.ReadBlock(vectorLong2_64, seek, 2);
            int nentries = (int)vectorLong2_64[0];
            filer.WriteBlock(vectorLong2_64, seek, 2);
            seek += 8;
            seek += 8;
            for (int i = 0; i < nentries; i++)
            {
                blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                int keyid = (int)vectorLong2_64[0];
                vectorLong2_64[1] = 0;
                filer.WriteBlock(vectorLong2_64, seek, 1);
                seek += 8;
                seek += 8;
            }
            reader.CloseFile();
            filer.CloseFile();
        }

        /// <summary>
        /// Same layout as ReadIntMap: a 16-byte header whose first long is the count, and 16-byte
        /// key/value entries. For a repeated key, the first value is kept.
        /// </summary>
        void ReadLoadCaseMap(string solverPath, IDictionary<int, int> dic)
        {
            var reader = new Int64BlockReader();
            reader.OpenFile(solverPath);

            int seek = 0;
            long[] vectorLong2_64 = new long[2];
            int blk = reader.ReadBlock(vectorLong2_64, seek, 2);
            int nentries = (int)vectorLong2_64[0];
            seek += 8;
            seek += 8;
            for (int i = 0; i < nentries; i++)
            {
                blk = reader.ReadBlock(vectorLong2_64, seek, 2);
                int keyid = (int)vectorLong2_64[0];
                int keyvalue = (int)vectorLong2_64[1];
                if (!dic.ContainsKey(keyid))
                {
                    dic.Add(keyid, keyvalue);
                }
                seek += 8;
                seek += 8;
            }
            reader.CloseFile();
        }
    }
}
