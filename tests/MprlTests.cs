using PrideZa.SettingsStore.SettingsFactory;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	public class MprlTests
	{
		// The project's design code picks the settings factory that names the templates' code;
		// a code without its own factory falls back to the Eurocode one.
		[Fact]
		public void DesignCodePicksItsSettingsFactory()
		{
			Assert.Equal("AISC", new SettingsFactoryCreator(CodeType.AISC).CreateSettingsFactory().GetDesignCodeName());
			Assert.Equal("EN", new SettingsFactoryCreator(CodeType.EC).CreateSettingsFactory().GetDesignCodeName());
		}
	}
}
