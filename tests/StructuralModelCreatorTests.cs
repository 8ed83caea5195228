using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using StructuralModelTools.Creator;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using System.Linq;
using Xunit;

namespace Tests
{
	/// <summary>
	/// 035's StructuralModelCreator: the open model's general bars sorted into the structural model's
	/// single bars once the model is created.
	/// </summary>
	public class StructuralModelCreatorTests
	{
		private sealed class GeneralBar : CI.DataModel.ElementBase, IRebarGeneral
		{
			public RebarGeneralType Type { get; set; }

			public double Diameter { get; set; }

			public IMatReinforcement Material { get; set; }

			public Vector3D Direction { get; set; }

			public IRebarParentElementBase ParentElement { get; set; }

			public IRebarShape Shape { get; set; }
		}

		private static StructuralModel CreateWith(GeneralBar bar)
		{
			StructuralModel model = new StructuralModel();
			model.Storage.GetContainer<IRebarGeneral>().Add(bar);
			OpenMessages messages = new OpenMessages();
			new StructuralModelCreator(model).Create(new OpenModel(), ref messages);
			return model;
		}

		[Fact]
		public void Create_TurnsAGeneralSingleBarIntoASingleBar()
		{
			var shape = new RebarShape();
			StructuralModel model = CreateWith(new GeneralBar { Type = RebarGeneralType.isdRebarSingle, Diameter = 0.016, Name = "B1", Shape = shape });

			Assert.Empty(model.Storage.GetContainer<IRebarGeneral>().GetElements());
			IRebarSingle single = Assert.Single(model.Storage.GetContainer<IRebarSingle>().GetElements().Values);
			Assert.Equal(0.016, single.Diameter);
			Assert.Equal("B1", single.Name);
			Assert.Same(shape, ((RebarSingle)single).Shape);
		}

		[Fact]
		public void Create_KeepsAnUntypedBarWithoutParent()
		{
			GeneralBar bar = new GeneralBar { Type = RebarGeneralType.zeroType, Diameter = 0.01 };
			StructuralModel model = CreateWith(bar);

			Assert.Same(bar, model.Storage.GetContainer<IRebarGeneral>().GetElements().Values.Single());
			Assert.Empty(model.Storage.GetContainer<IRebarSingle>().GetElements());
		}

		[Fact]
		public void Create_TurnsTheOpenModelsMemberIntoTheModelsMember()
		{
			OpenModel openModel = new OpenModel();
			var begin = new SyneLin.OpenModel.Geometry3D.Point3D { Id = 1, Name = "N1", X = 0, Y = 0, Z = 0 };
			var end = new SyneLin.OpenModel.Geometry3D.Point3D { Id = 2, Name = "N2", X = 4, Y = 0, Z = 1.5 };
			var segment = new SyneLin.OpenModel.Geometry3D.LineSegment3D { Id = 1, StartPoint = new ReferenceElement(begin), EndPoint = new ReferenceElement(end) };
			var steel = new SyneLin.OpenModel.Material.MatSteel { Id = 1, Name = "S 235", E = 2.1e11, fy = 2.35e8, fu = 3.6e8 };
			var section = new SyneLin.OpenModel.CrossSection.CrossSectionComponent { Id = 1, Name = "Plate 200x10" };
			var element = new SyneLin.OpenModel.Model.Element1D { Id = 1, Name = "E1", Segment = new ReferenceElement(segment), CrossSectionBegin = new ReferenceElement(section), CrossSectionEnd = new ReferenceElement(section) };
			var member = new SyneLin.OpenModel.Model.Member1D { Id = 1, Name = "M1" };
			member.Elements1D.Add(new ReferenceElement(element));
			foreach (OpenElementId item in new OpenElementId[] { begin, end, segment, steel, section, element, member })
			{
				openModel.AddObject(item);
			}

			StructuralModel model = new StructuralModel();
			OpenMessages messages = new OpenMessages();
			new StructuralModelCreator(model).Create(openModel, ref messages);

			var nodes = model.Storage.GetContainer<IPoint3D>().GetElements().Values.OrderBy(p => p.Id).ToList();
			Assert.Equal(2, nodes.Count);
			Assert.Equal(new[] { 4.0, 0.0, 1.5 }, new[] { nodes[1].X, nodes[1].Y, nodes[1].Z });
			var smSteel = Assert.IsType<GALVENO.StructModel.Libraries.Material.MaterialSteel>(Assert.Single(model.Storage.GetContainer<GALVENO.StructModel.Libraries.Material.IMaterial>().GetElements().Values));
			Assert.Equal(2.35e8, smSteel.fy);
			IMember1D smMember = Assert.Single(model.Storage.GetContainer<IMember1D>().GetElements().Values);
			Assert.Equal("M1", smMember.Name);
			IElement1D smElement = Assert.Single(smMember.Elements1D);
			Assert.Same(nodes[0], smElement.Segment.StartPoint);
			Assert.Same(nodes[1], smElement.Segment.EndPoint);
			var smSection = Assert.Single(model.Storage.GetContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>().GetElements().Values);
			Assert.Same(smSection, smElement.CrossSectionBegin);
			Assert.Same(smSection, smElement.CrossSectionEnd);
			Assert.Equal("Plate 200x10", smSection.Name);
		}

		private sealed class PostCreating : StructuralModelCreator
		{
			public PostCreating(StructuralModel model) : base(model) { }

			public void Run(OpenModel openModel) => this.PostCreatingAction(openModel, new ReferenceElementMap());
		}

		// A member of two elements of a reinforced section, 1 and 3 long, gets one check zone per
		// element, each over its own span: 0 to 0.25 and 0.25 to 1 of the member.
		[Fact]
		public void PostCreating_GivesEachReinforcedElementAZoneOverItsOwnSpan()
		{
			OpenModel openModel = new OpenModel();
			var reinforced = new SyneLin.OpenModel.CrossSection.ReinforcedCrossSection { Id = 1, Name = "RC" };
			openModel.AddObject(reinforced);
			StructuralModel model = new StructuralModel();
			var section = new GALVENO.StructModel.Libraries.CrossSection.CrossSection();
			model.Storage.GetContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>().Add(section);
			var a = new Point3D(0, 0, 0);
			var b = new Point3D(1, 0, 0);
			var c = new Point3D(4, 0, 0);
			var member = new Member1D { Name = "M1", Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(a, b), new LineSegment3D(b, c) }) };
			model.Storage.GetContainer<IMember1D>().Add(member);
			foreach (var segment in member.Geometry.Segments)
			{
				var element = new Element1D { Segment = segment, CrossSectionBegin = section, CrossSectionEnd = section };
				model.Storage.GetContainer<IElement1D>().Add(element);
				member.Elements1D.Add(element);
				openModel.AddObject(new SyneLin.OpenModel.Model.Element1D { Id = element.Id, Name = "E" + element.Id, CrossSectionBegin = new ReferenceElement(reinforced) });
			}

			new PostCreating(model).Run(openModel);

			var compound = Assert.IsAssignableFrom<ICompoundCheckMember1D>(Assert.Single(model.Storage.GetContainer<ICheckMember>().GetElements().Values));
			var zones = compound.CheckZones.Cast<CI.Common.CheckMember.CheckZoneOnDesignMember1D>().ToList();
			Assert.Equal(new[] { 0.0, 0.25 }, zones.Select(z => z.DivMin));
			Assert.Equal(new[] { 0.25, 1.0 }, zones.Select(z => z.DivMax));
		}

		[Fact]
		public void Create_KeepsAColumnsMemberType()
		{
			OpenModel openModel = new OpenModel();
			openModel.AddObject(new SyneLin.OpenModel.Model.Member1D { Id = 1, Name = "C1", Type = SyneLin.OpenModel.Model.Member1DType.Column });

			StructuralModel model = new StructuralModel();
			OpenMessages messages = new OpenMessages();
			new StructuralModelCreator(model).Create(openModel, ref messages);

			IMember1D smMember = Assert.Single(model.Storage.GetContainer<IMember1D>().GetElements().Values);
			Assert.Equal(Member1DType.Column, smMember.Member1DType);
		}

		[Fact]
		public void Create_ReportsAnElementsSectionThatIsNotInTheModel()
		{
			OpenModel openModel = new OpenModel();
			var missing = new ReferenceElement { TypeName = "CrossSectionComponent", Id = 9 };
			var element = new SyneLin.OpenModel.Model.Element1D { Id = 1, Name = "E1", CrossSectionBegin = missing };
			openModel.AddObject(element);

			StructuralModel model = new StructuralModel();
			OpenMessages messages = new OpenMessages();
			new StructuralModelCreator(model).Create(openModel, ref messages);

			IElement1D smElement = Assert.Single(model.Storage.GetContainer<IElement1D>().GetElements().Values);
			Assert.Null(smElement.CrossSectionBegin);
			OpenMessage message = Assert.Single(messages.Messages, m => m.Number == MessageNumber.UnknownReferenceInProperty);
			Assert.Same(element, message.OpenObject1);
			Assert.Equal("CrossSectionBegin", message.Description);
		}

		[Fact]
		public void GetPerpendigularToPolyline3D_MeasuresToTheFootOfAPointOffTheAxis()
		{
			var a = new Point3D(0, 0, 0);
			var b = new Point3D(2, 0, 0);
			var c = new Point3D(5, 0, 0);
			var axis = new PolyLine3D(new ISegment3D[] { new LineSegment3D(a, b), new LineSegment3D(b, c) });

			Assert.True(StructuralModelCreator.GetPerpendigularToPolyline3D(axis, new Point3D(3.5, 0.03, -0.02), out double position));
			Assert.Equal(3.5, position, 9);
		}
	}
}
