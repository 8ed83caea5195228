using CI.ApplicationSettings.PreDesign;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	// The end plate operation of the connection editor over a project and the connection model of a
	// column and a beam ending at it, made here. The library commands themselves (EndPlateLibCmd, made
	// by LibCommandFactory) derive from WsLibItem, whose WPF member Mono can't load, so their
	// clean-up runs here through the blocks and rules it is made of, as the command joins them.
	public class ConnectionLibraryCommandsTests
	{
		private const int EndPlateOperation = 3;

		private readonly ConnectionModel model = new ConnectionModel(1);

		private readonly ConnectionDataContract project = ConnectionDataContract.Default;

		private readonly PDSettings settings = new PDSettings { PreferredRounding = PreferredRounding.SI, PrecisionRoundingWeld = 0.001, PrecisionRoundingPltThickness = 0.002 };

		private readonly ConnectedBeam beam;

		private readonly IPlate endPlate;

		private readonly IWeld webWeld;

		private readonly IWeld flangeWeld;

		public ConnectionLibraryCommandsTests()
		{
			var steel = new MatSteelECEN { Id = 1, Name = "S 355", fy = 355e6 };
			model.AddBeamSegment(1, Member(1, new Point3D(0, 0, -1), new Point3D(0, 0, 1), steel));
			beam = Member(2, new Point3D(-1, 0, 0), new Point3D(0, 0, 0), steel);
			model.AddBeamSegment(2, beam);
			project.Beams.Add(1, new BeamData { Id = 1, Name = "C" });
			project.Beams.Add(2, new BeamData { Id = 2, Name = "B" });

			// The end plate and welds that the operation made in the model, and a weld of another
			// operation on the same plate.
			endPlate = model.Factory.Repository.CreatePlate(100);
			endPlate.PartType = ConnectionPartType.EndPlateConnectionPlate;
			endPlate.OperationId = EndPlateOperation;
			endPlate.Thickness = 0.0155;
			endPlate.Material = steel;
			webWeld = Weld(101, EndPlateOperation, beam.Plates[1], 0.0032);
			flangeWeld = Weld(102, EndPlateOperation, beam.Plates[2], 0.0051);
			Weld(103, EndPlateOperation + 1, beam.Plates[2], 0.01);
		}

		private SelfConnectionEditorContextProvider Context => new SelfConnectionEditorContextProvider(project, model, PreferredRounding.SI);

		// The clean-up takes the welds that the operation made on its plate and rounds their sizes up
		// to the weld precision; a code that sizes welds by their diagonal rounds the diagonal.
		[Fact]
		public void EndPlateWeldsOfTheOperationAreRoundedUpByTheCode()
		{
			var welds = model.GetWeldsForOperationAndMember(EndPlateOperation, endPlate, true).Item1;
			Assert.Equal(new[] { webWeld, flangeWeld }, welds);

			(double web, double flange) = InitializeOperationTools.CalculateCleanUpWeldSize(Context, settings, new[] { webWeld }, new[] { flangeWeld });
			Assert.Equal(0.004, web, 6);
			Assert.Equal(0.006, flange, 6);

			project.HeaderData.DesignCode = CodeType.EN_1993_1_8_EN_2005;
			(web, _) = InitializeOperationTools.CalculateCleanUpWeldSize(Context, settings, new[] { webWeld });
			Assert.Equal(0.005 / System.Math.Sqrt(2), web, 6);
		}

		// A tube is welded from outside only: the weld type that the clean-up takes for a hollow
		// member is a single fillet, for a rolled I the double fillet stays.
		[Fact]
		public void WeldOnHollowMemberBecomesSingleFillet()
		{
			IWeld clone = webWeld.Clone();
			clone.SetWeldPosition(beam);
			Assert.Equal(WeldTypeCode.DoubleFillet, clone.WeldType);

			beam.CrossSection = new CrossSection { CrossSectionType = CrossSectionType.RolledCHS };
			Assert.True(beam.IsHollowSection());
			clone.SetWeldPosition(beam);
			Assert.Equal(WeldTypeCode.Fillet, clone.WeldType);
			Assert.Equal(WeldTypeCode.DoubleFillet, webWeld.WeldType);
		}

		// What the clean-up writes into the end plate's data (its plate thickness and member weld)
		// reaches the end plate's command data through the end plate's blocks, with the weaker
		// plate's steel as the weld's material where the code has no electrode of its own.
		[Fact]
		public void EndPlateBlocksCarryTheCleanedUpPlateAndWeldToTheCommandData()
		{
			var context = Context;
			var plateBlock = new EndPlateDataSubLib(0.01, UniqueType.EndPlate);
			var weldBlock = new WeldSubLibCmd2();
			LibItemDefine define = LibItemDefine.Empty;
			plateBlock.AddMyDefine(define, string.Empty, context, null);
			weldBlock.AddMyDefine(define, WeldTypeCode.DoubleFillet, string.Empty, WeldTypeCode.Fillet, string.Empty, string.Empty, string.Empty, true, context);
			LibItemData libData = define.InitData.Clone();

			libData.WritePlateThickness(0.016, 151);
			libData.WriteWeld(WeldDataCmdProp.WeldTypeCode.DoubleFillet, 0.004, endPlate, beam.Plates[1], project, 105);

			var data = new EndPlateData { MemberWeld = new WeldData(), PlateWeld = new WeldData() };
			plateBlock.ToCM(data, libData, context);
			weldBlock.ToCM(data.MemberWeld, data.PlateWeld, libData, context);
			Assert.Equal(0.016, data.Thickness, 6);
			Assert.Equal(WeldTypeCode.DoubleFillet, data.MemberWeld.WeldType);
			Assert.Equal(0.004, data.MemberWeld.Size, 6);
			Assert.Equal("S 355", data.MemberWeld.WeldMaterialName);
		}

		private IWeld Weld(int id, int operationId, IPlate memberPlate, double size)
		{
			var weld = new Weld(endPlate, memberPlate) { Id = id, OperationId = operationId, WeldType = WeldTypeCode.DoubleFillet, Size = size };
			model.AddPart(id, weld);
			return weld;
		}

		// A member along its reference line, met by the joint at the origin, with its web and top flange.
		private static ConnectedBeam Member(int id, Point3D start, Point3D end, MatSteelECEN steel)
		{
			var member = new ConnectedBeam(new CompoundPartFactory())
			{
				Id = id,
				OperationId = id,
				Name = "M" + id,
				Material = steel,
				ConnectionPoint = new Point3D(0, 0, 0),
				ReferenceLine = new PolyLine3D(new[] { new LineSegment3D(start, end) }),
			};
			foreach (ConnectionPartType part in new[] { ConnectionPartType.Web, ConnectionPartType.FlangeTop })
			{
				IPlate plate = member.Factory.CreatePlate(member);
				plate.PartType = part;
				plate.Material = steel;
				plate.Thickness = 0.01;
			}

			return member;
		}
	}
}
