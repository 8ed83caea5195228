using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using Xunit;

namespace Tests
{
	public class CrossSectionEditorTests
	{
		// The editor takes the user's name and the first component's material from the section; a steel
		// material turns the material filter to steel. (AplyChanges names WPF's MessageBox, which Mono can't
		// load, so applying is not run here.)
		[Fact]
		public void EditorLoadsTheSectionAndFollowsTheMaterial()
		{
			var section = new CrossSection { Id = 4, Name = "Column A" };
			section.Components.Add(new CssComponent(Rectangle(0.3, 0.5), new MaterialConcrete()));
			section.Components.Add(new CssComponent(Rectangle(0.1, 0.1), new MaterialConcrete()));

			var editor = new NewEditCssVMBase((IMprlManager)null) { OriginalCss = section };
			Assert.Equal("Column A", editor.CrossSectionName);
			Assert.Same(section.Components.Items[0].Material, editor.Material);
			Assert.Equal(typeof(IMatConcrete), editor.MaterialType);

			var steel = new MatSteelECEN { fy = 355e6, fu = 490e6, E = 210e9, Poisson = 0.3 };
			editor.Material = steel;
			Assert.Equal(typeof(IMatSteel), editor.MaterialType);
		}

		// A section that still carries its default name shows no user name in the editor.
		[Fact]
		public void DefaultNameIsNoUserName()
		{
			var section = new CrossSection { Id = 7 };
			section.Name = section.DefaultName;
			section.Components.Add(new CssComponent(Rectangle(0.2, 0.2), new MaterialConcrete()));

			var editor = new NewEditCssVMBase((IMprlManager)null) { OriginalCss = section };
			Assert.Equal(string.Empty, editor.CrossSectionName);
		}

		private static Region2D Rectangle(double width, double height)
		{
			var polyline = new PolyLine2D(new Polygon2D(new[] { new Point(-width / 2, -height / 2), new Point(width / 2, -height / 2), new Point(width / 2, height / 2), new Point(-width / 2, height / 2) }));
			polyline.Close();
			return new Region2D(polyline);
		}
	}
}
