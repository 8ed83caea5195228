using CI.ApplicationSettings.PreDesign;
using CI.Geometry2D;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.Common;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.MPRL;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System.Linq;
using System.Windows;
using Unity;
using Xunit;

namespace Tests
{
	// An end plate applied as the connection app applies an operation: the library command that
	// LibCommandFactory makes turns its data into the command data, and the command that the
	// connection registration puts under the same id makes the plate and welds on the connection
	// model of a column and a beam ending at it, made here, through the script engine that
	// evaluates the data's member paths.
	public class ConnectionEndPlateTests
	{
		private const int Operation = 3;

		private readonly UnityContainer container = new UnityContainer();

		private readonly ConnectionModel model = new ConnectionModel(1);

		private readonly ConnectionDataContract project = ConnectionDataContract.Default;

		private readonly ConnectionCommandFactory commands;

		private readonly ConnEditorScriptContext scriptContext;

		public ConnectionEndPlateTests()
		{
			var steel = new MatSteelECEN { Id = 1, Name = "S 355", fy = 355e6 };
			model.AddBeamSegment(1, Member(1, new Point3D(0, 0, -1), new Point3D(0, 0, 1), steel));
			model.AddBeamSegment(2, Member(2, new Point3D(-1, 0, 0), new Point3D(0, 0, 0), steel));
			project.Beams.Add(1, new BeamData { Id = 1, Name = "C" });
			project.Beams.Add(2, new BeamData { Id = 2, Name = "B" });
			project.CodeSetup.Add(1, new WsLibData { LibData = new LibItemData() });
			project.Materials.Add(1, new MaterialData { Id = 1, IdMprl = new MaterialMprlData { Name = "S 355", Type = MaterialType.Steel, CountryCode = CodeType.ECEN } });

			container.RegisterInstance<IMprlManager>(new SyneLin.MprlManager.MprlManager());
			ConnectionRegistration.RegisterAll(container);
			commands = new ConnectionCommandFactory(container);
			var persistence = new ConnItemPersitence(new Owner(container), project);
			persistence.SetWsData(project);
			scriptContext = new ConnEditorScriptContext(persistence, null);
		}

		// The end plate of the beam ending at the column, as its library command's ToCM gives it: the
		// default data that the command factory holds under the library command's Guid, its members
		// as paths, a 12 mm plate 50 mm beyond the 0.2 x 0.4 m beam above and below, and 4 mm double
		// fillets. The plate stands across the beam's end, 0.2 x 0.5 m, its face at the column's
		// axis, and is welded to the beam's web and both flanges. (EndPlateLibCmd itself derives
		// from WsLibItem, whose WPF member Mono can't load.)
		[Fact]
		public void EndPlateIsMadeAcrossTheBeamEndAndWeldedToItsPlates()
		{
			var data = (EndPlateData)commands.CreateCommandData(typeof(EndPlateLibCmd).GUID);
			data.OperationId = Operation;
			data.Member1 = LibCmdTools.GetBeamPathOrNull(2, null);
			data.RelatedMember = LibCmdTools.GetBeamPathOrNull(1, null);
			data.Thickness = 0.012;
			data.PlateMaterialName = "#1";
			data.OffsetTop = data.OffsetBottom = 0.05;
			data.MemberWeld = data.MemberFlangesWeld = new WeldData { WeldType = WeldTypeCode.DoubleFillet, Size = 0.004, Material = "#1" };

			Apply(data);

			IPlate plate = model.AllPlates.Values.Single(p => p.OperationId == Operation);
			Assert.Equal((ConnectionPartType.EndPlateConnectionPlate, 0.012, "S 355"), (plate.PartType, plate.Thickness, plate.Material.Name));
			BoundingBox3D box = plate.GetBoundingBox();
			Assert.Equal((-0.006, -0.006, -0.1, 0.1, -0.25, 0.25), (Round(box.MinX), Round(box.MaxX), Round(box.MinY), Round(box.MaxY), Round(box.MinZ), Round(box.MaxZ)));

			var (webWelds, flangeWelds) = model.GetWeldsForOperationAndMember(Operation, model.Beams[2]);
			Assert.Single(webWelds);
			Assert.Equal(2, flangeWelds.Count);
			Assert.All(webWelds.Concat(flangeWelds), w =>
			{
				Assert.Contains(plate, w.ConnectedParts);
				Assert.Equal((WeldTypeCode.DoubleFillet, 0.004), (w.WeldType, Round(w.Size)));
			});
		}

		// Data whose member path names no member of the model makes no plate: the command stops.
		[Fact]
		public void EndPlateOfAMemberNotInTheModelIsRefused()
		{
			var data = (EndPlateData)commands.CreateCommandData(ConnectionCmdTypes.EndPlateCommandGuid);
			data.OperationId = Operation;
			data.Member1 = "BeamByOperationId(9)";
			data.Thickness = 0.01;

			Assert.Throws<ConnectionCmdException>(() => Apply(data));
			Assert.DoesNotContain(model.AllPlates.Values, p => p.OperationId == Operation);
		}

		private void Apply(ConnectionCmdData data)
		{
			using (IConnectionScriptEngine engine = new ScriptEngineFactory().CreateScriptEngine(scriptContext, model))
			{
				scriptContext.BeginOperation(data.OperationId);
				object parameters = commands.CreateCommandParameter(engine, data);
				commands.CreateCommand(ConnectionCmdTypes.EndPlateCommandGuid).ExecuteCommand(scriptContext, parameters, model);
			}
		}

		private static double Round(double value) => System.Math.Round(value, 6);

		// A member along its reference line, met at the origin, its 0.2 x 0.4 m section with a web
		// and two flanges.
		private static ConnectedBeam Member(int id, Point3D start, Point3D end, MatSteelECEN steel)
		{
			var section = new CrossSection();
			var outline = new PolyLine2D(new Polygon2D(new[] { new Point(-0.1, -0.2), new Point(0.1, -0.2), new Point(0.1, 0.2), new Point(-0.1, 0.2) }));
			outline.Close();
			section.Components.Add(new CssComponent(new Region2D(outline), steel));
			var member = new ConnectedBeam(new CompoundPartFactory())
			{
				Id = id,
				OperationId = id,
				Name = "M" + id,
				Material = steel,
				CrossSection = section,
				ConnectionPoint = new Point3D(0, 0, 0),
				ReferenceLine = new PolyLine3D(new[] { new LineSegment3D(start, end) }),
			};
			foreach (ConnectionPartType part in new[] { ConnectionPartType.Web, ConnectionPartType.FlangeTop, ConnectionPartType.FlangeBottom })
			{
				IPlate plate = member.Factory.CreatePlate(member);
				plate.PartType = part;
				plate.Material = steel;
				plate.Thickness = 0.01;
			}

			return member;
		}

		private class Owner : IConnEditorItemOwner
		{
			public Owner(IUnityContainer container)
			{
				Container = container;
			}

			public IUnityContainer Container { get; }

			public IUnitsProvider UnitsProvider => null;

			public LibCommandFactory LibCmdFactory => null;

			public IConnectionIO InputOutputManager => null;

			public PaletteSettingData PaletteSettings => null;
		}
	}
}
