using System.Linq;
using AxisVM;
using SyneLin.OpenModel.CrossSection;
using Xunit;

namespace Tests
{
	public class HostsCTests
	{
		private unsafe delegate CrossSectionParameter ConvertCss(IAxisVMCrossSection* avmCss);

		// The AxisVM link turns a rectangular section that the host hands over into an IOM
		// rectangle: AxisVM's Size1 is the height and Size2 the width, and a rotation of more
		// than 0.01 is kept.
		[Fact]
		public unsafe void AxisVMRectangleBecomesIomRectangle()
		{
			object factory = System.Activator.CreateInstance(typeof(IAxisVMCrossSection).Assembly.GetType("AxisVMToIOMLib.CrossSectionParameterFactory"), true);
			var convert = (ConvertCss)System.Delegate.CreateDelegate(typeof(ConvertCss), factory, "ConvertRectangularCss");
			// size1, size2, thickness1-3, spacing, rotation as the host lays them out
			double* hostCss = stackalloc double[] { 0.5, 0.2, 0, 0, 0, 0, 0.3 };

			CrossSectionParameter css = convert((IAxisVMCrossSection*)hostCss);

			Assert.Equal(CrossSectionType.Rect, css.CrossSectionType);
			Assert.Equal(0.3, css.CrossSectionRotation);
			Assert.Equal(new[] { "B=0.2", "H=0.5" }, css.Parameters.Cast<ParameterDouble>().Select(p => p.Name + "=" + p.Value).ToArray());
		}
	}
}
