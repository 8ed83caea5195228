using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using Xunit;

namespace Tests
{
	public class LibCmdTests
	{
		private class Context : IConnectionEditorContext
		{
			public ConnectionDataContract DataWs => null;
			public IConnectionModel ConnectionModel => null;
			public PreferredRounding Rounding => PreferredRounding.SI;
		}

		// A library command's plate block keeps the plate's thickness (as a plate of so many mm)
		// and its material path: a 12 mm plate of material #3 comes back from the library data
		// as it went in, and a material id below 1 comes back as no material.
		[Fact]
		public void PlateBlockKeepsThicknessAndMaterialBetweenCommandAndLibraryData()
		{
			var context = new Context();
			var plate = new PlateDataSubLib(0.01);
			LibItemDefine define = LibItemDefine.Empty;
			plate.AddMyDefine(define, context, null);
			LibItemData libData = define.InitData.Clone();

			plate.FromCM(libData, new PlateDataBase { Thickness = 0.012, PlateMaterialName = "#3" }, context);
			var back = new PlateDataBase();
			plate.ToCM(back, libData, context);
			Assert.Equal(0.012, back.Thickness, 6);
			Assert.Equal("#3", back.PlateMaterialName);

			plate.FromCM(libData, new PlateDataBase { Thickness = 0.02, PlateMaterialName = "S 235" }, context);
			plate.ToCM(back, libData, context);
			Assert.Equal(0.02, back.Thickness, 6);
			Assert.Null(back.PlateMaterialName);
		}

		// The connection's tools (AddConnection) find an operation's material among its records by
		// their kind: the plate block's material is an object record of its type.
		[Fact]
		public void PlateBlockMaterialIsAnObjectRecordAsTheConnectionToolsFindIt()
		{
			LibItemDefine define = LibItemDefine.Empty;
			new PlateDataSubLib(0.01).AddMyDefine(define, new Context(), null);

			Assert.Contains(define.InitData.Data.Values, r => r.TypeValue == TypeValue.XmlObject && r.Type == nameof(MatOpCmdProp));
		}
	}
}
