/*
 * Rewrites 1D finite element results, stored as raw floats in a data file, by transforming each
 * six-value group in place between global, local and principal axes. FillSeeker reads a binary
 * index file into a map from FEM element id to byte offset and section count, and returns the
 * number of six-value groups per section. FillMMF copies the whole data file into a float array.
 * The update loops then walk every 1D member of the structural model, find each of its FEM
 * elements through the map, and pass each group to one of the Adapt methods. CloseFiles writes the
 * array back over the file only after the whole pass has completed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using AnalysisModel;

namespace GALVENO.ResultsIOM
{
    /// <summary>
    /// Each entry point takes an index file and its matching data file and changes the data on
    /// disk, so calling the same update twice applies the transformation twice.
    /// </summary>
    public static class ResultOperation
    {
        /// <summary>
        /// Converts displacement and rotation triples from global to member-local axes through
        /// AdaptToLocal.
        /// </summary>
        public static void UpdateToLocalDeformation(string indexFile, string dataFile, IStructuralModel structuralModel, IAnalysisModel analysisModel)
        {
            UpdateValues(indexFile, dataFile, structuralModel, analysisModel, UpdateAction.Deformation);
        }

        /// <summary>
        /// Rotates the shear and bending pairs from local to principal axes through
        /// AdaptToPrincipal; axial and torsion values keep their stored values.
        /// </summary>
        public static void UpdateToPrincipalForces(string indexFile, string dataFile, IStructuralModel structuralModel, IAnalysisModel analysisModel)
        {
            UpdateValues(indexFile, dataFile, structuralModel, analysisModel, UpdateAction.Forces);
        }

        /// <summary>
        /// Uses the separate loop because the reverse rotation needs each FEM element's own angle
        /// from GetAlpha.
        /// </summary>
        public static void UpdateToLocalForces(string indexFile, string dataFile, IStructuralModel structuralModel, IAnalysisModel analysisModel)
        {
            UpdateValuesLocal(indexFile, dataFile, structuralModel, analysisModel, UpdateAction.Forces);
        }

        /// <summary>
        /// Same traversal as UpdateValues, but only the Forces action changes values here; with any
        /// other action the data is read and written back unchanged.
        /// </summary>
        private static void UpdateValuesLocal(string indexFile, string dataFile, IStructuralModel structuralModel,
            IAnalysisModel analysisModel, UpdateAction action)
        {
            try
            {
                IDictionary<int, FileSeekFemElem1D> fileSeeker = new Dictionary<int, FileSeekFemElem1D>();
                // A missing index file or a zero group count means the data file is never opened.
                long memorySize = FillSeeker(indexFile, fileSeeker);
                // Nastaveni rezimu a alokace memory pro mapovani
                if (memorySize > 0)
                {
                    float[] buffer = default(float[]);
                    MemoryMappedFile content = FillMMF(dataFile, ref buffer);
                    try
                    {
                    foreach (IElement1D elem in structuralModel.GetContainer<IElement1D>())
                    {
                        IList<IFemElement1D> femElems = default(IList<IFemElement1D>);
                        if (analysisModel.GetElements1D(elem, out femElems))
                        {
                            foreach (IFemElement1D femElem in femElems)
                            {
                                FileSeekFemElem1D femSeeker = default(FileSeekFemElem1D);
                                if (fileSeeker.TryGetValue(femElem.GetId(), out femSeeker))
                                {
                                    // Seek is a byte offset, so dividing by four gives the float
                                    // index. Each section holds one position float followed by
                                    // memorySize groups of six floats; for example Seek 40,
                                    // NumSection 2 and memorySize 3 put the first position at 10,
                                    // groups at 11, 17 and 23, and the next position at 29.
                                    long localInx = femSeeker.Seek / sizeof(float);
                                    for (int nrSect = 0; nrSect < femSeeker.NumSection; nrSect++)
                                    {
                                        // The position value is read only to step past it; the
                                        // transforms are called with relative position 0.
                                        float relPos = buffer[localInx++];
                                        for (int iLC = 0; iLC < memorySize; iLC++)
                                        {
                                            if (action == UpdateAction.Forces)
                                                AdaptPrincipalToLocal(buffer, localInx, elem, 0, femElem.GetAlpha());
                                            // Steps by six whatever the action did, so the index
                                            // stays aligned with the next group.
                                            localInx += 6;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The write-back is reached only after every member is processed; an exception
                    // earlier leaves the file as it was, because all edits live in the managed
                    // array.
                    CloseFiles(dataFile, content, buffer);
                    }
                    finally
                    {
                    // Close files
                    content.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        private static void UpdateValues(string indexFile, string dataFile, IStructuralModel structuralModel,
            IAnalysisModel analysisModel, UpdateAction action)
        {
            try
            {
                IDictionary<int, FileSeekFemElem1D> fileSeeker = new Dictionary<int, FileSeekFemElem1D>();
                long memorySize = FillSeeker(indexFile, fileSeeker);
                // Nastaveni rezimu a alokace memory pro mapovani
                if (memorySize > 0)
                {
                    float[] buffer = default(float[]);
                    MemoryMappedFile content = FillMMF(dataFile, ref buffer);
                    try
                    {
                    foreach (IElement1D elem in structuralModel.GetContainer<IElement1D>())
                    {
                        IList<IFemElement1D> femElems = default(IList<IFemElement1D>);
                        // Members without FEM elements in the analysis model are skipped, as are
                        // FEM elements that have no entry in the index.
                        if (analysisModel.GetElements1D(elem, out femElems))
                        {
                            foreach (IFemElement1D femElem in femElems)
                            {
                                FileSeekFemElem1D femSeeker = default(FileSeekFemElem1D);
                                if (fileSeeker.TryGetValue(femElem.GetId(), out femSeeker))
                                {
                                    long localInx = femSeeker.Seek / sizeof(float);
                                    for (int nrSect = 0; nrSect < femSeeker.NumSection; nrSect++)
                                    {
                                        float relPos = buffer[localInx++];
                                        for (int iLC = 0; iLC < memorySize; iLC++)
                                        {
                                            // Both transforms use the structural member elem
                                            // rather than the FEM element, so all FEM pieces of
                                            // one member share the same axes.
                                            if (action == UpdateAction.Deformation)
                                                AdaptToLocal(buffer, localInx, elem, 0);

                                            if (action == UpdateAction.Forces)
                                                AdaptToPrincipal(buffer, localInx, elem, 0);

                                            localInx += 6;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    CloseFiles(dataFile, content, buffer);
                    }
                    finally
                    {
                    // Close files
                    content.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Works on the six floats starting at inx, in the order Nx, Vy, Vz, Mx, My, Mz. Vy/Vz and
        /// My/Mz are each rotated as a pair through PrincipalToLocal, while Nx and Mx stay
        /// untouched. My is negated before the call and its result negated again when stored.
        /// </summary>
        private static void AdaptPrincipalToLocal(float[] buffer, long inx, IElement1D elem, int relativePosition, double alpha)
        {
            // An angle within 0.001 of zero leaves the group exactly as stored.
            if (CI.Geometry3D.GeomOperation.IsEqual(alpha, 0, 0.001))
                return;
            long[] cell = new long[2 * 3];
            for (int i = 0; i < 2 * 3; i++) cell[i] = inx++;

                //Nx,Vy,Vz,Mx,My,Mz
            {
                #region alpha != 0

                if (CI.Geometry3D.GeomOperation.IsEqual(alpha, 0, 0.001) == false)
                {
                    double val = buffer[cell[1]];
                    double val2 = buffer[cell[2]];
                    double valL = 0;
                    double val2L = 0;
                    ResultTransformation.PrincipalToLocal(val, val2, out valL, out val2L, elem, alpha);
                    buffer[cell[1]] = (float)valL;
                    buffer[cell[2]] = (float)val2L;

                    val = (double)-buffer[cell[4]];
                    val2 = buffer[cell[5]];
                    ResultTransformation.PrincipalToLocal(val, val2, out valL, out val2L, elem, alpha);
                    buffer[cell[4]] = (float)-valL;
                    buffer[cell[5]] = (float)val2L;
                }
                #endregion

            }
        }


        /// <summary>
        /// Rotates the pairs at offsets 1–2 and 4–5 through LocalToPrincipal and leaves offsets 0
        /// and 3 untouched.
        /// </summary>
        private static void AdaptToPrincipal(float[] buffer, long inx, IElement1D elem, int relativePosition)
        {
            // Val1  Val2  Val3  Val4  Val5 Val6
            // ux,   u1,   u2,    ox,   ou1, ou2
            //ux,   u2,   u1,    ox,   ou2, ou1
            long[] cell = new long[2 * 3];
            for (int i = 0; i < 2 * 3; i++) cell[i] = inx++;

            {
                double val = buffer[cell[1]];
                double val2 = buffer[cell[2]];
                double valP = 0;
                double val2P = 0;
                ResultTransformation.LocalToPrincipal(val, val2, out valP, out val2P, elem);
                // Here the sign flip falls on the first value of the first pair, not on the moment
                // pair as in AdaptPrincipalToLocal.
                buffer[cell[1]] = (float)-valP;
                buffer[cell[2]] = (float)val2P;
                val = buffer[cell[4]];
                val2 = buffer[cell[5]];
                ResultTransformation.LocalToPrincipal(val, val2, out valP, out val2P, elem);
                buffer[cell[4]] = (float)(valP);
                buffer[cell[5]] = (float)val2P;
            }
        }

        /// <summary>
        /// Treats offsets 0–2 as a translation vector and offsets 3–5 as a rotation vector, and
        /// transforms each as a point with GlobalToLocal.
        /// </summary>
        private static void AdaptToLocal(float[] buffer, long inx, IElement1D elem, int relativePosition)
        {
            // Val1  Val2  Val3  Val4  Val5 Val6
            // ux,   u1,    u2,    ox,    ou1,  ou2
            long[] cell = new long[2 * 3];
            for (int i = 0; i < 2 * 3; i++) cell[i] = inx++;
            // All six values are read before any is overwritten, so neither vector is built from
            // values that were already transformed.
            float valUx = buffer[cell[0]];
            float valU1 = buffer[cell[1]];
            float valU2 = buffer[cell[2]];
            float valOx = buffer[cell[3]];
            float valOu1 = buffer[cell[4]];
            float valOu2 = buffer[cell[5]];

            CI.Geometry3D.IPoint3D point3DGlobal = new CI.Geometry3D.Point3D(valOx, valOu1, valOu2);
            CI.Geometry3D.Point3D point3DGlobal1 = new CI.Geometry3D.Point3D(valUx, valU1, valU2);
            var result = ResultTransformation.GlobalToLocal(point3DGlobal, elem, relativePosition);
            var result2 = ResultTransformation.GlobalToLocal(point3DGlobal1, elem, relativePosition);
            //Ux
            buffer[cell[0]] = (float)result2.X;
            // U1
            buffer[cell[1]] = (float)result2.Y;
            //U2
            buffer[cell[2]] = (float)result2.Z;
            //Ox
            buffer[cell[3]] = (float)result.X;
            //Ou1
            buffer[cell[4]] = (float)result.Y;
            //Ou2
            buffer[cell[5]] = (float)result.Z;
        }


        /// <summary>
        /// Copies the whole data file into a new float array of length/4 elements; trailing bytes
        /// beyond a multiple of four are not read. The view is disposed at once, but the returned
        /// mapping must stay open until CloseFiles has written the array back, and the callers
        /// dispose it in finally.
        /// </summary>
        private static MemoryMappedFile FillMMF(string dataFile, ref float[] buffer)
        {
            // Soubory se otevrou, page file se aktivuje, memory se inicializuje
            long fileLength = new FileInfo(dataFile).Length;
            int size = ((int)fileLength) / sizeof(float);
            long offset = 0;// must be a multiple of the system memory allocation granularity
            var content = MemoryMappedFile.CreateFromFile(dataFile);
            var view = content.CreateViewAccessor(offset, fileLength, MemoryMappedFileAccess.ReadWrite);
            buffer = new float[size];
            int bufLength = view.ReadArray(0, buffer, 0, size);
            view.Dispose();
            return content;
        }
        /// <summary>
        /// Overwrites the file from offset 0 with the array. The size is recomputed from the file
        /// length, which matches the array only while the file keeps the length it had when FillMMF
        /// read it. The mapping is not disposed here.
        /// </summary>
        private static void CloseFiles(string dataFile, MemoryMappedFile content, float[] buffer)
        {
            long fileLength = new FileInfo(dataFile).Length;
            int size = ((int)fileLength) / sizeof(float);
            long offset = 0;// must be a multiple of the system memory allocation granularity
            var view = content.CreateViewAccessor(offset, fileLength, MemoryMappedFileAccess.Write);
            view.WriteArray(0, buffer, 0, size);
            view.Dispose();
        }

        /// <summary>
        /// Load fileSeek
        /// </summary> 
        private static long FillSeeker(string names, IDictionary<int, FileSeekFemElem1D> fileSeeker)
        {
            // Every index value is an Int64: a record count, then the group count per section
            // (returned to the caller), then for each record the element id, section count and
            // byte offset into the data file. A missing file returns 0, which callers treat as
            // nothing to do.
            if (!File.Exists(names)) return 0;
            BinaryReader br = new BinaryReader(new FileStream(names, FileMode.Open));
            try
            {
            long count = br.ReadInt64();
            long memorySize = br.ReadInt64();
            for (int i = 0; i < count; i++)
            {
                FileSeekFemElem1D fSeek = new FileSeekFemElem1D();
                // Convert.ToInt32 throws OverflowException for values outside the int range.
                int elemId = Convert.ToInt32(br.ReadInt64());
                fSeek.NumSection = Convert.ToInt32(br.ReadInt64());
                fSeek.Seek = Convert.ToInt32(br.ReadInt64());
                // Add throws on a duplicate element id, which stops the whole update before the
                // data file is opened.
                fileSeeker.Add(elemId, fSeek);
            }
            return memorySize;
            }
            finally
            {
                // Closes the reader and its stream even when reading fails partway.
                br.Close();
            }
        }
    }
}
