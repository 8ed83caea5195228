using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.Common;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;

namespace Tests
{
	public class DrdUiTests
	{
		// The editors copy a project material through its wrapper in the material list: the copy
		// takes a new id and an MPRL link of its own, so marking the copy as edited by the user
		// leaves the original as the library gives it; the copy's edit is reported as a
		// modification of the copy, and the material's kind follows its link.
		[Fact]
		public void CopiedMaterialKeepsItsOwnLibraryLink()
		{
			var steel = new MaterialMprlData { Name = "S 355", Type = MaterialType.steel };
			var data = new Dictionary<int, MaterialData> { [1] = new MaterialData { Id = 1, IdMprl = steel } };
			var materials = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(new UnityContainer(), data, "Materials", true);
			var changes = new List<string>();
			materials.OnChanged += (s, e) => changes.Add(e.Action + ":" + e.IdItem);

			int id = materials.AddCopy(materials.GetData(1));
			MaterialDiWrapper copy = materials.GetData(id);
			Assert.Equal(2, id);
			Assert.Equal("S 355", copy.Name);
			Assert.NotSame(steel, copy.IdMprl);

			MaterialMprlData edited = MaterialMprlData.Copy(copy.IdMprl);
			edited.UserEdit = true;
			edited.Type = MaterialType.Concrete;
			copy.IdMprl = edited;

			Assert.False(steel.UserEdit);
			Assert.True(data[2].IdMprl.UserEdit);
			Assert.Equal(MaterialType.Concrete, copy.MaterialType);
			Assert.Equal(MaterialType.steel, materials.GetData(1).MaterialType);
			Assert.Equal(new[] { "New:2", "Modify:2" }, changes);
		}

		// Before each analysis the model provider takes a fresh register of the model's
		// nonconformities from its setup; a member part that has no material records the issue
		// against itself, once however often it is validated, and the register hands back the
		// issue kind and the part it was found on.
		[Fact]
		public void MemberPartWithoutMaterialIsRecordedInTheModelNonconformities()
		{
			var setup = new DRModel2DNonConformitySetup();
			DRModel2DNonConformities register = setup.Setup();
			var part = new MemberPart2D { Name = "W1" };

			Assert.False(part.Validate(register));
			Assert.False(part.IsValid(register));

			DRModel2DNonConformity found = Assert.Single(register.Nonconformities);
			Assert.IsType<IssueNoMaterial>(found.Issue);
			Assert.Same(part, found.DataObject);
			Assert.Equal(typeof(IssueNoMaterial).GUID, found.NonConformity.Purpose);
			Assert.Equal(NonConformitySeverity.Error, found.NonConformity.Severity);
			Assert.Equal(new Model2DBase[] { part }, register.GetData(new IssueNoMaterial()));
			Assert.Equal(typeof(IssueNoMaterial), register.GetAllIssues().Single().GetType());

			register.RemoveIssueNonconformity(typeof(IssueNoMaterial));
			Assert.Empty(register.Nonconformities);
			Assert.Null(register.GetNonconformities(part));
		}

		// A register whose setup knows no issue kinds (any other setup than the model's) creates no
		// issue from a type, so nothing is recorded and no error is raised.
		[Fact]
		public void RegisterOfAnEmptyCatalogueRecordsNothing()
		{
			var register = new DRModel2DNonConformities(new NonConformitySetup());
			Assert.False(new MemberPart2D().Validate(register));
			Assert.Empty(register.Nonconformities);
		}

		// A reinforcement bar is validated as a member part first (its material) and then for its
		// own polyline: a bar with neither records both issues in one pass; a bar whose polyline
		// has no length still lacks its geometry, and one with a straight segment has none missing.
		[Fact]
		public void ReinforcementBarRecordsMaterialAndGeometryIssuesInOnePass()
		{
			DRModel2DNonConformities register = new DRModel2DNonConformitySetup().Setup();
			var bar = new Reinforcement2D { Diameter = 0.012 };

			Assert.False(bar.Validate(register));
			Assert.Equal(new[] { typeof(IssueNoMaterial), typeof(IssueNoGeometry) }, register.GetNonconformities(bar).Select(n => n.Issue.GetType()).ToArray());

			register.Clear();
			bar.Geometry = new CI.Geometry2D.PolyLine2D { StartPoint = new System.Windows.Point(0, 0) };
			bar.Validate(register);
			Assert.Equal(2, register.GetNonconformities(bar).Count());

			register.Clear();
			bar.Geometry.Segments.Add(new CI.Geometry2D.LineSegment2D(new System.Windows.Point(2, 0)));
			bar.Validate(register);
			Assert.IsType<IssueNoMaterial>(Assert.Single(register.GetNonconformities(bar)).Issue);
		}
	}
}
