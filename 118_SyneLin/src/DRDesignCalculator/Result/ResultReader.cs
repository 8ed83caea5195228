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
		/// <summary>
		/// The stem of the result files in the results folder; a file's kind is its extension.
		/// </summary>
		private const string ResultsFileStem = "results";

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

		/// <summary>
		/// The stem of the result files of the analysis model.
		/// </summary>
		protected static string CalcDataStorageFile(IAnalysisModel analysisModel)
		{
			return Path.Combine(analysisModel.ResultsPath ?? string.Empty, ResultsFileStem);
		}

		/// <summary>
		/// The file of one result kind (the solver's section number), as the solver names it: the
		/// stem and ".rNN".
		/// </summary>
		protected static string CreateDataStorerFileName(string storageFile, int section)
		{
			return storageFile + ".r" + section.ToString("00", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The block (values) file of a result kind in the results folder.
		/// </summary>
		protected static string ConstructBlockFilePath(string resultsPath, int storageType)
		{
			return CreateDataStorerFileName(Path.Combine(resultsPath ?? string.Empty, ResultsFileStem), storageType);
		}

		/// <summary>
		/// The index file (item id and position in the block file) of a result kind in the results folder.
		/// </summary>
		protected static string ConstructTypeLinkedFilePath(string resultsPath, int storageType)
		{
			return Path.Combine(resultsPath ?? string.Empty, ResultsFileStem) + ".i" + storageType.ToString("00", CultureInfo.InvariantCulture);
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
