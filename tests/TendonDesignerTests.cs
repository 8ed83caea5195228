using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;
using Xunit;

namespace Tests
{
#pragma warning disable CS0612, CS0618 // the design beam model is marked obsolete in the part
	public class TendonDesignerTests : System.IDisposable
	{
		private readonly bool weakEvents = OSHelper.DisableWeakEventListening;

		// WPF's weak event manager does not run on Mono: the model's items listen directly, as in the
		// suite's calculation services (028's Initializer).
		public TendonDesignerTests()
		{
			OSHelper.DisableWeakEventListening = true;
		}

		public void Dispose()
		{
			OSHelper.DisableWeakEventListening = this.weakEvents;
		}

		private static IMember1D Member(ContainerStorage storage, string name, double from, double to)
		{
			var member = new Member1D { Name = name, Geometry = new PolyLine3D(new[] { new LineSegment3D(new Point3D(from, 0, 0), new Point3D(to, 0, 0)) }) };
			storage.GetContainer<IMember1D>().Add(member);
			return member;
		}

		// Slice job: a check slice placed along a beam of two members (4 m and 6 m) finds the member
		// it lies on and its position there; the check member made for the beam holds the beam and the
		// check position made for the slice is linked back to it.
		[Fact]
		public void SliceAlongTheDesignBeamLiesOnItsMemberAndGetsACheckPosition()
		{
			var storage = new ContainerStorage();
			var factory = new TendonDesignerProjectClassFactory(storage);
			IDesignBeam beam = factory.CreateBesignBeam();
			IMember1D first = Member(storage, "B1", 0, 4), second = Member(storage, "B2", 4, 10);
			beam.Members.Add(first);
			beam.Members.Add(second);

			ISlicePosition slice = factory.CreateSlicePosition();
			beam.CheckPositions.Add(slice);
			slice.Member = first;
			slice.OnMember = false;
			slice.Position = 7;

			Assert.Same(beam, slice.DesignBeam);
			Assert.Same(second, slice.Member);
			Assert.Equal(3, slice.AbsolutePositionOnMember, 9);
			Assert.Equal(0.5, slice.RelativePositionOnMember, 9);
			Assert.Equal(10, beam.GetLength(), 9);

			slice.Relative = true;
			Assert.Equal(0.7, slice.Position, 9);
			slice.Position = 1.5;
			Assert.Equal(1, slice.Position, 9);

			beam.CheckMember = factory.CreateCheckBesignBeam();
			ICheckDesignBeamPosition position = factory.CreateCheckBesignBeamPosition(slice);
			beam.CheckMember.AddCheckPosition(position);
			Assert.Equal(new[] { beam }, beam.CheckMember.GroupMembers);
			Assert.Same(position, slice.CheckPositon);
			Assert.Same(slice, position.Position);
			Assert.Contains(position, beam.CheckMember.CheckPositions);
		}

		// Stressing job: the model's stressing bed is made once with the EN defaults (heat curing from
		// 20 °C to 50 °C, anchorage slip 2 mm) and reused; a new bed copies a prototype's values and
		// stays out of the model until it is added.
		[Fact]
		public void StressingBedIsMadeOnceWithItsDefaultsAndCopiedFromAPrototype()
		{
			var model = new StructuralModel();
			var bed = (IStressingBedEc2)DesignBeamTools.GetStressingBed(model, false);

			Assert.Equal("SB1", bed.Name);
			Assert.Equal(0.002, bed.AnchorageSet);
			Assert.Equal(293.15, bed.TemperatureT0, 9);
			Assert.Equal(323.15, bed.TemperatureTmax, 9);
			Assert.Equal(ProcedureType.NoneProcedure, bed.StressingProcedure.ProcedureType);
			Assert.Same(bed, DesignBeamTools.GetStressingBed(model, false));

			bed.NumberOfPrestressingUnits = 4;
			var copy = (IStressingBedEc2)DesignBeamTools.GetNewStressingBed(model, bed);
			Assert.NotSame(bed, copy);
			Assert.Equal(4, copy.NumberOfPrestressingUnits);
			Assert.Equal(bed.TemperatureTmax, copy.TemperatureTmax);
			Assert.Single(model.ContainerStorage.GetContainer<IStressingBed>());
		}

		// A beam whose second member does not begin where the first ends is no valid design beam.
		[Fact]
		public void DesignBeamWithAGapBetweenItsMembersIsNotValid()
		{
			var storage = new ContainerStorage();
			IDesignBeam beam = new TendonDesignerProjectClassFactory(storage).CreateBesignBeam();
			beam.Members.Add(Member(storage, "B1", 0, 4));
			beam.Members.Add(Member(storage, "B2", 4, 10));
			Assert.True(beam.IsValid);

			beam.Members.Add(Member(storage, "B3", 11, 15));
			Assert.False(beam.IsValid);
			Assert.False(new TendonDesignerProjectClassFactory(storage).CreateBesignBeam().IsValid);
		}

		// Opened model: a new factory over a storage that holds a design beam gives the next beam the
		// next id, so the stored beam stays.
		[Fact]
		public void NewDesignBeamOfAnOpenedModelKeepsTheStoredOne()
		{
			var storage = new ContainerStorage();
			IDesignBeam stored = new TendonDesignerProjectClassFactory(storage).CreateBesignBeam();
			IDesignBeam added = new TendonDesignerProjectClassFactory(storage).CreateBesignBeam();
			Assert.Equal(2, added.Id);
			Assert.Equal(new[] { stored, added }, storage.GetContainer<IDesignBeam>().GetElements().Values);
		}

		// The ids typed to select members or tendons: a project parameter reads ranges as ranges,
		// for tendons and for a member alike.
		[Fact]
		public void ProjectParamsReadIdRanges()
		{
			var tendons = new ProjectParams("Tendons:5, 1-3");
			Assert.Equal(ProjectParams.ItemType.Tendon, tendons.Type);
			Assert.Equal(new[] { 5, 1, 2, 3 }, tendons.Items);
			var member = new ProjectParams("Member:2-3");
			Assert.Equal(ProjectParams.ItemType.Member, member.Type);
			Assert.Equal(new[] { 2, 3 }, member.Items);
		}

		// Stage job: the model's stages hold their load cases; a design member's stage context reports
		// the prestressing case of its own kind only (pretensioned or post-tensioned), and the self
		// weight and the creep losses of the prestress are neither.
		[Fact]
		public void DesignMemberStageContextReportsThePrestressingCaseOfItsKind()
		{
			var model = new StructuralModel();
			var stages = model.ConstructionStageFactory;
			var stage = stages.CreateConstructionStage();
			Assert.Same(stage, model.ContainerStorage.GetContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>().First());
			var selfWeight = new GALVENO.StructModel.Loading.LoadCase { Name = "SW", LoadType = GALVENO.StructModel.Loading.LoadCaseType.SelfWeight };
			var creep = new GALVENO.StructModel.Loading.LoadCase { Name = "CR", LoadType = GALVENO.StructModel.Loading.LoadCaseType.PermanentPrestressing, Type = GALVENO.StructModel.Loading.LoadCaseSubType.CreepT };
			var pretension = new GALVENO.StructModel.Loading.LoadCase { Name = "PT", LoadType = GALVENO.StructModel.Loading.LoadCaseType.PermanentPrestressing, Type = GALVENO.StructModel.Loading.LoadCaseSubType.Pretension };
			foreach (var lc in new[] { selfWeight, creep, pretension })
			{
				((SyneLin.StructModel.Libraries.ConstructionStage.IStoreItemInStage)stage).Add(lc);
			}

			Assert.Equal("SW, CR, PT", stage.LoadCasesText);
			var members = new List<IMember1D>();
			var pre = new DesignMemberStageContext(stage, members, "DM1", SyneLin.StructModel.Libraries.ConstructionStage.lcpType.pretensioned);
			var post = new DesignMemberStageContext(stage, members, "DM1", SyneLin.StructModel.Libraries.ConstructionStage.lcpType.postensioned);
			Assert.Same(pretension, pre.PretensionedLC);
			Assert.False(pre.IsPosttensionedLC);
			Assert.Null(post.PretensionedLC);
			Assert.False(post.IsPosttensionedLC);

			var posttension = new GALVENO.StructModel.Loading.LoadCase { Name = "PO", LoadType = GALVENO.StructModel.Loading.LoadCaseType.PermanentPrestressing, Type = GALVENO.StructModel.Loading.LoadCaseSubType.Posttension };
			stage.LoadCases.Add(posttension);
			Assert.Same(posttension, post.PosttensionedLC);
			Assert.True(new DesignMemberStageContext(stage, members, "DM1", SyneLin.StructModel.Libraries.ConstructionStage.lcpType.both).IsPretensionedLC);
		}

		// Calculation job: the project finds its prestressing case, and its FE manager knows which
		// load cases have results. A case with no loads has none to calculate, a pretensioning case
		// with no tendons neither; the prestress cases are left out unless asked for, and a case
		// with loads waits on the modeler.
		[Fact]
		public void FemManagerKnowsWhichLoadCasesAreCalculated()
		{
			var model = new StructuralModel();
			var cases = model.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ILoadCase>();
			var variable = new GALVENO.StructModel.Loading.LoadCase { Name = "LC1" };
			var pretension = new GALVENO.StructModel.Loading.LoadCase { Name = "PT", LoadType = GALVENO.StructModel.Loading.LoadCaseType.PermanentPrestressing, Type = GALVENO.StructModel.Loading.LoadCaseSubType.Pretension };
			cases.Add(variable);
			cases.Add(pretension);
			var project = new TendonDesignerProject(new GALVENO.Services.Common.ServiceInputData { StructuralModel = model }, null);
			var manager = project.FemCalcManager;
			Assert.False(manager.IsAllCalculated);
			Assert.Same(pretension, project.LcpPretensioned);
			Assert.Null(project.LcpPosttensioned);

			manager.Initalize(true);
			Assert.True(manager.IsAllCalculated);

			manager.Initalize(false);
			Assert.False(manager.GetHasResult(pretension));
			manager.SetHasResult(pretension, true);
			Assert.True(manager.IsChanged);
			Assert.True(manager.IsAllCalculated);

			cases.Add(new GALVENO.StructModel.Loading.LoadCase { Name = "SW", LoadType = GALVENO.StructModel.Loading.LoadCaseType.SelfWeight });
			manager.Initalize(true);
			Assert.False(manager.IsAllCalculated);
			System.GC.KeepAlive(project);
		}

		// A load case whose only load is a point load on a member's line has loads to calculate:
		// with no modeler to ask, it stays without results.
		[Fact]
		public void FemManagerCountsPointLoadsOnLinesAsLoads()
		{
			var model = new StructuralModel();
			var pointLoadCase = new GALVENO.StructModel.Loading.LoadCase { Name = "LC1" };
			pointLoadCase.PointLoadsOnLine.Add(new PointLoadOnLine { RelativePosition = 0.5, Fz = -10000 });
			model.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ILoadCase>().Add(pointLoadCase);
			var project = new TendonDesignerProject(new GALVENO.Services.Common.ServiceInputData { StructuralModel = model }, null);

			project.FemCalcManager.Initalize(true);

			Assert.False(project.FemCalcManager.GetHasResult(pointLoadCase));
			Assert.False(project.FemCalcManager.IsAllCalculated);
			System.GC.KeepAlive(project);
		}

		private class PointLoadOnLine : ElementBase, GALVENO.StructModel.Loading.IPointLoadOnLine
		{
			public IPolyLine3D GeometryPolyLine { get; set; }

			public double RelativePosition { get; set; }

			public double Fx { get; set; }

			public double Fy { get; set; }

			public double Fz { get; set; }

			public double Mx { get; set; }

			public double My { get; set; }

			public double Mz { get; set; }
		}

		// Results job: with no modeler to ask (the host hands none in), the reader still stores a
		// result for each selected member: zeros for every load case at its two ends.
		[Fact]
		public void ResultsReaderStoresZerosAtTheEndsOfAMemberWithNoResults()
		{
			var model = new StructuralModel();
			model.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ILoadCase>().Add(new GALVENO.StructModel.Loading.LoadCase { Name = "LC1" });
			IMember1D member = Member((ContainerStorage)model.ContainerStorage, "B1", 0, 4);
			var settings = new GALVENO.Results.ResultsSettings { TypeResults = GALVENO.Results.TypeResults.Deformations, ResultsSettingsGlobal = new GALVENO.Results.ResultsSettingsGlobal() };
			settings.SelectionItemList.List.Add(member);
			var storage = new GALVENO.Results.ResultsStorage();

			new TendonDesignerResultsReader(null) { ResultSettings = settings }.ReadResults(storage, model, null, null);

			var results = (GALVENO.Results.ItemResults)storage.GetItemResults(member);
			Assert.Equal(2, results.NumSection());
			results.GetResultsVal(4, 0, out float[] values);
			Assert.Equal(new float[6], values);
		}

		// Geometry job: a tendon laid along a design beam of two members (1 m deep about its axis)
		// from one XZ span: from the axis at each end down in parabolas to a level stretch 0.1 m
		// over the bottom, from 30 % of the span over 40 % of it. Along the beam its path's heights
		// are a quarter of the drop half-way to the stretch, the stretch's level in the middle, the
		// axis at the end. The model's next tendon, made from the
		// first, is stressed as it is, and a copy of the source geometry runs it the same way.
		[Fact]
		public void TendonHeightsAlongTheBeamComeFromItsSourceSpans()
		{
			var model = new StructuralModel();
			var storage = (ContainerStorage)model.ContainerStorage;
			var factory = new TendonDesignerProjectClassFactory(storage);
			IDesignBeam beam = factory.CreateBesignBeam();
			IMember1D first = Member(storage, "B1", 0, 4), second = Member(storage, "B2", 4, 10);
			beam.Members.Add(first);
			beam.Members.Add(second);

			IBondedTendon tendon = model.StructureItemFactory.CreateBondedTendon(model.PrestressFactory, null);
			Assert.Same(tendon, storage.GetContainer<IBondedTendon>().Single());
			var reference = new TendonReferenceGeometryMember1D();
			reference.ListMember.Add(second);
			reference.ListMember.Add(first);
			tendon.Geometry = null;
			tendon.Geometry.ReferenceGeometry = reference;
			var source = new TendonSourceGeometry2DSpans { PrimaryGeometry = CI.Geometry2D.Projection2D.XZ };
			tendon.Geometry.SourceGeometry = source;
			var low = new TendonSourceGeometrySpanPointHorizontalLength { VerticalDistance = VerticalDistanceFrom.Bottom, VerticalDistanceValue = 0.1 };
			low.SetRelative(true, 0);
			low.SetHorizontalDistance(HorizontalDistanceFrom.StartBeam, 0);
			low.SetHorizontalDistanceValue(0.3, 0);
			low.SetLength(0.4, 0);
			var span = new TendonSourceGeometrySpan(SourceGeometrySpanType.SpanPoint)
			{
				Projection = CI.Geometry2D.Projection2D.XZ,
				StartPoint = new TendonSourceGeometrySpanPoint { VerticalDistance = VerticalDistanceFrom.StartBeam },
				EndPoint = new TendonSourceGeometrySpanPoint { VerticalDistance = VerticalDistanceFrom.StartBeam },
				MidPoint = low,
				TopLine = Line(0.5),
				BottomLine = Line(-0.5),
				ReferenceGeometry = reference,
			};
			source.SpansXZ.Add(span);
			source.SpansXY.Add(new TendonSourceGeometrySpan(SourceGeometrySpanType.Span) { StartPoint = new TendonSourceGeometrySpanPoint(), EndPoint = new TendonSourceGeometrySpanPoint(), TopLine = Line(0.2), BottomLine = Line(-0.2) });

			Assert.Equal(new[] { first, second }, reference.SortedMembers);
			Assert.Equal(beam.GetLength(), reference.ReferenceCurve.GetLength(), 9);
			Assert.True(tendon.Geometry.IsValid);
			var heights = new[] { 1.5, 5, 10 }.Select(x => HeightAt(tendon.Geometry.SourceGeometry.CurveXZ, x)).ToList();

			Assert.Equal(-0.3, heights[0], 3);
			Assert.Equal(-0.4, heights[1], 9);
			Assert.Equal(0, heights[2], 9);

			((BondedTendon)tendon).StressingProcedure = model.PrestressFactory.CreateStressingProcedureType(ProcedureType.PostTension);
			((BondedTendon)tendon).InitialStressBegin = 1.3e9;
			var next = (BondedTendon)model.StructureItemFactory.CreateBondedTendon(model.PrestressFactory, tendon);
			Assert.Equal(1.3e9, next.MaxAnchorageStress);
			Assert.Equal(ProcedureType.PostTension, next.StressingProcedure.ProcedureType);
			Assert.NotSame(((BondedTendon)tendon).StressingProcedure, next.StressingProcedure);
			var copy = new TendonSourceGeometry2DSpans();
			source.CopyTo(copy, reference);
			next.Geometry.SourceGeometry = copy;
			Assert.Equal(-0.4, HeightAt(next.Geometry.SourceGeometry.CurveXZ, 5), 9);
			low.SetLength(0, 10);
			Assert.Equal(-0.4, HeightAt(source.CurveXZ, 3), 9);
			Assert.Equal(-0.4, HeightAt(copy.CurveXZ, 6.5), 9);
		}

		// Span edit job: moving a span's start on cuts that piece off it and hands it to the span
		// before, as the span editor passes Trim's pieces to Extend, so the two stay joined.
		[Fact]
		public void SpanStartMovedOnHandsTheCutPieceToTheSpanBefore()
		{
			TendonSourceGeometrySpan Span(double from, double to)
			{
				var line = new CI.Geometry2D.PolyLine2D { StartPoint = new System.Windows.Point(from, -0.5) };
				line.Segments.Add(new CI.Geometry2D.LineSegment2D(new System.Windows.Point(to, -0.5)));
				return new TendonSourceGeometrySpan(SourceGeometrySpanType.Span) { StartPoint = new TendonSourceGeometrySpanPoint(), EndPoint = new TendonSourceGeometrySpanPoint(), BottomLine = line };
			}

			TendonSourceGeometrySpan before = Span(0, 4), span = Span(4, 10);
			Assert.True(span.Trim(1.0, true, out CI.Geometry2D.IPolyLine2D cut, out CI.Geometry2D.IPolyLine2D rest));
			before.Extend(cut, rest, false);

			Assert.Equal(5.0, span.BottomLine.StartPoint.X, 9);
			Assert.Equal(5.0, before.BottomLine.Segments.Last().EndPoint.X, 9);
		}

		private static CI.Geometry2D.IPolyLine2D Line(double height)
		{
			var line = new CI.Geometry2D.PolyLine2D { StartPoint = new System.Windows.Point(0, height) };
			line.Segments.Add(new CI.Geometry2D.LineSegment2D(new System.Windows.Point(10, height)));
			return line;
		}

		private static double HeightAt(CI.Geometry2D.IPolyLine2D curve, double x)
		{
			Assert.True(CI.Geometry2D.GeomTools2D.GetIntersectionWithPolyline(new System.Windows.Point(x, -10), new System.Windows.Vector(0, 1), curve, CI.Geometry2D.IntersectionType.StartPoint, false, out System.Windows.Point point, out _, out _));
			return point.Y;
		}

		// Tendon client job: the client's setup (shown task, projection) changes through its wrapper,
		// and the undo service takes a change back.
		[Fact]
		public void TendonClientSetupChangeIsUndone()
		{
			var setup = new PlugIn.TendonClient.MainSetupDataWr();
			var undo = new SyneLin.Common.UrService();
			undo.RegistreClient(setup);
			setup.ActualTaskID = PlugIn.TendonService.TaskIdent.Steel;
			setup.ActualTaskID = PlugIn.TendonService.TaskIdent.ConnectDesign;
			undo.GoUndo();
			Assert.Equal(PlugIn.TendonService.TaskIdent.Steel, setup.ActualTaskID);
			Assert.Equal(1, undo.CountUndo);
		}
	}
#pragma warning restore CS0612, CS0618
}
