/*
 * Runs a pre-design for one operation. The strategy selector picks an instance from the connection
 * model and then a strategy from the pre-design settings, and that strategy designs from a bundled
 * input. The settings are read from the application settings at construction and again on each
 * Reset.
 */
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using CI.ProjectData;
using GALVENO.StructModel.Entities;
using ConModeler.Services;
using GALVENO.StructModel.Operations.CssOperations;
using GALVENO.StructModel.Operations.Plates;
using CI.Types.Basic;
using SyneLin.Connections.Model;
using SyneLin.Connections.Model.Operations;
using SyneLin.Connections.PDesign;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn.Service.PDesign
{
	public class PreDesignService : IPreDesignService
	{
		public IPDSettings PreDesignSettings { get; private set; }

        public IPDSelection StrategySelector { get; private set;}

        public PreDesignService(IAppSettings appSettings, IPDSelection strategySelector)
		{
            this.StrategySelector = strategySelector;

			// Reset must run here because DoPreDesign passes PreDesignSettings to the selector.
			Reset(appSettings);
		}

		public void Reset(IAppSettings appSettings)
		{
			// The direct cast throws if the returned settings object is not an IPDSettings.
			PreDesignSettings = (IPDSettings)appSettings.GetSettings(SettingsType.PreDesign);
		}

		public IPDDesignData DoPreDesign(int operationId, IConnectionModel connectionModel, CodeType codeType, Category category, PreDesignType preDesignType)
		{
            object parameter = StrategySelector.GetInstanceForPreDesign(connectionModel, operationId);
            IPDStrategy item = StrategySelector.GetStrategy(PreDesignSettings, parameter);

            // Category is the only custom parameter set; the code type and the picked instance
            // travel in the input itself.
            IPDCustomParams paramaters = new PDCustomParams() { Category = category };
            IPDInput items = new PDInput() { PDCustomParams = paramaters, ConnectionModel = connectionModel, CodeType = codeType, Parameter = parameter };

			// When no strategy matched, null is returned instead of a design.
			if (item == null)
			{
                return null;
			}

			return item.Design(items, preDesignType);
		}
	}
}
