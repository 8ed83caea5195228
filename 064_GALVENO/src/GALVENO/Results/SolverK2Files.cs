/*
 * Holds the state of a reader for solver result files: extension constants for each result kind,
 * one block-file handle per kind, per-key seek tables, path strings and load-case data. The
 * FileNameNN properties store the path for each kind in a matching private field, and the handles
 * and tables sit alongside them for use once files are opened. Open4AttachResults does not open
 * anything itself; it hands this instance to the shared ResultFileAppender together with a source
 * instance.
 */
using System;
using GALVENO.StructModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace GALVENO.Results
{
   public partial class SolverK2Files  : IDisposable
   {
       const int ReaderCount = 2;
       #region reading files
       #region files names
       /// <summary>
       /// Each result kind uses a pair of suffixes with the same two-digit number, one starting
       /// with r and one with s; being protected, they are visible to derived classes.
       /// </summary>
       protected const string RES_r01 = ".r01";
       protected const string RES_s01 = ".s01";

       protected const string RES_r02 = ".r02";
       protected const string RES_s02 = ".s02";

       protected const string RES_r03 = ".r03";
       protected const string RES_s03 = ".s03";

       protected const string RES_r04 = ".r04";
       protected const string RES_s04 = ".s04";

       protected const string RES_r07 = ".r07";
       protected const string RES_s07 = ".s07";

       protected const string RES_r08 = ".r08";
       protected const string RES_s08 = ".s08";

       protected const string RES_r05 = ".r05";
       protected const string RES_s05 = ".s05";

       protected const string RES_r09 = ".r09";
       protected const string RES_s09 = ".s09";

       protected const string RES_r10 = ".r10";
       protected const string RES_s10 = ".s10";

       protected const string RES_r15 = ".r15";
       protected const string RES_s15 = ".s15";

       protected const string RES_r16 = ".r16";
       protected const string RES_s16 = ".s16";

       protected const string RES_r20 = ".r20";
       protected const string RES_s20 = ".s20";

       protected const string RES_r22 = ".r22";
       protected const string RES_s22 = ".s22";

       protected const string RES_s99 = ".s99";
       protected const string RES_r99 = ".r99";

       protected const string RES_r06 = ".r06";
       protected const string RES_s06 = ".s06";

       protected const string RES_s55 = ".s55";
       protected const string RES_r55 = ".r55";
       #endregion files names


       #region solver files
       /// <summary>
       /// Each handle is labelled with the extension it corresponds to; as reference fields they
       /// are null until assigned.
       /// </summary>
       protected FloatBlockFile filer01; //.r01
       protected FloatBlockFile filer02; //.r02
       protected FloatBlockFile filer03; //.r03
       protected FloatBlockFile filer04; //.r04
       protected FloatBlockFile filer06; //.r06
       protected FloatBlockFile filer09; //.r09
       protected FloatBlockFile filer10; //.r10
       protected FloatBlockFile filer15; //.r15
       protected FloatBlockFile filer16; //.r16
       protected FloatBlockFile filer20; //.r20
       protected FloatBlockFile filer22; //.r22
       /// <summary>
       /// Kind 99 has two handles, an Int64BlockReader and a FloatBlockFile, both labelled output
       /// data nodes, so that kind has an integer part and a float part.
       /// </summary>
       protected Int64BlockReader files99; // output data nodes
       protected FloatBlockFile filer99; // output data nodes
       protected FloatBlockFile filer55; // normalised force vectors
       #endregion 

        #region storage
        /// <summary>
        /// Both flags start as false.
        /// </summary>
        private bool isDisposed;
        private bool IsInitialized;

        /// <summary>
        /// Every seek table is created at construction, so lookups never meet a null dictionary; as
        /// with any Dictionary, Add with an existing key throws while the indexer overwrites it.
        /// </summary>
        private IDictionary<int, FileSeekFemElem2D> deformationSeeker = new Dictionary<int, FileSeekFemElem2D>();
       /// <summary>
       /// Maps one int key to another int, separate from the seek tables, which map to
       /// FileSeekFemElem2D or FileSeekFemElem1D entries.
       /// </summary>
       private IDictionary<int, int> nodeIndexMap = new Dictionary<int, int>();
       private string path01;
       private string path02;

        private IDictionary<int, FileSeekFemElem1D> secondarySeekers1D = new Dictionary<int, FileSeekFemElem1D>();
        private string path03;
        private IDictionary<int, FileSeekFemElem1D> elem1DSeekTable = new Dictionary<int, FileSeekFemElem1D>();
        private string path04;

        private IDictionary<int, FileSeekFemElem2D> forces2DSeekTable = new Dictionary<int, FileSeekFemElem2D>();
        private string path05;

        private IDictionary<int, FileSeekFemElem2D> criteriaSeekTable = new Dictionary<int, FileSeekFemElem2D>();
       private string path09;

        private IDictionary<int, FileSeekFemElem2D> foundationSeekTable = new Dictionary<int, FileSeekFemElem2D>();
        private string path10;

        private IDictionary<int, FileSeekFemElem2D> localDeformationSeekTable = new Dictionary<int, FileSeekFemElem2D>();
        private string path20;
        private string path22;

        private string path06;

       private IDictionary<int, int> stressIndex = new Dictionary<int, int>();
        private IDictionary<int, FileSeekFemElem2D> stress2DSeekTable = new Dictionary<int, FileSeekFemElem2D>();

       private string path15;
       private string path16;
       private string path55;
       #endregion

        #endregion

        /// <summary>
        /// Reads and writes loadedVersion directly with no check, so any int, including zero or a
        /// negative value, is stored as given.
        /// </summary>
        public int NumLC
        {
            get
            {
                return loadedVersion;
            }
            set
            {
                loadedVersion = value;
            }
        }
        /// <summary>
        /// The setter is public, so this flag can change without any file being opened or closed.
        /// </summary>
        public bool IsOpen
        {
            get { return openFlag; }
            set { openFlag = value;}
        }
        /// <summary>
        /// Returns the stored list reference itself, so a caller that edits it changes this
        /// instance's list; it is null until the field is assigned.
        /// </summary>
        public IList<LoadCaseCoeff> GetLoadCaseListId()
        {
            return loadCaseCoefficients;
        }

        private long calcKey;
        private int loadedVersion;
        private bool openFlag;
        private int currentLoadCase;
        private IList<LoadCaseCoeff> loadCaseCoefficients;
        /// <summary>
        /// A MemoryMappedFile is disposable, and the class implements IDisposable alongside the
        /// isDisposed flag.
        /// </summary>
        System.IO.MemoryMappedFiles.MemoryMappedFile forces2DMappedFile;

        /// <summary>
        /// Unlike the other seek tables, this one is a public field, so outside code can replace or
        /// edit it directly.
        /// </summary>
        public IDictionary<int, FileSeekFemElem2D> fileSeeker15 = new Dictionary<int, FileSeekFemElem2D>();
        float[] forces2DValues;

        #region files names
        /// <summary>
        /// Setting a name only stores the string: no existence check is made and no file is opened,
        /// so a path can be set before or after any handle exists.
        /// </summary>
        public string FileName01 {  set { this.path01 = value; } get { return this.path01; } }
        public string FileName02 {  set { this.path02 = value; } get { return this.path02; } }
        public string FileName03 {  set { this.path03 = value; } get { return this.path03; } }
        public string FileName04 { set { this.path04 = value; } get { return this.path04; } }
        public string FileName05 { set { this.path05 = value; } get { return this.path05; } }
        public string FileName55 { set { this.path55 = value; } get { return this.path55; } }
        public string FileName06 {  set { this.path06 = value; } get { return this.path06; } }
        public string FileName09 {  set { this.path09 = value; } get { return this.path09; } }
        public string FileName20 {  set { this.path20 = value; } get { return this.path20; } }
        public string FileName15 {  set { this.path15 = value; } get { return this.path15; } }
        public string FileName22 {  set { this.path22 = value; } get { return this.path22; } }
        public string FileName10 {  set { this.path10 = value; } get { return this.path10; } }
        public string FileName16 {  set { this.path16 = value; } get { return this.path16; } }
        #endregion
        #region normatives seeking
        /// <summary>
        /// Contact stress entries use the same int-keyed FileSeekFemElem2D table shape as the other
        /// 2D seek tables.
        /// </summary>
        private IDictionary<int, FileSeekFemElem2D> contactStressSeekTable = new Dictionary<int, FileSeekFemElem2D>();
        #endregion
        #region stages
        /// <summary>
        /// Stage entries are keyed by int like the element seek tables but store FileSeekStagesEcc
        /// values.
        /// </summary>
        IDictionary<int, FileSeekStagesEcc> stages = new Dictionary<int, FileSeekStagesEcc>();
        #endregion
        /// <summary>
        /// Forwards typeCalc, the extension-less base name, the settings and the model to
        /// Singletons.ResultFileAppender.Open, passing this instance as the first argument and
        /// source as the last. The analysis type is fixed to LinearStatic whatever typeCalc holds,
        /// and a null and true are passed in the two slots before source.
        /// </summary>
        public void Open4AttachResults(long typeCalc, string nameFileBezExt, IResultsSettings ResultSettings,
            IStructuralModel structuralModel
            , SolverK2Files source
            )
        {
            Singletons.ResultFileAppender.Open(this, typeCalc,
                AnalysisModel.SolverAnalysisType.LinearStatic,
                nameFileBezExt, ResultSettings, structuralModel, null, true, source);
        }
    }
}
