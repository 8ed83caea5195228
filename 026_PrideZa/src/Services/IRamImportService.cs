/*
 * Contract for reading a database file at a path into a ModelBIM for a project.
 */
namespace PrideZa.Services
{
	using SyneLin;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Message;
	using PrideZa.Plugin;

	public interface IRamImportService
	{
		ModelBIM ImportDatabase(IIdeaProject project, string filePath);
	}
}
