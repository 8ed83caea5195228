/*
 * Selects code-specific protocol chapters. The abstract base declares one chapter for code data
 * and one for prestressing steel materials, and the EC2 subclass supplies both. Code data is shown
 * through a project data view model built from the input parameters. Materials are filtered to
 * prestressing steel and listed in a single table.
 */
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.StructModel.Libraries.Material.Html;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GALVENO.UI.Services.Prestress
{
	public abstract class ProtocolBuilderOperations
	{
		internal abstract UI.Common.HtmlProtocolChapter GetCodeDataChapter(ProtocolBuilderTD.InputParam inputParameters);

		internal abstract UI.Common.HtmlProtocolChapter GetPrestressReinforcementMatChapter(IList<IMaterial> materials);

		protected ProtocolBuilderOperations() { }
	}


	public class ProtocolBuilderOperationsEc2 : ProtocolBuilderOperations
	{
		public ProtocolBuilderOperationsEc2() {}

		internal override UI.Common.HtmlProtocolChapter GetCodeDataChapter(ProtocolBuilderTD.InputParam inputParameters)
		{
			return new HtmlTableCodeENData()
			{
				DataContext = new ConcServicePresentation.Presenters.ProjectDataPresentation.ProjectDataViewModel(
					inputParameters.ProjectConcreteCalcData, inputParameters.Project.ProjectData, inputParameters.Project.ContainerStorage, null, null)
			};
		}

		internal override UI.Common.HtmlProtocolChapter GetPrestressReinforcementMatChapter(IList<IMaterial> materials)
		{
			// Returns null, meaning no chapter, when the list is null or holds no prestressing
			// steel.
			if (materials == null || materials.Count(m => m is IMatPrestressSteel) < 1)
				return null;

			// The culture is read once so that every row and the column definitions format with
			// the same culture.
			System.Globalization.CultureInfo protocolCi = Thread.CurrentThread.CurrentUICulture;

			List<MaterialENPrestressSteelTableVM> viewModelList = new List<MaterialENPrestressSteelTableVM>();
			foreach (var material in materials.Where(m => m is IMatPrestressSteel))
			{
				viewModelList.Add(new MaterialENPrestressSteelTableVM(material as IMatPrestressSteel, protocolCi));
			}

			UI.Common.HtmlProtocolChapter tableChapter = new UI.Common.HtmlProtocolChapter();
			tableChapter.AddTable(new UI.Common.HtmlProtocol.SimpleTable(viewModelList, MaterialENTableColDef.GetMaterialPrestressSteelENColDef(protocolCi)));
			return tableChapter;
		}
	}
}
