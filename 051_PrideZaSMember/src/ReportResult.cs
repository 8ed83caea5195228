/*
 * Holds the outcome of producing one report file: its path, plus either OK status or Failed status
 * with the exception that caused the failure.
 */
namespace PrideZa.SMember
{
	using System;

	public sealed class ReportResult
	{
		private readonly string filePath;

		private readonly Exception exception;

		private readonly ReportStatus status;

		/// <summary>
		/// Status is fixed by which constructor runs, so Exception stays null for OK results.
		/// </summary>
		public ReportResult(string filePath)
		{
			this.status = ReportStatus.OK;
			this.filePath = filePath;
		}

		public ReportResult(string filePath, Exception exception)
		{
			this.status = ReportStatus.Failed;
			this.filePath = filePath;
			this.exception = exception;
		}

		public string FilePath
		{
			get
			{
				return this.filePath;
			}
		}

		public Exception Exception
		{
			get
			{
				return this.exception;
			}
		}

		public ReportStatus Status
		{
			get 
			{ 
				return this.status; 
			}
		}
	}
}
