using Dtos = SyneLin.OpenModel;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel;
using CI.DataModel;
using PrideZa.Store.States;
using PrideZa.Store.SyneLinApiModel.BIM;
using PrideZa.Store.SyneLinApiModel;
using SyneLin;
using System.IO;

namespace PrideZa.Store.Services
{
	/// <summary>
	/// Imports BIM data from the host application, a file or a stream, and synchronises selected
	/// items.
	/// </summary>
	public interface IBimService
	{
		BimImportResult Import(IIdeaProject project, SelectedItemType type, bool bulkSelection);

		/// <summary>
		/// Imports from file.
		/// </summary>
		/// <param name="project">The IIDEA project.</param>
		/// <param name="filePath">The file path.</param>
		/// <param name="type">The IOM, SAF or RAM.</param>
		/// <returns></returns>
		BimImportResult ImportFromFile(IIdeaProject project, string filePath, ImportType type);

		/// <summary>
		/// Imports from stream.
		/// </summary>
		/// <param name="project">The IIDEA project.</param>
		/// <param name="stream">The stream.</param>
		/// <param name="type">The IOM, SAF or RAM.</param>
		/// <returns></returns>
		BimImportResult ImportFromStream(IIdeaProject project, Stream stream, ImportType type);

		/// <summary>
		/// Tells apart CAD and FEA sources, which match the origin kinds a project can be created
		/// with.
		/// </summary>
		bool IsCad();

		bool IsFEA();

		void Select(SelectedItem item, IContainerStorage storage);

		/// <summary>
		/// Re-imports only the given selected items, not the whole model.
		/// </summary>
		BimImportResult Synchronize(IIdeaProject project, IEnumerable<SelectedItem> items);
	}
}
