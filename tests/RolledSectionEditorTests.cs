using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.StorageManager;
using Xunit;

namespace Tests
{
	public class RolledSectionEditorTests
	{
		// The rolled section editor opens a section made from a library entry with the entry's name
		// and table (and the entry's name as the section's when it has none), and the library call its
		// apply makes, with the editor's hot-rolled filter and material, draws the entry's angle.
		// (AplyChanges names WPF's MessageBox, which Mono can't load, so it is not run here.)
		[Fact]
		public void RolledEditorReadsTheSectionsLibraryEntry()
		{
			var table = Guid.NewGuid();
			var library = new AngleLibrary { Table = table, Angle = new Angle { Name = "L100x50x10", B = 0.05, D = 0.1, t = 0.01 } };
			var material = new MatSteelECEN { Name = "S355", fy = 355e6, fu = 490e6, E = 210e9, Poisson = 0.3 };
			var section = new CssFactory(null, library).CreateCrossSection("L100x50x10", material, table);

			var editor = new NewEditRolledCssVM(library) { OriginalCss = section };
			Assert.Equal("L100x50x10", editor.CssElementMprlName);
			Assert.Equal(table, editor.CssElementMprlTable);
			Assert.Equal("L100x50x10", editor.CrossSectionName);

			var rebuilt = MprlToolsForCrossSection2.CreateCrossSection(editor.CssElementMprlName, editor.CssElementMprlTable, editor.Material, editor.Mprl, editor.CssFilter);
			Assert.Equal(CssType.Rolled, ((MprlFilter)library.Filter).CrossSectionTypeFilter);
			Assert.Equal(CrossSectionType.Angle, rebuilt.CrossSectionType);
			Assert.Same(material, rebuilt.Components.Items[0].Material);
			Assert.Equal(0.05 * 0.01 + 0.09 * 0.01, rebuilt.CssCharact.A, 9);
			Assert.Null(MprlToolsForCrossSection2.CreateCrossSection("IPE 200", table, material, library, editor.CssFilter));
		}

		private class Angle : IMprlCrossSection, ICssDimensionAngle
		{
			public string Name { get; set; }
			public Guid DatabaseTableUniqueId => Guid.Empty;
			public CssType CrossSectionType => CssType.Rolled;
			public object Dimension => this;
			public double B { get; set; }
			public double D { get; set; }
			public double t { get; set; }
			public double rw => 0.0;
			public double r2 => 0.0;
		}

		// A library holding one angle in one table.
		private class AngleLibrary : IMprlManager
		{
			public Guid Table;
			public Angle Angle;
			public IMprlFilter Filter;

			public StorageType TypeOfMprlStorage => StorageType.XML;

			public IMprlElementHeader GetMprlElementHeader(string name, Guid tableId, IMprlFilter filter) => null;

			public IMprlElement GetMprlElement(IMprlElementHeader header) => null;

			public IMprlElement GetMprlElement(string name, Guid tableId, IMprlFilter filter)
			{
				Filter = filter;
				return tableId == Table && name == Angle.Name ? Angle : null;
			}

			public IList<IMprlElementHeader> GetMprlElementsFromTable(Guid tableId) => new List<IMprlElementHeader>();
		}
	}
}
