using GALVENO.UI.StructModel.Libraries.Material.Html.EC2;
using SyneLin.DRDesign;
using System.Globalization;
using Xunit;

namespace Tests
{
    // The report's materials table: a structural steel diagram of the DR 2D model gives its row
    // (name, HTML-encoded, and modulus) through the report's steel view model.
    public class DrdSteelMaterialRowTests
    {
        [Fact]
        public void SteelDiagramGivesItsReportRow()
        {
            var steel = new DRMaterialSteel { Name = "S355 <plate>", E = 210e9 };
            var diagram = new MaterialDiagramSteel(CombinationType.ULS, steel, null);

            var row = new DRMaterialSteelEc2VM(diagram, CultureInfo.InvariantCulture);

            Assert.Equal("S355 &lt;plate&gt;", row.Name);
            Assert.Equal(210e9, row.E);
        }
    }
}
