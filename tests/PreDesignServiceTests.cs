using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using CI.ProjectData;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	public class PreDesignServiceTests
	{
		// The service reads the pre-design settings, asks the selector for the operation's instance
		// and a strategy, and hands the strategy the model, code, category and that instance.
		[Fact]
		public void StrategyDesignsFromTheModelCodeCategoryAndPickedInstance()
		{
			var settings = new PDSettings { ResistancePercentage = 80 };
			var strategy = new RecordingStrategy();
			var selector = new Selector { Strategy = strategy };
			var model = new ConnectionModel();

			var service = new PreDesignService(new AppSettings { Settings = settings }, selector);
			var result = service.DoPreDesign(7, model, CodeType.ECEN, Category.EndPlateRigid, PreDesignType.Predesign);

			Assert.Same(strategy.Result, result);
			Assert.Same(settings, selector.SettingsAsked);
			Assert.Equal("operation 7", selector.DataAsked);
			Assert.Equal(PreDesignType.Predesign, strategy.Type);
			Assert.Same(model, strategy.Input.ConnectionModel);
			Assert.Equal(CodeType.ECEN, strategy.Input.CodeType);
			Assert.Equal(Category.EndPlateRigid, strategy.Input.PDCustomParams.Category);
			Assert.Equal("operation 7", strategy.Input.Parameter);
		}

		[Fact]
		public void NoMatchingStrategyGivesNoDesign()
		{
			var service = new PreDesignService(new AppSettings { Settings = new PDSettings() }, new Selector());
			Assert.Null(service.DoPreDesign(1, new ConnectionModel(), CodeType.ECEN, Category.GussetPlate, PreDesignType.Initdesign));
		}

		class AppSettings : IAppSettings
		{
			public ISettings Settings;
			public bool ConcreteSetup => false;
			public CodeType DesignCode => CodeType.ECEN;
			public ISettings GetSettings(SettingsType settingsType) => settingsType == SettingsType.PreDesign ? Settings : null;
			public void SetSettings(ISettings settings) => Settings = settings;
		}

		class Selector : IPDSelection
		{
			public IPDStrategy Strategy;
			public IPDSettings SettingsAsked;
			public object DataAsked;
			public IPDStrategy GetStrategy(IPDSettings pDSettings, object dataForPreDesign)
			{
				SettingsAsked = pDSettings;
				DataAsked = dataForPreDesign;
				return Strategy;
			}
			public object GetInstanceForPreDesign(IConnectionModel connectionModel, int operationId) => "operation " + operationId;
		}

		class RecordingStrategy : PDStrategyBase
		{
			public IPDInput Input;
			public PreDesignType Type;
			public readonly IPDDesignData Result = new PDDesignData();
			public override IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType)
			{
				Input = pDInput;
				Type = preDesignType;
				return Result;
			}
		}
	}
}
