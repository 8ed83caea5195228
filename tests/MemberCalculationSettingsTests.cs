using System.Linq;
using PrideZa.Structure.Presentation.CalculationSettings;
using PrideZa.Structure.Services.CalculationSettings;
using Xunit;

namespace Tests
{
	public class MemberCalculationSettingsTests
	{
		// The settings table's friction row of a new CISC project shows the slip coefficient Ks of a
		// Class A surface (0.30, as the other codes' 0.3 or 0.35), not 0, which left preloaded bolts
		// no slip resistance.
		[Fact]
		public void CiscDefaultFrictionRowHoldsTheSlipCoefficient()
		{
			var settings = new CalculationSettings { Code = CodeSettingsBase.CreateDefault(GALVENO.CountryCode.ID_CISC), Mesh = MeshSettings.Default };
			var row = CalculationSettingsDataBuilder.CreateData(settings).Single(r => r.PropertyName == "FrictionCoefficientPbolt");
			Assert.Equal(0.30, (double)row.Source.GetType().GetProperty(row.PropertyName).GetValue(row.Source), 6);
		}
	}
}
