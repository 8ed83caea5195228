using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using Xunit;

namespace Tests
{
	public class OpenModelTests
	{
		// The links add each object to the model and point at it by a reference; the reference is
		// resolved by the type's name and the id, so equal ids of other kinds don't mix.
		[Fact]
		public void AddedObjectIsFoundByItsIdThroughAReference()
		{
			var model = new OpenModel();
			var point = new Point3D { Id = 5, X = 1 };
			model.AddObject(point);
			model.AddObject(new LineSegment3D { Id = 5 });
			model.AddObject(new MatSteelEc2 { Id = 1, Name = "S 355" });
			model.AddObject(new CombiInputEC { Id = 2 });

			Assert.Same(point, model.GetItem(new ReferenceElement { TypeName = "Point3D", Id = 5 }));
			Assert.IsType<LineSegment3D>(model.GetItem(new ReferenceElement { TypeName = "LineSegment3D", Id = 5 }));
			Assert.Null(model.GetItem(new ReferenceElement { TypeName = "Point3D", Id = 6 }));
			Assert.Equal("S 355", model.MatSteel.Single().Name);
			Assert.Single(model.CombiInput);
			Assert.Equal(5, model.GetMaxId(new Point3D()));
			Assert.Same(point, model.GetExistingObject(new Point3D { Id = 5 }));
		}

		// A model written to XML and read back, as the links hand it to the programs, keeps its
		// members with their geometry, cross-sections and materials, its loads and its results.
		[Fact]
		public void ModelSavedAndReadBackKeepsMembersCrossSectionsAndLoads()
		{
			var model = new OpenModel { OriginSettings = new OriginSettings { CountryCode = CountryCode.ECEN } };
			var steel = new MatSteelEc2 { Id = 1, Name = "S 235", fy = 235e6 };
			var css = new CrossSectionParameter { Id = 1, Name = "HEA200", CrossSectionType = CrossSectionType.UniqueName, Material = new ReferenceElement(steel) };
			css.Parameters.Add(new ParameterString { Name = "UniqueName", Value = "HEA200" });
			var start = new Point3D { Id = 1 };
			var end = new Point3D { Id = 2, X = 6 };
			var segment = new LineSegment3D { Id = 1, StartPoint = new ReferenceElement(start), EndPoint = new ReferenceElement(end) };
			var element = new Element1D { Id = 1, Segment = new ReferenceElement(segment), CrossSectionBegin = new ReferenceElement(css), CrossSectionEnd = new ReferenceElement(css) };
			var member = new Member1D { Id = 1, Name = "B1" };
			member.Elements1D.Add(new ReferenceElement(element));
			var group = new LoadGroupEC { Id = 1, GroupType = LoadGroupType.Variable };
			var loadCase = new LoadCase { Id = 1, Name = "LC1", LoadGroup = new ReferenceElement(group) };
			foreach (OpenElementId item in new OpenElementId[] { steel, css, start, end, segment, element, member, group, loadCase })
			{
				model.AddObject(item);
			}

			model.AddObject(new LoadOnLine { Id = 1, Member = new ReferenceElement(member), ValueImpulseStart = new LoadImpulse { Z = -1000 } });
			var result = new OpenModelResult();
			var onMember = new ResultOnMember { Member = new Member { Id = 1, MemberType = MemberType.Member1D } };
			onMember.Results.Add(new ResultOnSection { Position = 0.5, Results = { new ResultOfInternalForces { My = 12 } } });
			result.ResultOnMembers.Add(new ResultOnMembers { Members = { onMember } });

			var serializer = new XmlSerializer(typeof(OpenModelContainer));
			var text = new StringWriter();
			serializer.Serialize(text, new OpenModelContainer { OpenModel = model, OpenModelResult = result });
			var back = (OpenModelContainer)serializer.Deserialize(new StringReader(text.ToString()));

			var read = back.OpenModel;
			var readMember = read.Member1D.Single();
			var readElement = (Element1D)read.GetItem(readMember.Elements1D.Single());
			var readCss = (CrossSectionParameter)read.GetItem(readElement.CrossSectionBegin);
			var readSegment = (LineSegment3D)read.GetItem(readElement.Segment);
			Assert.Equal("B1", readMember.Name);
			Assert.Equal("HEA200", ((ParameterString)readCss.Parameters.Single()).Value);
			Assert.Equal(235e6, ((MatSteelEc2)read.GetItem(readCss.Material)).fy);
			Assert.Equal(6, ((Point3D)read.GetItem(readSegment.EndPoint)).X);
			Assert.Same(readMember, read.GetItem(read.LoadOnLine.Single().Member));
			Assert.Equal(-1000, read.LoadOnLine.Single().ValueImpulseStart.Z);
			Assert.IsType<LoadGroupEC>(read.GetItem(read.LoadCase.Single().LoadGroup));
			Assert.Equal(CountryCode.ECEN, read.OriginSettings.CountryCode);
			var section = (ResultOnSection)back.OpenModelResult.ResultOnMembers.Single().Members.Single().Results.Single();
			Assert.Equal(12, ((ResultOfInternalForces)section.Results.Single()).My);
		}
	}
}
