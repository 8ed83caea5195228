using System;
using System.Globalization;
using System.IO;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The base of the result file readers: the number of load increments stored for each item,
	/// the names of the solver's result files in the analysis model's folder, and the closing of
	/// the files a reader holds open.
	/// </summary>
	public abstract class ResultReader : IDisposable
	{
		private readonly int numberIncrement;
		private bool disposed;

		protected ResultReader(int numberIncrement)
		{
			this.numberIncrement = numberIncrement;
		}

		/// <summary>
		/// The number of results (load increments) stored one after another for each item.
		/// </summary>
		public int NumberIncrement
		{
			get { return numberIncrement; }
		}

		protected int NumIncrement
		{
			get { return NumberIncrement; }
		}

		protected int ValuesCount
		{
			get { return NumberIncrement; }
		}

		protected int GetNumIncrements()
		{
			return NumberIncrement;
		}

		protected int NumberOfIncrements
		{
			get { return NumberIncrement; }
		}

		/// <summary>
		/// The load cases (increments) stored for each item, as the 1D element reader names
		/// <see cref="NumberIncrement"/>.
		/// </summary>
		protected int NumberOfLoads
		{
			get { return NumberIncrement; }
		}

		/// <summary>
		/// The folder of the analysis model's result files.
		/// </summary>
		protected static string CalcDataStorageFile(IAnalysisModel analysisModel)
		{
			return analysisModel.ResultsPath ?? string.Empty;
		}

		/// <summary>
		/// The values file of one result kind (the solver's section number) in the results folder,
		/// named as <see cref="DataReader"/> names its values files ("val." and the kind); a node
		/// reader finds its index at the file's start.
		/// </summary>
		protected static string CreateDataStorerFileName(string storageFolder, int section)
		{
			return Path.Combine(storageFolder ?? string.Empty, "val." + section.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The block (values) file of a result kind in the results folder.
		/// </summary>
		protected static string ConstructBlockFilePath(string resultsPath, int storageType)
		{
			return CreateDataStorerFileName(resultsPath, storageType);
		}

		/// <summary>
		/// The index file (item id and position in the block file) of a result kind in the results
		/// folder, named as <see cref="DataReader"/> names its index files ("index." and the kind).
		/// </summary>
		protected static string ConstructTypeLinkedFilePath(string resultsPath, int storageType)
		{
			return Path.Combine(resultsPath ?? string.Empty, "index." + storageType.ToString(CultureInfo.InvariantCulture));
		}

		// The names the 1D element reader and the whole-element reader give the same paths: the
		// index of a storage type and its block of values in the model's results folder.
		protected static string GetPositionsFilePath(IAnalysisModel analysisModel, int storageType)
		{
			return ConstructTypeLinkedFilePath(CalcDataStorageFile(analysisModel), storageType);
		}

		protected static string GetResultsFilePath(IAnalysisModel analysisModel, int storageType)
		{
			return ConstructBlockFilePath(CalcDataStorageFile(analysisModel), storageType);
		}

		protected static string GetFileIndex(IAnalysisModel analysisModel)
		{
			return CalcDataStorageFile(analysisModel);
		}

		protected static string GetIndexFile(ResultReader reader, string resultsPath, int storageType)
		{
			return ConstructTypeLinkedFilePath(resultsPath, storageType);
		}

		protected static string GetResultsFile(ResultReader reader, string resultsPath, int storageType)
		{
			return ConstructBlockFilePath(resultsPath, storageType);
		}

		/// <summary>
		/// The values file of a result kind (the count the solver names the file by) in the folder
		/// of the model's element results.
		/// </summary>
		protected static string GetFileName(string elementCatalog, int valuesCount)
		{
			return CreateDataStorerFileName(elementCatalog, valuesCount);
		}

		/// <summary>
		/// Opens an index file for reading.
		/// </summary>
		protected static bool Open(GALVENO.Results.Int64BlockReader reader, string fileName)
		{
			return reader.Open(fileName);
		}

		/// <summary>
		/// Opens a values file, for writing or for reading.
		/// </summary>
		protected static bool Open(GALVENO.Results.FloatBlockFile file, string fileName, bool write)
		{
			return file.Open(fileName, write);
		}

		/// <summary>
		/// Closes the reader's files.
		/// </summary>
		public void Close()
		{
			Closing();
		}

		public void Dispose()
		{
			if (disposed)
			{
				return;
			}

			disposed = true;
			Disposing();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the reader's files.
		/// </summary>
		protected abstract void Disposing();

		/// <summary>
		/// Closes the reader's files.
		/// </summary>
		protected abstract void Closing();
	}
}
