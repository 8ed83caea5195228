using Newtonsoft.Json;
using PrideZa.ConDesignProposer.Common;
using Xunit;

namespace Tests
{
	public class ConDesignDataTests
	{
		// A design item's data travels as JSON to and from the design-set cloud; its manufacture,
		// declared as an interface, comes back as the concrete ConManufacture.
		[Fact]
		public void DesignDataReadBackFromJsonKeepsItsManufacture()
		{
			var data = new ConDesignData
			{
				Manufacture = new ConManufacture { ConnectionTemplate = "<template/>", ManufacturingType = ManufacturingTypes.Welded },
			};

			var back = JsonConvert.DeserializeObject<ConDesignData>(JsonConvert.SerializeObject(data));

			var manufacture = Assert.IsType<ConManufacture>(back.Manufacture);
			Assert.Equal("<template/>", manufacture.GetTemplate());
			Assert.Equal(ManufacturingTypes.Welded, manufacture.ManufacturingType);
		}
	}
}
