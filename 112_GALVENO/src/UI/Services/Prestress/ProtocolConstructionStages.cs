/*
 * Supplies the construction stages section of the protocol. Generate passes the brief, standard
 * and detailed generators to GenerateBlockByType; the brief one returns null, and the detailed one
 * returns whatever the standard one does. The standard one creates a
 * HtmlProtocolConstructionStagesChapter only when the item is Present, the input is a
 * ProtocolBuilderTD.InputParam, DisableRcsCheck is false, and the project's container holds at
 * least one construction stage.
 */
using GALVENO.UI.Common;
using static GALVENO.UI.Common.ProtocolBuilder;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
	internal class ProtocolConstructionStages : ProtocolItem
	{
		public ProtocolConstructionStages() : base()
		{
		}

		public override HtmlProtocolChapter Generate(IInputParam inputParameters)
		{
			return GenerateBlockByType(inputParameters, GenerateBrief, GenerateStandard, GenerateDetailed);
		}

		private HtmlProtocolChapter GenerateBrief(IInputParam inputParameters)
		{
			return null;
		}

		private HtmlProtocolChapter GenerateStandard(IInputParam inputParameters)
		{
			if (Present && inputParameters is ProtocolBuilderTD.InputParam param)
			{
				if (!param.DisableRcsCheck)
				{
					// A null container or one without elements gives null, and then there is no
					// section. GetElements is called again below to build the list.
					CI.DataModel.IContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage> container = param.Project.StructuralModel.ContainerStorage.GetContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>();
					if (container != null && container.GetElements().Values.Any())
					{
						HtmlProtocolConstructionStagesChapter page = new HtmlProtocolConstructionStagesChapter() { ChapterId = "ExConstructionStages" };

						page.ChapterLevel = 1;
						page.AddChapterDestription(Properties.Resources.ConstructionStages, 1);
						// The DataContext is set last because the chapter builds its table in its
						// DataContextChanged handler. ToList supplies the IList that the handler
						// requires.
						page.DataContext = container.GetElements().Values.ToList<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>();

						return page;
					}
				}
			}

			return null;
		}

		private HtmlProtocolChapter GenerateDetailed(IInputParam inputParameters)
		{
			return GenerateStandard(inputParameters);
		}
	}
}
