/*
 * Supplies the SIA-specific chapters of the tendon designer protocol by overriding two
 * ProtocolBuilderOperations hooks: the code data chapter and the prestressing steel material
 * chapter.
 */
using CI.Common.UnitConverters;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Index;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Converters;
using GALVENO.UI.Loading;
using GALVENO.UI.Loading.Presenters;
using GALVENO.UI.StructModel.Libraries.Material.Html;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using HtmlProtocol = GALVENO.UI.Common.HtmlProtocol;

namespace GALVENO.UI.Services.Prestress
{
	public class ProtocolBuilderOperationsSIA : ProtocolBuilderOperations
	{
		public ProtocolBuilderOperationsSIA() : base()
		{
		}

		/// <summary>
		/// Wraps the project's concrete calculation data, project data and container storage in a
		/// ProjectDataViewModel for the EN code data table; the last two constructor arguments are
		/// passed as null.
		/// </summary>
		internal override HtmlProtocolChapter GetCodeDataChapter(ProtocolBuilderTD.InputParam inputParameters)
		{
			return new HtmlTableCodeENData
			{
				DataContext = new ProjectDataViewModel(inputParameters.ProjectConcreteCalcData, inputParameters.Project.ProjectData, inputParameters.Project.ContainerStorage, null, null)
			};
		}

		internal override HtmlProtocolChapter GetPrestressReinforcementMatChapter(IList<IMaterial> materials)
		{
			// A null list, or one with no prestressing steel, gives no chapter at all; other
			// material kinds are ignored throughout.
			if (materials == null || materials.Where(m => m is IMatPrestressSteel).Count() < 1)
			{
				return null;
			}
			// Materials
			CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			// Each steel row view model and the column definitions receive the same current UI
			// culture.
			List<MaterialSIAPrestressSteelTableVM> matNames = new List<MaterialSIAPrestressSteelTableVM>();
			foreach (IMaterial m in materials.Where(m => m is IMatPrestressSteel))
			{
				matNames.Add(new MaterialSIAPrestressSteelTableVM(m as IMatPrestressSteel, culture));
			}

			HtmlProtocolChapter materialChapter = new HtmlProtocolChapter();
			materialChapter.AddTable(
				new HtmlProtocol.SimpleTable(matNames, MaterialSIATableColDef.GetMaterialPrestressSteelSIAColDef(culture)));

			return materialChapter;
		}
	}
}
