using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using Xunit;

namespace Tests
{
	public class ConcreteShearClauseTests
	{
		// The shear summary's clause column names the EN 1992-1-1 clause of the governing method:
		// VRd,c 6.2.2(1), VRd and its transverse check both 6.2.2(2), and "Both" no single clause.
		[Fact]
		public void ShearMethodShowsItsClause()
		{
			var c = new ShearConvertor();
			Assert.Equal("6.2.2(1)", c.Convert(ShearMethod.VRdC, typeof(string), "method", null));
			Assert.Equal("6.2.2(2)", c.Convert(ShearMethod.VRdTrans, typeof(string), "method", null));
			Assert.Equal("6.2.5(1)", c.Convert(ShearMethod.VEdXZCant, typeof(string), "method", null));
			Assert.Equal("", c.Convert(ShearMethod.Both, typeof(string), "method", null));
		}
	}
}
