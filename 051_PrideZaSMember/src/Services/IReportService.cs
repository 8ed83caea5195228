using System.Threading.Tasks;
using SyneLin.Common;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember.Services
{
	/// <summary>
	/// Writes the calculation report of the presented data into a folder (ReportService).
	/// </summary>
	public interface IReportService
	{
		ReportResult CreateReport(IPresentationData data, string outputDirectory, ICalculationProgress progress);

		Task<ReportResult> CreateReportAsync(IPresentationData data, string outputDirectory, ICalculationProgress progress);
	}
}
